// Stand-in for the Unity engine, which no registry serves: only what the scripts call.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer }

	public static class Application
	{
		public static RuntimePlatform platform => OperatingSystem.IsLinux () ? RuntimePlatform.LinuxPlayer : RuntimePlatform.WindowsPlayer;

		// Prints the link that the engine would open.
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL " + url);
	}
}
