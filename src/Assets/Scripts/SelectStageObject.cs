/*
 * A stage button: it stores its enemy index, then asks the shared SelectStage to load its scene.
 */
using UnityEngine;

public class SelectStageObject : MonoBehaviour {

	public string buttonStageName;
	public string sceneLoadName;
	public int indexEnemy;

    void Start()
    {
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
        Debug.Log("chartboost.....loaded.....");
    }

    public void LoadScene()
	{
		SavePlayer.SaveSelectEnemy(indexEnemy);
		SelectStage.instance.LoadScene(sceneLoadName, buttonStageName);
	}
}
