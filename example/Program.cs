using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// dotnet run --project example -- LEVEL [STEP ...]: starts GamePlay at LEVEL, then takes each step
/// in order (seconds of real time to pass, or the name of a PlayUI button handler) and prints what
/// the player would see after each.
/// </summary>
static class Program
{
	static int Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if (args.Length == 0)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- LEVEL [STEP ...]");
			return 1;
		}
		GamePlayScene scene = GamePlayScene.Start(int.Parse(args[0]));
		Console.WriteLine("level " + args[0] + " loaded" + Environment.NewLine + scene.Report());
		for (int i = 1; i < args.Length; i++)
		{
			try
			{
				scene = scene.Step(args[i]);
			}
			catch (ArgumentException e)
			{
				Console.Error.WriteLine(e.Message);
				return 1;
			}
			Console.WriteLine(Environment.NewLine + "after " + args[i] + Environment.NewLine + scene.Report());
			if (Application.requestedLevel != null)
			{
				Console.WriteLine(Application.requestedLevel + " is asked for: another scene, not part of this project; the run ends here");
				return 0;
			}
		}
		return 0;
	}
}
