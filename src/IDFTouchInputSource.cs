/*
 * Touch source contract: refresh it with Update, then read touches by count, list or index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public interface IDFTouchInputSource
{

	int TouchCount { get; }

	IList<dfTouchInfo> Touches { get; }

	void Update();

	dfTouchInfo GetTouch( int index );

}
