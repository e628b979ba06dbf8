/*
 * Each component starts an endless ping-pong iTween on its own object at startup, one moving it
 * along x, the other rotating it about x.
 */
using UnityEngine;

//Making use of the ease types.

public class MoveSample : MonoBehaviour
{
	void Start()
	{
	    iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}
public class RotateSample : MonoBehaviour
{
	void Start()
	{
	    iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
