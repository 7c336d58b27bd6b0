/*
 * Fills the attached popup list with the names of the localization language assets and selects the
 * current language on start, then routes each popup selection back to Localization's current
 * language.
 */
using UnityEngine;

/// <summary>
/// This script makes it possible to change the active language.
/// Attach it to a UIPopupList.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();
		UpdateList();
		mList.eventReceiver = gameObject;
		mList.functionName = "OnLanguageSelection";
	}

	void UpdateList ()
	{
		// The list is left untouched when there is no localization instance or no languages, and
		// null assets are skipped, so popup positions need not match language indices.
		if (Localization.instance != null && Localization.instance.languages != null &&
			Localization.instance.languages.Length > 0)
		{
			mList.items.Clear();
			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];
				if (asset != null) mList.items.Add(asset.name);
			}
			mList.selection = Localization.instance.currentLanguage;
		}
	}

	void OnLanguageSelection (string language)
	{
		// Without a Localization instance the choice is ignored.
		if (Localization.instance != null) Localization.instance.currentLanguage = language;
	}
}
