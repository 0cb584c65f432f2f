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

        public int allignposition(int allignto, int position)
        {
            return (int)((Math.Ceiling(((double)position / (double)allignto)) * (double)allignto));
        }

        public pesstring(byte[] array)
        {
            using (BinaryReader br = new BinaryReader(new MemoryStream(array)))
            {
                NumGroups = br.ReadInt32();
                firstoffset = br.ReadInt32();
                grouplist = new List<PStr>();
                for (int i = 0; i < NumGroups; i++)
                {
                    PStr derp = new PStr(br);
                    derp.readparts();
                    derp.ToDataTable();

                    grouplist.Add(derp);
                }
            }            
        }

        public void updatefile()
        {
            int position = 8;
            int tablelength = NumGroups * 12;
            position += tablelength;
            //changes the datatables -> dictionaries                    
            foreach(PStr item in grouplist)
            {
                item.DataTableToDictionary();
                position += item.name.Length + 1;
            }
            position = allignposition(16, position);

            foreach (PStr item in grouplist)
            {
                item.Offset = position;
                position += 8;
                position += item.parts.Count * 12;
            }
            foreach (PStr item in grouplist)
            {
                int length = 0;
                foreach (KeyValuePair<int, strpart> entry in item.parts)
                {
                    strpart value = entry.Value;
                    length += value.str.Length + 1;

                    value.cstrirnglength = value.str.Length+1;
                    value.stringactuallength = value.str.Length;
                }
                item.Size = length;
                
                position += length;
            }
        }

        public byte[] createfile()
        {
            return new byte[1];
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

        public void ToDataTable()
        {
            table = createtable(name);
            if (parts.Count == 0) return;
            foreach (KeyValuePair<int, strpart> entry in parts)
            {
                DataRow row = table.NewRow();
                row["id"] = entry.Key;
                row["String"] = entry.Value.str.ToString();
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
            using (BinaryReader br = new BinaryReader(new MemoryStream(data)))
            {
                int numofparts = br.ReadInt32();
                parts = new Dictionary<int,strpart>();
                int tablelength = br.ReadInt32();
                for (int i = 0; i < numofparts; i++)
                {
                    strpart derp = new strpart(br);
                    parts.Add(derp.id,derp);
                    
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
