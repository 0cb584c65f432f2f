/*
 * Loads a list of named binary blobs from a big-endian archive, given offsets and a count in
 * APKHEADER. The NAMP table is read first, then each 12-byte entry jumps out to its name and data
 * and comes back.
 */
using System;
using System.IO;
namespace PesLib
{
    public class C1D0B20BS
    {
        public C1D0B20B[] C1D0B20Blist;
        public NAMP C1D0B20Bnamp;        
        /// <summary>
        /// Moves the shared reader, so afterwards its position is the end of the last entry.
        /// </summary>
        public C1D0B20BS(BinaryReader br, APKHEADER header)
        {
            br.BaseStream.Position = header.NAMP5_Offset;
            C1D0B20Bnamp = new NAMP(br);
            br.BaseStream.Position = header.C1D0B20B_offset;
            C1D0B20Blist = new C1D0B20B[header.num_of_C1D0B20B];
            for (int i = 0; i < header.num_of_C1D0B20B; i++)
            {
                C1D0B20Blist[i] = new C1D0B20B(br);
            }
        }
    }

    public class C1D0B20B
    {
        public UInt32 nameoffset;
        public UInt32 length;
        public UInt32 dataoffset;
        public String name;
        public byte[] data;

        public C1D0B20B(BinaryReader br)
        {
            // Entry layout is name offset, data length, data offset, each byte-swapped; offsets
            // are absolute in the stream.
            nameoffset = Tools.SwapEndian(br.ReadUInt32());
            length = Tools.SwapEndian(br.ReadUInt32());
            dataoffset = Tools.SwapEndian(br.ReadUInt32());

            // Restoring the position lets the caller read the next entry straight after this one.
            long pos = br.BaseStream.Position;
            br.BaseStream.Position = nameoffset;
            name = Tools.ReadNullString(br);
            br.BaseStream.Position = dataoffset;
            data = br.ReadBytes((int)length);
            br.BaseStream.Position = pos;
            
        }
        public override string ToString()
        {
            return name;
        }
    }
}
