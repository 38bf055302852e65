/*
 * Implements the HomeNet UDP socket over a System.Net UdpClient and counts the bytes it moves.
 * Init puts factory delegates and a private-IP lookup into the base's static fields, so the base
 * can build these sockets. Each socket binds its client in the constructor. Every send and receive
 * passes its byte count through Count, which updates the base's shared send or receive counters.
 * Receive is BeginReceive followed at once by EndReceive, so it blocks until one datagram arrives.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace HomeNet
{
	// Init registers this System.Net socket with the base.
	public class NetUdpSocketNet : NetUdpSocket
	{
		UdpClient client = new UdpClient ();

		public static void Init ()
		{
			// The port-only factory binds on all IPv4 interfaces; port 0 lets the system pick a
			// free port.
			constructorFun1 = (port, enablebroadcast, notExclusive) => new NetUdpSocketNet (new NetEndPoint ("0.0.0.0", port), enablebroadcast, notExclusive);
			constructorFun2 = (endPoint, enablebroadcast, notExclusive) => new NetUdpSocketNet (endPoint, enablebroadcast, notExclusive);
			// Takes the first IPv4 address resolved for the host name; a host with none makes the
			// indexing throw.
			getPrivateIPFun = () => Dns.GetHostAddresses (Dns.GetHostName (), AddressFamily.InterNetwork)[0].ToString ();
		}

		public NetUdpSocketNet (NetEndPoint endPoint, bool enablebroadcast, bool notExclusive) : base (endPoint)
		{
			client.EnableBroadcast = enablebroadcast;
			// ReuseAddress is set before Bind because the option only affects binds made after it.
			client.Client.SetSocketOption (SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, notExclusive);
			client.Client.Bind (ToIP (endPoint));
		}

		static IPEndPoint ToIP (NetEndPoint endPoint) => new IPEndPoint (IPAddress.Parse (endPoint.address), endPoint.port);
		public override void ConnectBroadcast (int port) => client.Connect (IPAddress.Broadcast, port);
		public override void SetMulticastInterface (string address) => client.Client.SetSocketOption (SocketOptionLevel.IP, SocketOptionName.MulticastInterface, IPAddress.Parse (address).GetAddressBytes ());
		/// <summary>
		/// An empty localAddress joins the group on any interface.
		/// </summary>
		public override void JoinMulticastGroup (string multicastGroup, string localAddress = "") => client.JoinMulticastGroup (IPAddress.Parse (multicastGroup), localAddress == "" ? IPAddress.Any : IPAddress.Parse (localAddress));
		public override void DropMulticastGroup (string multicastGroup) => client.DropMulticastGroup (IPAddress.Parse (multicastGroup));
		public override void Close () => client.Close ();
		public override int Send (byte[] data, int length) => Send (data, length, null);
		/// <summary>
		/// A null endPoint sends to the connected peer, such as the broadcast address set by
		/// ConnectBroadcast.
		/// </summary>
		public override int Send (byte[] data, int length, NetEndPoint endPoint) => Count (client.Send (data, length, endPoint == null ? null : ToIP (endPoint)), ref statsSendBytesTotal, ref statsSendBytesCurr, ref statsSendBytesPerSec, ref statsSendBytesLastTime);
		public override IAsyncResult BeginReceive (AsyncCallback requestCallback, object state) => client.BeginReceive (requestCallback, state);
		protected override int GetAvailableData () => client.Available;

		public override byte[] Receive (ref NetEndPoint endPoint) => EndReceive (BeginReceive (null, null), ref endPoint);

		public override byte[] EndReceive (IAsyncResult asyncResult, ref NetEndPoint remoteEP)
		{
			IPEndPoint from = null;
			byte[] data = client.EndReceive (asyncResult, ref from);
			remoteEP = new NetEndPoint (from.Address.ToString (), from.Port);
			Count (data.Length, ref statsReceivedBytesTotal, ref statsReceivedBytesCurr, ref statsReceivedBytesPerSec, ref statsReceivedBytesLastTime);
			return data;
		}

		/// <summary>
		/// Rolls the window once a second or more has passed since lastTime: the closed window's
		/// bytes become perSec, and the new bytes start curr. Example: 3 bytes, then 5 bytes two
		/// seconds later, give perSec 3, curr 5 and total 8.
		/// </summary>
		static int Count (int bytes, ref int total, ref int curr, ref int perSec, ref DateTime lastTime)
		{
			if ((DateTime.Now - lastTime).TotalSeconds >= 1) {
				perSec = curr;
				curr = 0;
				lastTime = DateTime.Now;
			}
			total += bytes;
			curr += bytes;
			return bytes;
		}
	}
}
