/*
 * Defines a UDP socket base whose instance members do nothing: receives return empty arrays, sends
 * return 0 and BeginReceive returns null, so real behavior has to come from overrides. The static
 * CreateSocket and GetPrivateIP methods forward to protected static delegates. These delegates
 * must be assigned before the first call. Static volatile counters and timestamps hold byte
 * statistics shared by all sockets, and nothing shown updates them.
 */
using System;

namespace HomeNet
{
	public class NetUdpSocket
	{
		protected delegate NetUdpSocket ConstructorFun1 (int port, bool enablebroadcast = false, bool notExclusive = false);
		protected delegate NetUdpSocket ConstructorFun2 (NetEndPoint endPoint, bool enablebroadcast = false, bool notExclusive = false);
		public delegate string GetStringFun ();

		/// <summary>
		/// Null until assigned, and CreateSocket(int, ...) invokes it unchecked, so calling it
		/// first throws NullReferenceException.
		/// </summary>
		protected static ConstructorFun1 constructorFun1 = null;
		protected static ConstructorFun2 constructorFun2 = null;
		protected static GetStringFun getPrivateIPFun = null;

		/// <summary>
		/// Volatile makes each single read or write visible across threads, but read-modify-write
		/// updates such as += are not atomic.
		/// </summary>
		public static volatile int statsReceivedBytesTotal = 0;
		public static volatile int statsReceivedBytesPerSec = 0;
		public static volatile int statsSendBytesTotal = 0;
		public static volatile int statsSendBytesPerSec = 0;
		public static volatile int statsReceivedBytesCurr = 0;
		protected static DateTime statsReceivedBytesLastTime = DateTime.Now;
		public static volatile int statsSendBytesCurr = 0;
		protected static DateTime statsSendBytesLastTime = DateTime.Now;

		public NetUdpSocket (int port, bool enablebroadcast = false, bool notExclusive = false)
		{}

		public NetUdpSocket (NetEndPoint endpoint, bool enablebroadcast = false, bool notExclusive = false)
		{}

		public virtual void ConnectBroadcast (int port)
		{}

		public virtual void SetMulticastInterface (string address)
		{}

		public virtual void JoinMulticastGroup (string multicastGroup, string localAddress = "")
		{}

		public virtual void DropMulticastGroup (string multicastGroup)
		{}

		public virtual void Close ()
		{}

		/// <summary>
		/// The base returns an empty array rather than null and leaves endPoint unchanged.
		/// </summary>
		public virtual byte[] Receive (ref NetEndPoint endPoint)
		{
			return new byte[0];
		}

		public virtual int Send (byte[] data, int length, NetEndPoint endPoint)
		{
			return 0;
		}

		public virtual int Send (byte[] data, int length)
		{
			return 0;
		}

		public virtual IAsyncResult BeginReceive (AsyncCallback requestCallback, object state)
		{
			// A null result here still lets EndReceive run, and the base EndReceive ignores it.
			return null;
		}

		public virtual byte[] EndReceive (IAsyncResult asyncResult, ref NetEndPoint remoteEP)
		{
			return new byte[0];
		}

		protected virtual int GetAvailableData ()
		{
			return 0;
		}

		/// <summary>
		/// Reports whatever the overridden GetAvailableData returns, which is 0 in the base.
		/// </summary>
		public int Available {
			get {
				return this.GetAvailableData ();
			}
		}

		public static NetUdpSocket CreateSocket (int port, bool enablebroadcast = false, bool notExclusive = false)
		{
			// The delegate alone chooses the concrete socket type that is returned.
			return constructorFun1 (port, enablebroadcast, notExclusive);
		}

		public static NetUdpSocket CreateSocket (NetEndPoint endPoint, bool enablebroadcast = false, bool notExclusive = false)
		{
			return constructorFun2 (endPoint, enablebroadcast, notExclusive);
		}

		public static string GetPrivateIP ()
		{
			return getPrivateIPFun ();
		}
	}
}
