/*
 * Turns a swipe from an old to a current touch position into one of eight directions. It compares
 * the horizontal or vertical distance against distanceActive and checks the swipe's angle, then
 * passes any non-Null result to the optional callback.
 */
using UnityEngine;

public class TouchHandle : MonoBehaviour {
	
	public delegate void FunctionHandle(DirectionTouch directionTouch);

	public enum DirectionTouch{
		Null,
		Up,
		Down,
		Left,
		Right,
		Up_Left,
		Up_Right,
		Down_Left,
		Down_Right
	}

	/// <summary>
	/// Gives the angle in degrees between the swipe and the horizontal from atan of dy/dx, so it
	/// stays within -90..90 and is the same for opposite swipes. For example, (0,0) to (-10,10) and
	/// (0,0) to (10,-10) both give -45.
	/// </summary>
	public static float GetAngle(Vector3 from, Vector3 to){
		Vector3 v2 = Vector3.zero;
		v2.x = to.x;
		v2.y = from.y;
		float gy = to.y - v2.y;
		float gx = v2.x - from.x;
		float tangen = gy / gx;
		return RadToDegree (Mathf.Atan(tangen));

	}
	
	public static float RadToDegree(float radian){
		return radian * 180f / Mathf.PI;
	}

	public static DirectionTouch GetTouchDirection(Vector3 oldPositionTouch, Vector3 currentPositionTouch, float distanceActive, FunctionHandle callBackFunction){
		float angle = GetAngle (oldPositionTouch, currentPositionTouch);
		DirectionTouch dT = DirectionTouch.Null;

		// Horizontal checks come first, so a swipe with more than distanceActive of x movement is
		// judged only here. For example, dx 20 and dy 100 with distanceActive 10 gives about 78.7
		// degrees and returns Null. Angles of exactly 22.5 or 67.5 also return Null.
		if (currentPositionTouch.x - oldPositionTouch.x > distanceActive) {
			if(angle < 22.5 && angle > -22.5){
				dT = DirectionTouch.Right;
			}else if(angle > 22.5 && angle < 67.5){
				dT = DirectionTouch.Up_Right;
			}else if(angle < -22.5 && angle > -67.5){
				dT = DirectionTouch.Down_Right;
			}
		}else if (currentPositionTouch.x - oldPositionTouch.x < -distanceActive) {
			if(angle < 22.5 && angle > -22.5){
				dT = DirectionTouch.Left;
			}else if(angle < -22.5 && angle > -67.5){
				// For leftward swipes the angle's sign is flipped, so a negative angle means
				// upward; (0,0) to (-10,10) gives -45 and becomes Up_Left.
				dT = DirectionTouch.Up_Left;
			}else if(angle > 22.5 && angle < 67.5){
				dT = DirectionTouch.Down_Left;
			}
		}else if(currentPositionTouch.y - oldPositionTouch.y > distanceActive){
			// A swipe with no x movement at all matches neither inner branch and returns Null.
			if(currentPositionTouch.x - oldPositionTouch.x > 0){
				if(angle > 67.5 && angle <= 90){
					dT = DirectionTouch.Up;
				}
			}else if(currentPositionTouch.x - oldPositionTouch.x < 0){
				if(angle < -67.5 && angle >= -89){
					dT = DirectionTouch.Up;
				}
			}
		}else if(currentPositionTouch.y - oldPositionTouch.y < -distanceActive){
			if(currentPositionTouch.x - oldPositionTouch.x > 0){
				if(angle > -89 && angle < -67.5){
					dT = DirectionTouch.Down;
				}
			}else if(currentPositionTouch.x - oldPositionTouch.x < 0){
				if(angle > 67.5 && angle < 89){
					dT = DirectionTouch.Down;
				}
			}
		}
				
		if (callBackFunction != null) {
			if(dT != DirectionTouch.Null){
				callBackFunction(dT);
			}
		}

		return dT;
	}
}
