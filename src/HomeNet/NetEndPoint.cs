/*
 * Carries an unvalidated address string and port between socket calls.
 */
namespace HomeNet
{
	public class NetEndPoint
	{
		public string address;
		public int port;

		public NetEndPoint (string address, int port)
		{
			this.address = address;
			this.port = port;
		}
	}
}
