/*
 * Bundles a UdpClient and an IPEndPoint into one object.
 */
#region Using directives

using System.Net;
using System.Net.Sockets;

#endregion

namespace LorroBex
{
	#region Class UdpState

	internal class UdpState
	{
		public UdpClient  u;
		public IPEndPoint e;
	}

	#endregion
}
