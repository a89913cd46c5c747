/*
 * Contract for a control that yields several render data batches from one call.
 */
using UnityEngine;

public interface IDFMultiRender
{
	dfList<dfRenderData> RenderMultiple();
}
