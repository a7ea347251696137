// Starts the game as its users run it: the engine stand-in with the first scene, then commands from
// standard input or from the file named as the argument.
using System;
using System.IO;
using UnityEngine;

namespace Runner
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var platform = RuntimePlatform.Android;
			bool bServer = true;
			string script = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--platform") platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i], true);
				else if (args[i] == "--no-server") bServer = false;
				else script = args[i];
			}
			var host = new Host(platform, bServer);
			TextReader input = script != null ? new StreamReader(script) : Console.In;
			string line;
			while (!host.Quit && (line = input.ReadLine()) != null)
			{
				try
				{
					string shown = host.Run(line);
					if (shown != null) Console.Write(shown);
				}
				catch (Exception e)
				{
					Console.WriteLine("error: " + (e is System.Reflection.TargetInvocationException t ? t.InnerException : e).Message);
				}
			}
			PlayerPrefs.Save();
			return 0;
		}
	}
}
