/*
 * Keeps one TCP connection to a game server across scene loads and moves traffic through it on
 * three background threads. Send only queues a CGE, and the sender thread drains that queue and
 * writes each packet while connected. The reader thread reads available bytes, and DelegateBB
 * rebuilds them into whole packets, keeping partial ones in TempByte, before handing each to the
 * sgeControler. The ping thread sends a timestamp each second, and sgePing turns the echo into a
 * rolling average. The loops end once OnDestroy clears _isRunning.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class NetworkConnection : MonoBehaviour
{
	public bool isConnected;

	private TcpClient tcpClient;

	private NetworkStream stream;

	public string HOST;

	public int PORT;

	private sgeControler sgeC;

	private Thread ThreadReadFromSocket;

	/// <summary>
	/// Send enqueues on any thread and the sender thread drains it, hence the synchronized wrapper
	/// created in Awake.
	/// </summary>
	private Queue sendCGEQ;

	private Thread ThreadSendCGE;

	private Thread ThreadPing;

	public bool sendPing;

	protected long ServerTimeInit = Utils.Time;

	protected long ServerTimeStart = Utils.Time;

	/// <summary>
	/// Received bytes that do not yet form a whole packet; only DelegateBB reads or replaces this.
	/// </summary>
	private byte[] TempByte = new byte[0];

	public AverageInt avgPing = new AverageInt(10);

	private DateTime _PingDate = cTime.Now;

	private bool _isRunning = true;

	public bool UseReconnect = true;

	public event EventHandler Connected;

	public event EventHandler ConnectionError;

	public event EventHandler Disconnected;

	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
		sendCGEQ = Queue.Synchronized(new Queue());
	}

	private void Start()
	{
		sgeC = sgeControler.Instance;
		ThreadReadFromSocket = new Thread(ReadFromSocket);
		ThreadReadFromSocket.Start();
		ThreadSendCGE = new Thread(SendCGE);
		ThreadSendCGE.Start();
		ThreadPing = new Thread(PingLoop);
		ThreadPing.Start();
	}

	private void OnDestroy()
	{
		_isRunning = false;
	}

	private void PingLoop()
	{
		while (_isRunning)
		{
			if (sendPing && isConnected)
			{
				ArrayList arrayList = new ArrayList();
				// The payload is the milliseconds since _PingDate and the current average ping.
				arrayList.Add(getTime());
				arrayList.Add(avgPing.average);
				Send(PID.Ping, arrayList);
			}
			Thread.Sleep(1000);
		}
	}

	/// <summary>
	/// Returns the milliseconds since _PingDate as an int. Once that passes int.MaxValue (about
	/// 24.8 days), the origin resets and 0 is returned.
	/// </summary>
	private int getTime()
	{
		double totalMilliseconds = (cTime.Now - _PingDate).TotalMilliseconds;
		if (totalMilliseconds > 2147483647.0)
		{
			_PingDate = cTime.Now;
			return 0;
		}
		return (int)totalMilliseconds;
	}

	/// <summary>
	/// D[0] is the time this client put in a ping; e.g. sent at 1000 and answered at 1080 gives 80
	/// ms, and LAG gets the average in seconds.
	/// </summary>
	public void sgePing(ArrayList D)
	{
		int startTime = (int)D[0];
		int roundTrip = getTime() - startTime;
		avgPing.Add(roundTrip);
		NetworkInterpolatedTransform.LAG = (float)avgPing.average / 1000f;
	}

	public void Connect(string H, int P)
	{
		HOST = H;
		PORT = P;
		ConnectToServer();
	}

	/// <summary>
	/// Any existing client is closed while UseReconnect is held false; UseReconnect is set true
	/// again once the attempt ends, whether it succeeded or failed.
	/// </summary>
	public void ConnectToServer()
	{
		try
		{
			GUIGameController.getInstance().LoadingUpdate("NC ConnectToServer: " + HOST + ", Port: " + PORT);
			if (tcpClient != null)
			{
				UseReconnect = false;
				tcpClient.Close();
			}
			GUIGameController.getInstance().LoadingUpdate("tcpClient...");
			tcpClient = new TcpClient(HOST, PORT);
			GUIGameController.getInstance().LoadingUpdate("tcpClient...ok");
			isConnected = tcpClient.Connected;
		}
        catch (Exception ex)
		{
			isConnected = false;
			Say("SocketException: " + ex);
			GUIGameController.getInstance().LoadingUpdate("SocketException: " + ex);
		}
		Debug.Log("isConnected: " + isConnected);
		GUIGameController.getInstance().LoadingUpdate("isConnected: " + isConnected);
		UseReconnect = true;
		if (isConnected)
		{
			// The socket settings and the stream are set up only after a successful connect,
			// before Connected is raised.
			tcpClient.NoDelay = true;
			tcpClient.ReceiveBufferSize = 102400;
			tcpClient.SendTimeout = 5000;
			tcpClient.ReceiveTimeout = 5000;
			stream = tcpClient.GetStream();
			this.Connected(this, EventArgs.Empty);
		}
		else
		{
			this.ConnectionError(this, EventArgs.Empty);
		}
	}

	public void Disconnect()
	{
		if (tcpClient != null)
		{
			tcpClient.Close();
			isConnected = tcpClient.Connected;
		}
		this.Disconnected(this, EventArgs.Empty);
	}

	/// <summary>
	/// Local time shifted by ServerTimeInit minus ServerTimeStart; both start from Utils.Time, so
	/// the offset begins near zero.
	/// </summary>
	public long Time2
	{
		get
		{
			return Utils.Time - ServerTimeStart + ServerTimeInit;
		}
	}

	public void Send(PID pid, ArrayList al)
	{
		sendCGEQ.Enqueue(new CGE(pid, al));
	}

	private void ReadFromSocket()
	{
		while (_isRunning)
		{
			while (_isRunning && isConnected)
			{
				try
				{
					// Reads until the stream reports nothing available, copying each read into an
					// array of its exact length before reassembly.
					while (stream != null && stream.DataAvailable)
					{
						if (stream.CanRead)
						{
							byte[] buffer = new byte[tcpClient.ReceiveBufferSize];
							try
							{
								int count = stream.Read(buffer, 0, buffer.Length);
								try
								{
									byte[] chunk = new byte[count];
									Array.Copy(buffer, 0, chunk, 0, count);
									DelegateBB(chunk);
								}
                                catch (Exception ex)
								{
									SayError("MyExceptionDelegate: " + ex);
								}
							}
                            catch (Exception ex2)
							{
								SayError("MyException: " + ex2 + ", tcpClient.Available: " + tcpClient.Available + ", stream.DataAvailable:" + stream.DataAvailable);
							}
						}
						else
						{
							Thread.Sleep(10);
						}
					}
					Thread.Sleep(10);
				}
                catch (Exception ex3)
				{
					SayError("MyException: " + ex3);
				}
				// The connection state is checked again after every pass, and Disconnected is
				// raised when the client reports it closed.
				isConnected = tcpClient.Connected;
				if (!isConnected)
				{
					this.Disconnected(this, EventArgs.Empty);
				}
			}
			Thread.Sleep(1000);
		}
	}

	private void SendCGE()
	{
		while (_isRunning)
		{
			while (_isRunning && isConnected)
			{
				try
				{
					// Sends every queued packet in order before sleeping; an exception ends this
					// pass, and packets still queued wait for the next one.
					while (sendCGEQ.Count > 0)
					{
						CGE cGE = (CGE)sendCGEQ.Dequeue();
						if (cGE != null)
						{
							byte[] bB = cGE.getBB();
							if (isConnected)
							{
								stream.Write(bB, 0, bB.Length);
							}
						}
					}
				}
                catch (Exception ex)
				{
					SayError("MyException SendCGE: " + ex);
				}
				Thread.Sleep(10);
			}
			Thread.Sleep(1000);
		}
	}

	private void delegateSGE(SGE sge)
	{
		if (sge != null)
		{
			sgeC.Delegate(sge);
		}
	}

	private void DelegateBB(byte[] bytes)
	{
		try
		{
			// Puts leftover bytes from earlier reads in front; TempByte is cleared here and set
			// again only if the data is still incomplete.
			byte[] data = new byte[TempByte.Length + bytes.Length];
			if (TempByte.Length > 0)
			{
				Array.Copy(TempByte, 0, data, 0, TempByte.Length);
			}
			Array.Copy(bytes, 0, data, TempByte.Length, bytes.Length);
			TempByte = new byte[0];
			// Fewer than six bytes cannot hold the header, so they are kept for the next read.
			if (data.Length < 6)
			{
				TempByte = data;
				return;
			}
			byte[] pidBytes = new byte[2];
			Array.Copy(data, 0, pidBytes, 0, 2);
			byte[] lengthBytes = new byte[4];
			Array.Copy(data, 2, lengthBytes, 0, 4);
			if (BitConverter.IsLittleEndian)
			{
				pidBytes = ReverseBytes(pidBytes);
				lengthBytes = ReverseBytes(lengthBytes);
			}
			PID pid = (PID)BitConverter.ToInt16(pidBytes, 0);
			int bodyLength = BitConverter.ToInt32(lengthBytes, 0);
			// Waits for the whole body; e.g. a header length of 10 with 12 bytes in hand keeps all
			// 12 until 4 more arrive.
			if (data.Length < 6 + bodyLength)
			{
				TempByte = data;
				return;
			}
			byte[] body = new byte[bodyLength];
			Array.Copy(data, 6, body, 0, bodyLength);
			delegateSGE(new SGE(this, pid, body));
			// Bytes past this packet start the next one and are parsed recursively, which may
			// again leave a partial packet in TempByte.
			if (data.Length > 6 + bodyLength)
			{
				byte[] rest = new byte[data.Length - 6 - bodyLength];
				Array.Copy(data, 6 + bodyLength, rest, 0, data.Length - 6 - bodyLength);
				DelegateBB(rest);
			}
		}
        catch (Exception ex)
		{
			SayError("MyException DelegateBB: " + ex);
		}
	}

	public void Say(object o)
	{
		Debug.Log(o);
	}

	public void SayError(object o)
	{
		Debug.LogError(o);
	}

	protected static byte[] ReverseBytes(byte[] inArray)
	{
		int num = inArray.Length - 1;
		for (int i = 0; i < inArray.Length / 2; i++)
		{
			byte b = inArray[i];
			inArray[i] = inArray[num];
			inArray[num] = b;
			num--;
		}
		return inArray;
	}
}
