// Stand-in for the game's servers (README: "The stand-in game server"): a plain web server for the files under
// data/www and two packet servers, the lobby and one world. Replies are built from the request and from the data
// files; no game rules are rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	/// <summary>A packet a client sent: which server got it ("lobby" or "world"), its PID name and its values.</summary>
	public class Received
	{
		public string Role;
		public string Pid;
		public ArrayList Values;

		public override string ToString()
		{
			return Role + " " + Pid + " " + Show(Values);
		}

		static string Show(ArrayList values)
		{
			List<string> parts = new List<string>();
			foreach (object v in values)
				parts.Add(v is ArrayList ? Show((ArrayList)v) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
			return "[" + string.Join(", ", parts) + "]";
		}
	}

	public class StandInServer
	{
		public const string Host = "127.0.0.1";
		public int HttpPort { get; private set; }
		public int LobbyPort { get; private set; }
		public int WorldPort { get; private set; }
		public Data Data { get; private set; }

		readonly List<Received> received = new List<Received>();
		readonly List<Session> sessions = new List<Session>();
		readonly List<TcpListener> listeners = new List<TcpListener>();
		volatile bool running = true;

		/// <summary>Starts the three servers on 127.0.0.1; a port of 0 takes a free one.</summary>
		public static StandInServer Start(string dataFolder, int httpPort, int lobbyPort, int worldPort)
		{
			StandInServer s = new StandInServer();
			TcpListener http = s.Listen(httpPort, s.ServeHttp);
			TcpListener lobby = s.Listen(lobbyPort, c => s.Serve(c, "lobby"));
			TcpListener world = s.Listen(worldPort, c => s.Serve(c, "world"));
			s.HttpPort = ((IPEndPoint)http.LocalEndpoint).Port;
			s.LobbyPort = ((IPEndPoint)lobby.LocalEndpoint).Port;
			s.WorldPort = ((IPEndPoint)world.LocalEndpoint).Port;
			s.Data = new Data(dataFolder, new Dictionary<string, string> {
				{ "$HOST", Host }, { "$HTTP_PORT", s.HttpPort.ToString() },
				{ "$LOBBY_PORT", s.LobbyPort.ToString() }, { "$WORLD_PORT", s.WorldPort.ToString() } });
			return s;
		}

		public void Stop()
		{
			running = false;
			lock (listeners)
				foreach (TcpListener l in listeners)
					l.Stop();
			lock (sessions)
				foreach (Session s in sessions)
					s.Close();
		}

		/// <summary>Every packet the clients sent so far, oldest first.</summary>
		public List<Received> Received
		{
			get
			{
				lock (received)
					return new List<Received>(received);
			}
		}

		/// <summary>Sends a packet (PID name, values) to every client of one server ("lobby" or "world").</summary>
		public void Push(string role, string pid, ArrayList values)
		{
			lock (sessions)
				foreach (Session s in sessions)
					if (s.Role == role)
						s.Send((PID)Enum.Parse(typeof(PID), pid), values);
		}

		/// <summary>Sends to every client of one server what its data file lists under the key: what the server does on its own
		/// (world.json "Died" ...), or a request's replies.</summary>
		public void PushReplies(string role, string key)
		{
			lock (sessions)
				foreach (Session s in sessions)
					if (s.Role == role)
						s.SendReplies(key);
		}

		internal void Record(Received r)
		{
			lock (received)
				received.Add(r);
			Console.WriteLine("< " + r);
		}

		TcpListener Listen(int port, Action<TcpClient> serve)
		{
			TcpListener listener = new TcpListener(IPAddress.Parse(Host), port);
			listener.Start();
			lock (listeners)
				listeners.Add(listener);
			Thread accept = new Thread(() => {
				while (running) {
					TcpClient client;
					try {
						client = listener.AcceptTcpClient();
					} catch (SocketException) {
						return;
					} catch (ObjectDisposedException) {
						return;
					}
					Thread t = new Thread(() => serve(client));
					t.IsBackground = true;
					t.Start();
				}
			});
			accept.IsBackground = true;
			accept.Start();
			return listener;
		}

		void Serve(TcpClient client, string role)
		{
			Session session = new Session(this, client, role);
			lock (sessions)
				sessions.Add(session);
			session.Run();
			lock (sessions)
				sessions.Remove(session);
		}

		/// <summary>GET of a file under data/www; the placeholders in it are filled in.</summary>
		void ServeHttp(TcpClient client)
		{
			using (client) {
				try {
					NetworkStream stream = client.GetStream();
					StreamReader reader = new StreamReader(stream, Encoding.ASCII);
					string request = reader.ReadLine() ?? string.Empty;
					while (!string.IsNullOrEmpty(reader.ReadLine())) {
					}
					string[] parts = request.Split(' ');
					string path = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Split('?')[0]) : "/";
					string file = Path.GetFullPath(Path.Combine(Data.Folder, "www", path.TrimStart('/')));
					bool found = file.StartsWith(Path.GetFullPath(Path.Combine(Data.Folder, "www"))) && File.Exists(file);
					byte[] body = found ? Encoding.UTF8.GetBytes(Data.Fill(File.ReadAllText(file))) : Encoding.UTF8.GetBytes("Not found");
					string head = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Length: " + body.Length
						+ "\r\nContent-Type: text/plain; charset=utf-8\r\nConnection: close\r\n\r\n";
					Console.WriteLine("GET " + path + (found ? "" : " (404)"));
					byte[] h = Encoding.ASCII.GetBytes(head);
					stream.Write(h, 0, h.Length);
					stream.Write(body, 0, body.Length);
				} catch (IOException) {
				}
			}
		}
	}
}
