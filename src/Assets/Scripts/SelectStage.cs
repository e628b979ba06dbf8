/*
 * Drives the stage-selection screen: the first stage is always open and each later stage opens
 * once the one before it is passed, with pass flags read from SavePlayer. Choosing a stage stores
 * its reward, and when its lock object is inactive fades to black, records the stage as current
 * and loads the scene. The static instance lets stage buttons reach this component.
 */
using UnityEngine;
using System.Collections;

public class SelectStage : MonoBehaviour {

	[System.Serializable]
	public class StageStat
	{
		public string stageName;
		public int moneyReward;
		public GameObject lockObject;
		public bool pass;
	}

	public StageStat[] stage = new StageStat[0];
	public static SelectStage instance;
	
	public UnityEngine.UI.Image blackScreen;
	public float speedFade;
	public string sceneBackName;
	
	void Start () 
	{
		instance = this;
		LoadDataStageAndCheckPass();
	}
	
	public void LoadDataStageAndCheckPass()
	{
		for (int i = 0; i < stage.Length; i++)
		{
			if (i != 0)
			{
				// The loop runs upward, so stage[i-1].pass has already been refreshed from prefs
				// earlier in this same pass.
				if (stage[i-1].pass)
				{
					stage[i].lockObject.SetActive(false);
				}else
				{
					stage[i].lockObject.SetActive(true);	
				}
				
				//check pass
				if (SavePlayer.LoadStagePass(stage[i].stageName) == 0)
				{
					stage[i].pass = false;
				}else
				{
					stage[i].pass = true;
				}		
			}else
			{
				stage[i].lockObject.SetActive(false);
				//check pass
				if (SavePlayer.LoadStagePass(stage[i].stageName) == 0)
				{
					stage[i].pass = false;
				}else
				{
					stage[i].pass = true;
				}	
			}
		}//end for
	}//end void
	
	public void LoadScene(string sceneName, string stageName)
	{
		for (int i = 0; i < stage.Length; i++)
		{
			if (stage[i].stageName == stageName)
			{
				// Saved before the lock check, so it is written whether or not the scene loads.
				SavePlayer.SaveReward(stage[i].moneyReward);
				
				if (!stage[i].lockObject.activeSelf)
				{
					StartCoroutine(FadeToBlack(sceneName, stageName));
				}
			}//end if
		}//end for										
	}//end void
	
	public void BackScene()
	{
		StartCoroutine(FadeToBlack(sceneBackName, string.Empty));
	}


	IEnumerator FadeToBlack(string sceneName, string stageName)
	{	
		blackScreen.transform.SetAsLastSibling();
		while (blackScreen.color.a < 1.0f)
		{
			blackScreen.color += new Color(0,0,0, speedFade * Time.deltaTime);
            
			yield return null;
		}
	
		// BackScene passes an empty name, so leaving keeps the last recorded current stage.
		if (stageName != string.Empty)
		{
			SavePlayer.SaveCurrentSelectStage(stageName);
		}
		
		Application.LoadLevel(sceneName);									
	}//end IEnumerator
}
