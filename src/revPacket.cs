/*
 * Reads back frames in the layout that sendPacket writes. The constructor takes the 4-byte header,
 * and then the Read methods and makeClass walk the payload strictly in order, each call advancing
 * the shared reader. makeClass uses sendPacket.Fields, so both sides agree on field order and on
 * skipping non-serialized fields.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;

/// <summary>
/// 받은 패킷: one frame as sendPacket writes it; the reads walk its payload in order.
/// </summary>
public class revPacket
{
	BinaryReader br;
	public byte byMain;
	public byte bySub;
	public ushort wLength;

	public revPacket(byte[] data)
	{
		br = new BinaryReader(new MemoryStream(data));
		// The header is a ushort length, then the main ID byte, then the sub ID byte, so the data
		// must hold at least 4 bytes.
		wLength = br.ReadUInt16();
		byMain = br.ReadByte();
		bySub = br.ReadByte();
	}

	public byte ReadBYTE() { return br.ReadByte(); }
	public int ReadDWORD() { return br.ReadInt32(); }
	public string ReadString() { return (string)ReadValue(typeof(string)); }

	/// <summary>Fills the object's fields, in declaration order, from the payload.</summary>
	public void makeClass(object pck)
	{
		foreach (FieldInfo f in sendPacket.Fields(pck.GetType())) f.SetValue(pck, ReadValue(f.FieldType));
	}

	object ReadValue(Type t)
	{
		if (t.IsEnum) return Enum.ToObject(t, ReadValue(Enum.GetUnderlyingType(t)));
		if (t == typeof(byte)) return br.ReadByte();
		if (t == typeof(sbyte)) return br.ReadSByte();
		if (t == typeof(bool)) return br.ReadBoolean();
		if (t == typeof(short)) return br.ReadInt16();
		if (t == typeof(ushort)) return br.ReadUInt16();
		if (t == typeof(int)) return br.ReadInt32();
		if (t == typeof(uint)) return br.ReadUInt32();
		if (t == typeof(long)) return br.ReadInt64();
		if (t == typeof(ulong)) return br.ReadUInt64();
		if (t == typeof(float)) return br.ReadSingle();
		if (t == typeof(double)) return br.ReadDouble();
		// A ushort byte count comes first, then UTF-8 bytes: "ab" is 02 00 61 62.
		if (t == typeof(string)) return Encoding.UTF8.GetString(br.ReadBytes(br.ReadUInt16()));
		if (t.IsArray)
		{
			Array a = Array.CreateInstance(t.GetElementType(), br.ReadUInt16());
			for (int i = 0; i < a.Length; i++) a.SetValue(ReadValue(t.GetElementType()), i);
			return a;
		}
		if (typeof(IList).IsAssignableFrom(t))
		{
			// Lists and nested classes are created with their parameterless constructors, and a
			// list's elements take its first generic argument's type.
			IList list = (IList)Activator.CreateInstance(t);
			int n = br.ReadUInt16();
			for (int i = 0; i < n; i++) list.Add(ReadValue(t.GetGenericArguments()[0]));
			return list;
		}
		object o = Activator.CreateInstance(t);
		makeClass(o);
		return o;
	}
}
