/*
 * Builds a string table file by hand, loads it with pesstring, edits one string, then writes the
 * file and reads it again to check that groups, ids and strings survive. Block lays out one
 * group's entries and strings, and StringTable puts two blocks behind a header and a name area.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace PesLib.Tests
{
    public class StringTableTests
    {
        // A group's block: the number of strings, the table length, 12-byte entries, then the
        // zero-terminated UTF-8 strings, with offsets counted from the block's start.
        static byte[] Block(params Tuple<int, string>[] strings)
        {
            var ms = new MemoryStream();
            using (var bw = new BinaryWriter(ms))
            {
                bw.Write(strings.Length);
                bw.Write(strings.Length * 12);
                // Strings start after the 8-byte header and the entries: with two strings, at 8 +
                // 24 = 32.
                int at = 8 + 12 * strings.Length;
                foreach (var s in strings)
                {
                    int length = Encoding.UTF8.GetByteCount(s.Item2);
                    bw.Write(s.Item1);
                    // The first length counts the terminating zero and the second does not.
                    bw.Write((short)(length + 1));
                    bw.Write((short)length);
                    bw.Write(at);
                    at += length + 1;
                }
                foreach (var s in strings)
                    bw.Write(Encoding.UTF8.GetBytes(s.Item2 + "\0"));
            }
            return ms.ToArray();
        }

        // Two groups: the header, two entries, the names "menu" and "teams", then the blocks from 48.
        static byte[] StringTable()
        {
            byte[] menu = Block(Tuple.Create(1, "Start"), Tuple.Create(2, "Options"));
            byte[] teams = Block(Tuple.Create(10, "Rovers"), Tuple.Create(11, "São Paulo"));
            var ms = new MemoryStream();
            using (var bw = new BinaryWriter(ms))
            {
                // After the group count of 2 and the value 48, each group has its block offset,
                // its block length and the offset of its name: 32 for "menu" and 37 for "teams".
                foreach (int value in new[] { 2, 48, 48, menu.Length, 32, 48 + menu.Length, teams.Length, 37 })
                    bw.Write(value);
                // The names are padded to 16 bytes so the header (32 bytes) and the names end at
                // 48, where the first block starts.
                bw.Write(Encoding.ASCII.GetBytes("menu\0teams\0\0\0\0\0\0"));
                bw.Write(menu);
                bw.Write(teams);
            }
            return ms.ToArray();
        }

        [Fact]
        public void Pesstring_SavesAnEditedTable()
        {
            pesstring table = new pesstring(StringTable());
            DataRow row = table.grouplist[1].table.Rows.Cast<DataRow>().Single(r => r["id"].ToString() == "10");
            // In UTF-8 "Rövers" is one byte longer than "Rovers", so the rewritten file has to
            // hold a longer string.
            row["String"] = "Rövers";

            table.updatefile();
            pesstring again = new pesstring(table.createfile());

            Assert.Equal(new[] { "menu", "teams" }, again.grouplist.Select(g => g.name));
            // After the rewrite, firstoffset still matches the first group's offset.
            Assert.Equal(again.grouplist[0].Offset, again.firstoffset);
            Assert.Equal(new[] { 1, 2 }, again.grouplist[0].parts.Keys);
            Assert.Equal(new[] { "Start", "Options" }, again.grouplist[0].parts.Values.Select(p => p.str));
            Assert.Equal(new[] { "Rövers", "São Paulo" }, again.grouplist[1].parts.Values.Select(p => p.str));
        }
    }
}
