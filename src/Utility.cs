/*
 * NGUI widget helpers: dimItem and lightItem set alpha to 0.2 or 1, while activateWidget and
 * deactivateWidget tint a widget green or grey. NextSuit uses the tints to mark the Use button as
 * available or locked.
 */
using UnityEngine;

public static class Utility {
	public static void dimItem(UIWidget widget){
		widget.alpha = 0.2f;
	}
	public static void lightItem(UIWidget widget){
		widget.alpha = 1f;
	}
	public static void activateWidget(UISlicedSprite widget){
		// The three-argument Color constructor gives alpha 1.
		widget.color = new Color(0.243137255f, 1f, 0f);
	}
	public static void deactivateWidget(UIWidget widget){
		widget.color = new Color(0.588235294f, 0.588235294f, 0.588235294f);
	}
	
}
