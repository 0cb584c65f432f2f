/*
 * Loads a list of shape records from a big-endian archive, using offsets and a count from
 * APKHEADER. The NAMP table is read first. Each entry then reads its name and data and decodes
 * eight floats and six 16-bit values from fixed offsets in that data.
 */
using System;
using System.IO;
namespace PesLib
{
    public class SHAPES
    {
        public SHAPE[] shapelist;
        public NAMP shapenamp;

        public SHAPES(BinaryReader br, APKHEADER header)
        {
            br.BaseStream.Position = header.NAMP6_Offset;
            shapenamp = new NAMP(br);
            br.BaseStream.Position = header.Shape_offset;
            shapelist = new SHAPE[header.num_of_Shape];
            for (int i = 0; i < header.num_of_Shape; i++)
            {
                shapelist[i] = new SHAPE(br);
            }
        }
    }

    public class SHAPE
    {
        public UInt32 nameoffset;
        public UInt32 length;
        public UInt32 dataoffset;
        public String name;
        public byte[] data;
        public float[] shapearrays;
        public int[] order;
        public SHAPE(BinaryReader br)
        {
            // Same 12-byte big-endian entry layout as the other archive lists: name offset,
            // length, data offset.
            nameoffset = Tools.SwapEndian(br.ReadUInt32());
            length = Tools.SwapEndian(br.ReadUInt32());
            dataoffset = Tools.SwapEndian(br.ReadUInt32());

            long pos = br.BaseStream.Position;
            br.BaseStream.Position = nameoffset;
            name = Tools.ReadNullString(br);
            br.BaseStream.Position = dataoffset;
            data = br.ReadBytes((int)length);
            br.BaseStream.Position = pos;
            getshapevalues();
        }

        /// <summary>
        /// Floats are taken from bytes 52–83 and the 16-bit values from bytes 100–111, each
        /// byte-swapped. Data shorter than 112 bytes makes BitConverter throw.
        /// </summary>
        public void getshapevalues()
        {
            shapearrays = new float[8];
            order = new int[6];

            int count = 52;
            for (int i = 0; i < 8; i++)
            {
                shapearrays[i] = Tools.SwapEndian(BitConverter.ToSingle(data, count));
                count += 4;
            }

            count = 100;
            for (int i = 0; i < 6; i++)
            {
                order[i] = Tools.SwapEndian(BitConverter.ToInt16(this.data, count));
                count += 2;
            }
        }
        public override string ToString()
        {
            return name;
        }
    }
}
