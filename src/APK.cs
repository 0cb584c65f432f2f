/*
 * Reads and rebuilds a container of named parts, where each part's bytes are parsed by APK into a
 * header, texture entries, UV records, C1D0B20BS and shape sections. APKBIN reads a part count, a
 * second header value and one 12-byte entry per part. For each entry, apkfile follows the entry to
 * the part's name and data and hands the data to APK. To save edits, call updatefile first, which
 * writes edited UV and shape values back into their byte arrays. Then call createfile, which asks
 * each part's APK for new bytes and lays the parts out again. Values inside a part pass through
 * Tools.SwapEndian, while the container's own values are written in BinaryWriter's little-endian
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PesLib
{
    public class APKBIN
    {
        /// <summary>
        /// Written back unchanged by createfile, whose loop runs over parts.Count instead, so the
        /// two differ if parts is changed in length.
        /// </summary>
        public int partcount;
        /// <summary>
        /// Kept and written back as read; entries are read from offset 8 and placed there again
        /// without using this value.
        /// </summary>
        public int partindexstart;
        public List<apkfile> parts;
        /// <summary>
        /// Leaves parts null, so updatefile and createfile throw until parts is set; isapkfile
        /// fills the fields of an object made this way.
        /// </summary>
        public APKBIN()
        {

        }
        /// <summary>
        /// Entries are read back to back from offset 8, because each apkfile constructor returns
        /// the reader to just past its 12-byte entry. A count of zero or less reads no parts, and
        /// bad part bounds throw InvalidDataException from apkfile.
        /// </summary>
        public APKBIN(byte[] array)
        {
            using (System.IO.BinaryReader br = new System.IO.BinaryReader(new System.IO.MemoryStream(array)))
            {
                partcount = br.ReadInt32();
                partindexstart = br.ReadInt32();
                parts = new List<apkfile>();
                for (int count = 0; count < partcount; count++)
                {
                    apkfile part = new apkfile(br);
                    parts.Add(part);
                }
            }
        }
        /// <summary>
        /// Needed before createfile: the UV records that createfile copies come from the arrays
        /// refreshed here, so edited UV points are lost without it.
        /// </summary>
        public void updatefile()
        {
            foreach (apkfile part in parts) part.updatefile();
        }
        /// <summary>
        /// Writes the two header values, then each part: its entry at offset 8 + 12 * its index, its
        /// name and its data. A part whose datastart lies inside the data written before it moves
        /// right after that data. Bytes skipped by seeks in the MemoryStream come out zero.
        /// </summary>
        public byte[] createfile()
        {
            System.IO.MemoryStream msm = new System.IO.MemoryStream();
            byte[] returndata;
            using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(msm))
            {
                bw.Write(partcount);
                bw.Write(partindexstart);
                int dataend = 0;
                for (int count = 0; count < parts.Count; count++)
                {
                    // Entries go in fixed 12-byte slots after the 8-byte header, so part 2's entry
                    // is written at 8 + 24 = 32.
                    bw.BaseStream.Position = 8 + 12 * count;
                    // Example: a part read at datastart 100 that follows data ending at 160 moves
                    // to 160. A part at 300 after data ending at 160 keeps 300 and leaves a zero
                    // gap.
                    parts[count].datastart = Math.Max(parts[count].datastart, dataend);
                    parts[count].writeaphpart(bw);
                    // Only the end of the part written just before is tracked, so the move guards
                    // against overlap with that one part only.
                    dataend = parts[count].datastart + parts[count].datasize;
                }

            }
            // ToArray returns every byte up to the stream's length, so the result ends at the
            // furthest byte any seek wrote, not at the final position.
            returndata = msm.ToArray();
            msm.Close();
            return returndata;
        }

        /// <summary>
        /// Overwrites partcount and partindexstart and leaves parts empty. It returns on the loop's
        /// first pass, so only the first entry's name is checked, and a count of zero or less gives
        /// false. A too-short array throws from the two header reads, which lie outside
        /// checkapkfile's catch.
        /// </summary>
        public bool isapkfile(byte[] array)
        {
            using (System.IO.BinaryReader br = new System.IO.BinaryReader(new System.IO.MemoryStream(array)))
            {
                partcount = br.ReadInt32();
                partindexstart = br.ReadInt32();
                parts = new List<apkfile>();
                for (int count = 0; count < partcount; count++)
                {
                    apkfile part = new apkfile();
                    return part.checkapkfile(br);
                }
            }
            return false;
        }
    }

    public class apkfile {
        public int datastart;
        public int datasize;
        public int namestart;
        public string name;
        public byte[] data;
        public APK apk;
        public apkfile()
        {
        }
        /// <summary>
        /// Reads one entry and the name it points to, leaving the reader at the name rather than
        /// after the entry. Any exception while reading becomes false.
        /// </summary>
        public bool checkapkfile(System.IO.BinaryReader br)
        {
            try
            {
                datastart = br.ReadInt32();
                datasize = br.ReadInt32();
                namestart = br.ReadInt32();
                long retstart = br.BaseStream.Position;
                br.BaseStream.Position = namestart;
                name = Tools.ReadNullString(br);
                // EndsWith is case-sensitive, so a name ending in .APK gives false.
                if (name.EndsWith(".apk")) return true;
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Reads the 12-byte entry, then the name and the data block. It then puts the reader back
        /// just past the entry so APKBIN can read the next one, and parses the data with APK at
        /// once. The bounds check runs before the data read: in a 1000-byte stream, datastart 900
        /// with datasize 200 throws, since only 100 bytes remain.
        /// </summary>
        public apkfile(System.IO.BinaryReader br)
        {
            datastart = br.ReadInt32();
            datasize = br.ReadInt32();
            namestart = br.ReadInt32();
            long retstart = br.BaseStream.Position;
            br.BaseStream.Position = namestart;
            name = Tools.ReadNullString(br);
            if (datastart < 0 || datasize < 0 || datastart > br.BaseStream.Length || datasize > br.BaseStream.Length - datastart)
                throw new System.IO.InvalidDataException("Part data lies outside the file.");
            br.BaseStream.Position = datastart;
            data = br.ReadBytes(datasize);
            br.BaseStream.Position = retstart;
            apk = new APK(data);
        }
        public void updatefile()
        {
            apk.updatefile();
        }
        /// <summary>
        /// Writes the entry at the writer's position, the name at namestart and the data at
        /// datastart. datasize is set from the rewritten data; datastart is written as it stands,
        /// which createfile first moves, where needed, past the data written before it.
        /// </summary>
        public void writeaphpart(System.IO.BinaryWriter bw)
        {
            byte[] newdata = apk.writefile();
            datasize = newdata.Length;
            bw.Write(datastart);
            bw.Write(datasize);
            bw.Write(namestart);
            bw.BaseStream.Position = namestart;
            Tools.writeCStringn(bw, name.Length + 1, name);
            bw.BaseStream.Position = datastart;
            bw.Write(newdata);

        }
    }
    /// <summary>
    /// Keeps the part's raw bytes in filearray beside the parsed sections; writefile rebuilds the
    /// output from a prefix of filearray plus the edited regions.
    /// </summary>
    public class APK
    {
        public UInt32 magic;
        public byte[] startingarray;
        public UInt32 filesize;
        public APKHEADER Header;
        public APKTEXTURES textures;
        public uvmaps uvmaps;
        public C1D0B20BS C1D0B20BSparts;
        public SHAPES shapeparts;
        public byte[] filearray;
        /// <summary>
        /// If the magic value differs, the constructor returns with only filearray and magic set,
        /// and writefile then throws on the null textures.
        /// </summary>
        public APK(byte[] array)
        {
            filearray = array;
            using (System.IO.BinaryReader br = new System.IO.BinaryReader(new System.IO.MemoryStream(array)))
            {
                magic = Tools.SwapEndian(br.ReadUInt32());
                if (magic != 0x54585032u) return;
                startingarray = br.ReadBytes(8);
                filesize = Tools.SwapEndian(br.ReadUInt32());
                // 0x5C bytes is exactly the 23 four-byte fields APKHEADER reads; the header starts
                // at offset 16, after the magic, eight kept bytes and filesize.
                Header = new APKHEADER(br.ReadBytes(0x5C));
                textures = new APKTEXTURES(br, Header);
                uvmaps = new uvmaps(br, Header);
                C1D0B20BSparts = new C1D0B20BS(br, Header);
                shapeparts = new SHAPES(br, Header);
            }
        }
        /// <summary>
        /// Copies filearray up to the first texture's data offset and appends each texture's data
        /// back to back. It patches each texture's length and offset into its info record, then
        /// writes UV records and shape values over their places. With no textures, all of filearray
        /// is copied and only the UV and shape writes follow.
        /// </summary>
        public byte[] writefile()
        {
            int headersize = 0;
            if (textures.texlist.Count() > 0)
            {
                // Example: textures of 100 and 40 bytes with a first dataoffset of 0x200 land at
                // 0x200 and 0x264, and the output ends at 0x28C. Bytes of filearray past 0x200
                // that nothing rewrites are dropped.
                headersize = (int)textures.texlist[0].dataoffset;
            }
            else
            {
                headersize = filearray.Length;
            }
            // Catches, for instance, a first offset of 0x300 in a 0x200-byte part before the
            // prefix array is sized.
            if (headersize < 0 || headersize > filearray.Length)
                throw new System.IO.InvalidDataException("Texture data offset lies outside the file.");
            System.IO.MemoryStream msm = new System.IO.MemoryStream();
            byte[] headerarray = new byte[headersize];
            System.Array.Copy(filearray, 0, headerarray, 0, headersize);
            byte[] returnarray;
            using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(msm))
            {
                bw.Write(headerarray);
                // Length and then offset are written 4 and 8 bytes into each 12-byte info record,
                // so the pointer moves by 12 per texture.
                uint texoffset = Header.TextureInfosOffset + 4;
                long texdataoffset = bw.BaseStream.Position;
                foreach (TEXTURES tx in textures.texlist)
                {
                    bw.BaseStream.Position = texdataoffset;
                    // The new offset is also stored on the texture, so a later writefile sizes its
                    // prefix from the new first offset.
                    tx.dataoffset = (uint)texdataoffset;
                    tx.datalength = (uint)tx.data.Length;
                    bw.Write(tx.data);
                    texdataoffset = bw.BaseStream.Position;
                    bw.BaseStream.Position = texoffset;
                    bw.Write(Tools.SwapEndian(tx.datalength));
                    bw.Write(Tools.SwapEndian(tx.dataoffset));
                    texoffset += 12;
                }
                // Each uv.array is written whole, one after another, starting at Header.uvoffset.
                bw.BaseStream.Position = Header.uvoffset;
                foreach (UV uv in uvmaps.uvs)
                {
                    bw.Write(uv.array);
                }
                bw.BaseStream.Position = Header.Shape_offset;
                foreach (SHAPE sh in shapeparts.shapelist)
                {
                    // Eight swapped values go at offset 0x34 of each shape's data and the six
                    // orders at 0x64, the same spots updatefile fills in sh.data.
                    bw.BaseStream.Position = sh.dataoffset + 0x034;
                    for (int count = 0; count < 8; count++)
                    {
                        bw.Write(Tools.SwapEndian(sh.shapearrays[count]));
                    }
                    bw.BaseStream.Position = sh.dataoffset + 0x064;
                    for (int count = 0; count < 6; count++)
                    {
                        bw.Write(Tools.SwapEndian((Int16)sh.order[count]));
                    }
                }


            }

            returnarray = msm.ToArray();
            msm.Close();
            return returnarray;
        }
        /// <summary>
        /// Pushes edited fields into the raw byte arrays, big-endian. Each UV record is texindex
        /// followed by four UInt16 points. The points are cast unchecked through int, so 70000 is
        /// stored as 4464 and -20 as 0xFFEC, the bits it was read from. The fixed-size
        /// MemoryStream throws if a record is too short.
        /// </summary>
        public void updatefile()
        {
            foreach (TEXTURES tx in textures.texlist)
            {
                // Only the length is refreshed here; writefile recomputes offsets when it lays out
                // the data.
                tx.datalength = (uint)tx.data.Length;
            }
            foreach (UV uv in uvmaps.uvs)
            {
                // The MemoryStream writes into uv.array itself, which is the array writefile
                // copies out later.
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(new System.IO.MemoryStream(uv.array)))
                {
                    bw.Write(Tools.SwapEndian(uv.texindex));
                    bw.Write(Tools.SwapEndian((UInt16)(int)uv.uvpoints[0]));
                    bw.Write(Tools.SwapEndian((UInt16)(int)uv.uvpoints[1]));
                    bw.Write(Tools.SwapEndian((UInt16)(int)uv.uvpoints[2]));
                    bw.Write(Tools.SwapEndian((UInt16)(int)uv.uvpoints[3]));
                }
            }
            foreach (SHAPE sh in shapeparts.shapelist)
            {
                // Changes sh.data in place; writefile writes the same values again at each shape's
                // dataoffset in its output.
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(new System.IO.MemoryStream(sh.data)))
                {
                    bw.BaseStream.Position = 0x034;
                    for (int count = 0; count < 8; count++)
                    {
                        bw.Write(Tools.SwapEndian(sh.shapearrays[count]));
                    }
                    bw.BaseStream.Position = 0x064;
                    for (int count = 0; count < 6; count++)
                    {
                        bw.Write(Tools.SwapEndian((Int16)sh.order[count]));
                    }
                }
            }

        }
    }
    /// <summary>
    /// Holds the 23 header values in file order, each passed through SwapEndian. writefile uses
    /// TextureInfosOffset, uvoffset and Shape_offset, and APKTEXTURES uses NAMP1_Offset and
    /// num_of_textures.
    /// </summary>
    public class APKHEADER
    {
        public UInt32 headerize;
        public UInt32 unkown;
        public UInt32 num_of_textures;
        public UInt32 TextureInfosOffset;
        public UInt32 NAMP1_Offset; //textures
        public UInt32 num_of_uvs;
        public UInt32 uvoffset;
        public UInt32 NAMP2_Offset;
        public UInt32 unkown_1_count;
        public UInt32 unkown_1_offset;
        public UInt32 NAMP3_Offset;
        public UInt32 unkown_2_count;
        public UInt32 unkown_2_offset;
        public UInt32 NAMP4_Offset;
        public UInt32 unkown_3_offset;
        public UInt32 num_of_C1D0B20B;
        public UInt32 C1D0B20B_offset;
        public UInt32 NAMP5_Offset;
        public UInt32 num_of_Shape;
        public UInt32 Shape_offset;
        public UInt32 NAMP6_Offset;
        public UInt32 unkown_4_offset;
        public UInt32 unkown_5_offset;
        public APKHEADER(byte[] array)
        {
            using (System.IO.BinaryReader br = new System.IO.BinaryReader(new System.IO.MemoryStream(array)))
            {
                headerize = Tools.SwapEndian(br.ReadUInt32());
                unkown = Tools.SwapEndian(br.ReadUInt32());
                num_of_textures = Tools.SwapEndian(br.ReadUInt32());
                TextureInfosOffset = Tools.SwapEndian(br.ReadUInt32());
                NAMP1_Offset = Tools.SwapEndian(br.ReadUInt32()); //textures
                num_of_uvs = Tools.SwapEndian(br.ReadUInt32());
                uvoffset = Tools.SwapEndian(br.ReadUInt32());
                NAMP2_Offset = Tools.SwapEndian(br.ReadUInt32());
                unkown_1_count = Tools.SwapEndian(br.ReadUInt32());
                unkown_1_offset = Tools.SwapEndian(br.ReadUInt32());
                NAMP3_Offset = Tools.SwapEndian(br.ReadUInt32());
                unkown_2_count = Tools.SwapEndian(br.ReadUInt32());
                unkown_2_offset = Tools.SwapEndian(br.ReadUInt32());
                NAMP4_Offset = Tools.SwapEndian(br.ReadUInt32());
                unkown_3_offset = Tools.SwapEndian(br.ReadUInt32());
                num_of_C1D0B20B = Tools.SwapEndian(br.ReadUInt32());
                C1D0B20B_offset = Tools.SwapEndian(br.ReadUInt32());
                NAMP5_Offset = Tools.SwapEndian(br.ReadUInt32());
                num_of_Shape = Tools.SwapEndian(br.ReadUInt32());
                Shape_offset = Tools.SwapEndian(br.ReadUInt32());
                NAMP6_Offset = Tools.SwapEndian(br.ReadUInt32());
                unkown_4_offset = Tools.SwapEndian(br.ReadUInt32());
                unkown_5_offset = Tools.SwapEndian(br.ReadUInt32());
            }
        }
    }
    /// <summary>
    /// Reads a name table at the reader's position: the magic, three skipped words, the count, two
    /// more skipped words, then 12-byte records. Each record holds a skipped word, an index and a
    /// name offset. Names are stored by index, so records may come in any order, a slot no record
    /// names stays null, and a repeated index overwrites the earlier name. If the magic differs,
    /// both arrays stay null.
    /// </summary>
    public class NAMP
    {
        public UInt32 magic;
        public UInt32 partcount;
        public UInt32[] nameoffsets;
        public string[] names { get; set; }
        public NAMP(System.IO.BinaryReader br)
        {
            magic = Tools.SwapEndian(br.ReadUInt32());
            if (magic != 0x4E414D50u) return;
            br.ReadUInt32();
            br.ReadUInt32();
            br.ReadUInt32();
            partcount = Tools.SwapEndian(br.ReadUInt32());
            br.ReadUInt32();
            br.ReadUInt32();
            // Stops a bad count from sizing huge arrays: with 120 bytes left, at most 10 records
            // are accepted.
            if (partcount > (br.BaseStream.Length - br.BaseStream.Position) / 12)
                throw new System.IO.InvalidDataException("Name table count exceeds the file size.");
            nameoffsets = new uint[partcount];
            names = new string[partcount];
            for (int count = 0; count < partcount; count++)
            {
                br.ReadUInt32();
                int index = (int)Tools.SwapEndian(br.ReadUInt32());
                if (index < 0 || index >= partcount)
                    throw new System.IO.InvalidDataException("Name table index is out of range.");
                nameoffsets[index] = Tools.SwapEndian(br.ReadUInt32());
                // Saved because the name read jumps away from the record sequence.
                long ret = br.BaseStream.Position;
                br.BaseStream.Position = nameoffsets[index];
                names[index] = Tools.ReadNullString(br);
                br.BaseStream.Position = ret;
            }
        }
    }
    public class APKTEXTURES
    {
        public TEXTURES[] texlist;
        public NAMP texnamp;
        public APKTEXTURES(System.IO.BinaryReader br, APKHEADER header)
        {
            // The name table is read first, then the reader moves to the texture records, which
            // each TEXTURES reads in turn.
            br.BaseStream.Position = header.NAMP1_Offset;
            texnamp = new NAMP(br);
            br.BaseStream.Position = header.TextureInfosOffset;
            // With 36 bytes after TextureInfosOffset, a count of 3 passes and 4 throws.
            if (header.num_of_textures > (br.BaseStream.Length - br.BaseStream.Position) / 12)
                throw new System.IO.InvalidDataException("Texture count exceeds the file size.");
            texlist = new TEXTURES[header.num_of_textures];
            for (int count = 0; count < header.num_of_textures; count++)
            {
                texlist[count] = new TEXTURES(br);
            }
        }
    }
}
