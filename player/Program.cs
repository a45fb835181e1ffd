using System;
using UnityEngine;
using UnityToolbag;

/// <summary>
/// Runs the game like the Unity player: creates the start scene and runs the player loop in real
/// time until the game quits. A token on the command line is handed to OuterLogin two seconds after
/// the start, on the main thread, as the web page does once the player has loaded.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		StartScene.Create();
		if (args.Length > 0) {
			StandInPlayer.Run(() => Time.frameCount >= 120);
			Dispatcher.InvokeAsync(() => UltraConnection.getInstance().OuterLogin(args[0]));
		}
		StandInPlayer.Run();
		// The network threads never end by themselves.
		Environment.Exit(0);
	}
}
