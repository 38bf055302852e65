// Stand-in for the Unity engine, which no registry serves; it holds only what the scripts call.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer }

	public static class Application
	{
		public static RuntimePlatform platform {
			get {
				return OperatingSystem.IsLinux () ? RuntimePlatform.LinuxPlayer : RuntimePlatform.WindowsPlayer;
			}
		}

		// The engine hands the link to the browser; the stand-in prints it.
		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL " + url);
		}
	}
}
