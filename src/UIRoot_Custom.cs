/*
 * Raises UIRoot.manualHeight, in edit mode too, when the screen is taller than
 * manualWidth:manualHeight; for example, 320x240 on a 480x800 screen gives ratio 2.22 and height
 * 533.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIRoot_Custom : MonoBehaviour
{
	UIRoot uiRoot_;
	public int manualWidth = 320;
	public int manualHeight = 240;

	void Awake()
	{
		uiRoot_ = GetComponent<UIRoot>();
	}

	void Update()
	{
		if (!uiRoot_ || manualWidth <= 0 || manualHeight <= 0)
		{
			return;
		}

		int height = manualHeight;

		float ratio = (float)(Screen.height * manualWidth) / (Screen.width * manualHeight);
		if (ratio > 1.0f)
		{
			height = (int)(height * ratio);
		}

		if (uiRoot_.manualHeight != height)
		{
			uiRoot_.manualHeight = height;
		}
	}
}
