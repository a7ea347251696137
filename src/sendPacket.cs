using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

/// <summary>
/// 보낼 패킷. Frame: ushort length (the whole frame), byte main ID, byte sub ID, payload.
/// Numbers are little-endian; a string is a ushort byte count and its UTF-8 bytes; a list or array
/// is a ushort count and its elements; a class is its fields in declaration order.
/// </summary>
public class sendPacket
{
	MemoryStream ms = new MemoryStream();
	BinaryWriter bw;

	public sendPacket(byte byMain) : this(byMain, 0)
	{
	}

	public sendPacket(byte byMain, byte bySub)
	{
		bw = new BinaryWriter(ms);
		bw.Write((ushort)0);
		bw.Write(byMain);
		bw.Write(bySub);
	}

	public void InsertBYTE(byte by) { bw.Write(by); }
	public void InsertDWORD(int dw) { bw.Write(dw); }
	public void InsertString(string str) { WriteValue(str, typeof(string)); }
	public void InsertClass(object data) { WriteValue(data, data.GetType()); }

	/// <summary>The frame, with its length written in.</summary>
	public byte[] Data
	{
		get
		{
			bw.Flush();
			byte[] data = ms.ToArray();
			data[0] = (byte)data.Length;
			data[1] = (byte)(data.Length >> 8);
			return data;
		}
	}

	/// <summary>Instance fields in declaration order, base class first.</summary>
	public static FieldInfo[] Fields(Type t)
	{
		if (t == null || t == typeof(object) || t == typeof(ValueType)) return new FieldInfo[0];
		return Fields(t.BaseType).Concat(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
			.Where(f => !f.IsNotSerialized).OrderBy(f => f.MetadataToken)).ToArray();
	}

	void WriteValue(object v, Type t)
	{
		if (t.IsEnum) t = Enum.GetUnderlyingType(t);
		if (t == typeof(byte)) bw.Write((byte)v);
		else if (t == typeof(sbyte)) bw.Write((sbyte)v);
		else if (t == typeof(bool)) bw.Write((bool)v);
		else if (t == typeof(short)) bw.Write((short)v);
		else if (t == typeof(ushort)) bw.Write((ushort)v);
		else if (t == typeof(int)) bw.Write(Convert.ToInt32(v));
		else if (t == typeof(uint)) bw.Write((uint)v);
		else if (t == typeof(long)) bw.Write((long)v);
		else if (t == typeof(ulong)) bw.Write((ulong)v);
		else if (t == typeof(float)) bw.Write((float)v);
		else if (t == typeof(double)) bw.Write((double)v);
		else if (t == typeof(string))
		{
			byte[] b = Encoding.UTF8.GetBytes((string)v ?? "");
			bw.Write((ushort)b.Length);
			bw.Write(b);
		}
		else if (t.IsArray || typeof(IList).IsAssignableFrom(t))
		{
			IList list = (IList)v;
			Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
			bw.Write((ushort)(list == null ? 0 : list.Count));
			if (list != null)
				foreach (object e in list) WriteValue(e, et);
		}
		else
		{
			if (v == null) v = Activator.CreateInstance(t);
			foreach (FieldInfo f in Fields(t)) WriteValue(f.GetValue(v), f.FieldType);
		}
	}
}
