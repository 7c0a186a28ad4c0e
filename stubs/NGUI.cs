// Stand-in for the NGUI widgets and tweens that the scripts use (global namespace, as in NGUI).
// Nothing is drawn: a label's text change is printed, and a tween only runs its time and then
// calls onFinished (what the inspector's On Finished list would hold).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
}

public class UILabel : UIWidget
{
	string mText = "";
	public Color gradientTop = Color.white;
	public Color gradientBottom = Color.white;

	public string text
	{
		get { return mText; }
		set
		{
			if (mText == value) return;
			mText = value;
			if (gameObject != null && gameObject.inScene && gameObject.activeInHierarchy) Host.Say((transform.parent != null ? transform.parent.name + "/" : "") + name + ": " + (value ?? "").Replace("\n", " / "));
		}
	}
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }
	public string spriteName;
	public UIAtlas atlas;
	public Flip flip;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight;
}

public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;
	public System.Action onFinished;
	int direction = 1;

	public void PlayForward() { direction = 1; enabled = true; }
	public void PlayReverse() { direction = -1; enabled = true; }

	void Update()
	{
		factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
		if (factor == (direction > 0 ? 1f : 0f))
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}
}

public class TweenScale : UITweener { }
public class TweenPosition : UITweener { }
public class TweenRotation : UITweener { }
public class TweenAlpha : UITweener { }
