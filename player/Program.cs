// The start: builds the first scene and runs the typed commands of standard input, one a line.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Player.Start(args.Length > 0 ? args[0] : SceneTable.FirstScene);
		string line;
		while (!Player.Quit && (line = Console.ReadLine()) != null)
		{
			string output = Player.Do(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		Player.Do("quit");
		return 0;
	}
}
