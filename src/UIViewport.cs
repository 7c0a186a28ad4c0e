using UnityEngine;

/// <summary>
/// Reposition the camera to be at the center of the target, adjusting its size so that the entire widget is visible.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft, bottomRight;
	public float fullSize = 1f;

    Camera mCam;

	void Start ()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Viewport coordinates run 0..1 from the bottom-left, so br.y is the bottom edge. For
            // example, tl (100,400) and br (300,200) on an 800x600 screen give (0.125, 0.33, 0.25,
            // 0.33).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
                (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			// fullSize is the orthographic size when the rect spans the full screen height.
			float size = fullSize * rect.height;
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
