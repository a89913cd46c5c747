/*
 * Declares the kinds of object a localized entry can be, strings through textures plus an INVALID
 * marker, and a callback type that takes a LanguageManager.
 */
using UnityEngine;

public enum LocalizedObjectType : int
{
	STRING      = 0,
	GAME_OBJECT = 1,
	AUDIO       = 2,
	TEXTURE     = 3,
	INVALID     = 4,
};

// ----------------------------------------------------------------------------------
// Delegates
// ----------------------------------------------------------------------------------
public delegate void ChangeLanguageEventHandler( LanguageManager thisLanguage );
