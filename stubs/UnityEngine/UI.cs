// Stand-in for Unity's engine (UnityEngine.UI, Unity 4.6): the namespace only (the scripts import it and use none of its types).
namespace UnityEngine.UI
{
	internal static class NamespaceMarker { }
}
