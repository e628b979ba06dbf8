using UnityEngine;

/// <summary>
/// Lays out the children in a row or column at startup. Child 0 is the reference and stays put;
/// every other child copies its anchors and size and is offset by i times space, downward for
/// Vertical and rightward for Horizontal. When a child passes the rootCanvas size, this object's
/// own size is enlarged. Layout runs only once, in Start.
/// </summary>
public class UIGrid : MonoBehaviour {

	public enum Direct{
		Vertical,
		Horizontal
	}

	public RectTransform rootCanvas;
	public Direct direct;
	public float space;

	RectTransform mRectTrans;
	void Start () {
		mRectTrans = GetComponent<RectTransform> ();
		SetObject ();
	}

	void SetObject(){
		for (int i=0; i< transform.childCount; i++) {
			if(i != 0){
				RectTransform refRectTrans = transform.GetChild(0).GetComponent<RectTransform>();
				RectTransform myRectTrans = transform.GetChild(i).GetComponent<RectTransform>();

				myRectTrans.anchorMin = new Vector2(refRectTrans.anchorMin.x, refRectTrans.anchorMin.y);
				myRectTrans.anchorMax = new Vector2(refRectTrans.anchorMax.x, refRectTrans.anchorMax.y);
				myRectTrans.position = refRectTrans.position;
				myRectTrans.anchoredPosition3D = Vector3.zero;
				myRectTrans.anchoredPosition = Vector2.zero;
				myRectTrans.sizeDelta = refRectTrans.sizeDelta;

				if(direct == Direct.Vertical){
					myRectTrans.anchoredPosition3D = new Vector2 (refRectTrans.anchoredPosition3D.x, refRectTrans.anchoredPosition3D.y + (i * space));
					// This overwrites the x and y just set, so the net offset is downward; ref y
					// -20, space 50 and i 3 give y -170.
					myRectTrans.anchoredPosition = new Vector2 (refRectTrans.anchoredPosition.x, refRectTrans.anchoredPosition.y + (-i * space));

					if(myRectTrans.anchoredPosition3D.y < -rootCanvas.sizeDelta.y){
						// For example, ref y -20, space 50, canvas height 300 and i 7 give y -370,
						// below -300, so the height becomes -(-370 + 300 - 20) = 90.
						mRectTrans.sizeDelta = new Vector2(mRectTrans.sizeDelta.x, -1 * (myRectTrans.anchoredPosition3D.y + rootCanvas.sizeDelta.y + refRectTrans.anchoredPosition3D.y));
					}
				}else if(direct == Direct.Horizontal){
					myRectTrans.anchoredPosition3D = new Vector2 (refRectTrans.anchoredPosition3D.x + (i * space), refRectTrans.anchoredPosition3D.y);
					myRectTrans.anchoredPosition = new Vector2 (refRectTrans.anchoredPosition.x + (i * space), refRectTrans.anchoredPosition.y);


					if(myRectTrans.anchoredPosition3D.x > rootCanvas.sizeDelta.x){
						// For example, ref x 20, space 100, canvas width 500 and i 6 give x 620,
						// so the width becomes 620 + 500 - 20 = 1100.
						mRectTrans.sizeDelta = new Vector2 (1 * (myRectTrans.anchoredPosition3D.x + rootCanvas.sizeDelta.x - refRectTrans.anchoredPosition3D.x), mRectTrans.sizeDelta.y);
					}
				}
			}
		}
	}
}
