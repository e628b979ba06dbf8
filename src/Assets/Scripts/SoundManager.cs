/*
 * Plays clips by name from sound_List, which is filled in the inspector, through the static
 * instance set in Start. Every PlayingSound overload looks the name up with FindSound. It then
 * either plays a one-shot through AudioSource.PlayClipAtPoint at a position or, with useParent,
 * builds a child GameObject with its own AudioSource so the sound follows that transform. Later
 * overloads add looping, timed destruction and pitch. A name not in the list is logged and nothing
 * plays.
 */
using System.Collections.Generic;

using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	[System.Serializable]
	public class SoundGroup{
		public string soundName;
		public AudioClip audioClip;
	}

	public List<SoundGroup> sound_List = new List<SoundGroup>();
	
	List<SoundGroup> sound_Use = new List<SoundGroup>();

	public void Start(){
		instance = this;
	}

	public void PlayingSound(string _soundName){
		if(FindSound(_soundName) != -1){
			// FindSound runs twice per call, once to test and once to index; both runs give the
			// same index because the list is not changed in between.
			AudioSource.PlayClipAtPoint(sound_List[FindSound(_soundName)].audioClip, transform.position);
		}else {
			Debug.Log("[" + _soundName + "]" + " is not found");
		}
	}

	public void PlayingSound(string _soundName, float volum){
		if(FindSound(_soundName) != -1){
			AudioSource.PlayClipAtPoint(sound_List[FindSound(_soundName)].audioClip, transform.position , volum);
		}else {
			Debug.Log("[" + _soundName + "]" + " is not found");
		}
	}

	public void PlayingSound(string _soundName, float volum, Transform _transform){
		if(FindSound(_soundName) != -1){
			AudioSource.PlayClipAtPoint(sound_List[FindSound(_soundName)].audioClip, _transform.position , volum);
		}else {
			Debug.Log("[" + _soundName + "]" + " is not found");
		}
	}

	public void PlayingSound(string _soundName, float volum, Transform _transform, bool useParent){
		if(FindSound(_soundName) != -1){
			if(useParent){

				GameObject obj = new GameObject(_soundName);
				// Placed at local zero under _transform so the source moves with it.
				obj.transform.parent = _transform;
				obj.transform.localPosition = Vector3.zero;

				obj.AddComponent<AudioSource>();
				AudioSource audioSource = obj.GetComponent<AudioSource>();
				audioSource.clip = sound_List[FindSound(_soundName)].audioClip;
				audioSource.volume = volum;
				audioSource.Play();

			}else {
				AudioSource.PlayClipAtPoint(sound_List[FindSound(_soundName)].audioClip, _transform.position , volum);
			}
		}else {
			Debug.Log("[" + _soundName + "]" + " is not found");
		}
	}

	public void PlayingSound(string _soundName, float volum, Transform _transform, bool useParent, bool isLoop){
		if(FindSound(_soundName) != -1){
			if(useParent){
				
				GameObject obj = new GameObject(_soundName);
				obj.transform.parent = _transform;
				obj.transform.localPosition = Vector3.zero;
				
				obj.AddComponent<AudioSource>();
				AudioSource audioSource = obj.GetComponent<AudioSource>();
				audioSource.clip = sound_List[FindSound(_soundName)].audioClip;
				audioSource.volume = volum;
				audioSource.loop = isLoop;
				audioSource.Play();
			}else {
				// Without useParent, isLoop has no effect, because PlayClipAtPoint plays the clip
				// once.
				AudioSource.PlayClipAtPoint(sound_List[FindSound(_soundName)].audioClip, _transform.position , volum);
			}
		}else {
			Debug.Log("[" + _soundName + "]" + " is not found");
		}
	}
	
	public void PlayingSound(string _soundName, float volum, Transform _transform, bool useParent, bool isLoop, float destroyTime){
		if(FindSound(_soundName) != -1){
			if(useParent){
				
				GameObject obj = new GameObject(_soundName);
				obj.transform.parent = _transform;
				obj.transform.localPosition = Vector3.zero;
				
				obj.AddComponent<AudioSource>();
				AudioSource audioSource = obj.GetComponent<AudioSource>();
				audioSource.clip = sound_List[FindSound(_soundName)].audioClip;
				audioSource.volume = volum;
				audioSource.loop = isLoop;
				audioSource.Play();

				// Removes the child after destroyTime seconds, whether the clip has finished or is
				// looping.
				Destroy(obj, destroyTime);

				Debug.Log("Spawn Obj : " + obj.name);

			}else {
				AudioSource.PlayClipAtPoint(sound_List[FindSound(_soundName)].audioClip, _transform.position , volum);
			}
		}else {
			Debug.Log("[" + _soundName + "]" + " is not found");
		}
	}

	public GameObject PlayingSound(string _soundName, float volum, Transform _transform, bool useParent, bool isLoop, bool spwOnce, float pitch){
		if(FindSound(_soundName) != -1){
			if(useParent){
				
				GameObject obj = new GameObject(_soundName);
				obj.transform.parent = _transform;
				obj.transform.localPosition = Vector3.zero;
				
				obj.AddComponent<AudioSource>();
				AudioSource audioSource = obj.GetComponent<AudioSource>();
				audioSource.clip = sound_List[FindSound(_soundName)].audioClip;
				// Starts silent at volume 0; volum is used only in the PlayClipAtPoint branch, so
				// any later volume change has to go through the returned object.
				audioSource.volume = 0;
				audioSource.loop = isLoop;
				audioSource.pitch = pitch;
				audioSource.minDistance = 6;
				audioSource.Play();

				Debug.Log("Spawn Obj : " + obj.name);
				return obj;
			}else {
				// This branch and a missing name both return null, so callers must check before
				// using the result.
				AudioSource.PlayClipAtPoint(sound_List[FindSound(_soundName)].audioClip, _transform.position , volum);
				return null;
			}
		}else {
			Debug.Log("[" + _soundName + "]" + " is not found");
			return null;
		}
	}

	/// <summary>
	/// Linear search for the first entry with exactly this name; with duplicate names the first one
	/// wins, and -1 means not found.
	/// </summary>
	int FindSound(string _soundName){
		for(int i=0;i<sound_List.Count;i++){
			if(sound_List[i].soundName == _soundName){
				return i;
			}
		}
		return -1;
		
	}
}
