using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// After deley seconds, jumps the RectTransform's anchored position to form. It then eases toward
/// to by a speed*deltaTime share of the gap each frame, stopping within 0.05 without snapping onto
/// to.
/// </summary>
public class TweenPosition : MonoBehaviour {
	
	public Vector3 form;
	public Vector3 to;
	public float speed;
	public float deley;

	RectTransform rectTransform;

	// Use this for initialization
	public void Start () {
		rectTransform = GetComponent<RectTransform> ();
		StartCoroutine (WaitAction ());
	}

	IEnumerator WaitAction(){
		yield return new WaitForSeconds (deley);
		rectTransform.anchoredPosition3D = form;
		while (Vector3.Distance(rectTransform.anchoredPosition3D, to) > 0.05f) {
			rectTransform.anchoredPosition3D = Vector3.Lerp(rectTransform.anchoredPosition3D, to, speed * Time.deltaTime);
			yield return null;
		}
	}
}
