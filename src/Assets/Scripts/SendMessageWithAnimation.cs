/*
 * Combat hooks that act through whichever of EnemyController or Controller sits on the same
 * object; a branch whose component is missing does nothing. CanBrakeAction and CancelBrakeAction
 * open and close the enemy's brake window. PlayerBrakeAction has effect only while the opponent's
 * window is open and the two attack directions counter each other, as IsParry decides. A counter
 * sets isParry, which makes the next SendDamageToTarget on this same component skip the enemy's
 * hit once and clear the flag. When countParry reaches amountPerfectParry, the counter becomes a
 * perfect parry that stuns the enemy.
 */
using UnityEngine;

public class SendMessageWithAnimation : MonoBehaviour {

	private EnemyController enemyControl;
	private Controller playerControl;

	private bool isParry;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		enemyControl = GetComponent<EnemyController> ();
		playerControl = GetComponent<Controller> ();
	}
	
	// Enemy animation function 
	//-----------------------------------------------------------------------------------------------------------------------
	public void CanBrakeAction(){
		if (enemyControl != null) {
			enemyControl.isBrakeAction = true;
		}
	}
	
	public void CancelBrakeAction(){
		if (enemyControl != null) {
			enemyControl.isBrakeAction = false;
		}
	}
	
	public void SendDamageToTarget(){
		if (enemyControl != null) {
			if(!isParry){
				// Applies the enemy's own attack direction and stat.attack to the player it is
				// linked to.
				enemyControl.playerControl.GetDamage (enemyControl.directionAttack, enemyControl.stat.attack);
			}else {
				isParry = false;
			}
		}
		
		if (playerControl != null) {
			// The player's hit on the enemy has no parry check.
			playerControl.enemyControl.GetDamage (playerControl.directionAttack, playerControl.equipment.status.attack);
		}
	}

	
	//-----------------------------------------------------------------------------------------------------------------------
	
	// Player animation function 
	//-----------------------------------------------------------------------------------------------------------------------
	
	public void PlayerCanSwipe(){
		if (playerControl != null) {
			playerControl.isActiveGetDirection = true;
		}
	}
	
	public void PlaySound(string name){
		SoundManager.instance.PlayingSound (name, 1f);
	}

	public void PlayerBrakeAction(){
		if (playerControl != null) {
			if(playerControl.enemyControl.isBrakeAction){
				if(IsParry(playerControl.directionAttack, playerControl.enemyControl.directionAttack)){
					Debug.Log("Parry");
					isParry = true;
					playerControl.countParry ++;
					SoundManager.instance.PlayingSound ("Sword Hit Block", 1);

					if(playerControl.countParry >= playerControl.amountPerfectParry){
						playerControl.isBrakeAction = true;
						GameManager.instance.ActiveBulletTime(2);
						playerControl.CancelBrakeAction (2f);
						// All of the enemy's running coroutines are stopped before the two-second
						// stun wait starts; the other order would stop the stun wait too.
						playerControl.enemyControl.StopAllCoroutines();
						playerControl.enemyControl.StartCoroutine(playerControl.enemyControl.WaitBrakeToStuntState(2));
						AnimationDirection.Instance.PlayReflectAnimation(playerControl.enemyControl.animator, playerControl.enemyControl.directionAttack);
						playerControl.enemyControl.isBrakeAction = false;
						playerControl.countParry = 0;
						// Cleared only after PlayReflectAnimation above has used it, so the
						// reflect call must stay ahead of this reset.
						playerControl.enemyControl.directionAttack = TouchHandle.DirectionTouch.Null;
						EffectManager.instance.PlayingEffect("TextPerfectParry", Vector3.zero, Quaternion.identity, null);
					}else {
						GameManager.instance.ActiveBulletTime(1);
						AnimationDirection.Instance.PlayReflectAnimation(playerControl.enemyControl.animator, playerControl.enemyControl.directionAttack);
						playerControl.enemyControl.directionAttack = TouchHandle.DirectionTouch.Null;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Enemy Up or Down needs the opposite vertical direction, and Left or Right needs the same
	/// direction. A diagonal needs the same side with the opposite vertical half, so enemy
	/// Down_Left needs Up_Left. Any other pair, Null included, returns false.
	/// </summary>
	public bool IsParry(TouchHandle.DirectionTouch playerDirectionAttack, TouchHandle.DirectionTouch enemyDirectionAttack){
		if (enemyDirectionAttack == TouchHandle.DirectionTouch.Down && playerDirectionAttack == TouchHandle.DirectionTouch.Up) {
			Debug.Log("Parry Effect");
			return true;
		} else if (enemyDirectionAttack == TouchHandle.DirectionTouch.Up && playerDirectionAttack == TouchHandle.DirectionTouch.Down) {
			return true;
		} else if (enemyDirectionAttack == TouchHandle.DirectionTouch.Left && playerDirectionAttack == TouchHandle.DirectionTouch.Left) {
			return true;
		} else if (enemyDirectionAttack == TouchHandle.DirectionTouch.Right && playerDirectionAttack == TouchHandle.DirectionTouch.Right) {
			return true;
		} else if (enemyDirectionAttack == TouchHandle.DirectionTouch.Down_Left && playerDirectionAttack == TouchHandle.DirectionTouch.Up_Left) {
			return true;
		} else if (enemyDirectionAttack == TouchHandle.DirectionTouch.Up_Right && playerDirectionAttack == TouchHandle.DirectionTouch.Down_Right) {
			return true;
		} else if (enemyDirectionAttack == TouchHandle.DirectionTouch.Down_Right && playerDirectionAttack == TouchHandle.DirectionTouch.Up_Right) {
			return true;
		} else if (enemyDirectionAttack == TouchHandle.DirectionTouch.Up_Left && playerDirectionAttack == TouchHandle.DirectionTouch.Down_Left) {
			return true;
		}else {
			return false;
		}
	}
}
