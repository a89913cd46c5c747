/*
 * Contract for containers that create or adopt child controls by type, instance or prefab.
 */
using UnityEngine;

using System;

public interface IDFControlHost
{

	T AddControl<T>() where T : dfControl;

	dfControl AddControl( System.Type ControlType );

	void AddControl( dfControl child );

	dfControl AddPrefab( GameObject prefab );

}
