/*
 * Loads UV records from a big-endian archive: the NAMP name table first, then a run of 10-byte
 * records. Each record is named by index from that table.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace PesLib
{
    public class uvmaps
    {
        public UV[] uvs;
        public NAMP uvnamp;

        public uvmaps(BinaryReader br, APKHEADER header)
        {
            br.BaseStream.Position = header.NAMP2_Offset;
            uvnamp = new NAMP(br);
            br.BaseStream.Position = header.uvoffset;
            uvs = new UV[header.num_of_uvs];
            for (int i = 0; i < header.num_of_uvs; i++)
            {
                uvs[i] = new UV(br);
                // Names are paired by position, so the name table needs at least num_of_uvs
                // entries.
                uvs[i].name = uvnamp.names[i];
            }
        }

    }

    public class UV
    {
        public string name { get; set; }
        public long offset;
        public byte[] array;
        public UInt16 texindex;
        public decimal[] uvpoints;

        public UV(BinaryReader br)
        {
            // Records the record's absolute position in the stream.
            offset = br.BaseStream.Position;
            texindex = Tools.SwapEndian(br.ReadUInt16());
            // Steps back so array holds all 10 bytes, including the texture index at its start.
            br.BaseStream.Position -= 2;
            array = br.ReadBytes(10);
            getuvvalues();
        }

        /// <summary>
        /// Bytes 2–9 hold four big-endian signed 16-bit values, stored here as decimals.
        /// </summary>
        public void getuvvalues()
        {
            uvpoints = new decimal[4];
            int count = 2;
            for (int i = 0; i < 4; i++)
            {
                uvpoints[i] = Tools.SwapEndian(BitConverter.ToInt16(this.array, count));
                count += 2;
            }
        }

        public override string ToString()
        {
            return name;
        }
    }
}
