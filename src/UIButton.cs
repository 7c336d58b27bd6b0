/*
 * Extends the colour-tinting button so that the collider's enabled flag is the button's enabled
 * state. While disabled, hover and press are ignored and the tween target is tinted to
 * disabledColor. Re-enabling tints it back to the default colour.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;

	protected override void OnEnable ()
	{
		if (this.isEnabled)
		{
			base.OnEnable();
		}
		else
		{
			// Starting disabled snaps straight to the disabled colour without a visible tween.
			this.UpdateColor(false, true);
		}
	}

	public override void OnHover (bool isOver)
	{
		if (this.isEnabled)
		{
			base.OnHover(isOver);
		}
	}

	public override void OnPress (bool isPressed)
	{
		if (this.isEnabled)
		{
			base.OnPress(isPressed);
		}
	}

	public bool isEnabled
	{
		get
		{
			Collider col = base.collider;
			// A missing collider counts as disabled, and the setter then does nothing.
			return col != null && col.enabled;
		}
		set
		{
			Collider col = base.collider;
			if (col == null)
			{
				return;
			}
			if (col.enabled != value)
			{
				col.enabled = value;
				this.UpdateColor(value, false);
			}
		}
	}

	public void UpdateColor (bool shouldBeEnabled, bool immediate)
	{
		if (tweenTarget)
		{
			// mStarted makes Init run at most once from here, before defaultColor is read.
			if (!mStarted)
			{
				mStarted = true;
				Init();
			}
			Color color = shouldBeEnabled ? defaultColor : this.disabledColor;
			TweenColor tweenColor = TweenColor.Begin(tweenTarget, 0.15f, color);
			// Immediate mode sets the final colour at once and stops the tween.
			if (immediate)
			{
				tweenColor.color = color;
				tweenColor.enabled = false;
			}
		}
	}
}
