/*
 * Reads and rewrites a little-endian string-table file made of named groups, each holding strings
 * keyed by id. pesstring parses the group table into PStr objects, which parse their strpart
 * entries and expose them as a DataTable for editing. To save, updatefile copies the table edits
 * back into the parts and recomputes all offsets and lengths. createfile then writes the file at
 * those offsets.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Text;
namespace PesLib
{
    public class pesstring
    {
        public int NumGroups { get; set; }
        public int firstoffset { get; set; }
        public List<PStr> grouplist;

        /// <summary>
        /// Rounds position up to a multiple of allignto; for example, (16, 40) gives 48, and 48
        /// stays 48.
        /// </summary>
        public int allignposition(int allignto, int position)
        {
            return (int)(Math.Ceiling((double)position / allignto) * allignto);
        }

        /// <summary>
        /// The file starts with the group count and the first block's offset, read without byte
        /// swapping, followed by one 12-byte entry per group.
        /// </summary>
        public pesstring(byte[] array)
        {
            using (BinaryReader br = new BinaryReader(new MemoryStream(array)))
            {
                NumGroups = br.ReadInt32();
                firstoffset = br.ReadInt32();
                grouplist = new List<PStr>();
                for (int i = 0; i < NumGroups; i++)
                {
                    PStr group = new PStr(br);
                    group.readparts();
                    group.ToDataTable();

                    grouplist.Add(group);
                }
            }            
        }

        /// <summary>
        /// Layout is an 8-byte file header, a 12-byte entry per group, then the null-terminated
        /// group names, padded to 16. For example, 2 groups give 8+24=32, and the names "menu" and
        /// "ui" add 5+3 to reach 40, which aligns to 48. The group blocks follow back to back.
        /// </summary>
        public void updatefile()
        {
            int position = 8;
            int tablelength = NumGroups * 12;
            position += tablelength;
            //changes the datatables -> dictionaries                    
            foreach(PStr item in grouplist)
            {
                item.DataTableToDictionary();
                item.nameoffset = position;
                position += item.name.Length + 1;
            }
            position = allignposition(16, position);

            // Each group's block holds its table and then its strings; string offsets count from
            // the block's start, and lengths are bytes of UTF-8.
            foreach (PStr item in grouplist)
            {
                item.Offset = position;
                // Each block has 8 bytes of header and 12 bytes per part before its strings; for
                // example, 2 parts put the first string at offset 32.
                int length = 8 + item.parts.Count * 12;
                foreach (KeyValuePair<int, strpart> entry in item.parts)
                {
                    strpart value = entry.Value;
                    value.stringoffset = length;
                    value.stringactuallength = Encoding.UTF8.GetByteCount(value.str);
                    // Counts the terminating zero byte.
                    value.cstrirnglength = value.stringactuallength + 1;
                    length += value.cstrirnglength;
                }
                item.Size = length;
                
                position += length;
            }
        }

        /// <summary>
        /// Lays the file out at the offsets that updatefile works out, so run updatefile first.
        /// </summary>
        public byte[] createfile()
        {
            MemoryStream ms = new MemoryStream();
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // firstoffset is taken from the recomputed layout, not kept from the file that was
                // read.
                if (grouplist.Count > 0)
                    firstoffset = grouplist[0].Offset;
                bw.Write(NumGroups);
                bw.Write(firstoffset);
                foreach (PStr item in grouplist)
                {
                    // Same field order that the PStr constructor reads back: offset, size, name
                    // offset.
                    bw.Write(item.Offset);
                    bw.Write(item.Size);
                    bw.Write(item.nameoffset);
                }
                foreach (PStr item in grouplist)
                {
                    // Seeking past the end and writing lets MemoryStream fill the gap with zeros,
                    // which supplies the padding before the blocks.
                    bw.BaseStream.Position = item.nameoffset;
                    Tools.writeCStringn(bw, item.name.Length + 1, item.name);
                }
                foreach (PStr item in grouplist)
                {
                    bw.BaseStream.Position = item.Offset;
                    bw.Write(item.parts.Count);
                    // Table length is 12 bytes per part, matching the value readparts reads after
                    // the count.
                    bw.Write(item.parts.Count * 12);
                    // Both loops walk the same dictionary that updatefile walked, so every entry
                    // matches its string's offset.
                    foreach (strpart value in item.parts.Values)
                    {
                        bw.Write(value.id);
                        bw.Write((short)value.cstrirnglength);
                        bw.Write((short)value.stringactuallength);
                        bw.Write(value.stringoffset);
                    }
                    foreach (strpart value in item.parts.Values)
                    {
                        bw.BaseStream.Position = item.Offset + value.stringoffset;
                        bw.Write(Encoding.UTF8.GetBytes(value.str));
                        bw.Write((byte)0);
                    }
                }
            }
            // ToArray still works after the writer has closed the MemoryStream.
            return ms.ToArray();
        }
    }

    public class PStr
    {
        public int Offset;
        public int Size;
        public int nameoffset;
        public String name;
        public byte[] data;
        public Dictionary<int, strpart> parts;
        public DataTable table;

        /// <summary>
        /// Rebuilds table from parts with untyped id and String columns; edits made to it only
        /// reach parts through DataTableToDictionary.
        /// </summary>
        public void ToDataTable()
        {
            table = createtable(name);
            if (parts.Count == 0) return;
            foreach (KeyValuePair<int, strpart> entry in parts)
            {
                DataRow row = table.NewRow();
                row["id"] = entry.Key;
                row["String"] = entry.Value.str;
                table.Rows.Add(row);
            }
            
        }

        private DataTable createtable(string tablename)
        {
            DataTable tb = new DataTable(tablename);
            tb.Columns.Add("id");
            tb.Columns.Add("String");
            return tb;
        }

        /// <summary>
        /// Rows are matched to parts by id, so a row whose id is not in parts throws, and a removed
        /// row leaves its part unchanged. The lengths set here count characters; updatefile later
        /// replaces them with UTF-8 byte counts.
        /// </summary>
        public void DataTableToDictionary()
        {
            foreach (DataRow row in table.Rows)
            {
                strpart value = parts[Convert.ToInt32(row[0])];
                value.str = row[1].ToString();
                value.cstrirnglength = value.str.Length+1;
                value.stringactuallength = value.str.Length;
            }
        }

        /// <summary>
        /// Reads one 12-byte group entry, copies its name and its whole block, then restores the
        /// position for the next entry.
        /// </summary>
        public PStr(BinaryReader br)
        {
            //offset
            Offset = br.ReadInt32();
            //size
            Size = br.ReadInt32();
            nameoffset = br.ReadInt32();
            long position = br.BaseStream.Position;
            br.BaseStream.Position = nameoffset;
            name = Tools.ReadNullString(br);
            br.BaseStream.Position = Offset;
            data = br.ReadBytes(Size);
            br.BaseStream.Position = position;
        }

        public void readparts()
        {
            File.WriteAllBytes("stringtest",data);
            // Part offsets are relative to the block because this stream covers only data.
            using (BinaryReader br = new BinaryReader(new MemoryStream(data)))
            {
                int numofparts = br.ReadInt32();
                parts = new Dictionary<int,strpart>();
                int tablelength = br.ReadInt32();
                for (int i = 0; i < numofparts; i++)
                {
                    strpart part = new strpart(br);
                    // A repeated id makes Dictionary.Add throw.
                    parts.Add(part.id,part);
                    
                }
            }
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class strpart
    {
        public int id;
        public int stringoffset;
        public String str;
        public int cstrirnglength;
        public int stringactuallength;

        /// <summary>
        /// Reads a 12-byte entry: id, two 16-bit lengths and the string offset. It then reads the
        /// string in UTF-8 and returns to the next entry.
        /// </summary>
        public strpart(BinaryReader br)
        {
            id = br.ReadInt32();
            cstrirnglength = br.ReadInt16();
            stringactuallength = br.ReadInt16();
            stringoffset = br.ReadInt32();
            long position = br.BaseStream.Position;
            br.BaseStream.Position = stringoffset;
            str = Tools.ReadCString(br, cstrirnglength, -1, Encoding.UTF8);
            br.BaseStream.Position = position;
        }
        public override string ToString()
        {
            return str;
        }
    }
}
