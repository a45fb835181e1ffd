// Stand-in game server: one client's connection to the lobby or the world server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;

namespace GameServer
{
	class Session
	{
		readonly StandInServer server;
		readonly TcpClient client;
		readonly NetworkStream stream;
		readonly Dictionary<string, string> vars = new Dictionary<string, string>();
		int requests;
		public readonly string Role;

		public Session(StandInServer server, TcpClient client, string role)
		{
			this.server = server;
			this.client = client;
			Role = role;
			stream = client.GetStream();
		}

		public void Close()
		{
			client.Close();
		}

		public void Send(PID pid, ArrayList values)
		{
			byte[] frame = Packets.Frame(pid, values);
			lock (stream) {
				try {
					stream.Write(frame, 0, frame.Length);
				} catch (Exception e) {
					Console.WriteLine("send failed: " + e.Message);
				}
			}
		}

		/// <summary>Reads frames (int16 PID, int32 length, body) until the client goes away.</summary>
		public void Run()
		{
			List<byte> buffer = new List<byte>();
			byte[] chunk = new byte[65536];
			try {
				int n;
				while ((n = stream.Read(chunk, 0, chunk.Length)) > 0) {
					for (int i = 0; i < n; i++)
						buffer.Add(chunk[i]);
					while (buffer.Count >= 6) {
						byte[] head = buffer.GetRange(0, 6).ToArray();
						int length = (head[2] << 24) | (head[3] << 16) | (head[4] << 8) | head[5];
						if (buffer.Count < 6 + length)
							break;
						PID pid = (PID)(short)((head[0] << 8) | head[1]);
						byte[] body = buffer.GetRange(6, length).ToArray();
						buffer.RemoveRange(0, 6 + length);
						ArrayList values = Packets.Decode(body, 0, body.Length);
						server.Record(new Received { Role = Role, Pid = pid.ToString(), Values = values });
						Handle(pid, values);
					}
				}
			} catch (IOException) {
			} catch (ObjectDisposedException) {
			}
			client.Close();
		}

		void Handle(PID pid, ArrayList values)
		{
			// A request's values fill "$ARG0", "$ARG1" ... in its replies; "$FRAME" counts the requests (Move frame numbers).
			for (int i = 0; i < values.Count; i++)
				vars["$ARG" + i] = Convert.ToString(values[i], CultureInfo.InvariantCulture);
			vars["$FRAME"] = (++requests).ToString();
			switch (pid) {
			case PID.Login:
				if (!LogIn(values))
					return;
				break;
			case PID.Ping:
				Send(PID.Ping, new ArrayList { values[0] });
				return;
			case PID.Chat:
				Chat(values);
				return;
			case PID.Windows:
				Windows(values);
				break;
			}
			// The replies listed under "PID first-value" (e.g. "woInfo 9", "Windows Respawn"), else under "PID".
			if (values.Count == 0 || !SendReplies(pid + " " + Convert.ToString(values[0], CultureInfo.InvariantCulture)))
				if (pid != PID.Windows)
					SendReplies(pid.ToString());
		}

		/// <summary>Lobby: nick and password, or a token; world: a token and the world's id. The user's data fill the reply.</summary>
		bool LogIn(ArrayList values)
		{
			string kind = (string)values[1];
			Dictionary<string, object> user = null;
			foreach (Dictionary<string, object> u in (ArrayList)server.Data.Read("users.json")) {
				bool match = kind == "Token" ? (string)u["token"] == (string)values[2]
					: (string)u["nick"] == (string)values[2] && (string)u["password"] == (string)values[3];
				if (match)
					user = u;
			}
			if (user == null) {
				if (Role == "world")
					Send(PID.WorldEnter, new ArrayList { values[values.Count - 1], false });
				else
					Send(PID.Login, new ArrayList { false, "LoginError" });
				return false;
			}
			vars["$UID"] = user["uid"].ToString();
			vars["$NICK"] = (string)user["nick"];
			if (Role == "world")
				vars["$WORLD_ID"] = (string)values[values.Count - 1];
			Send(PID.Login, new ArrayList { true, user["uid"], user["token"], user["nick"], user["sojId"], user["krajId"],
				user["klubId"], user["klubTeamId"], user["cc"], user["teamId"], user["goldTeamId"], user["payLink"] });
			return true;
		}

		/// <summary>Lobby chat comes back to the sender's panel; a say in a world comes back over the avatar.</summary>
		void Chat(ArrayList values)
		{
			string text = (string)values[1];
			if (Role == "world") {
				object wid = server.Data.Read("world.json", vars) is Dictionary<string, object> world && world.ContainsKey("ownWid") ? world["ownWid"] : 0;
				Send(PID.AvatarInfo, new ArrayList { wid, "SAY", text });
				return;
			}
			ArrayList line = new ArrayList { values[0], int.Parse(vars.GetValueOrDefault("$UID", "0")), DateTime.Now.ToString("HH:mm"),
				vars.GetValueOrDefault("$NICK", string.Empty), text };
			Send(PID.Chat, new ArrayList { line });
		}

		/// <summary>A window request ["Name", args...] or ["Section", "Action", args...] is answered from
		/// data/windows/Section.Action.json (an id as the second value picks Section.id.json), else
		/// data/windows/Section.json: one window payload, or a list of them.</summary>
		void Windows(ArrayList request)
		{
			string section = (string)request[0];
			string action = request.Count > 1 && (request[1] is string || request[1] is int) ? request[1].ToString() : null;
			object data = action != null ? server.Data.Read(Path.Combine("windows", section + "." + action + ".json"), vars) : null;
			if (data == null)
				data = server.Data.Read(Path.Combine("windows", section + ".json"), vars);
			ArrayList payloads = data as ArrayList;
			if (payloads == null || payloads.Count == 0)
				return;
			if (payloads[0] is string)
				payloads = new ArrayList { payloads };
			foreach (ArrayList payload in payloads)
				Send(PID.Windows, payload);
		}

		/// <summary>Sends the packets listed under this key (a request, or what the server does on its own) in data/lobby.json or
		/// data/world.json, each as [PID name, values...]; false when the key is not there.</summary>
		public bool SendReplies(string key)
		{
			Dictionary<string, object> replies = server.Data.Read(Role + ".json", vars) as Dictionary<string, object>;
			if (replies == null || !replies.ContainsKey(key))
				return false;
			foreach (ArrayList packet in (ArrayList)replies[key]) {
				ArrayList values = packet.GetRange(1, packet.Count - 1);
				Send((PID)Enum.Parse(typeof(PID), (string)packet[0]), values);
			}
			return true;
		}
	}
}
