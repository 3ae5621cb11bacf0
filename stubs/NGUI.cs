// Stand-in for NGUI, not NGUI itself: the widget values that src/ sets and reads, and TweenPosition,
// which moves an object on real time so that it also moves while timeScale is 0.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName;
}

public class UISlicedSprite : UISprite {
}

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISlider : MonoBehaviour {
	public float sliderValue;
}

public class TweenPosition : MonoBehaviour {
	
	Vector3 from, to;
	float startTime, duration;
	
	/// <summary>
	/// Moves go's localPosition from where it is to pos over duration seconds, ending on pos.
	/// </summary>
	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos) {
		TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.startTime = Time.realtimeSinceStartup;
		tween.duration = duration;
		return tween;
	}
	
	void Update () {
		float f = (Time.realtimeSinceStartup - startTime) / duration;
		gameObject.transform.localPosition = f >= 1 ? to : new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
	}
}
