/*
 * Runs Main with captured console output and checks the printed lines, then drives the UDP sockets
 * directly. Deriving from NetUdpSocket lets the tests call CreateSocket and read the stats
 * counters without qualification.
 */
using System;
using System.IO;
using System.Threading;
using HomeNet;
using UnityEngine.Purchasing.Extension;
using Xunit;

// One class: the tests share the console and the counters.
public class Tests : NetUdpSocket
{
	public Tests () : base (0) {}

	static string Capture (Action action)
	{
		var output = new StringWriter ();
		Console.SetOut (output);
		action ();
		return output.ToString ();
	}

	static string Run (params string[] args) => Capture (() => Example.Main (args));

	[Fact]
	public void OpenLink ()
	{
		// Run("") adds nothing, so an empty link prints nothing.
		Assert.Equal ("OpenURL https://example.org/page\n", Run ("https://example.org/page") + Run (""));
		Platform.steam = true;
		Assert.Equal ("", Run ("https://example.org/page"));
		Platform.steam = false;
	}

	[Fact]
	public void StoresReportPricesAndFailPurchases ()
	{
		string report = "Product coins 0.99\nPurchaseFailed coins PurchasingUnavailable\n";
		Assert.Equal ("SoomlaIAPStore\n" + report + "CydezaNKIAPStore\n" + report, Run ("", "coins", "0.99"));
		var store = new SoomlaIAPStore ();
		store.Initialize (new PurchasingSystem ());
		Assert.Equal ("", Capture (() => store.RetrieveProducts (Array.AsReadOnly (new[] { new UnityEngine.Purchasing.ProductDefinition ("unpriced") }))));
	}

	static void Pass (NetUdpSocket receiver, Func<int> send)
	{
		IAsyncResult result = receiver.BeginReceive (null, null);
		int length = send ();
		NetEndPoint from = null;
		// The wait is bounded to five seconds, so a lost datagram fails the test instead of
		// hanging it.
		Assert.True (result.AsyncWaitHandle.WaitOne (5000));
		Assert.Equal (length, receiver.EndReceive (result, ref from).Length);
	}

	[Fact]
	public void UdpSocket ()
	{
		Assert.Matches (@"hello\n127.0.0.1 \d+\n[\d.]+\n$", Run ("", "coins", "0.99", "47001", "hello"));
		var group = new NetEndPoint ("239.1.2.3", 47002);
		NetUdpSocket member = CreateSocket (47002, false, true), sender = CreateSocket (0, true);
		sender.SetMulticastInterface ("127.0.0.1");
		member.JoinMulticastGroup ("239.1.2.3", "127.0.0.1");
		int sent = statsSendBytesTotal;
		Thread.Sleep (1000);
		Pass (member, () => sender.Send (new byte[3], 3, group));
		member.DropMulticastGroup ("239.1.2.3");
		sender.Send (new byte[1], 1, group);
		// The sleep lets the dropped-group datagram arrive if it would, and starts a new
		// one-second counter window.
		Thread.Sleep (1000);
		Assert.Equal (0, member.Available);
		member.JoinMulticastGroup ("239.1.2.3");
		Pass (member, () => sender.Send (new byte[5], 5, group));
		sender.ConnectBroadcast (47002);
		Pass (member, () => sender.Send (new byte[2], 2));
		// The sends 3+1 share one window and 5+2 the next, giving per-second 4 and current 7. The
		// 1-byte datagram is never received, so receiving gives 3 and 7.
		Assert.Equal (new[] { sent + 11, 4, 7, 3, 7 }, new[] { statsSendBytesTotal, statsSendBytesPerSec, statsSendBytesCurr, statsReceivedBytesPerSec, statsReceivedBytesCurr });
	}
}
