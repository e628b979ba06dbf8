/*
 * Battle HUD that fades the black overlay out at Start and then moves it behind its siblings.
 * FadeBlack fades it back in after a delay and loads the named scene. Update redraws the HP bars,
 * HP labels and block count every frame from the Status of GameManager.instance's player and
 * enemy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	public Image hpPlayer;
    public Image hpEnemy;
	public Text hpPlayer_Label;
	public Text hpEnemy_Label;
	public Text textBlockUI;
	
	public Image blackSceen;
	public float speedFade;

	public static UIManager instance;
	
	public void Start () {
		instance = this;
		StartCoroutine (FadeScreenToWhite ());

	}

	public void FadeBlack(float deley, string sceneName){
		StartCoroutine (FadeScreenToBlack (deley, sceneName));
	}

	
	IEnumerator FadeScreenToWhite(){
		blackSceen.transform.SetAsLastSibling ();

		while (blackSceen.color.a > 0) {

			blackSceen.color -= new Color (0, 0, 0, speedFade * Time.deltaTime);
			yield return null;
		}
		// Sent to the first sibling so the now transparent overlay is drawn behind the rest.
		blackSceen.transform.SetAsFirstSibling ();
	}
	
	IEnumerator FadeScreenToBlack(float deley, string gameover){
		yield return new WaitForSeconds (deley);
		blackSceen.transform.SetAsLastSibling ();
		
		while (blackSceen.color.a < 1) {
			blackSceen.color += new Color(0,0,0,speedFade * Time.deltaTime);
			yield return null;
		}

		Application.LoadLevel (gameover);
	}
	
	public void Update () {
	
		// The float cast avoids integer division, so 30 of 120 HP fills 0.25 rather than 0.
		hpPlayer.fillAmount = (float)GameManager.instance.player.GetComponent<Status> ().currentHp / GameManager.instance.player.GetComponent<Status> ().hp;
        hpEnemy.fillAmount = (float)GameManager.instance.enemy.GetComponent<Status> ().currentHp / GameManager.instance.enemy.GetComponent<Status> ().hp;

		hpPlayer_Label.text = string.Empty + 
			GameManager.instance.player.GetComponent<Status> ().currentHp + "/" + 
				GameManager.instance.player.GetComponent<Status> ().hp;
		
		hpEnemy_Label.text = string.Empty + 
            GameManager.instance.enemy.GetComponent<Status> ().currentHp + "/" + 
                GameManager.instance.enemy.GetComponent<Status> ().hp;

		textBlockUI.text = 
            GameManager.instance.player.GetComponent<Status> ().block.ToString ();
	}
}
