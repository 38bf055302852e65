/*
 * Opens a URL through Unity, except for empty URLs and Linux standalone Steam builds, where it
 * does nothing.
 */
using UnityEngine;
public class OpenUrl {
	public static void Open(string url)
	{
		OpenUrl.Open (url, string.Empty);
	}	
	public static void Open(string url, string steamBundleID)
	{
		if (url==string.Empty)
		{
			return;
		}
		if (!(Platform.linuxStandalone && Platform.steam))
		{
			Application.OpenURL(url);
		}
	}
}
