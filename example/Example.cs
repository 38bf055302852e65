// The start: plays the engine's part and calls the scripts as the game would.
public class Example
{
	public static void Main (string[] args)
	{
		OpenUrl.Open (args[0]);
	}
}
