/*
 * Plays fighter animator states from their start on layer 0, building each name from the action
 * and a DirectionTouch, as Attack_Up for Up. The Instance getter makes one shared object on first
 * use.
 */
using UnityEngine;

public class AnimationDirection {

	private static AnimationDirection instance;

	public static AnimationDirection Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AnimationDirection();
			}
			return instance;
		}
	}

	public void PlayAttackAnimation(Animator animator, TouchHandle.DirectionTouch direction)
	{
		animator.Play("Attack_" + direction, 0, 0);
	}

	public void PlayDamageAnimation(Animator animator, TouchHandle.DirectionTouch direction)
	{
		animator.Play("Damage_" + direction, 0, 0);
	}

	public void PlayReflectAnimation(Animator animator, TouchHandle.DirectionTouch direction)
	{
		animator.Play("Reflect_" + direction, 0, 0);
	}

	public void PlayBlockAnimation(Animator animator)
	{
		animator.Play("BlockDamage", 0, 0);
	}

	public void PlayDeadAnimation(Animator animator)
	{
		animator.Play("Dead", 0, 0);
	}
}
