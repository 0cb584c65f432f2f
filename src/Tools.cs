/*
 * Low-level helpers for binary data: reading zero-terminated strings from a BinaryReader, writing
 * fixed-width zero-padded strings, reversing the byte order of integers and floats, and converting
 * between byte arrays and hex text. All methods are static and keep no state. The two string
 * readers move the stream position differently, as noted at each.
 */
using System;
using System.IO;

namespace PesLib
{
    public class Tools
    {
        /// <summary>
        /// Measures the string by reading bytes until a zero or until the cap (MaxLength, else
        /// 255), then seeks back and decodes only the measured bytes, as ASCII unless enc is given.
        /// With lOffset, the string is read at that absolute position and the stream is returned to
        /// where it was. Without it, the stream is left after the field: MaxLength bytes past the
        /// start, or just past the terminator when MaxLength is -1. For example, MaxLength 16 over
        /// "ABC\0..." returns "ABC" and leaves the position at start + 16.
        /// </summary>
        public static String ReadCString(BinaryReader br, int MaxLength = -1, long lOffset = -1, System.Text.Encoding enc = null)
        {
            int length = 255;
            if (MaxLength != -1) length = MaxLength;

            long streamOffset = br.BaseStream.Position;
            
            byte currentByte = 0;
            int curLength = 0;
            String result = "";

            if (lOffset > -1)
            {
                //jump to startOffset
                br.BaseStream.Seek(lOffset, SeekOrigin.Begin);
            }
            
            while (true)
            {
                currentByte = br.ReadByte();
                if (currentByte == 0) break;
                
                curLength++;
                // Without a zero, the loop stops when the cap is reached, so a 16-byte field
                // holding no zero yields all 16 bytes. Reading past the end of the stream throws
                // EndOfStreamException.
                if (curLength >= length) break;
            }

            if (MaxLength == -1) length = curLength + 1;
            else length = MaxLength;


            if (lOffset > -1)
            {
                //we have measured the name, jump back to the start offset
                br.BaseStream.Seek(lOffset, SeekOrigin.Begin);

                //read a C string of varying length (using curLength)
                if (enc == null) result = System.Text.Encoding.ASCII.GetString(br.ReadBytes(curLength));
                else result = enc.GetString(br.ReadBytes(curLength));
                
                br.BaseStream.Seek(streamOffset, SeekOrigin.Begin);
            }
            else
            {
                // jump back to where we started
                br.BaseStream.Seek(streamOffset, SeekOrigin.Begin);
                
                // read a C string of varying length (using curLength)
                if (enc == null) result = System.Text.Encoding.ASCII.GetString(br.ReadBytes(curLength));
                else result = enc.GetString(br.ReadBytes(curLength));

                // jump to the beginning of this stream + length (this is the fixed (MaxLength) length)
                br.BaseStream.Seek(streamOffset + length, SeekOrigin.Begin);
            }

             return result;
        }
        /// <summary>
        /// Consumes bytes up to and including the next zero, leaving the stream just after it. Each
        /// byte maps straight to the char with that code, with no encoding, and the terminator is
        /// not part of the result.
        /// </summary>
        public static String ReadNullString(BinaryReader br)
        {
            string result = string.Empty;
            byte b;

            while ((b = br.ReadByte()) != 0)
            {
                result += ((char)b).ToString();
            }

            return result;
        }
        /// <summary>
        /// Always writes exactly MaxLength bytes, or 255 when it is -1: "AB" with 4 gives 41 42 00
        /// 00. Longer strings are cut to fit with no terminator, and each char keeps only its low 8
        /// bits.
        /// </summary>
        public static void writeCStringn(BinaryWriter bw, int MaxLength, String _string)
        {
            int length = 255;
            if (MaxLength != -1) length = MaxLength;

            int orglength = _string.Length;
            for (int i = 0; i < length; i++)
            {
                if (i < orglength)
                    bw.Write((byte)_string[i]);
                else bw.Write((byte)0);
            }
        }
        public static Int16 SwapEndian(Int16 x)
        {
            // The low byte moves to the top: 0x1234 becomes 0x3412.
            byte lowbyte = (byte)(x & 0xff);
            return (Int16)(((x & 0xff00) >> 8) + lowbyte * 256);
        }

        public static UInt16 SwapEndian(UInt16 x)
        {
            byte lowbyte = (byte)(x & 0xff);
            return (UInt16)(((x & 0xff00) >> 8) + lowbyte * 256);
        }

        public static Int32 SwapEndian(Int32 x)
        {
            // Takes bytes from the lowest upward, shifting earlier ones left each step, so
            // 0x11223344 becomes 0x44332211. The 64-bit versions below do the same over eight
            // bytes.
            Int32 b1 = x & 0xff;
            x >>= 8;
            Int32 b2 = b1 * 256 + (x & 0xff);
            x >>= 8;
            Int32 b3 = b2 * 256 + (x & 0xff);
            x >>= 8;
            Int32 b4 = b3 * 256 + (x & 0xff);
            return b4;
        }
        public static UInt32 SwapEndian(UInt32 x)
        {
            UInt32 b1 = x & 0xff;
            x >>= 8;
            UInt32 b2 = b1 * 256 + (x & 0xff);
            x >>= 8;
            UInt32 b3 = b2 * 256 + (x & 0xff);
            x >>= 8;
            UInt32 b4 = b3 * 256 + (x & 0xff);
            return b4;
        }

        public static Int64 SwapEndian(Int64 x)
        {
            Int64 b1 = x & 0xff;
            x >>= 8;
            Int64 b2 = b1 * 256 + (x & 0xff);
            x >>= 8;
            Int64 b3 = b2 * 256 + (x & 0xff);
            x >>= 8;
            Int64 b4 = b3 * 256 + (x & 0xff);
            x >>= 8;
            Int64 b5 = b4 * 256 + (x & 0xff);
            x >>= 8;
            Int64 b6 = b5 * 256 + (x & 0xff);
            x >>= 8;
            Int64 b7 = b6 * 256 + (x & 0xff);
            x >>= 8;
            Int64 b8 = b7 * 256 + (x & 0xff);
            return b8;
        }
        public static UInt64 SwapEndian(UInt64 x)
        {
            UInt64 b1 = x & 0xff;
            x >>= 8;
            UInt64 b2 = b1 * 256 + (x & 0xff);
            x >>= 8;
            UInt64 b3 = b2 * 256 + (x & 0xff);
            x >>= 8;
            UInt64 b4 = b3 * 256 + (x & 0xff);
            x >>= 8;
            UInt64 b5 = b4 * 256 + (x & 0xff);
            x >>= 8;
            UInt64 b6 = b5 * 256 + (x & 0xff);
            x >>= 8;
            UInt64 b7 = b6 * 256 + (x & 0xff);
            x >>= 8;
            UInt64 b8 = b7 * 256 + (x & 0xff);

            return b8;
        }

        /// <summary>
        /// Writes two lowercase hex digits per byte with no separator, so {0x0A, 0xFF} gives
        /// "0aff"; an empty array gives an empty string.
        /// </summary>
        public static String ByteArrayToString(byte[] ba)
        {
            System.Text.StringBuilder hex = new System.Text.StringBuilder(ba.Length * 2);
            for (int i = 0; i < ba.Length; i++)
            {
                byte b = ba[i];
                hex.AppendFormat("{0:x2}", b);
            }

            return hex.ToString();
        }

        /// <summary>
        /// Reverses ByteArrayToString and accepts either case. Each pair of characters becomes one
        /// byte, so an odd-length string throws when the last Substring runs past the end.
        /// </summary>
        public static byte[] StringToByteArray(String hex)
        {
            int NumberChars = hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }
                
            return bytes;
        }

        /// <summary>
        /// Reverses the four bytes of the float's representation rather than its numeric value, so
        /// the result can be any float, including NaN.
        /// </summary>
        public static Single SwapEndian(Single x)
        {
            byte[] source = BitConverter.GetBytes(x);
            Array.Reverse(source);
            return BitConverter.ToSingle(source, 0);
        }



    }
}
