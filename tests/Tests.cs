using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Threading;
using HomeNet;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using Xunit;

// One class, so that no two tests redirect standard output or count traffic at once.
public class Tests
{
	static string Capture (Action action)
	{
		TextWriter original = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		action ();
		Console.SetOut (original);
		return output.ToString ();
	}

	static string Run (params string[] args)
	{
		return Capture (() => Example.Main (args));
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

	[Fact]
	public void StoresReportPricesAndFailPurchases ()
	{
		string report = "Product coins 0.99\nPurchaseFailed coins PurchasingUnavailable\n";
		Assert.Equal ("SoomlaIAPStore\n" + report + "CydezaNKIAPStore\n" + report, Run ("", "coins", "0.99"));
		PurchasingSystem purchasing = new PurchasingSystem ();
		SoomlaPurchasingModule.Instance ().Configure (purchasing);
		CydezaNKPurchasingModule.Instance ().Configure (purchasing);
		Assert.IsType<SoomlaIAPStore> (purchasing.stores["SoomlaIAPStore"]);
		Assert.IsType<CydezaNKIAPStore> (purchasing.stores["CydezaNKIAPStore"]);
		IStore store = purchasing.stores["CydezaNKIAPStore"];
		store.Initialize (purchasing);
		Assert.Equal ("", Capture (() => store.RetrieveProducts (new ReadOnlyCollection<ProductDefinition> (new[] { new ProductDefinition ("unpriced") }))));
	}

	static string Receive (NetUdpSocket socket, ref NetEndPoint from)
	{
		IAsyncResult result = socket.BeginReceive (null, null);
		Assert.True (result.AsyncWaitHandle.WaitOne (5000));
		return Encoding.UTF8.GetString (socket.EndReceive (result, ref from));
	}

	[Fact]
	public void SendAndReceiveWithSenderAndCounters ()
	{
		Assert.Matches ("hello\n127\\.0\\.0\\.1 \\d+\n\\d+\\.\\d+\\.\\d+\\.\\d+\n$", Run ("", "coins", "0.99", "47001", "hello"));
		NetEndPoint endPoint = new NetEndPoint ("127.0.0.1", 47002), from = null;
		NetUdpSocket receiver = NetUdpSocket.CreateSocket (endPoint), sender = NetUdpSocket.CreateSocket (0);
		int sent = NetUdpSocket.statsSendBytesTotal, received = NetUdpSocket.statsReceivedBytesTotal;
		foreach (string message in new[] { "abc", "hello" }) {
			Thread.Sleep (1100);
			sender.Send (Encoding.UTF8.GetBytes (message), message.Length, endPoint);
			Assert.Equal (message, Receive (receiver, ref from));
		}
		Assert.Equal ("127.0.0.1", from.address);
		Assert.Equal (sent + 8, NetUdpSocket.statsSendBytesTotal);
		Assert.Equal (received + 8, NetUdpSocket.statsReceivedBytesTotal);
		Assert.Equal (new[] { 3, 5, 3, 5 }, new[] { NetUdpSocket.statsSendBytesPerSec, NetUdpSocket.statsSendBytesCurr, NetUdpSocket.statsReceivedBytesPerSec, NetUdpSocket.statsReceivedBytesCurr });
		sender.Close ();
		receiver.Close ();
	}

	[Fact]
	public void BroadcastAndMulticast ()
	{
		NetEndPoint from = null, group = new NetEndPoint ("239.1.2.3", 47004);
		NetUdpSocket member = NetUdpSocket.CreateSocket (47003, false, true), broadcaster = NetUdpSocket.CreateSocket (0, true);
		broadcaster.ConnectBroadcast (47003);
		broadcaster.Send (Encoding.UTF8.GetBytes ("all"), 3);
		Assert.Equal ("all", Receive (member, ref from));
		NetUdpSocket sender = NetUdpSocket.CreateSocket (0);
		sender.SetMulticastInterface ("127.0.0.1");
		member = NetUdpSocket.CreateSocket (47004, false, true);
		member.JoinMulticastGroup ("239.1.2.3", "127.0.0.1");
		sender.Send (Encoding.UTF8.GetBytes ("one"), 3, group);
		Assert.Equal ("one", Receive (member, ref from));
		member.DropMulticastGroup ("239.1.2.3");
		sender.Send (Encoding.UTF8.GetBytes ("two"), 3, group);
		Thread.Sleep (300);
		Assert.Equal (0, member.Available);
		member.JoinMulticastGroup ("239.1.2.3");
		sender.Send (Encoding.UTF8.GetBytes ("three"), 5, group);
		Assert.Equal ("three", Receive (member, ref from));
	}
}
