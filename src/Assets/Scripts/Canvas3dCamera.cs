/*
 * Keeps this orthographic camera, also in edit mode, 300 units behind the canvas's anchored
 * position, and sets its size from that anchored y.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Canvas3dCamera : MonoBehaviour
{

    public RectTransform rootCanvas;

    // Update is called once per frame
    public void Update()
    {
        // The camera is only touched when its size differs from the anchored y.
        if (GetComponent<Camera>().orthographicSize != rootCanvas.anchoredPosition.y)
        {
            transform.position = rootCanvas.anchoredPosition3D - Vector3.forward * 300f;
            GetComponent<Camera>().orthographicSize = rootCanvas.anchoredPosition3D.y;
        }
	}
}
