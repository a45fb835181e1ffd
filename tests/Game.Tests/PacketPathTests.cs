using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class PacketPathTests : GameTest
{
	[Fact]
	public void PacketWrittenByCgeReachesItsHandlerThroughTheFraming()
	{
		// NetworkConnection reports on the loading screen.
		Scene.Loading();
		Scene.Root("GUI").gameObject.AddComponent<GUIGameController>().enabled = false;
		new GameObject("sge").AddComponent<sgeControler>();
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		NetworkConnection nc = new GameObject("nc").AddComponent<NetworkConnection>();
		nc.Connected += (s, e) => { };
		nc.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		StandInPlayer.Frame();

		// comPing: the round trip is the local clock (frozen without a cTime) less the time sent.
		byte[] packet = new CGE(PID.Ping, new ArrayList { -3000 }).getBB();
		using (TcpClient server = listener.AcceptTcpClient()) {
			server.GetStream().Write(packet, 0, 4);
			Thread.Sleep(100);
			server.GetStream().Write(packet, 4, packet.Length - 4);
			Assert.True(StandInPlayer.RunUntil(() => nc.avgPing.average != 0, 300, 5));
		}
		listener.Stop();
		Assert.Equal(300, nc.avgPing.average);
		Assert.Equal(0.3f, NetworkInterpolatedTransform.LAG, 3);
	}
}
