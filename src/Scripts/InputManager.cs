using UnityEngine;
using System.Collections;


/// <summary>
/// Turns UI button presses into short-lived flags: each Enter method sets its flag and a coroutine
/// clears it a frame later, so scripts polling the static instance see one press only briefly.
/// </summary>
public class InputManager : MonoBehaviour {

	public enum ButtonStat
	{
		BtnEvadeLeft, BtnEvadeRight, BtnBlock
	}


	public static InputManager instance;
	
	public bool btnEvadeLeft;
	public bool btnEvadeRight;
	public bool btnBlock;

	void Start () {
		instance = this;
	}
	
	public void EnterEvadeLeft()
	{
		StartCoroutine(CancelButton(ButtonStat.BtnEvadeLeft));
	}

	public void EnterEvadeRight()
	{
		StartCoroutine(CancelButton(ButtonStat.BtnEvadeRight));
	}

	public void EnterBlock()
	{
		StartCoroutine(CancelButton(ButtonStat.BtnBlock));
	}

	IEnumerator CancelButton(ButtonStat btnStat)
	{
		if (btnStat == ButtonStat.BtnEvadeLeft)
		{
			btnEvadeLeft = true;
		}else 
		if (btnStat == ButtonStat.BtnEvadeRight)
		{
			btnEvadeRight = true;
		}else
		if (btnStat == ButtonStat.BtnBlock)
		{
			btnBlock = true;
		}

		// Coroutines resume after Update, so every Update in the next frame still reads the flag
		// as true before it is cleared below.
		yield return null;
		
		if (btnStat == ButtonStat.BtnEvadeLeft)
		{
			btnEvadeLeft = false;
		}else 
		if (btnStat == ButtonStat.BtnEvadeRight)
		{
			btnEvadeRight = false;
		}else
		if (btnStat == ButtonStat.BtnBlock)
		{
			btnBlock = false;
		}
	}
}
