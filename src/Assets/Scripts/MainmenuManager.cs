/*
 * Shows the saved money and the equipped stats on the main menu, and on a button press fades a
 * full-screen image to opaque before loading the gameplay or shop scene; the play button also
 * requests a Chartboost interstitial at the home-screen location.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainmenuManager : MonoBehaviour {

	public Equipment playerEquipment;
	
	public Text textMoney;
	public Text textHP;
	public Text  textAtk;
	public Text textDef;
	public Text textBlock;
	
	public string sceneGamePlayName;
	public string SceneShopName;

	public Image blackSceen;
	public float speedFade;

	
	// Use this for initialization
	public void Start () 
	{
		LoadDataDisplay();
	}
	
	void LoadDataDisplay()
	{
		// Runs before the status fields are read below, so the labels show the status as it stands
		// after loading.
		playerEquipment.LoadEquipment();
		
		textMoney.text = "$" + SavePlayer.LoadMoney().ToString();
		textHP.text = "HP : " + playerEquipment.status.hp;
		textAtk.text = "Attack : " + playerEquipment.status.attack;
		textDef.text = "Defense : " + playerEquipment.status.defense;
		textBlock.text = "Block : " + playerEquipment.status.block;
	}
	
	public void ButtonPlay()
	{		
		FadeBlack(0, sceneGamePlayName);
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
        Debug.Log("chartboost.....loaded.....");
    }
	
	public void ButtonShop()
	{
		FadeBlack(0, SceneShopName);
    }

	public void FadeBlack(float deley, string sceneName)
	{
		StartCoroutine(FadeScreenToBlack(deley, sceneName));
	}

	IEnumerator FadeScreenToBlack(float deley, string sceneName)
	{
		yield return new WaitForSeconds(deley);

		// Making the image the last sibling draws it over the other elements under the same
		// parent, so the fade covers the menu.
		blackSceen.transform.SetAsLastSibling();
		while (blackSceen.color.a < 1.0f)
		{
			// Alpha grows by speedFade per second, so speedFade 2 reaches full opacity in about
			// half a second; speedFade must be above zero for the loop to end.
			blackSceen.color += new Color(0, 0, 0, speedFade * Time.deltaTime);
			yield return null;
		}
		Application.LoadLevel(sceneName);
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
        Debug.Log("chartboost.....loaded.....");
    }
}
