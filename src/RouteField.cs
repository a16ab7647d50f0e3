/// <summary>
/// Field numbers of the route table (GetValueAtIndex order).
/// </summary>
public enum RouteField
{
	routeId,
	dgId,
}
