/*
 * Holds one character's stat numbers as public fields, with no logic of its own.
 */
using UnityEngine;

public class Status : MonoBehaviour {

	public int hp;
	public int currentHp;
	public int attack;
	public int defense;
	public int block;
}
