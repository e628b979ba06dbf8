/*
 * Runs the player's fighting: touch swipes become directional attacks, and UI buttons trigger
 * evades or a block. Start loads equipment, which fills equipment.status, then polls for the enemy
 * by name. Each frame sets the animator speed and checks for death. Input is read only in the
 * Normal state and while isBrakeAction is false. GetDamage, called with an enemy hit, picks a
 * dodge, block or damage outcome from the current animator state. Enough dodges or blocks in a row
 * trigger bullet time, lock input for 2 s, and push the enemy into Brake and then Stunt.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Controller : MonoBehaviour {

    /// <summary>
    /// Counts of dodges or blocks in a row that trigger the perfect response. A hit taken resets
    /// the counters.
    /// </summary>
    public int amountPerfectDodge;
    public int amountPerfectBlock;
    public int amountPerfectParry;
    public string findEnemyName;
    [HideInInspector]
    public float speedAnimation;
    /// <summary>
    /// While true, Update skips all input. A perfect dodge or block sets it, and
    /// WaitCancelBrakeAction clears it after the given duration.
    /// </summary>
    [HideInInspector]
    public bool isBrakeAction;
    [HideInInspector]
    public TouchHandle.DirectionTouch directionAttack;
    /// <summary>
    /// Gates swipe reading. OnDirectionFinish clears it once an attack starts, and
    /// WaitDeleyToNormal sets it again.
    /// </summary>
    [HideInInspector]
    public bool isActiveGetDirection;
    [HideInInspector]
    public EnemyController enemyControl;
    [HideInInspector]
    public bool isDownTouch;
    [HideInInspector]
    public Equipment equipment;
    Vector3 oldPositionTouch;
    Animator animator;

    int countDodge;
    int countBlock;
    [HideInInspector]
    public int countParry;

    public StatusState statusState;

	// Use this for initialization
	public void Start () {

        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }

        if (equipment == null)
        {
            equipment = GetComponent<Equipment>();
        }

        // Must run before Update, because CheckDeadStat and GetDamage read equipment.status.
        equipment.LoadEquipment();

        StartCoroutine(FindEnemy());
        statusState = StatusState.Normal;
        speedAnimation = 1;
        isActiveGetDirection = true;
	}

    public void Update()
    {
        UpdateSpeedAnimation();
        CheckDeadStat();

        // TakeDamage and Dead both block input until WaitDeleyToNormal returns the state to
        // Normal.
        if (statusState == StatusState.Normal && !isBrakeAction)
        {
            TouchAction();
            ButtonAction();
        }
    }

    public void CheckDeadStat()
    {
        // The Dead check makes this run once. StopAllCoroutines also halts pending
        // WaitDeleyToNormal and WaitCancelBrakeAction, so they cannot set the state back to
        // Normal.
        if (equipment.status.currentHp <= 0 && statusState != StatusState.Dead)
        {
            StopAllCoroutines();
            statusState = StatusState.Dead;
            animator.SetBool("IsDead", true);
            AnimationDirection.Instance.PlayDeadAnimation(animator);
            // Clamps overkill, so -3 HP is shown as 0.
            equipment.status.currentHp = 0;
        }
    }

    public IEnumerator FindEnemy()
    {
        // Polls once per frame until an object with that name has an EnemyController.
        while (enemyControl == null)
        {
            if (GameObject.Find(findEnemyName) != null)
                enemyControl = GameObject.Find(findEnemyName).GetComponent<EnemyController>();
            yield return null;
        }
    }

    public void TouchAction()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The press origin stays fixed for the whole drag, so the direction is measured from
            // where the touch began.
            oldPositionTouch = Input.mousePosition;
            isDownTouch = true;
        }

        if (isDownTouch && Input.GetMouseButton(0) && isActiveGetDirection)
        {
            directionAttack = TouchHandle.GetTouchDirection(oldPositionTouch, Input.mousePosition, 10, OnDirectionFinish);

        }
    }

    public void ButtonAction()
    {
        // The bools are cleared every frame, so each one stays true only while its button is
        // reported and the animator is in Idle. Left evade wins over right, and right over block.
        animator.SetBool("EvedeLeft", false);
        animator.SetBool("EvedeRight", false);
        animator.SetBool("Block", false);
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            if (InputManager.instance.btnEvadeLeft)
            {
                animator.SetBool("EvedeLeft", true);
            }
            else if (InputManager.instance.btnEvadeRight)
            {
                animator.SetBool("EvedeRight", true);
            }
            else if (InputManager.instance.btnBlock)
            {
                animator.SetBool("Block", true);
            }
        }
    }
    public void UpdateSpeedAnimation()
    {
        // Multiplies by the global time scale; speedAnimation 1 with scale 0.2 gives animator
        // speed 0.2.
        animator.speed = speedAnimation * GameManager.instance.scaleTimeInGame;
    }

    /// <summary>
    /// Callback from TouchHandle once a swipe direction is settled.
    /// </summary>
    public void OnDirectionFinish(TouchHandle.DirectionTouch directionTouch)
    {
        AnimationDirection.Instance.PlayAttackAnimation(animator, directionTouch);
        isActiveGetDirection = false;
        isDownTouch = false;
    }
    
    /// <summary>
    /// Evading left dodges every attack except those from the right-hand directions, which still
    /// hit; evading right mirrors this. In BlockLoop with block points left, the points drop by
    /// damage minus defense, never less than 0. For example, damage 20, defense 5 and block 30
    /// leave 15 and show a block. With block 10 it would go to -5, so it is clamped to 0 and the
    /// full hit goes through DoDamage. Any other animator state takes the hit.
    /// </summary>
    public void GetDamage(TouchHandle.DirectionTouch direction, int damage)
    {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("EvedeLeft"))
        {
            if (direction == TouchHandle.DirectionTouch.Right || direction == TouchHandle.DirectionTouch.Down_Right || direction == TouchHandle.DirectionTouch.Up_Right)
            {
                DoDamage(direction, damage);
            }
            else
            {
                Debug.Log("Dodge Effect");
                DoDodge();
            }
        }
        else if (animator.GetCurrentAnimatorStateInfo(0).IsName("EvedeRight"))
        {
            if (direction == TouchHandle.DirectionTouch.Left || direction == TouchHandle.DirectionTouch.Down_Left || direction == TouchHandle.DirectionTouch.Up_Left)
            {
                DoDamage(direction, damage);
            }
            else
            {
                Debug.Log("Dodge Effect");
                DoDodge();
            }
        }
        else if (animator.GetCurrentAnimatorStateInfo(0).IsName("BlockLoop"))
        {
            // Block points at exactly 0 fall through to the full hit.
            if (equipment.status.block > 0)
            {
                CameraFollow.instance.ShakeDirection(direction, 0.3f, 1, 5);
                AnimationDirection.Instance.PlayBlockAnimation(animator);
                Debug.Log("Block Effect");
                int blockDamage = (damage - equipment.status.defense);
                if (blockDamage <= 0)
                {
                    blockDamage = 0;
                }
                equipment.status.block -= blockDamage;
                if(equipment.status.block < 0)
                {
                    equipment.status.block = 0;
                    DoDamage(direction, damage);
                }
                else
                {
                    DoBlock(blockDamage);
                }
            }
            else
            {
                DoDamage(direction, damage);
            }
        }
        else
        {
            DoDamage(direction, damage);
        }
    }

    private void DoDodge()
    {
        // At amountPerfectDodge, the player's input locks for 2 s under 2 s of bullet time. All
        // enemy coroutines stop, including its attack loop, and the enemy goes through Brake into
        // Stunt, which restarts its attacks.
        countDodge++;
        if (countDodge >= amountPerfectDodge)
        {
            isBrakeAction = true;
            GameManager.instance.ActiveBulletTime(2);
            CancelBrakeAction(2);
            enemyControl.StopAllCoroutines();
            enemyControl.StartCoroutine(enemyControl.WaitBrakeToStuntState(2));
            enemyControl.isBrakeAction = false;
            countDodge = 0;
            EffectManager.instance.PlayingEffect("TextPerfectDodge", Vector3.zero, Quaternion.identity, null);
        }
    }

    private void DoBlock(int damage)
    {
        SoundManager.instance.PlayingSound("Sword Hit Block", 1f);
        countBlock++;
        // Needs an effect named TextDamageBlock with a Text component, because a missing name
        // returns null here.
        GameObject spawnTextDamage = EffectManager.instance.PlayingEffect("TextDamageBlock", Vector3.zero, Quaternion.identity, null);
        spawnTextDamage.GetComponent<Text>().text = "-" + damage;

        if (countBlock >= amountPerfectBlock)
        {
            isBrakeAction = true;
            // Plays the reflect on the enemy in the direction of its current attack.
            AnimationDirection.Instance.PlayReflectAnimation(enemyControl.animator, enemyControl.directionAttack);
            
            GameManager.instance.ActiveBulletTime(2);
            CancelBrakeAction(2);
            enemyControl.StopAllCoroutines();
            enemyControl.StartCoroutine(enemyControl.WaitBrakeToStuntState(2));
            enemyControl.isBrakeAction = false;
            countBlock = 0;
            EffectManager.instance.PlayingEffect("TextPerfectBlock", Vector3.zero, Quaternion.identity, null);
        }
    }

    /// <summary>
    /// Does nothing once HP is 0. Otherwise it resets all three combo counters and sets TakeDamage,
    /// which blocks input until WaitDeleyToNormal.
    /// </summary>
    private void DoDamage(TouchHandle.DirectionTouch direction,int damage)
    {
        if (equipment.status.currentHp > 0)
        {
            SoundManager.instance.PlayingSound("Sword Hit Body", 1f);
            statusState = StatusState.TakeDamage;
            countBlock = 0;
            countDodge = 0;
            countParry = 0;
            CameraFollow.instance.ShakeDirection(direction, 0.3f, 1, 5);
            AnimationDirection.Instance.PlayDamageAnimation(animator, direction);
            StartCoroutine(WaitDeleyToNormal());
            // Defense is subtracted with a floor of 1. Damage 20 with defense 5 takes 15; damage 8
            // with defense 10 takes 1.
            int finalDamage = damage - (equipment.status.defense);
            if (finalDamage <= 0)
            {
                finalDamage = 1;
            }
            equipment.status.currentHp -= finalDamage;
            GameObject spawnTextDamage = EffectManager.instance.PlayingEffect("TextDamagePlayer", Vector3.zero, Quaternion.identity, null);
            spawnTextDamage.GetComponent<Text>().text = "-" + finalDamage;
        }
    }

    /// <summary>
    /// Called by the enemy when it blocks the player's hit. The player recoils and is locked the
    /// same way as after damage.
    /// </summary>
    public void GetBlock(TouchHandle.DirectionTouch direction)
    {

        statusState = StatusState.TakeDamage;
        CameraFollow.instance.ShakeDirection(direction, 0.3f, 1, 5);
        AnimationDirection.Instance.PlayReflectAnimation(animator, direction);
        StartCoroutine(WaitDeleyToNormal());
    }

    public void CancelBrakeAction(float duration)
    {
        StartCoroutine(WaitCancelBrakeAction(duration));
    }

    IEnumerator WaitCancelBrakeAction(float duration)
    {
        yield return new WaitForSeconds(duration);
        isBrakeAction = false;
    }

    IEnumerator WaitDeleyToNormal()
    {
        // Uses the length of the state the animator reports when the coroutine starts, minus 0.5
        // s.
        yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length - 0.5f);
        statusState = StatusState.Normal;
        isActiveGetDirection = true;
    }
}
