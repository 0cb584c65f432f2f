/*
 * Checks the shared helpers: fixed-width and zero-terminated string writing and reading on
 * BinaryReader and BinaryWriter, byte-order swapping for each integer width and for float, hex
 * conversion, and sorting of list view rows by column.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace PesLib.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void Tools_WritesAndReadsCStrings()
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            // "ABC" is padded with zeros to 6 bytes; "XYZ" is cut to 2 bytes with no terminator.
            Tools.writeCStringn(bw, 6, "ABC");
            Tools.writeCStringn(bw, 2, "XYZ");
            byte[] bytes = ms.ToArray();
            Assert.Equal(new byte[] { 0x41, 0x42, 0x43, 0, 0, 0, 0x58, 0x59 }, bytes);

            var br = new BinaryReader(new MemoryStream(bytes));
            // Without a width the read stops at the zero and consumes it, leaving the position at
            // 4.
            Assert.Equal("ABC", Tools.ReadCString(br));
            Assert.Equal(4, br.BaseStream.Position);
            br.BaseStream.Position = 0;
            Assert.Equal("ABC", Tools.ReadCString(br, 6));
            Assert.Equal("XY", Tools.ReadCString(br, 2));
            Assert.Equal(8, br.BaseStream.Position);

            var utf8 = new BinaryReader(new MemoryStream(Encoding.UTF8.GetBytes("xé\0")));
            // The test expects the read to start at offset 1, skipping "x", and to leave the
            // stream position at 0 afterwards.
            Assert.Equal("é", Tools.ReadCString(utf8, -1, 1, Encoding.UTF8));
            Assert.Equal(0, utf8.BaseStream.Position);
            // Each byte becomes one character, so the two UTF-8 bytes of "é" show up as two
            // characters.
            Assert.Equal("xÃ©", Tools.ReadNullString(utf8));
        }

        [Fact]
        public void Tools_SwapsByteOrderAndConvertsHex()
        {
            Assert.Equal((short)0x3412, Tools.SwapEndian((short)0x1234));
            Assert.Equal((ushort)0x3412, Tools.SwapEndian((ushort)0x1234));
            Assert.Equal(0x44332211, Tools.SwapEndian(0x11223344));
            // -2 is FFFFFFFE; swapped it becomes FEFFFFFF, which is -16777217.
            Assert.Equal(-16777217, Tools.SwapEndian(-2));
            Assert.Equal(0x44332211u, Tools.SwapEndian(0x11223344u));
            Assert.Equal(0x0807060504030201L, Tools.SwapEndian(0x0102030405060708L));
            Assert.Equal(0x0807060504030201UL, Tools.SwapEndian(0x0102030405060708UL));
            Assert.Equal(System.BitConverter.GetBytes(1.5f).Reverse(), System.BitConverter.GetBytes(Tools.SwapEndian(1.5f)));
            // Output is lower-case hex; input is accepted in either case.
            Assert.Equal("0aff", Tools.ByteArrayToString(new byte[] { 0x0A, 0xFF }));
            Assert.Equal(new byte[] { 0x0A, 0xFF }, Tools.StringToByteArray("0AfF"));
        }

        [Fact]
        public void ListViewItemComparer_SortsByAColumnBothWays()
        {
            var items = new ArrayList { new ListViewItem(new[] { "b", "9" }), new ListViewItem(new[] { "a", "10" }),
                new ListViewItem(new[] { "c", "2" }) };

            // Column 1 is compared as text, so "10" < "2" < "9" and the order is a, c, b.
            items.Sort(new ListViewItemComparer(1, SortOrder.Ascending));
            Assert.Equal(new[] { "a", "c", "b" }, items.Cast<ListViewItem>().Select(i => i.Text));
            items.Sort(new ListViewItemComparer(1, SortOrder.Descending));
            Assert.Equal(new[] { "b", "c", "a" }, items.Cast<ListViewItem>().Select(i => i.Text));
            // The parameterless comparer sorts column 0, and its order None sorts descending.
            items.Sort(new ListViewItemComparer());
            // Descending by column 0 text gives c, b, a.
            Assert.Equal(new[] { "c", "b", "a" }, items.Cast<ListViewItem>().Select(i => i.Text));
        }
    }
}
