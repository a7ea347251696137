/*
 * Round-trips values through sendPacket and revPacket with no game run. InsertClass writes an
 * object's fields with inherited fields first, and makeClass reads them back into a fresh instance
 * of the same type. The frame starts with a 2-byte little-endian length covering the whole frame,
 * followed by the main and sub bytes.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
	public class PacketTests
	{
		class Slot { public byte bySlot; public int nItemID; }
		class Base { public uint dwSID; }
		/// <summary>
		/// The derived type's inherited dwSID is written right after the header, as bytes 4 to 7.
		/// </summary>
		class Sample : Base
		{
			public short sHp;
			public long lMoney;
			public bool bVip;
			public float fRate;
			public string szName;
			public List<Slot> listSlot = new List<Slot>();
			public int[] arrFlag;
		}

		[Fact]
		public void ClassGoesThroughTheFrameAndComesBackFieldForField()
		{
			var sent = new Sample { dwSID = 77, sHp = -3, lMoney = 1L << 40, bVip = true, fRate = 0.5f, szName = "가나다 abc",
				listSlot = { new Slot { bySlot = 1, nItemID = 1001 }, new Slot { bySlot = 9, nItemID = -5 } }, arrFlag = new[] { 4, 5, 6 } };
			var packet = new sendPacket(8, 3);
			packet.InsertClass(sent);
			byte[] data = packet.Data;

			Assert.Equal(data.Length, data[0] | (data[1] << 8));
			// Bytes 2 and 3 are main 8 and sub 3, followed by 77 as a little-endian uint.
			Assert.Equal(new byte[] { 8, 3, 77, 0, 0, 0 }, data[2..8]);

			var rev = new revPacket(data);
			var got = new Sample();
			rev.makeClass(got);
			Assert.Equal((8, 3), (rev.byMain, rev.bySub));
			Assert.Equal((77u, (short)-3, 1L << 40, true, 0.5f, "가나다 abc"), (got.dwSID, got.sHp, got.lMoney, got.bVip, got.fRate, got.szName));
			Assert.Equal(new[] { (1, 1001), (9, -5) }, got.listSlot.ConvertAll(s => ((int)s.bySlot, s.nItemID)));
			Assert.Equal(new[] { 4, 5, 6 }, got.arrFlag);
		}

		[Fact]
		public void InsertedValuesReadBackInOrderAndAnEmptyStringStillHasItsCount()
		{
			// With only the main code given, the sub code reads back as 0.
			var packet = new sendPacket(1);
			packet.InsertBYTE(3);
			packet.InsertString("");
			packet.InsertDWORD(-2);
			byte[] data = packet.Data;
			// The 4-byte header, 1 byte, a 2-byte count for the empty string and a 4-byte dword
			// make 11 bytes.
			Assert.Equal(4 + 1 + 2 + 4, data.Length);
			var rev = new revPacket(data);
			Assert.Equal(0, rev.bySub);
			Assert.Equal(3, rev.ReadBYTE());
			Assert.Equal("", rev.ReadString());
			Assert.Equal(-2, rev.ReadDWORD());
		}
	}
}
