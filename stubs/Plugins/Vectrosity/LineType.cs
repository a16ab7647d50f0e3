// Stands in for Vectrosity's LineType: how the points of a line are joined.
namespace Vectrosity
{
	public enum LineType
	{
		Continuous,
		Discrete,
	}
}
