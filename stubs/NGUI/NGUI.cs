// Stand-in for the NGUI menu kit: the widgets, button colours, colour tween, pop-up list, tooltip and
// language list that the menus use. Nothing is drawn; colours and texts are kept for the caller to read.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;

	public float alpha {
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}
}

public class UILabel : UIWidget {
	public string text = string.Empty;
}

public class UISlicedSprite : UIWidget {
}

public class UITexture : UIWidget {
	public Material material;
}

public class UISlider : MonoBehaviour {
	public float sliderValue;
}

// A changed selection is sent as functionName(selection) to eventReceiver.
public class UIPopupList : MonoBehaviour {
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName;
	string current;

	public string selection {
		get { return current; }
		set {
			if (current == value) {
				return;
			}
			current = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) {
				eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

// Tweens the target widget toward the hover, pressed or default colour.
public class UIButtonColor : MonoBehaviour {
	public GameObject tweenTarget;
	public Color hover = new Color(0.6f, 1f, 0.2f);
	public Color pressed = Color.grey;
	protected Color defaultColor;
	protected bool mStarted;

	protected void Init() {
		defaultColor = tweenTarget.GetComponent<UIWidget>().color;
	}

	protected virtual void OnEnable() {
		if (mStarted) {
			Tween(defaultColor);
		}
	}

	public virtual void OnHover(bool isOver) {
		Tween(isOver ? hover : defaultColor);
	}

	public virtual void OnPress(bool isPressed) {
		Tween(isPressed ? pressed : defaultColor);
	}

	void Tween(Color target) {
		if (!tweenTarget) {
			return;
		}
		if (!mStarted) {
			mStarted = true;
			Init();
		}
		TweenColor.Begin(tweenTarget, 0.15f, target);
	}
}

// Eases the widget on its object to a colour over the duration, then disables itself.
public class TweenColor : MonoBehaviour {
	Color from, to;
	float duration, elapsed;

	public Color color {
		get { return GetComponent<UIWidget>().color; }
		set { GetComponent<UIWidget>().color = value; }
	}

	public static TweenColor Begin(GameObject go, float duration, Color color) {
		TweenColor tween = go.GetComponent<TweenColor>();
		if (tween == null) {
			tween = go.AddComponent<TweenColor>();
		}
		tween.from = tween.color;
		tween.to = color;
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}

	void Update() {
		elapsed += Time.deltaTime;
		color = Color.Lerp(from, to, elapsed / duration);
		if (elapsed >= duration) {
			enabled = false;
		}
	}
}

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) {
		go.SetActive(state);
	}
}

public static class UICamera {
	public static bool inputHasFocus;
}

// Shows the text in the UILabel beside the scene's tooltip.
public class UITooltip : MonoBehaviour {
	static UITooltip instance;

	void Awake() {
		instance = this;
	}

	public static void ShowText(string tooltipText) {
		if (instance != null) {
			instance.GetComponent<UILabel>().text = tooltipText;
		}
	}
}

public class Localization : MonoBehaviour {
	public static Localization instance;
	public TextAsset[] languages;
	public string currentLanguage;

	void Awake() {
		instance = this;
	}
}
