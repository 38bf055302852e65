using System;
using System.IO;
using Xunit;

// One class, so that tests that redirect standard output never run in parallel.
public class Tests
{
	static string Run (params string[] args)
	{
		TextWriter original = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Example.Main (args);
		Console.SetOut (original);
		return output.ToString ();
	}

	[Fact]
	public void OpenLink ()
	{
		Assert.Contains ("OpenURL https://example.org/page", Run ("https://example.org/page"));
		Assert.DoesNotContain ("OpenURL", Run (""));
		bool linuxStandalone = Platform.linuxStandalone, steam = Platform.steam;
		Platform.linuxStandalone = Platform.steam = true;
		Assert.DoesNotContain ("OpenURL", Run ("https://example.org/page"));
		Platform.linuxStandalone = linuxStandalone;
		Platform.steam = steam;
	}
}
