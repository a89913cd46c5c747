/*
 * Declares the delegate signatures for control events. Each one is tagged with a dfEventCategory
 * naming its group: child controls, mouse, focus, keyboard, drag and drop, properties or
 * animation. Most take the dfControl that raised the event plus a typed argument. The generic
 * property and value handlers carry the new value as T.
 */
using UnityEngine;

// ----------------------------------------------------------------------------------
// Delegates
// ----------------------------------------------------------------------------------

[dfEventCategory( "Child Controls" )]
public delegate void ChildControlEventHandler( dfControl container, dfControl child );

[dfEventCategory( "General" )]
public delegate void ControlCallbackHandler( dfControl control );

[dfEventCategory( "Mouse Input" )]
public delegate void ControlMultiTouchEventHandler( dfControl control, dfTouchEventArgs touchData );

[dfEventCategory( "Drag and Drop" )]
public delegate void DragEventHandler( dfControl control, dfDragEventArgs dragEvent );

[dfEventCategory( "Focus" )]
public delegate void FocusEventHandler( dfControl control, dfFocusEventArgs args );

[dfEventCategory( "Keyboard Input" )]
public delegate void KeyPressHandler( dfControl control, dfKeyEventArgs keyEvent );

[dfEventCategory( "Mouse Input" )]
public delegate void MouseEventHandler( dfControl control, dfMouseEventArgs mouseEvent );

[dfEventCategory( "Properties" )]
public delegate void PropertyChangedEventHandler<T>( dfControl control, T value );

/// <summary>
/// Receives the tween itself rather than a control.
/// </summary>
[dfEventCategory( "Animation Events" )]
public delegate void TweenNotification( dfTweenPlayableBase sender );

[dfEventCategory( "Properties" )]
public delegate void ValueChangedEventHandler<T>( object sender, T value );
