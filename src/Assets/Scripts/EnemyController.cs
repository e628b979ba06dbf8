/*
 * Runs the enemy. Start gets its Animator and Status, polls for the player by name, then starts a
 * loop that waits a random delay and attacks in a random direction. Each attack starts the
 * animation at a reduced speed and ramps it back up to 1. The Normal, Block, Brake and Stunt
 * states decide how GetDamage treats an incoming hit. The player's perfect dodge or block stops
 * every coroutine here and runs WaitBrakeToStuntState, and the Stunt timer's end restarts the
 * attack loop.
 */
using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour {

    public string findPlayerName;
    [Range(0.1f,1f)]    
    public float speedStartAnimationAttack;
    public float minDeleyAttack;
    public float maxDeleyAttack;
    public float stuntDuration;
    public GameObject pointDamageEffect;
    [HideInInspector]
    public float speedAnimation;
    [HideInInspector]
    public StatusState status;
    [HideInInspector]
    public bool isBrakeAction;
    [HideInInspector]
    public Animator animator;
    [HideInInspector]
    public Controller playerControl;
    [HideInInspector]
    public Status stat;
    [HideInInspector]
    public TouchHandle.DirectionTouch directionAttack;

    /// <summary>
    /// Time spent in the current block. GetDamage zeroes it on each blocked hit, so a hit 3 s into
    /// a 4 s block pushes the end to 7 s.
    /// </summary>
    float deleyBlockToNormal;

	// Use this for initialization
	public void Start () {
        animator = GetComponent<Animator>();
        stat = GetComponent<Status>();
        StartCoroutine(FindPlayer());
	}
    public void Update()
    {
        UpdateSpeedAnimation();
        CheckDeadStat();
    }

    public void UpdateSpeedAnimation()
    {
        animator.speed = speedAnimation * GameManager.instance.scaleTimeInGame;
    }

    public void CheckDeadStat()
    {
        if(stat.currentHp <= 0 && status != StatusState.Dead)
        {
            // Stopping all coroutines ends the attack loop and any state timer, so none can bring
            // the enemy back from Dead.
            StopAllCoroutines();
            status = StatusState.Dead;
            animator.SetBool("IsDead", true);
            AnimationDirection.Instance.PlayDeadAnimation(animator);
            stat.currentHp = 0;
        }
    }

    public IEnumerator FindPlayer()
    {
        while(playerControl == null)
        {
            if (GameObject.Find(findPlayerName) != null)
                playerControl = GameObject.Find(findPlayerName).GetComponent<Controller>();
            yield return null;
        }

        StartCoroutine(RandomDirectionAttack());
    }

    IEnumerator RandomDirectionAttack()
    {
        // Random.Range on floats may return any value from minDeleyAttack to maxDeleyAttack.
        float randomTimeNextAttack = Random.Range(minDeleyAttack, maxDeleyAttack);
        Debug.Log("Deley Attack : " + randomTimeNextAttack);
        yield return new WaitForSeconds(randomTimeNextAttack);
        // Waits until the animator is in Idle and IsBlock is false before choosing the next
        // attack.
        while(!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") || animator.GetBool("IsBlock"))
        {           
            yield return null;
        }
        // The integer Random.Range excludes its maximum, so values 1 through 8 are cast; enum
        // value 0 is never picked.
        int randomDirection = Random.Range(1, 9);
        directionAttack = (TouchHandle.DirectionTouch)randomDirection;
        // When the player has no HP left, no attack is made, but the loop still reschedules.
        if (playerControl.equipment.status.currentHp > 0)
        {
            Attack(directionAttack);
        }

        // In Stunt the loop stops; WaitStuntToNomalState starts it again.
        if (status != StatusState.Stunt)
        {
            StartCoroutine(RandomDirectionAttack());
        }
    }

    IEnumerator IncreaseAnimateSpeed()
    {
        float power = 0.1f;
        while (speedAnimation < 1)
        {
            // Rises by 0.1 per scaled second. From 0.5 at scale 1, it takes 5 s to reach 1.
            speedAnimation += power * (Time.deltaTime * GameManager.instance.scaleTimeInGame);
            yield return null;
        }
    }

    /// <summary>
    /// Brake lasts for duration, then Stunt lasts for stuntDuration, then the enemy returns to
    /// Normal with the attack loop restarted.
    /// </summary>
    public IEnumerator WaitBrakeToStuntState(float duration)
    {
        status = StatusState.Brake;
        yield return new WaitForSeconds(duration);
        status = StatusState.Stunt;
        StartCoroutine(WaitStuntToNomalState(stuntDuration));
    }
    public IEnumerator WaitStuntToNomalState(float duration)
    {
        status = StatusState.Stunt;
        yield return new WaitForSeconds(duration);
        status = StatusState.Normal;
        StartCoroutine(RandomDirectionAttack());
    }

    public IEnumerator WaitBlockToNormalState(float duration)
    {
        deleyBlockToNormal = 0;
        while(deleyBlockToNormal < duration)
        {
            deleyBlockToNormal += Time.deltaTime;
            yield return null;
        }
        status = StatusState.Normal;
        // Ending a block also clears the bullet-time flag and restores full animation speed.
        GameManager.instance.isBulletTime = false;        
        speedAnimation = 1;
        animator.SetBool("IsBlock", false);
    }

    public void Attack(TouchHandle.DirectionTouch direction)
    {
        // UpdateSpeedAnimation multiplies by scaleTimeInGame again. At scale 0.5 with a 0.5 start,
        // the animator runs at 0.125.
        speedAnimation = speedStartAnimationAttack * GameManager.instance.scaleTimeInGame;
        AnimationDirection.Instance.PlayAttackAnimation(animator, direction);
        StartCoroutine(IncreaseAnimateSpeed());
    }

    public void SpawnEffectDamage(TouchHandle.DirectionTouch direction)
    {
        Debug.Log("Spawn Effect!!");
        // The prefab must have a ParticleSystem on its first child. Directions outside the four
        // pairs leave the prefab's own start rotation.
        GameObject effect = EffectManager.instance.PlayingEffect("SwipeEffect", pointDamageEffect.transform.position, pointDamageEffect.transform.rotation, transform);
        if (direction == TouchHandle.DirectionTouch.Right || direction == TouchHandle.DirectionTouch.Left)
        {
            effect.transform.GetChild(0).GetComponent<ParticleSystem>().startRotation = 0;
        }
        else if(direction == TouchHandle.DirectionTouch.Up || direction == TouchHandle.DirectionTouch.Down)
        {
            effect.transform.GetChild(0).GetComponent<ParticleSystem>().startRotation = 180;
        }
        else if(direction == TouchHandle.DirectionTouch.Up_Right || direction == TouchHandle.DirectionTouch.Down_Left)
        {
            effect.transform.GetChild(0).GetComponent<ParticleSystem>().startRotation = -45;
        }
        else if(direction == TouchHandle.DirectionTouch.Down_Right || direction == TouchHandle.DirectionTouch.Up_Left)
        {
            effect.transform.GetChild(0).GetComponent<ParticleSystem>().startRotation = 45;
        }
        Destroy(effect, 1);
    }

    /// <summary>
    /// The three ifs run in order, not as else-if. A hit in Normal while Idle switches to Block,
    /// and then the last block handles that same hit as blocked and makes the player recoil. In
    /// Brake, only the swipe effect plays.
    /// </summary>
    public void GetDamage(TouchHandle.DirectionTouch direction, int damage)
    {
        SpawnEffectDamage(direction);
        if(status == StatusState.Stunt)
        {
            SoundManager.instance.PlayingSound("Sword Hit Body", 1f);
            directionAttack = TouchHandle.DirectionTouch.Null;
            speedAnimation = 1 * GameManager.instance.scaleTimeInGame;
            AnimationDirection.Instance.PlayDamageAnimation(animator, direction);
            // Stunt uses a quarter of defense with integer division. Damage 20 and defense 8 give
            // 20 - 2 = 18; defense 3 gives 3/4 = 0, so the full 20.
            int finalDamage = (damage - (stat.defense / 4));
            if (finalDamage <= 0)
            {
                finalDamage = 1;
            }
            stat.currentHp -= finalDamage;
            GameObject spawnTextDamage = EffectManager.instance.PlayingEffect("TextDamageEnemy", Vector3.zero, Quaternion.identity, null);
            spawnTextDamage.GetComponent<UnityEngine.UI.Text>().text = "-" + finalDamage;
        }
        if (status == StatusState.Normal)
        {
            SoundManager.instance.PlayingSound("Sword Hit Body", 1f);
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                status = StatusState.Block;
                StartCoroutine(WaitBlockToNormalState(4));
            }
            // Only reached when not in Idle. Full defense applies with a floor of 1, so damage 20
            // and defense 8 give 12.
            if(status != StatusState.Block)
            {
                int finalDamage = (damage - stat.defense);                
                if(finalDamage <= 0)
                {
                    finalDamage = 1;
                }
                stat.currentHp -= finalDamage;
                GameObject spawnTextDamage = EffectManager.instance.PlayingEffect("TextDamageEnemy", Vector3.zero, Quaternion.identity, null);
                spawnTextDamage.GetComponent<UnityEngine.UI.Text>().text = "-" + finalDamage;
            }
        }
        if (status == StatusState.Block)
        {
            SoundManager.instance.PlayingSound("Sword Hit Block", 1f);
            directionAttack = TouchHandle.DirectionTouch.Null;
            deleyBlockToNormal = 0;
            speedAnimation = 1 * GameManager.instance.scaleTimeInGame;

            animator.SetBool("IsBlock", true);
            // Restarts BlockDamage from its first frame on every blocked hit.
            animator.Play("BlockDamage", 0, 0);
            // The player's own attack direction sets the direction of its recoil.
            playerControl.GetBlock(playerControl.directionAttack);
        }
    }
}
