/*
 * Turns incoming binary messages into lists of typed values and hands each list to a handler
 * object chosen by the message's PID. SGE holds one message's connection, PID and raw bytes, and
 * its Execute decodes those bytes into D with bb2al, a tag-prefixed, big-endian format.
 * sgeControler must run Awake before anything calls Delegate, because Awake creates both queues
 * and starts the worker thread. Delegate places an SGE on sgeQ, and the worker thread decodes it
 * and moves it to comQ. FixedUpdate then drains comQ on Unity's main thread and passes each SGE to
 * a cached COM instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SGE : Base
{
    public PID PID;
    public System.Collections.ArrayList D;
    protected byte[] byts;
    public NetworkConnection NC;
    public SGE(NetworkConnection nc,PID pid,byte[] pbytes)
    {
        NC = nc;
        PID = pid;
        byts = pbytes;
        D = new ArrayList();
    }

    public void Execute()
    {
        bb2al(byts, D);
    }

    /// <summary>
    /// Each pass reads one tag byte, reads that tag's payload, and appends one value to DATA; i
    /// always points at the next unread byte. Multi-byte values are big-endian on the wire and are
    /// reversed on little-endian hosts. A payload cut short makes Array.Copy throw, which ends the
    /// decode.
    /// </summary>
    public void bb2al(byte[] bytes,System.Collections.ArrayList DATA)
    {
        for (int i = 0; i < bytes.Length; )
        {
            // The tag byte goes into the low-order slot of a two-byte buffer, so T is 0 to 255;
            // for example, byte 0x0B gives T = 11.
            byte[] _Temp = new byte[2];
            Array.Copy(bytes, i, _Temp, 1, 1);
            ++i;
            if (BitConverter.IsLittleEndian) _Temp = Base.ReverseBytes(_Temp);
            short T = BitConverter.ToInt16(_Temp, 0);

            switch (T)
            {
                // Tags 0 and 1 carry no payload and are stored as false and true.
                case 0:
                case 1:
                    bool B = T == 1;
                    DATA.Add(B);
                    break;

                case 2:

                    // After reversal on a little-endian host, _Temp[0] holds the byte, and the
                    // sbyte cast sign-extends it, so 0xFF is stored as int -1.
                    _Temp = new byte[2];
                    Array.Copy(bytes, i, _Temp, 1, 1);
                    ++i;
                    if (BitConverter.IsLittleEndian) _Temp = Base.ReverseBytes(_Temp);
                    sbyte sb = (sbyte)_Temp[0];
                    int x = sb;
                    DATA.Add(x);
                    break;

                case 3://short

                    _Temp = new byte[2];
                    Array.Copy(bytes, i, _Temp, 0, 2);
                    i = i + 2;
                    if (BitConverter.IsLittleEndian) _Temp = Base.ReverseBytes(_Temp);
                    // The short is widened and stored as an int; bytes 0x01 0x02 give 258.
                    int Y = BitConverter.ToInt16(_Temp, 0);
                    DATA.Add(Y);
                    break;

                case 4://int

                    _Temp = new byte[4];
                    Array.Copy(bytes, i, _Temp, 0, 4);
                    i = i + 4;
                    if (BitConverter.IsLittleEndian) _Temp = Base.ReverseBytes(_Temp);
                    int Z = BitConverter.ToInt32(_Temp, 0);
                    DATA.Add(Z);
                    break;

                case 5://float
                    _Temp = new byte[4];
                    Array.Copy(bytes, i, _Temp, 0, 4);
                    i = i + 4;
                    if (BitConverter.IsLittleEndian) _Temp = Base.ReverseBytes(_Temp);
                    float F = BitConverter.ToSingle(_Temp, 0);
                    DATA.Add(F);
                    break;

                case 6://long

                    _Temp = new byte[8];
                    Array.Copy(bytes, i, _Temp, 0, 8);
                    i = i + 8;
                    if (BitConverter.IsLittleEndian) _Temp = Base.ReverseBytes(_Temp);
                    long L = BitConverter.ToInt64(_Temp, 0);
                    DATA.Add(L);
                    break;

                case 7://double

                    _Temp = new byte[8];
                    Array.Copy(bytes, i, _Temp, 0, 8);
                    i = i + 8;
                    if (BitConverter.IsLittleEndian) _Temp = Base.ReverseBytes(_Temp);
                    double D = BitConverter.ToDouble(_Temp, 0);
                    DATA.Add(D);
                    break;

                case 11://utf-8 string
                    // Strings carry a two-byte length and then that many UTF-8 bytes; 00 03 61 62
                    // 63 gives "abc" and moves i forward by 5.
                    byte[] _Temp_len = new byte[2];
                    Array.Copy(bytes, i, _Temp_len, 0, 2);
                    i = i + 2;
                    if (BitConverter.IsLittleEndian) _Temp_len = Base.ReverseBytes(_Temp_len);
                    short Len = BitConverter.ToInt16(_Temp_len, 0);
                    if (Len < 0 || Len > bytes.Length - i)
                        throw new ArgumentOutOfRangeException("bytes", "String length exceeds the remaining message data.");

                    _Temp = new byte[Len];
                    Array.Copy(bytes, i, _Temp, 0, Len);
                    i = i + Len;
                    string S = System.Text.Encoding.UTF8.GetString(_Temp);

                    DATA.Add(S);
                    break;

                case 12://byte[]

                    // A four-byte length is followed by a nested block, which is decoded
                    // recursively into its own ArrayList and stored as a single element of DATA.
                    byte[] _Temp_len2 = new byte[4];
                    Array.Copy(bytes, i, _Temp_len2, 0, 4);
                    i = i + 4;
                    if (BitConverter.IsLittleEndian) _Temp_len2 = Base.ReverseBytes(_Temp_len2);
                    int Len2 = BitConverter.ToInt32(_Temp_len2, 0);
                    if (Len2 < 0 || Len2 > bytes.Length - i)
                        throw new ArgumentOutOfRangeException("bytes", "List length exceeds the remaining message data.");

                    _Temp = new byte[Len2];
                    Array.Copy(bytes, i, _Temp, 0, Len2);
                    i = i + Len2;

                    System.Collections.ArrayList AL = new System.Collections.ArrayList();
                    bb2al(_Temp, AL);

                    DATA.Add(AL);
                    break;

                case 13://6 bytes, 3 floats
                        #region
                    _Temp = new byte[6];
                    Array.Copy(bytes, i, _Temp, 0, 6);
                    i += 6;
                    // Reversing all six bytes at once also reverses the order of the shorts, so on
                    // a little-endian host x comes from the last short on the wire and z from the
                    // first. The middle short, decoded as signed, becomes y.
                    if (BitConverter.IsLittleEndian) _Temp = Base.ReverseBytes(_Temp);
                    float fff = DecodeFloatUnSigned(BitConverter.ToInt16(_Temp, 0));
                    float fff1 = DecodeFloatSigned(BitConverter.ToInt16(_Temp, 2));
                    float fff2 = DecodeFloatUnSigned(BitConverter.ToInt16(_Temp, 4));
                    DATA.Add(new Vector3(fff, fff1, fff2));
                    #endregion
                    break;
                case 14://6 bytes, 3 floats
                        #region
                    _Temp = new byte[6];
                    Array.Copy(bytes, i, _Temp, 0, 6);
                    i += 6;
                    if (BitConverter.IsLittleEndian) _Temp = Base.ReverseBytes(_Temp);
                    float fff3 = DecodeFloatUnSigned(BitConverter.ToInt16(_Temp, 0));
                    float fff4 = DecodeFloatUnSigned(BitConverter.ToInt16(_Temp, 2));
                    float fff5 = DecodeFloatUnSigned(BitConverter.ToInt16(_Temp, 4));
                    DATA.Add(new Vector3(fff3, fff4, fff5));
                    #endregion
                    break;
                case 15://4 bytes, 2 floats
                        #region
                    _Temp = new byte[4];
                    Array.Copy(bytes, i, _Temp, 0, 4);
                    i += 4;
                    // As in tag 13, reversing the whole buffer swaps the two shorts: x comes from
                    // the second one on the wire, z from the first, and y is always 0.
                    if (BitConverter.IsLittleEndian) _Temp = Base.ReverseBytes(_Temp);
                    float fff6 = DecodeFloatUnSigned(BitConverter.ToInt16(_Temp, 0));
                    float fff7 = DecodeFloatUnSigned(BitConverter.ToInt16(_Temp, 2));
                    DATA.Add(new Vector3(fff6, 0, fff7));
                    #endregion
                    break;
                // An unknown tag consumes no payload, so the byte after it is read as the next
                // tag.
                default:
                    break;
            }


        }
    }

    /// <summary>
    /// Maps a short to 0..655.35. Non-negative values are divided by 100, so 1234 gives 12.34.
    /// Negative values add their magnitude to 32767, so -1 gives 327.68 and -32768 gives 655.35.
    /// The cast to int comes before Abs, so -32768 never overflows.
    /// </summary>
    public static float DecodeFloatUnSigned(short s)
    {
        float f = 0;
        if (s >= 0)
        {
            f = (float)s / 100f;
            return f;
        }
        else
        {
            f = (float)(32767 + Mathf.Abs((int)s)) / 100f;
            return f;
        }
    }

    /// <summary>
    /// Range is -327.68 to 327.67; for example, -250 gives -2.5.
    /// </summary>
    public static float DecodeFloatSigned(short s)
    {
        float f = 0;

        f = (float)s / 100f;

        return f;
    }

}


public class sgeControler : MonoBehaviour
{
    static System.Threading.Thread ThreadExecSGE;
    /// <summary>
    /// Caches one COM per PID, which Execute fills lazily and reuses for every later message with
    /// that PID.
    /// </summary>
    static Dictionary<PID, COM> PID_COM;
    /// <summary>
    /// sgeQ carries undecoded messages to the worker thread, and comQ carries decoded ones back to
    /// FixedUpdate; both queues are touched by two threads, hence the synchronized wrappers.
    /// </summary>
    static System.Collections.Queue sgeQ;
    static System.Collections.Queue comQ;

    /// <summary>
    /// The worker loop checks this flag before each pass, so clearing it stops the thread after its
    /// current pass and sleep.
    /// </summary>
    public static bool isActive = false;

    public sgeControler() { }

    public void Delegate(SGE sge)
    {
        sgeQ.Enqueue(sge);
    }

    void Awake()
    {
        // The object survives scene loads, and each Awake replaces _Instance and the queues and
        // starts another worker thread.
        UnityEngine.Object.DontDestroyOnLoad(this);
        _Instance = this;
        sgeQ = Queue.Synchronized(new Queue());
        comQ = Queue.Synchronized(new Queue());
        PID_COM = new Dictionary<PID, COM>();
        isActive = true;
        ThreadExecSGE = new System.Threading.Thread(execSGE);
        ThreadExecSGE.Start();
    }
    static sgeControler _Instance = null;

    public static sgeControler Instance
    {
        get { return _Instance; }
    }

    void FixedUpdate()
    {
        // Every decoded message queued so far is dispatched in this one physics step, on the main
        // thread.
        while (comQ.Count > 0)
        {
            Execute((SGE)comQ.Dequeue());
        }
    }

    static void execSGE()
    {
        while (isActive)
        {
            // Any exception, including a malformed message, is logged and that message dropped; the
            // rest of that batch stays queued for the next pass.
            try
            {
                while (sgeQ.Count > 0)
                {
                    SGE sge = (SGE)sgeQ.Dequeue();
                    if (sge != null)
                    {
                        sge.Execute();
                        comQ.Enqueue(sge);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("MyException execSGE: " + ex);
            }
            // Polls every 10 ms instead of blocking on the queue.
            System.Threading.Thread.Sleep(10);
        }
    }

    public void Execute(SGE sge)
    {
        COM com = null;

        if (sge == null) return;

        if (PID_COM.ContainsKey(sge.PID))
        {
            com = PID_COM[sge.PID];
        }
        else
        {
            // The handler type name is "com" followed by the PID's ToString text. GetType is told
            // to throw if no such type exists, and Activator needs a public parameterless
            // constructor. Either failure escapes FixedUpdate, so that message is lost and the
            // rest of comQ waits for the next step.
            string str = "com" + sge.PID.ToString();
            System.Type _Type = Type.GetType(str, true);
            object obj = Activator.CreateInstance(_Type);
            com = (COM)obj;
            PID_COM.Add(sge.PID, com);
        }

        if (com != null)
        {
            com.Execute(sge.NC, sge.D);
        }
    }
}
