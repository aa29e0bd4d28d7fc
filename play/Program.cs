// The start: runs the game on the engine stand-in, reading one command a line from FILE, or from
// standard input without FILE.
using System;
using System.IO;

namespace Play
{
	public static class Program
	{
		public static int Main (string[] args)
		{
			TextReader input = args.Length > 0 ? new StreamReader (args [0]) : Console.In;
			var host = new Host ();
			string line;
			while ((line = input.ReadLine ()) != null) host.Execute (line);
			host.Flush ();
			return 0;
		}
	}
}
