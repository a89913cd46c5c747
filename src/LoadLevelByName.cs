/*
 * On click, loads the scene named in LevelName, skipping empty names.
 */
using UnityEngine;

[System.Serializable]
public class LoadLevelByName : MonoBehaviour
{

	public string LevelName;

	void OnClick()
	{
		if (!string.IsNullOrEmpty(LevelName))
		{
			Application.LoadLevel (LevelName);
		}
	}

}
