using System;

// Flags controlling individual tile behaviour
[Flags]
public enum tk2dTileFlags : int
{
	None = 0,
	/// <summary>
	/// The flags sit in bits 24 to 26, leaving the low bits free for data packed into the same int.
	/// </summary>
	FlipX = 1 << 24,
	FlipY = 1 << 25,
	Rot90 = 1 << 26,
}
