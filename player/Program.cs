using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Console.WriteLine("player: no scene can be built until the engine stand-in lands");
		return 0;
	}
}
