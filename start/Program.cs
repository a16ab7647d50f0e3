// The start: does the engine's part for the game's scripts and no more.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Console.WriteLine("start: the logo scene is not in the build yet.");
		return 0;
	}
}
