/*
 * Runs one battle: Start spawns the saved player and enemy prefabs at their start points, then
 * keeps a time-scale loop and a win/lose watcher running. scaleTimeInGame is 1 normally and 0.1
 * during bullet time, for other scripts to read; Time.timeScale is not changed. When exactly one
 * side has no HP left, the stage result and any reward are saved and the scene fades back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public static GameManager instance;
	public string backToSceneName;
	
	[HideInInspector] public Controller player;
	[HideInInspector] public EnemyController enemy;
	
	[HideInInspector] public float scaleTimeInGame;
	[HideInInspector] public bool isBulletTime;
	
	public bool isEnd;
	
	public List<GameObject> playerList = new List<GameObject>();
	public List<GameObject> enemyList = new List<GameObject>();
	
	public Transform player_Start_Position;
	public Transform enemy_Start_Position;

	void Start () 
	{
		instance = this;
	
		StartCoroutine(InitUnit());
	}

	IEnumerator InitUnit()
	{
		
		int indexPlayer = SavePlayer.LoadSelectPlayer();
		int indexEnemy = SavePlayer.LoadSelectEnemy();	
	
		// Both indices come from prefs (default 0) and must be within the inspector list sizes.
		GameObject _player = (GameObject)Instantiate(playerList[indexPlayer], player_Start_Position.position , player_Start_Position.rotation);
		GameObject _enemy = (GameObject)Instantiate(enemyList[indexEnemy], enemy_Start_Position.position, enemy_Start_Position.rotation);
		
		_player.name = "@Player";
		_enemy.name = "@Enemy";
		
		player = _player.GetComponent<Controller>();
		enemy = _enemy.GetComponent<EnemyController>();
			
		StartCoroutine(UpdateTime());	
		
		StartCoroutine(CheckWinOrLose());
			
		yield return null;	
	}


	IEnumerator UpdateTime()
	{
		while (true)
		{
			if (!isBulletTime)
			{
				scaleTimeInGame = 1.0f;
			}
			else
			{
				scaleTimeInGame = 0.1f;
			}		
			yield return null;
		}
	}

	public IEnumerator CheckWinOrLose()
	{
		while (!isEnd)
		{
			if (player.equipment != null && enemy.stat != null)
			{
				// If both sides reach 0 HP in the same frame, neither branch runs and the loop
				// continues.
				if (player.equipment.status.currentHp > 0 && enemy.stat.currentHp <= 0)
				{
					SavePlayer.SaveStagePass(SavePlayer.LoadCurrentSelectStage(), 1);
					// The reward was stored when the stage was chosen; e.g. 100 money plus reward
					// 50 saves 150.
					SavePlayer.SaveMoney(SavePlayer.LoadMoney() + SavePlayer.LoadReward());
					UIManager.instance.FadeBlack(3.0f, backToSceneName);
					isEnd = true;
					
				}else
				if (player.equipment.status.currentHp <= 0 && enemy.stat.currentHp > 0)
				{
					// Saving 0 cannot undo an earlier pass, since SaveStagePass writes only while
					// the stored value is 0.
					SavePlayer.SaveStagePass(SavePlayer.LoadCurrentSelectStage(), 0);
					UIManager.instance.FadeBlack(3.0f, backToSceneName);
					isEnd = true;
				}
			}	
			yield return null;
		}
	}

	
	public void ActiveBulletTime(float duration)
	{
		StopCoroutine(WaitBulletTime(0));
		StartCoroutine(WaitBulletTime(duration));
	}

	IEnumerator WaitBulletTime(float duration)
	{
		isBulletTime = true;
		yield return new WaitForSeconds(duration);
		isBulletTime = false;
	}
}
