using UnityEngine;

public class LocalizedGUIText : MonoBehaviour
{
	public string localizedKey = "INSERT_KEY_HERE";

	void Start()
	{
		LanguageManager localizer = LanguageManager.Instance;
		// Called once right away so the text shows now, not only after the language next changes.
		localizer.OnChangeLanguage += OnChangeLanguage;
		OnChangeLanguage(localizer); 
	}

	// The LanguageManager outlives the scene: a destroyed label no longer listens.
	void OnDestroy()
	{
		LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
	}

	private void OnChangeLanguage(LanguageManager thisLanguageManager)
	{
		// Needs a GUIText on this same GameObject.
		this.guiText.text = LanguageManager.Instance.GetTextValue(localizedKey);
	}
}
