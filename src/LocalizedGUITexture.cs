using UnityEngine;

public class LocalizedGUITexture : MonoBehaviour
{
	public string localizedKey = "INSERT_KEY_HERE";

	void Start()
	{
		LanguageManager localizer = LanguageManager.Instance;
		// Called once right away so the texture shows now, not only after the language next
		// changes.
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
		// Needs a GUITexture on this same GameObject.
		this.guiTexture.texture = LanguageManager.Instance.GetTexture(localizedKey);
	}
}
