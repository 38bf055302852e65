using System;
using System.Net;
using System.Net.Sockets;

namespace HomeNet
{
	// The platform subclass over System.Net; Init registers it with the base's factories.
	public class NetUdpSocketNet : NetUdpSocket
	{
		UdpClient client = new UdpClient ();

		public static void Init ()
		{
			constructorFun1 = (port, enablebroadcast, notExclusive) => new NetUdpSocketNet (port, enablebroadcast, notExclusive);
			constructorFun2 = (endPoint, enablebroadcast, notExclusive) => new NetUdpSocketNet (endPoint, enablebroadcast, notExclusive);
			getPrivateIPFun = () => Array.Find (Dns.GetHostAddresses (Dns.GetHostName ()), address => address.AddressFamily == AddressFamily.InterNetwork).ToString ();
		}

		public NetUdpSocketNet (int port, bool enablebroadcast = false, bool notExclusive = false) : this (new NetEndPoint ("0.0.0.0", port), enablebroadcast, notExclusive)
		{}

		public NetUdpSocketNet (NetEndPoint endPoint, bool enablebroadcast = false, bool notExclusive = false) : base (endPoint)
		{
			client.EnableBroadcast = enablebroadcast;
			client.Client.SetSocketOption (SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, notExclusive);
			client.Client.Bind (ToIP (endPoint));
		}

		static IPEndPoint ToIP (NetEndPoint endPoint)
		{
			return new IPEndPoint (IPAddress.Parse (endPoint.address), endPoint.port);
		}

		public override void ConnectBroadcast (int port)
		{
			client.Connect (new IPEndPoint (IPAddress.Broadcast, port));
		}

		public override void SetMulticastInterface (string address)
		{
			client.Client.SetSocketOption (SocketOptionLevel.IP, SocketOptionName.MulticastInterface, IPAddress.Parse (address).GetAddressBytes ());
		}

		public override void JoinMulticastGroup (string multicastGroup, string localAddress = "")
		{
			client.JoinMulticastGroup (IPAddress.Parse (multicastGroup), localAddress == "" ? IPAddress.Any : IPAddress.Parse (localAddress));
		}

		public override void DropMulticastGroup (string multicastGroup)
		{
			client.DropMulticastGroup (IPAddress.Parse (multicastGroup));
		}

		public override void Close ()
		{
			client.Close ();
		}

		public override byte[] Receive (ref NetEndPoint endPoint)
		{
			IPEndPoint from = null;
			return Received (client.Receive (ref from), from, ref endPoint);
		}

		public override int Send (byte[] data, int length, NetEndPoint endPoint)
		{
			return Sent (client.Send (data, length, ToIP (endPoint)));
		}

		public override int Send (byte[] data, int length)
		{
			return Sent (client.Send (data, length));
		}

		public override IAsyncResult BeginReceive (AsyncCallback requestCallback, object state)
		{
			return client.BeginReceive (requestCallback, state);
		}

		public override byte[] EndReceive (IAsyncResult asyncResult, ref NetEndPoint remoteEP)
		{
			IPEndPoint from = null;
			return Received (client.EndReceive (asyncResult, ref from), from, ref remoteEP);
		}

		protected override int GetAvailableData ()
		{
			return client.Available;
		}

#pragma warning disable 420
		byte[] Received (byte[] data, IPEndPoint from, ref NetEndPoint endPoint)
		{
			endPoint = new NetEndPoint (from.Address.ToString (), from.Port);
			Count (data.Length, ref statsReceivedBytesTotal, ref statsReceivedBytesCurr, ref statsReceivedBytesPerSec, ref statsReceivedBytesLastTime);
			return data;
		}

		int Sent (int length)
		{
			Count (length, ref statsSendBytesTotal, ref statsSendBytesCurr, ref statsSendBytesPerSec, ref statsSendBytesLastTime);
			return length;
		}

		static void Count (int bytes, ref int total, ref int curr, ref int perSec, ref DateTime lastTime)
		{
			if (DateTime.Now - lastTime >= TimeSpan.FromSeconds (1)) {
				perSec = curr;
				curr = 0;
				lastTime = DateTime.Now;
			}
			total += bytes;
			curr += bytes;
		}
	}
}
