using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Fades the alpha of an Image and a Text on the same object from form to to after deley seconds,
/// each in its own coroutine, and can destroy the object when done.
/// </summary>
public class TweenAlpha : MonoBehaviour {

	public float form;
	public float to;
	public float speed;
	public float deley;
	public bool destroyOnFinish;

	Image image;
	Text text;

	// Use this for initialization
	public void Start () {
		image = GetComponent<Image> ();
		text = GetComponent<Text> ();
	
		if (image != null) {		
			StartCoroutine (WaitActionImage ());
		}

		if (text != null) {		
			StartCoroutine (WaitActionText ());
		}
	}

	IEnumerator WaitActionImage(){
		yield return new WaitForSeconds (deley);

		image.color = new Color (image.color.r, image.color.g, image.color.b, form);

		while (image.color.a != to) {
			// Lerp by speed*deltaTime closes that fraction of the remaining gap each frame, about
			// 0.083 at speed 5 and 60 fps, so on its own it never lands exactly on to.
			image.color = Color.Lerp(image.color, new Color (image.color.r, image.color.g, image.color.b, to), speed * Time.deltaTime);
			// Snapping within 0.05 is what lets the exact != loop end.
			if (Mathf.Abs(image.color.a - to) < 0.05f) {
				image.color = new Color (image.color.r, image.color.g, image.color.b, to);
			}
			yield return null;
		}

		// With both Image and Text present, whichever coroutine finishes first destroys the
		// object.
		if (destroyOnFinish) {		
			Destroy (gameObject);
		}
	}

	IEnumerator WaitActionText(){
		yield return new WaitForSeconds (deley);
		
		text.color = new Color (text.color.r, text.color.g, text.color.b, form);
		
		while (text.color.a != to) {
			text.color = Color.Lerp(text.color, new Color (text.color.r, text.color.g, text.color.b, to), speed * Time.deltaTime);
			if (Mathf.Abs(text.color.a - to) < 0.05f) {
				text.color = new Color (text.color.r, text.color.g, text.color.b, to);
			}
			yield return null;
		}
		
		if (destroyOnFinish) {		
			Destroy (gameObject);
		}
	}
}
