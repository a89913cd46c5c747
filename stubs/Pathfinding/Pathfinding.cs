// Stand-in for the Pathfinding package: only its namespace, which PositionHandler imports and does not use (movement is NavMeshAgent).
namespace Pathfinding
{
	internal static class NamespaceMarker { }
}
