// Stands in for Easy Save 2's ES2Type: the base of a serializer for one value type.
using System;

public abstract class ES2Type
{
	public readonly Type type;

	protected ES2Type(Type type)
	{
		this.type = type;
	}
}
