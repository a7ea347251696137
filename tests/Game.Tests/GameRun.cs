using System;
using System.IO;
using Runner;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>Boots the game as the Runner does, in a fresh persistent folder, and runs Runner commands.</summary>
	public class GameRun
	{
		public readonly Host Host;

		public GameRun(RuntimePlatform platform = RuntimePlatform.Android)
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", dir);
			Host = new Host(platform);
		}

		/// <summary>Runs the command lines; returns what the last "show" printed.</summary>
		public string Run(params string[] lines)
		{
			string shown = null;
			foreach (string l in lines) shown = Host.Run(l) ?? shown;
			return shown;
		}
	}
}
