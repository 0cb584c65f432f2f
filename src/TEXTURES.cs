/*
 * Unpacks one texture entry from a big-endian archive and converts it to and from a DDS file. The
 * constructor reads a 12-byte entry and copies its LZSS-packed blob. It then unpacks the blob and
 * parses its 64-byte header, leaving byte-swapped pixel data in rawdata. writefile writes that
 * data behind a DDS header chosen by PixelFormat. importdds works the other way: it swaps DDS
 * pixel data back, rebuilds the 64-byte header, repacks it and replaces data and datalength, so
 * the object can be written back into the archive.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace PesLib
{
    public class TEXTURES
    {
        public UInt32 nameoffset;
        public UInt32 datalength;
        public UInt32 dataoffset;

        public String texturename;
        /// <summary>
        /// Packed blob as stored, starting with an 8-byte prefix of uncompressed and compressed
        /// lengths.
        /// </summary>
        public byte[] data;
        /// <summary>
        /// Unpacked texture: a 64-byte header followed by pixel data.
        /// </summary>
        public byte[] uncompresseddata;

        public Bitmap bitmap { get; set; }
        public int PixelFormat { get; set; }
        public String pformat { get; set; }
        /// <summary>
        /// Pixel data in the byte order a DDS file needs, with no header.
        /// </summary>
        public byte[] rawdata { get; set; }

        public int Width { get; set; }
        public int Height { get; set; }
        public int Num { get; set; }

        /// <summary>
        /// The constructor runs the whole pipeline, so a texture is ready for writefile as soon as
        /// it is built; a bad blob throws here.
        /// </summary>
        public TEXTURES(BinaryReader br)
        {
            nameoffset = Tools.SwapEndian(br.ReadUInt32());
            datalength = Tools.SwapEndian(br.ReadUInt32());
            dataoffset = Tools.SwapEndian(br.ReadUInt32());

            long pos = br.BaseStream.Position;
            br.BaseStream.Position = nameoffset;
            texturename = Tools.ReadNullString(br);
            br.BaseStream.Position = dataoffset;
            data = br.ReadBytes((int)datalength);
            br.BaseStream.Position = pos;
            // uncompress must run before gettextureinfo, which reads uncompresseddata.
            uncompress();
            gettextureinfo();
        }

        public void uncompress()
        {
            using (BinaryReader br = new BinaryReader(new MemoryStream(data)))
            {
                // The prefix lengths are byte-swapped; the output buffer is sized from the first
                // of them, not from the compressed size.
                uint uncompressedlength = Tools.SwapEndian(br.ReadUInt32());
                uint compressedlength = Tools.SwapEndian(br.ReadUInt32());
                byte[] compresseddata = br.ReadBytes((int)compressedlength);
                uncompresseddata = new byte[uncompressedlength];
                //uncompress
                lzss.unlzss(compresseddata, compresseddata.Length, uncompresseddata, uncompresseddata.Length);
            }
        }

        public void gettextureinfo()
        {
            using (BinaryReader br = new BinaryReader(new MemoryStream(uncompresseddata)))
            {
                // Width and Height are 16-bit values at 0x10 and 0x12, and PixelFormat is at 0x14;
                // importdds writes them back at the same places.
                br.BaseStream.Position = 0x10;
                Width = Tools.SwapEndian(br.ReadInt16());
                Height = Tools.SwapEndian(br.ReadInt16());
                PixelFormat = Tools.SwapEndian(br.ReadInt32());
                br.BaseStream.Position = 0x2C;
                Num = Tools.SwapEndian(br.ReadInt32());
                br.BaseStream.Position = 0x40;
                GC.Collect();
                // The reader is left at 0x40, which is where the pixel data starts.
                sortbytes(br);
            }
        }

        /// <summary>
        /// Converts the pixel data after the 64-byte header into rawdata. ARGB data is swapped in
        /// 4-byte words and DXT data in 2-byte words. For example, 4096 pixel bytes give 1024 ARGB
        /// words or 2048 DXT words. Trailing bytes that do not fill a whole word are dropped.
        /// </summary>
        public void sortbytes(BinaryReader br)
        {
            rawdata = null;
            int datalength = (int)br.BaseStream.Length - 64; //64 is the length of the header

            MemoryStream mw = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(mw);

            int num=0;

            // If PixelFormat matches no case, rawdata ends up empty and pformat keeps its old
            // value.
            switch (PixelFormat)
            {
                //bytes are automatically swapped by me when reading
                case 0x11221015:
                    pformat = "ARGB";
                    num = datalength / 4;
                    for (int i = 0; i < num; i++)
                    {
                        UInt32 b = Tools.SwapEndian(br.ReadUInt32());
                        bw.Write(b);
                    }
                    break;
                case 0x11221016:
                    pformat = "dxt1";
                    num = datalength / 2;
                    for (int i = 0; i < num; i++)
                    {
                        UInt16 b = Tools.SwapEndian(br.ReadUInt16());
                        bw.Write(b);
                    }
                    break;
                case 0x1122101A:
                    pformat = "dxt5";
                    num = datalength / 2;
                    for (int i = 0; i < num; i++)
                    {
                        UInt16 b = Tools.SwapEndian(br.ReadUInt16());
                        bw.Write(b);
                    }
                    break;
            }
            rawdata = mw.ToArray();
            mw.Close();
            mw.Dispose();
            bw.Close();
            bw.Dispose();
        }

        /// <summary>
        /// Same swap as the reader overload, but it works from a caller's array. rawdata keeps the
        /// array's length, and any bytes left over, or the whole buffer for an unknown format, stay
        /// zero.
        /// </summary>
        public void sortbytes(byte[] array)
        {
            int datalength = array.Length;
            GC.Collect();
            int num = 0;

            rawdata = new byte[datalength];

            using (BinaryReader br = new BinaryReader(new MemoryStream(array)))
            {
                // The writer targets the fixed-size rawdata buffer, so output can never be longer
                // than the input.
                BinaryWriter bw = new BinaryWriter(new MemoryStream(rawdata));

                switch (PixelFormat)
                {
                    //bytes are automatically swapped by me when reading
                    case 0x11221015:
                        pformat = "ARGB";
                        num = datalength / 4;
                        for (int i = 0; i < num; i++)
                        {
                            UInt32 b = Tools.SwapEndian(br.ReadUInt32());
                            bw.Write(b);
                        }
                        break;
                    case 0x11221016:
                        pformat = "dxt1";
                        num = datalength / 2;
                        for (int i = 0; i < num; i++)
                        {
                            UInt16 b = Tools.SwapEndian(br.ReadUInt16());
                            bw.Write(b);
                        }
                        break;
                    case 0x1122101A:
                        pformat = "dxt5";
                        num = datalength / 2;
                        for (int i = 0; i < num; i++)
                        {
                            UInt16 b = Tools.SwapEndian(br.ReadUInt16());
                            bw.Write(b);
                        }
                        break;
                }
                bw.Close();
            }
        }

        /// <summary>
        /// Layout is the 4-byte magic, then the 124-byte header, then rawdata with nothing after
        /// it. With an unknown PixelFormat no header is written at all.
        /// </summary>
        public void writefile(String filename)
        {
            //opens file
            using (BinaryWriter bw = new BinaryWriter(new FileStream(filename, FileMode.Create, FileAccess.Write)))
            {
                //write the DDS magic
                bw.Write((uint)0x20534444);
                writeheader(bw);
                bw.Write(rawdata);
            }
        }

        /// <summary>
        /// Each case writes exactly 124 bytes, matching the dwSize value of 0x7c. That is 72 bytes
        /// of header fields, 32 bytes of pixel format, 4 bytes of caps and 16 zero bytes.
        /// </summary>
        public void writeheader(BinaryWriter bw)
        {
            switch (PixelFormat)
            {
                case 0x11221015:
                    //DDS_HEADER
                    bw.Write(0x7c);//dwSize                
                    bw.Write(0x0000100f);//dwFlags
                    bw.Write(Height);//dwheight                   
                    bw.Write(Width);//dwWidth
                    // Row pitch in bytes at 32 bits per pixel; for example, Width 256 gives
                    // (8192+7)/8 = 1024.
                    bw.Write((Width * 32 + 7) / 8);//dwPitchOrLinearSize
                    bw.Write(0);//dwDepth
                    bw.Write(1);//dwMipMapCount
                    WriteZeros(bw, 44);//dwReserved1[11]

                    //DDS_PIXELFORMAT
                    bw.Write(32);//dwSize
                    bw.Write(0x00000041);//dwFlags
                    WriteZeros(bw, 4);//dwFourCC[0]                  
                    bw.Write(32);//dwRGBBitCount
                    //RED MASK
                    bw.Write((Byte)0x00);
                    bw.Write((Byte)0x00);
                    bw.Write((Byte)0xff);
                    bw.Write((Byte)0x00);
                    //GREEN MASK
                    bw.Write((Byte)0x00);
                    bw.Write((Byte)0xff);
                    bw.Write((Byte)0x00);
                    bw.Write((Byte)0x00);

                    //BLUE AND ALPHA MASKS
                    bw.Write((Byte)0xff);
                    bw.Write((Byte)0x00);
                    bw.Write((Byte)0x00);
                    bw.Write((Byte)0x00);
                    bw.Write((Byte)0x00);
                    bw.Write((Byte)0x00);
                    bw.Write((Byte)0x00);
                    bw.Write((Byte)0xff);
                    //dwSurfaceFlags
                    bw.Write(0x00001000);
                    WriteZeros(bw, 16);
                    break;
                case 0x11221016:
                    bw.Write(0x7c);//dwSize 
                    bw.Write(0x00021007);//dwFlags
                    bw.Write(Height);//dwheight
                    bw.Write(Width);//dwWidth
                    // For the DXT cases the linear size is the whole pixel payload, so rawdata
                    // must already be set.
                    bw.Write(rawdata.Length);//dwPitchOrLinearSize
                    bw.Write(0);//dwDepth
                    bw.Write(1);//dwMipMapCount
                    WriteZeros(bw, 44);//dwReserved1[11]

                    //DDS_PIXELFORMAT
                    bw.Write(32);//dwSize
                    bw.Write(0x00000004);
                    bw.Write(0x31545844);
                    WriteZeros(bw, 20);
                    bw.Write(0x00401008);
                    WriteZeros(bw, 16);
                    break;
                case 0x1122101A:
                    bw.Write(0x7c);//dwSize 
                    bw.Write(0x000A1007);//dwFlags
                    bw.Write(Height);//dwheight
                    bw.Write(Width);//dwWidth
                    bw.Write(rawdata.Length);//dwPitchOrLinearSize
                    bw.Write(0);//dwDepth
                    bw.Write(1);//dwMipMapCount
                    WriteZeros(bw, 44);//dwReserved1[11]


                    bw.Write(32);//dwSize
                    bw.Write(0x00000004);
                    bw.Write(0x35545844);
                    WriteZeros(bw, 20);
                    bw.Write(0x00001000);
                    WriteZeros(bw, 16); 
                    break;
            }
        }

        public void WriteZeros(BinaryWriter writer, int count)
        {
            byte[] zeros = new byte[count];
            writer.Write(zeros);
        }

        /// <summary>
        /// Caller supplies pixel bytes in DDS order. PixelFormat is set before sortbytesback,
        /// because that method picks its swap width from it. Num is not passed in and keeps its
        /// current value.
        /// </summary>
        public void importdds(byte[] rawdata, int width, int height, int pixelformat)
        {
            //order bytes
            this.rawdata = rawdata;
            PixelFormat = pixelformat;
            byte[] sortedbytes = sortbytesback(rawdata);
            Width = width;
            Height = height;

            //create uncompressed format because the reading method seems to use a fixed memory stream
            uncompresseddata = new byte[(sortedbytes.Length + 64)];
            // Header fields go through Tools.SwapEndian so that gettextureinfo, which swaps on
            // read, gets the same values back. The positions match the offsets it reads: 0x10,
            // 0x12, 0x14 and 0x2C, with pixels at 0x40.
            using (BinaryWriter bw = new BinaryWriter(new MemoryStream(uncompresseddata)))
            {
                bw.Write(Tools.SwapEndian(0x54584454));
                bw.Write(Tools.SwapEndian(0x00010200));
                bw.Write(Tools.SwapEndian(0x00010200));                
                // Stores the full length including the header.
                bw.Write(Tools.SwapEndian(uncompresseddata.Length));
                bw.Write(Tools.SwapEndian((short)Width));
                bw.Write(Tools.SwapEndian((short)Height));
                bw.Write(Tools.SwapEndian(PixelFormat));
                bw.BaseStream.Position = 44;
                bw.Write(Tools.SwapEndian(Num));
                bw.BaseStream.Position = 64;
                bw.Write(sortedbytes);
            }

            //compress
            byte[] LZSS = new byte[uncompresseddata.Length];
            int compressedlength = lzss.lzss_compress(uncompresseddata, uncompresseddata.Length, LZSS, uncompresseddata.Length);
            // Rebuilds the same layout that uncompress reads: two byte-reversed 32-bit lengths,
            // then the packed bytes from offset 8.
            byte[] comprdata = new byte[(compressedlength+8)];
            System.Array.Copy(LZSS, 0, comprdata, 8, compressedlength);
            //swap endian uncompressedlength and add to comprdata
            byte[] unc = BitConverter.GetBytes(uncompresseddata.Length);
            Array.Reverse(unc);
            Array.Copy(unc, 0, comprdata, 0, 4);
            //swap endian compressedlength and add to comprdata
            byte[] cmp = BitConverter.GetBytes(compressedlength);
            Array.Reverse(cmp);
            Array.Copy(cmp, 0, comprdata, 4, 4);
            //comprdata
            data = comprdata;
            datalength = (uint)data.Length;
        }

        /// <summary>
        /// Inverse of sortbytes for import. It swaps each word according to PixelFormat into a new
        /// array of the same length. Leftover bytes, or everything for an unknown format, are
        /// returned as zeros.
        /// </summary>
        public byte[] sortbytesback(byte[] array)
        {
            int datalength = array.Length;
            byte[] newarray = new byte[datalength];
            int num = 0;

            using (BinaryReader br = new BinaryReader(new MemoryStream(array)))
            {
                BinaryWriter bw = new BinaryWriter(new MemoryStream(newarray));
                switch (PixelFormat)
                {
                    //bytes are automatically swapped by me when reading
                    case 0x11221015:
                        pformat = "ARGB";
                        num = datalength / 4;
                        for (int i = 0; i < num; i++)
                        {
                            UInt32 b = Tools.SwapEndian(br.ReadUInt32());
                            bw.Write(b);
                        }
                        break;
                    case 0x11221016:
                        pformat = "dxt1";
                        num = datalength / 2;
                        for (int i = 0; i < num; i++)
                        {
                            UInt16 b = Tools.SwapEndian(br.ReadUInt16());
                            bw.Write(b);
                        }
                        break;
                    case 0x1122101A:
                        pformat = "dxt5";
                        num = datalength / 2;
                        for (int i = 0; i < num; i++)
                        {
                            UInt16 b = Tools.SwapEndian(br.ReadUInt16());
                            bw.Write(b);
                        }
                        break;
                }
                bw.Close();
            }
            return newarray;
        }

        public override string ToString()
        {
            return texturename;
        }
    }
}
