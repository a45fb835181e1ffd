/*
 * Drives the client's NetworkConnection against a TcpListener the test owns, playing the server
 * side by hand over loopback. Connect builds the loading screen, a disabled GUIGameController and
 * an sgeControler, starts the listener, connects and runs one frame. Each test then accepts the
 * socket and writes raw bytes to it. One test checks that a Ping packet split across two writes
 * still reaches its handler; the other checks that a body that can't be decoded and a send on a
 * reset link both end up in the error log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class PacketPathTests : GameTest
{
	/// <summary>Connects a NetworkConnection to the test's own listener; it reports on the loading screen.</summary>
	static NetworkConnection Connect(TcpListener listener)
	{
		Scene.Loading();
		Scene.Root("GUI").gameObject.AddComponent<GUIGameController>().enabled = false;
		new GameObject("sge").AddComponent<sgeControler>();
		listener.Start();
		NetworkConnection nc = new GameObject("nc").AddComponent<NetworkConnection>();
		nc.Connected += (s, e) => { };
		nc.Disconnected += (s, e) => { };
		nc.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		StandInPlayer.Frame();
		return nc;
	}

	[Fact]
	public void PacketWrittenByCgeReachesItsHandlerThroughTheFraming()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		NetworkConnection nc = Connect(listener);

		// comPing: the round trip is the local clock (frozen without a cTime) less the time sent.
		byte[] packet = new CGE(PID.Ping, new ArrayList { -3000 }).getBB();
		using (TcpClient server = listener.AcceptTcpClient()) {
			// The first four bytes go out alone, and the rest follow after a pause, so the client
			// has to put the packet back together from separate reads.
			server.GetStream().Write(packet, 0, 4);
			Thread.Sleep(100);
			server.GetStream().Write(packet, 4, packet.Length - 4);
			Assert.True(StandInPlayer.RunUntil(() => nc.avgPing.average != 0, 300, 5));
		}
		listener.Stop();
		// LAG is expected to be the average ping in seconds: 300 becomes 0.3, compared to three
		// decimal places.
		Assert.Equal(300, nc.avgPing.average);
		Assert.Equal(0.3f, NetworkInterpolatedTransform.LAG, 3);
	}

	[Fact]
	public void AMessageThatCannotBeDecodedAndAWriteToADroppedLinkAreLogged()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		NetworkConnection nc = Connect(listener);
		List<string> errors = new List<string>();
		// The list is locked both in the handler and in every check, so the handler and the test's
		// predicates never touch it at the same time.
		Action<string, bool> logged = (text, error) => { if (error) lock (errors) errors.Add(text); };
		StandInPlayer.Logged += logged;
		try {
			// A string whose length prefix runs past the end of the body.
			byte[] packet = new CGE(PID.Ping, new ArrayList { "ping" }).getBB();
			packet[8] = 100;
			using (TcpClient server = listener.AcceptTcpClient()) {
				server.GetStream().Write(packet, 0, packet.Length);
				Assert.True(StandInPlayer.RunUntil(() => { lock (errors) return errors.Exists(e => e.Contains("bb2al")); }, 300, 5));
				// A zero linger timeout makes the dispose at the end of the using block reset the
				// connection instead of closing it gracefully.
				server.LingerState = new LingerOption(true, 0);
			}
			listener.Stop();
			Thread.Sleep(100);
			// The send is retried on each frame until a SendCGE error is logged, because a dropped
			// link may not show up on the first write.
			Assert.True(StandInPlayer.RunUntil(() => {
				nc.Send(PID.Ping, new ArrayList { 1 });
				lock (errors) return errors.Exists(e => e.Contains("SendCGE"));
			}, 300, 5));
		} finally {
			// Logged is static on StandInPlayer, so the handler is removed even when an assert
			// fails.
			StandInPlayer.Logged -= logged;
		}
	}
}
