/*
 * On Awake, moves this object under the first Canvas found among all scene GameObjects and zeroes
 * its anchored 3D position. If no Canvas exists, it returns and the object stays where it is.
 */
using UnityEngine;

public class CanvasObject : MonoBehaviour {
    void Awake()
    {
        Canvas cv = null;
        while(cv == null)
        {
            foreach(GameObject go in FindObjectsOfType(typeof(GameObject)))
            {
                if(cv == null)
                {
                    cv = go.GetComponent<Canvas>();
                }
                else
                {
                    break;
                }
            }
            if(cv == null)
                return;
        }
        transform.parent = cv.transform;
        GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
    }
}
