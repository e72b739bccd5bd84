// The start: builds the game's scene and plays it on typed commands, one a line, printing the
// game's state after each. End of input ends it.
using System;
using System.Globalization;

public static class Program
{
	public static void Main()
	{
		GameScene scene = new GameScene();
		GameScene.Run(GameScene.FrameTime);
		Console.WriteLine(scene.Status());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			string command = string.Join(" ", words);
			if (command == "tap")
			{
				scene.Tap();
			}
			else if (command == "click video")
			{
				scene.ClickVideo();
			}
			else if (command == "click end")
			{
				scene.ClickEnd();
			}
			else if (words.Length == 2 && (words[0] == "hold" || words[0] == "wait") && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
			{
				if (words[0] == "hold")
				{
					scene.Hold(seconds);
				}
				else
				{
					GameScene.Run(seconds);
				}
			}
			else
			{
				Console.WriteLine("commands: tap, hold SECONDS, wait SECONDS, click video, click end");
				continue;
			}
			Console.WriteLine(scene.Status());
		}
	}
}
