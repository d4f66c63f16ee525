// Stand-in for NGUI, the UI plugin: widgets that hold the text, sprite, value or texture the
// scripts set; UICamera.hoveredObject, set by the host while the pointer is on a widget; tweens
// with Reset and Begin, which sets the end value at once: nothing is animated, but a tween stops
// at the end of its duration and calls its receiver, as the scene wires it.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour { }

public class UIButtonSound : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
}

public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float elapsed;

	public void Reset () { elapsed = 0; }

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (elapsed >= duration) {
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty (callWhenFinished)) {
				eventReceiver.SendMessage (callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

public class TweenScale : UITweener
{
	public static TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		go.transform.localScale = scale;
		return go.GetComponent<TweenScale> () ?? go.AddComponent<TweenScale> ();
	}
}

public class TweenPosition : UITweener
{
	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		go.transform.localPosition = pos;
		return go.GetComponent<TweenPosition> () ?? go.AddComponent<TweenPosition> ();
	}
}

public class TweenAlpha : UITweener { }
