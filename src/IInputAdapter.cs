/*
 * Puts key, axis, mouse-button and mouse-position queries behind an interface, so callers can read
 * input from any implementation.
 */
using UnityEngine;

public interface IInputAdapter
{
	bool GetKeyDown( KeyCode key );

	bool GetKeyUp( KeyCode key );

	float GetAxis( string axisName );

	Vector2 GetMousePosition();

	bool GetMouseButton( int button );

	bool GetMouseButtonDown( int button );

	bool GetMouseButtonUp( int button );

}
