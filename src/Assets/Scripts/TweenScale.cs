using UnityEngine;
using System.Collections;

/// <summary>
/// After deley seconds, sets localScale to form, eases it toward to each frame, and optionally
/// destroys the object at the end.
/// </summary>
public class TweenScale : MonoBehaviour {
	
	public Vector3 form;
	public Vector3 to;
	public float speed;
	public float deley;
	public bool destroyOnFinish;
	
	RectTransform rectTransform;
	
	// Use this for initialization
	public void Start () {
		rectTransform = GetComponent<RectTransform> ();
		StartCoroutine (WaitAction ());
	}
	
	IEnumerator WaitAction(){		
		yield return new WaitForSeconds (deley);

		rectTransform.localScale = form;
		
		while (rectTransform.localScale != to) {
			rectTransform.localScale = Vector3.Lerp(rectTransform.localScale, to, speed * Time.deltaTime);
			// Snapping once within 0.05 makes the scale equal to to, so the != loop can end.
			if(Vector3.Distance(rectTransform.localScale, to) < 0.05f){
				rectTransform.localScale = to;
			}
			yield return null;
		}
		
		if (destroyOnFinish) {		
			Destroy (gameObject);
		}
	}
}
