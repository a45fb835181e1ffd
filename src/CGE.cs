/*
 * Serializes an outgoing message into a six-byte big-endian header followed by a body of tagged
 * values. getBB wraps the body built by _getBB in the header. _getBB joins the encoding of each
 * list item, and getBBfromObj encodes one item. For a nested ArrayList, getBBfromObj calls back
 * into _getBB, so lists can contain lists.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class CGE : Base
{
	protected PID PID;

	/// <summary>
	/// Values to send, in order; the constructor replaces this default with the caller's list.
	/// </summary>
	protected ArrayList AL = new ArrayList();

	public CGE(PID pid, ArrayList al)
	{
		PID = pid;
		AL = al;
	}

	/// <summary>
	/// Bytes 0-1 hold PID as a 16-bit integer and bytes 2-5 hold the body length as a 32-bit
	/// integer, both most significant byte first after the little-endian reversal; e.g. a 5-byte
	/// body gives length bytes 00 00 00 05.
	/// </summary>
	public byte[] getBB()
	{
		byte[] body = _getBB(AL);
		int bodyLength = body.Length;
		byte[] pidBytes = BitConverter.GetBytes((short)PID);
		byte[] lengthBytes = BitConverter.GetBytes(bodyLength);
		if (BitConverter.IsLittleEndian)
		{
			pidBytes = ReverseBytes(pidBytes);
			lengthBytes = ReverseBytes(lengthBytes);
		}
		int headerLength = 6;
		byte[] packet = new byte[headerLength + bodyLength];
		Array.Copy(pidBytes, 0, packet, 0, 2);
		Array.Copy(lengthBytes, 0, packet, 2, 4);
		Array.Copy(body, 0, packet, headerLength, bodyLength);
		return packet;
	}

	/// <summary>
	/// Encodes every item first to learn the total size, then copies the parts in list order into
	/// one array; an empty list gives an empty body.
	/// </summary>
	private byte[] _getBB(ArrayList al)
	{
		ArrayList parts = new ArrayList();
		int length = 0;
		foreach (object item in al)
		{
			byte[] part = getBBfromObj(item);
			length += part.Length;
			parts.Add(part);
		}
		byte[] body = new byte[length];
		int offset = 0;
		foreach (byte[] part in parts)
		{
			Array.Copy(part, 0, body, offset, part.Length);
			offset += part.Length;
		}
		return body;
	}

	/// <summary>
	/// Writes a one-byte type tag, then a big-endian value field, then content for strings and
	/// lists. Tags are 1 bool, 2 byte, 3 short, 4 int, 5 float, 6 long, 7 double, 11 string, 12
	/// list; e.g. the int 5 becomes 04 00 00 00 05.
	/// </summary>
	protected byte[] getBBfromObj(object ob)
	{
		TypeCode typeCode = Type.GetTypeCode(ob.GetType());
		byte[] valueBytes = new byte[0];
		byte[] codeBytes = new byte[0];
		byte[] contentBytes = new byte[0];
		byte[] shortBytes = new byte[0];
		switch (typeCode)
		{
		case TypeCode.Boolean:
		{
			// The tag is the low byte of the 16-bit code, which on little-endian hardware is the
			// code itself.
			shortBytes = BitConverter.GetBytes((short)1);
			codeBytes = new byte[1];
			codeBytes[0] = shortBytes[0];
			byte b = (((bool)ob) ? ((byte)1) : ((byte)0));
			shortBytes = BitConverter.GetBytes((short)b);
			valueBytes = new byte[1];
			valueBytes[0] = shortBytes[0];
			if (BitConverter.IsLittleEndian)
			{
				codeBytes = ReverseBytes(codeBytes);
				valueBytes = ReverseBytes(valueBytes);
			}
			break;
		}
		case TypeCode.SByte:
		case TypeCode.Byte:
			shortBytes = BitConverter.GetBytes((short)2);
			codeBytes = new byte[1];
			codeBytes[0] = shortBytes[0];
			shortBytes = BitConverter.GetBytes((short)(byte)ob);
			valueBytes = new byte[1];
			valueBytes[0] = shortBytes[0];
			if (BitConverter.IsLittleEndian)
			{
				codeBytes = ReverseBytes(codeBytes);
				valueBytes = ReverseBytes(valueBytes);
			}
			break;
		case TypeCode.Int16:
			shortBytes = BitConverter.GetBytes((short)3);
			codeBytes = new byte[1];
			codeBytes[0] = shortBytes[0];
			valueBytes = BitConverter.GetBytes((short)ob);
			if (BitConverter.IsLittleEndian)
			{
				codeBytes = ReverseBytes(codeBytes);
				valueBytes = ReverseBytes(valueBytes);
			}
			break;
		case TypeCode.Int32:
			shortBytes = BitConverter.GetBytes((short)4);
			codeBytes = new byte[1];
			codeBytes[0] = shortBytes[0];
			valueBytes = BitConverter.GetBytes((int)ob);
			if (BitConverter.IsLittleEndian)
			{
				codeBytes = ReverseBytes(codeBytes);
				valueBytes = ReverseBytes(valueBytes);
			}
			break;
		case TypeCode.Single:
			shortBytes = BitConverter.GetBytes((short)5);
			codeBytes = new byte[1];
			codeBytes[0] = shortBytes[0];
			valueBytes = BitConverter.GetBytes((float)ob);
			if (BitConverter.IsLittleEndian)
			{
				codeBytes = ReverseBytes(codeBytes);
				valueBytes = ReverseBytes(valueBytes);
			}
			break;
		case TypeCode.Int64:
			shortBytes = BitConverter.GetBytes((short)6);
			codeBytes = new byte[1];
			codeBytes[0] = shortBytes[0];
			valueBytes = BitConverter.GetBytes((long)ob);
			if (BitConverter.IsLittleEndian)
			{
				codeBytes = ReverseBytes(codeBytes);
				valueBytes = ReverseBytes(valueBytes);
			}
			break;
		case TypeCode.Double:
			shortBytes = BitConverter.GetBytes((short)7);
			codeBytes = new byte[1];
			codeBytes[0] = shortBytes[0];
			valueBytes = BitConverter.GetBytes((double)ob);
			if (BitConverter.IsLittleEndian)
			{
				codeBytes = ReverseBytes(codeBytes);
				valueBytes = ReverseBytes(valueBytes);
			}
			break;
		// Strings carry a 16-bit UTF-8 byte count after the tag, then the bytes; "ab" becomes 0B
		// 00 02 61 62.
		case TypeCode.String:
			shortBytes = BitConverter.GetBytes((short)11);
			codeBytes = new byte[1];
			codeBytes[0] = shortBytes[0];
			contentBytes = Encoding.UTF8.GetBytes((string)ob);
			valueBytes = BitConverter.GetBytes((short)contentBytes.Length);
			if (BitConverter.IsLittleEndian)
			{
				codeBytes = ReverseBytes(codeBytes);
				valueBytes = ReverseBytes(valueBytes);
			}
			break;
		// A list gets a 32-bit byte count of its nested encoding; any other type leaves all three
		// parts empty and adds nothing to the body.
		default:
		{
			Type type = typeof(ArrayList);
			Type type2 = typeof(Hashtable);
			if (type.IsInstanceOfType(ob))
			{
				shortBytes = BitConverter.GetBytes((short)12);
				codeBytes = new byte[1];
				codeBytes[0] = shortBytes[0];
				contentBytes = _getBB((ArrayList)ob);
				valueBytes = BitConverter.GetBytes(contentBytes.Length);
				if (BitConverter.IsLittleEndian)
				{
					codeBytes = ReverseBytes(codeBytes);
					valueBytes = ReverseBytes(valueBytes);
				}
			}
			break;
		}
		}
		// Joins tag, value and content in that order, skipping empty parts.
		byte[] result = new byte[codeBytes.Length + valueBytes.Length + contentBytes.Length];
		if (codeBytes.Length > 0)
		{
			Array.Copy(codeBytes, 0, result, 0, codeBytes.Length);
		}
		if (valueBytes.Length > 0)
		{
			Array.Copy(valueBytes, 0, result, codeBytes.Length, valueBytes.Length);
		}
		if (contentBytes.Length > 0)
		{
			Array.Copy(contentBytes, 0, result, codeBytes.Length + valueBytes.Length, contentBytes.Length);
		}
		return result;
	}
}
