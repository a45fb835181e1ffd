using System;
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// Builds one outgoing packet: a 2-byte PID, a 4-byte body length, then the body, all in big-endian
/// order.
/// </summary>
public class CGE : Base
{
	protected PID PID;

	protected ArrayList AL = new ArrayList();

	public CGE(PID pid, ArrayList al)
	{
		PID = pid;
		AL = al;
	}

	public byte[] getBB()
	{
		byte[] bBfromObj = _getBB(AL);
		int num = bBfromObj.Length;
		// The PID is cut to 16 bits; the length stays a full 32-bit int.
		byte[] array = BitConverter.GetBytes((short)PID);
		byte[] array2 = BitConverter.GetBytes(num);
		// The header is always sent big-endian, whatever the byte order of the machine.
		if (BitConverter.IsLittleEndian)
		{
			array = ReverseBytes(array);
			array2 = ReverseBytes(array2);
		}
		// The header is 6 bytes, so a 10-byte body gives a 16-byte packet.
		int num2 = 6;
		byte[] array3 = new byte[num2 + num];
		Array.Copy(array, 0, array3, 0, 2);
		Array.Copy(array2, 0, array3, 2, 4);
		Array.Copy(bBfromObj, 0, array3, num2, num);
		return array3;
	}

	/// <summary>
	/// Writes each item one after another with no count in front; the reader must know how many to
	/// expect.
	/// </summary>
	private byte[] _getBB(ArrayList al)
	{
		ArrayList arrayList = new ArrayList();
		int num = 0;
		foreach (object item in al)
		{
			byte[] bBfromObj = getBBfromObj(item);
			num += bBfromObj.Length;
			arrayList.Add(bBfromObj);
		}
		byte[] array = new byte[num];
		int num2 = 0;
		foreach (byte[] item2 in arrayList)
		{
			Array.Copy(item2, 0, array, num2, item2.Length);
			num2 += item2.Length;
		}
		return array;
	}

	/// <summary>
	/// Each value is written as a 1-byte type code followed by its big-endian bytes: 1 bool, 2
	/// byte, 3 short, 4 int, 5 float, 6 long, 7 double, 11 string, 12 list.
	/// </summary>
	protected byte[] getBBfromObj(object ob)
	{
		TypeCode typeCode = Type.GetTypeCode(ob.GetType());
		byte[] array = new byte[0];
		byte[] array2 = new byte[0];
		byte[] array3 = new byte[0];
		byte[] array4 = new byte[0];
		switch (typeCode)
		{
		case TypeCode.Boolean:
		{
			array4 = BitConverter.GetBytes((short)1);
			array2 = new byte[1];
			// The low byte of the little-endian short is taken as the code, which is right only on
			// little-endian machines.
			array2[0] = array4[0];
			byte b = (((bool)ob) ? ((byte)1) : ((byte)0));
			array4 = BitConverter.GetBytes((short)b);
			array = new byte[1];
			array[0] = array4[0];
			if (BitConverter.IsLittleEndian)
			{
				array2 = ReverseBytes(array2);
				array = ReverseBytes(array);
			}
			break;
		}
		case TypeCode.SByte:
		// SByte also goes here, but the (byte) unbox throws InvalidCastException for a boxed
		// sbyte.
		case TypeCode.Byte:
			array4 = BitConverter.GetBytes((short)2);
			array2 = new byte[1];
			array2[0] = array4[0];
			array4 = BitConverter.GetBytes((short)(byte)ob);
			array = new byte[1];
			array[0] = array4[0];
			if (BitConverter.IsLittleEndian)
			{
				array2 = ReverseBytes(array2);
				array = ReverseBytes(array);
			}
			break;
		case TypeCode.Int16:
			array4 = BitConverter.GetBytes((short)3);
			array2 = new byte[1];
			array2[0] = array4[0];
			array = BitConverter.GetBytes((short)ob);
			if (BitConverter.IsLittleEndian)
			{
				array2 = ReverseBytes(array2);
				array = ReverseBytes(array);
			}
			break;
		case TypeCode.Int32:
			array4 = BitConverter.GetBytes((short)4);
			array2 = new byte[1];
			array2[0] = array4[0];
			array = BitConverter.GetBytes((int)ob);
			if (BitConverter.IsLittleEndian)
			{
				array2 = ReverseBytes(array2);
				array = ReverseBytes(array);
			}
			break;
		case TypeCode.Single:
			array4 = BitConverter.GetBytes((short)5);
			array2 = new byte[1];
			array2[0] = array4[0];
			array = BitConverter.GetBytes((float)ob);
			if (BitConverter.IsLittleEndian)
			{
				array2 = ReverseBytes(array2);
				array = ReverseBytes(array);
			}
			break;
		case TypeCode.Int64:
			array4 = BitConverter.GetBytes((short)6);
			array2 = new byte[1];
			array2[0] = array4[0];
			array = BitConverter.GetBytes((long)ob);
			if (BitConverter.IsLittleEndian)
			{
				array2 = ReverseBytes(array2);
				array = ReverseBytes(array);
			}
			break;
		case TypeCode.Double:
			array4 = BitConverter.GetBytes((short)7);
			array2 = new byte[1];
			array2[0] = array4[0];
			array = BitConverter.GetBytes((double)ob);
			if (BitConverter.IsLittleEndian)
			{
				array2 = ReverseBytes(array2);
				array = ReverseBytes(array);
			}
			break;
		case TypeCode.String:
			array4 = BitConverter.GetBytes((short)11);
			array2 = new byte[1];
			array2[0] = array4[0];
			array3 = Encoding.UTF8.GetBytes((string)ob);
			// A string is its code, a 2-byte UTF-8 byte length, then the bytes; lengths over 32767
			// do not fit.
			array = BitConverter.GetBytes((short)array3.Length);
			if (BitConverter.IsLittleEndian)
			{
				array2 = ReverseBytes(array2);
				array = ReverseBytes(array);
			}
			break;
		default:
		{
			// A list is its code, a 4-byte byte length, then its items; a Hashtable or any other
			// type writes nothing at all.
			Type type = typeof(ArrayList);
			Type type2 = typeof(Hashtable);
			if (type.IsInstanceOfType(ob))
			{
				array4 = BitConverter.GetBytes((short)12);
				array2 = new byte[1];
				array2[0] = array4[0];
				array3 = _getBB((ArrayList)ob);
				array = BitConverter.GetBytes(array3.Length);
				if (BitConverter.IsLittleEndian)
				{
					array2 = ReverseBytes(array2);
					array = ReverseBytes(array);
				}
			}
			break;
		}
		}
		byte[] array5 = new byte[array2.Length + array.Length + array3.Length];
		if (array2.Length > 0)
		{
			Array.Copy(array2, 0, array5, 0, array2.Length);
		}
		if (array.Length > 0)
		{
			Array.Copy(array, 0, array5, array2.Length, array.Length);
		}
		if (array3.Length > 0)
		{
			Array.Copy(array3, 0, array5, array2.Length + array.Length, array3.Length);
		}
		return array5;
	}
}
