/*
 * A registry of effect prefabs keyed by name and filled in the inspector. Each PlayingEffect
 * overload finds the name through FindEfx and instantiates that prefab at the entry's own point,
 * at a given transform, or at a position. Some overloads also parent the copy or destroy it after
 * a delay. An unknown name logs a message and spawns nothing. Only the Vector3 overload returns
 * the instance, and it returns null when the name is not found.
 */
using UnityEngine;
using System.Collections.Generic;



public class EffectManager : MonoBehaviour
{
    /// <summary>
    /// One named effect. pointEfx is used only by the one-argument PlayingEffect.
    /// </summary>
    [System.Serializable]
    public class EfxGroup
    {
        public string effectName;
        public GameObject efxPref;
        public Transform pointEfx;
    }




    public List<EfxGroup> effect_List = new List<EfxGroup>();

    /// <summary>
    /// Assigned in Start, so it is null until this component's Start has run.
    /// </summary>
    public static EffectManager instance;
    public void Start()
    {
        instance = this;
    }

    public void PlayingEffect(string _efxName)
    {        
        int id = FindEfx(_efxName);
        if(id != -1)
        {
            Instantiate(effect_List[id].efxPref, effect_List[id].pointEfx.position, effect_List[id].pointEfx.rotation);
        }
        else
        {
            Debug.Log("Effect [" + _efxName + "] : is not found");
        }
    }
    public void PlayingEffect(string _efxName, Transform _transform)
    {
        int id = FindEfx(_efxName);
        if (id != -1)
        {
            Instantiate(effect_List[id].efxPref, _transform.position, _transform.rotation);
        }
        else
        {
            Debug.Log("Effect [" + _efxName + "] : is not found");
        }
    }

    public void PlayingEffect(string _efxName, Transform _transform, float _destroyTime)
    {
        int id = FindEfx(_efxName);
        if (id != -1)
        {
            GameObject _temp = (GameObject)Instantiate(effect_List[id].efxPref, _transform.position, _transform.rotation);
            Destroy(_temp, _destroyTime);
        }
        else
        {
            Debug.Log("Effect [" + _efxName + "] : is not found");
        }
    }
    public void PlayingEffect(string _efxName, Transform _transform, Transform _parent)
    {
        int id = FindEfx(_efxName);
        if (id != -1)
        {
            GameObject _temp = (GameObject)Instantiate(effect_List[id].efxPref, _transform.position, _transform.rotation);
            // Assigning parent keeps the world pose, then the local position is zeroed. The copy
            // ends up at the parent's origin, and _transform supplies only its rotation.
            _temp.transform.parent = _parent;
            _temp.transform.localPosition = Vector3.zero;
        }
        else
        {
            Debug.Log("Effect [" + _efxName + "] : is not found");
        }
    }

    public void PlayingEffect(string _efxName, Transform _transform, Transform _parent, float _destroyTime)
    {
        int id = FindEfx(_efxName);
        // A null _transform logs the same not-found message even when the name exists.
        if (id != -1 && _transform != null)
        {
            GameObject _temp = (GameObject)Instantiate(effect_List[id].efxPref, _transform.position, _transform.rotation);
            _temp.transform.parent = _parent;
            _temp.transform.localPosition = Vector3.zero;
            Destroy(_temp, _destroyTime);
        }
        else
        {
            Debug.Log("Effect [" + _efxName + "] : is not found");
        }
    }
    public GameObject PlayingEffect(string _efxName, Vector3 _position, Quaternion _rotation, Transform _parent)
    {
        int id = FindEfx(_efxName);
        if (id != -1)
        {
            GameObject _temp = (GameObject)Instantiate(effect_List[id].efxPref, _position, _rotation);
            // The copy keeps its world position when parented. Callers that pass Vector3.zero and
            // no parent place UI text at the world origin.
            if(_parent != null)
                _temp.transform.parent = _parent;
            return _temp;
        }
        else
        {
            Debug.Log("Effect [" + _efxName + "] : is not found");
        }
        return null;
    }

    private int FindEfx(string _efxName)
    {
        // Linear search; the first match wins, so a later entry with the same name is never used.
        for(int i = 0; i < effect_List.Count; i++)
        {
            if(effect_List[i].effectName == _efxName)
            {
                return i;
            }
        }
        return -1;
    }
}
