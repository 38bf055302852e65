// The start: calls the scripts as the engine and the game would.
using System;
using System.Text;
using HomeNet;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class Example
{
	public static void Main (string[] args)
	{
		// args[0] is read unconditionally, so at least one argument must be given; the tests pass
		// an empty link to reach only the later steps.
		OpenUrl.Open (args[0]);
		if (args.Length > 2) {
			var purchasing = new PurchasingSystem ();
			SoomlaPurchasingModule.Instance ().Configure (purchasing);
			CydezaNKPurchasingModule.Instance ().Configure (purchasing);
			// Prices the id before the stores retrieve it; the tests show that an unpriced id
			// gives no product line.
			SoomlaIAPStore.SetupPrice (args[1], decimal.Parse (args[2]), true);
			var product = new ProductDefinition (args[1]);
			foreach (var store in purchasing.stores) {
				Console.WriteLine (store.Key);
				// Each store reports through this system, which prints the products and the failed
				// purchase.
				store.Value.Initialize (purchasing);
				store.Value.RetrieveProducts (Array.AsReadOnly (new[] { product }));
				store.Value.Purchase (product, "");
			}
		}
		if (args.Length > 4) {
			NetUdpSocketNet.Init ();
			var endPoint = new NetEndPoint ("127.0.0.1", int.Parse (args[3]));
			NetUdpSocket receiver = NetUdpSocket.CreateSocket (endPoint), sender = NetUdpSocket.CreateSocket (0);
			byte[] data = Encoding.UTF8.GetBytes (args[4]);
			sender.Send (data, data.Length, endPoint);
			// Receive blocks for one datagram and replaces endPoint with the sender's address and
			// port.
			Console.WriteLine (Encoding.UTF8.GetString (receiver.Receive (ref endPoint)) + "\n" + endPoint.address + " " + endPoint.port + "\n" + NetUdpSocket.GetPrivateIP ());
			sender.Close ();
			receiver.Close ();
		}
	}
}
