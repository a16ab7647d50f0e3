/// <summary>
/// Callback for one grid step of a path search, giving both cells, the node state and two cost
/// values.
/// </summary>
public delegate void PathFinderDebugHandler(int fromX, int fromY, int x, int y, PathFinderNodeType type, int totalCost, int cost);
