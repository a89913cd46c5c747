// Stand-in for Daikon Forge GUI: types only named by the library's own interfaces in src/ (IDFMultiRender, IDFTouchInputSource, dfGestureEventHandler); plain, unused by the game.
using System.Collections.Generic;
using UnityEngine;

public class dfList<T> : List<T> { }

public class dfRenderData { }

public class dfTouchInfo
{
}

public abstract class dfGestureBase : MonoBehaviour
{
}
