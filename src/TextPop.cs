/*
 * Spawns floating GUIText pop-ups from a Resources prefab, then fades, drifts and destroys them.
 * PopText is static and records each pop-up in a shared static list, and Update on a TextPop
 * instance animates that list. Pop-ups therefore move only while such an instance is in the scene.
 * Each one waits out its ttl, then shifts by its per-frame x and y offsets as its alpha eases
 * down, and is destroyed once alpha drops below 0.1.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextPop : MonoBehaviour {
	
	#region Meta Text
	private static List<MetaText> boxes = new List<MetaText>();
	private static List<int> boxesToFadeOut = new List<int>();
	/// <summary>
	/// Incremented before use, so the first pop-up gets id 1.
	/// </summary>
	private static int ids = 0;
	
	public class MetaText{
		public GameObject gameObject;
		public GUIText guiText;
		public float xMovement;
		public int id;
		/// <summary>TTL stands for Time To Live</summary>
		public float ttl;
		/// <summary>
		/// Time.time at construction; Update measures ttl from this point.
		/// </summary>
		public float bornAt;
		/// <summary>
		/// Scales the fade rate; zero keeps the text fully opaque unless its id is queued in
		/// boxesToFadeOut.
		/// </summary>
		public float fadeModifier = 1.0f;
		public float yMovement = -0.001f;
		
		public MetaText(int id, GameObject gameObject, GUIText box, float fadeModifier, float xMovement, float yMovement, float ttl ){
			this.gameObject = gameObject;
			this.id = id;
			this.guiText = box;
			this.fadeModifier = fadeModifier;
			this.xMovement = xMovement;
			this.yMovement = yMovement;
			this.ttl = ttl;
			this.bornAt = Time.time;
		}
	}
	#endregion Meta Text
	
	
	
	
	/// <summary>
	/// Returns the new id. The prefab must contain a GUIText; x and y set its position and fontSize
	/// scales its transform.
	/// </summary>
	public static int PopText(string text, Color startColor, TextAnchor anchor, FontStyle fontStyle, Vector2 fontSize, float x, float y, float fadeModifier, float xMovement, float yMovement, float ttl){
		ids++;
		GameObject tempTextPopPrefab = (GameObject)(Instantiate(Resources.Load("TextPopPrefab")));
		
		tempTextPopPrefab.name = "PopText" + ids;
		
		GUIText tempGUIText = tempTextPopPrefab.GetComponent<GUIText>();
		tempTextPopPrefab.transform.position = new Vector3(x, y, 0);
		tempTextPopPrefab.transform.localScale = new Vector3(fontSize.x, fontSize.y, 1);
		tempGUIText.text = text;
		tempGUIText.color = startColor;
		tempGUIText.fontStyle = fontStyle;
		tempGUIText.anchor = anchor;
		
		boxes.Add(new MetaText(ids, tempTextPopPrefab, tempGUIText, fadeModifier, xMovement, yMovement, ttl));
		return ids;
	}

	/// <summary>
	/// Afterwards ids restart from 1 and Update no longer tracks earlier pop-ups.
	/// </summary>
	public static void Reset(){
		boxes = new List<MetaText>();
		boxesToFadeOut = new List<int>();
		ids = 0;
	}
	
	private void FadeOut(int id){
			boxesToFadeOut.Add(id);
	}
	
	void Update(){
		List<MetaText> boxesToRemove = new List<MetaText>();
		foreach(MetaText metaText in boxes){
			
			// Boxes are checked in creation order, and the first one still inside its ttl ends the
			// pass, so later boxes wait until every earlier box has passed its ttl.
			if(Time.time - metaText.bornAt < metaText.ttl){
				break;	
			}
			
			Color toFade = metaText.guiText.color;
			
			// Removal happens below 0.1, before alpha reaches zero, and the id is also dropped
			// from the fade queue.
			if(toFade.a < 0.1f){
				if(boxesToFadeOut.Contains(metaText.id)){
					boxesToFadeOut.Remove(metaText.id);
				}
				Destroy(metaText.gameObject);
				boxesToRemove.Add(metaText);
			}else if(metaText.fadeModifier > 0 || boxesToFadeOut.Contains(metaText.id)){
				// Aiming at -0.05 rather than 0 keeps each step large enough to cross 0.1. With
				// alpha 1, deltaTime 0.02 and fadeModifier 5, t is 0.1, so alpha becomes 1 +
				// (-1.05 × 0.1) = 0.895.
				float alphaValue = Mathf.Lerp(toFade.a, -0.05f, Time.deltaTime * metaText.fadeModifier);
				Color newColor = new Color(toFade.r, toFade.g, toFade.b, alphaValue);
				
				metaText.guiText.color = newColor;
				metaText.gameObject.transform.position = new Vector3(metaText.gameObject.transform.position.x + metaText.xMovement, metaText.gameObject.transform.position.y + metaText.yMovement, metaText.gameObject.transform.position.z);
			}
		}
		// Removal is deferred because changing boxes inside its own foreach would throw
		// InvalidOperationException.
		foreach(MetaText bigBox in boxesToRemove){
			boxes.Remove(bigBox);
		}
		boxesToRemove.Clear();
	}
}
