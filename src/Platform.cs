using UnityEngine;
public class Platform {
	public static bool linuxStandalone = Application.platform == RuntimePlatform.LinuxPlayer;
#if STEAM
	public static bool steam = true;
#else
	public static bool steam = false;
#endif
}
