/*
 * Pairs a message string with an IP address and port.
 */
using System.Net;

namespace SelleLin
{
	public class Packet
	{
		public string    Str;
			
		public IPAddress IP;
		public int       Port;
			
		public Packet(string str = "", IPAddress iP = null, int port = -1)
		{
			Str = str;
			if (iP != null)
			{
				IP = iP;
			}
			else
			{
				// A null address becomes IPAddress.None, so IP is never null after construction.
				IP = IPAddress.None;
			}

			Port = port;
		}

	}


}
