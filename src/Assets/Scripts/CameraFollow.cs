/*
 * Moves this camera toward a fixed offset from the object named by nameRootPlayer, and turns it to
 * face the midpoint between that object and the one named by nameRootEnemy. Setup waits 0.1 s
 * through Invoke, then looks both objects up by name and starts a per-frame coroutine. If either
 * object is missing, that coroutine ends at once and the camera never moves. ShakeDirection sets a
 * per-axis amplitude from a swipe direction. WaitShake then swings offsetLookAt along a sine wave
 * and eases it back to zero, and the rotation step reads that value each frame.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : MonoBehaviour
{
    public string nameRootPlayer;
    public string nameRootEnemy;
    public Vector3 offset;
    public Vector3 offsetLookAt;
    /// <summary>
    /// Shake amplitude per axis. Only the axes that the chosen direction writes are changed, so
    /// values left by an earlier call stay in the other axis.
    /// </summary>
    private Vector3 offsetLookAtRandom;
    /// <summary>
    /// Used as a per-second rate for Lerp/Slerp and drifts toward maxDamping over time.
    /// </summary>
    public float damping;
    public float maxDamping;
    private GameObject pointRootPlayer;
    private GameObject pointRootEnemy;
    /// <summary>
    /// Assigned in Start, so it is null until this component's Start has run.
    /// </summary>
    public static CameraFollow instance;

    void Start()
    {
        this.Invoke("Init", 0.1f);
        instance = this;
    }

    void Init()
    {

        pointRootPlayer = GameObject.Find(nameRootPlayer);
        pointRootEnemy = GameObject.Find(nameRootEnemy);
        StartCoroutine(UpdateCamera());
    }

    IEnumerator UpdateCamera()
    {
        bool isWorking = true;
        // The objects are checked only once, so an object created after Init is never picked up.
        if (pointRootEnemy == null || pointRootPlayer == null)
        {
            isWorking = false;
        }

        while (isWorking)
        {

            // Rotation is set before position each frame, so the look direction uses last frame's
            // camera position.
            SetCameraRotation();
            SetCameraPosition();
            yield return null;
        }
    }

    void SetCameraPosition()
    {
        // Moves damping a deltaTime fraction of the way to maxDamping. For example, damping 1,
        // maxDamping 5 and deltaTime 0.02 give 1 + 4·0.02 = 1.08.
        damping = Mathf.Lerp(damping, maxDamping, Time.deltaTime);

        // Vector3.Lerp clamps t at 1, so once damping·smoothDeltaTime reaches 1 the camera snaps
        // straight onto the target.
        transform.position = Vector3.Lerp(transform.position, pointRootPlayer.transform.position + offset, damping * Time.smoothDeltaTime);

    }

    void SetCameraRotation()
    {
        // Aims at the player/enemy midpoint shifted by the current shake offset, rotating a
        // damping·deltaTime fraction per frame.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(PointLookAt(pointRootPlayer.transform.position, pointRootEnemy.transform.position) + offsetLookAt - transform.position), damping * Time.deltaTime);
    }
    Vector3 PointLookAt(Vector3 myPos, Vector3 enemyPos)
    {
        // Midpoint of the two positions; for example, (0,0,0) and (0,0,10) give (0,0,5).
        return (myPos + enemyPos) / 2;
    }

    public void ShakeDirection(TouchHandle.DirectionTouch direction, float power, float duration, float frequency)
    {
        // Only the magnitude is used, since each branch sets the sign from the direction.
        if (power < 0)
        {
            power *= -1;
        }
        if (direction == TouchHandle.DirectionTouch.Up)
        {
            offsetLookAtRandom.y = power;
        }
        else if (direction == TouchHandle.DirectionTouch.Down)
        {
            offsetLookAtRandom.y = -power;
        }
        else if (direction == TouchHandle.DirectionTouch.Left)
        {
            offsetLookAtRandom.x = power;
        }
        else if (direction == TouchHandle.DirectionTouch.Right)
        {
            offsetLookAtRandom.x = -power;
        }
        else if (direction == TouchHandle.DirectionTouch.Down_Left)
        {
            // Diagonals split the power, half on each axis; power 0.3 gives ±0.15 for both x and
            // y.
            offsetLookAtRandom.y = -power * 0.5f;
            offsetLookAtRandom.x = power * 0.5f;
        }
        else if (direction == TouchHandle.DirectionTouch.Down_Right)
        {
            offsetLookAtRandom.y = -power * 0.5f;
            offsetLookAtRandom.x = -power * 0.5f;
        }
        else if (direction == TouchHandle.DirectionTouch.Up_Left)
        {
            offsetLookAtRandom.y = power * 0.5f;
            offsetLookAtRandom.x = power * 0.5f;
        }
        else if (direction == TouchHandle.DirectionTouch.Up_Right)
        {
            offsetLookAtRandom.y = power * 0.5f;
            offsetLookAtRandom.x = -power * 0.5f;
        }
        // Each call starts its own coroutine, and all of them write the same offsetLookAt.
        StartCoroutine(WaitShake(duration, frequency));
    }

    IEnumerator WaitShake(float duration, float frequency)
    {
        float count = 0.0f;
        float countSin = 0;
        while (count < duration)
        {
            // The phase grows by frequency radians per second. With frequency 5 and duration 1,
            // the sine covers about 0.8 of a cycle.
            countSin += frequency * Time.deltaTime;
            offsetLookAt.x = Mathf.Sin(countSin) * offsetLookAtRandom.x;
            offsetLookAt.y = Mathf.Sin(countSin) * offsetLookAtRandom.y;
            count += Time.deltaTime;
            yield return null;
        }
        // After the timed swing, the offset eases back at a quarter of the damping rate.
        while (offsetLookAt != Vector3.zero)
        {
            offsetLookAt = Vector3.Lerp(offsetLookAt, Vector3.zero, (damping / 4) * Time.deltaTime);
            // Lerp alone only approaches zero, so this snap below 0.02 lets the loop end.
            if (Vector3.Distance(offsetLookAt, Vector3.zero) < 0.02f)
            {
                offsetLookAt = Vector3.zero;
            }
            yield return null;

        }
    }
}
