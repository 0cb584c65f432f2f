/*
 * Builds archives in memory and checks that APKBIN and APK read them back, export their textures
 * as DDS files, and rebuild them after edits. Archive writes the little-endian outer index and
 * calls Apk for each part. Apk writes a big-endian part whose header words are patched once the
 * offsets of its name tables, infos and data are known. TextureData packs each texture's header
 * and pixels with Literals. The arrays at the top hold pixels as stored and as the library is
 * expected to return them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace PesLib.Tests
{
    public class ArchiveTests
    {
        /// <summary>
        /// Written as the format word of each texture header and expected back as PixelFormat.
        /// </summary>
        const int ARGB = 0x11221015, DXT1 = 0x11221016;
        // The pixel bytes as the archive stores them, and as rawdata gives them: ARGB swapped by
        // four bytes, DXT1 by two.
        static readonly byte[] ArgbStored = Enumerable.Range(1, 16).Select(b => (byte)b).ToArray();
        /// <summary>
        /// ArgbRaw reverses each group of four of ArgbStored, so 1, 2, 3, 4 becomes 4, 3, 2, 1;
        /// DxtRaw swaps each pair.
        /// </summary>
        static readonly byte[] ArgbRaw = { 4, 3, 2, 1, 8, 7, 6, 5, 12, 11, 10, 9, 16, 15, 14, 13 };
        static readonly byte[] DxtStored = { 1, 2, 3, 4, 5, 6, 7, 8 };
        static readonly byte[] DxtRaw = { 2, 1, 4, 3, 6, 5, 8, 7 };
        /// <summary>
        /// Written big-endian after the first 52 bytes of the shape block and expected back as
        /// shapearrays.
        /// </summary>
        static readonly float[] ShapeValues = { 0.5f, 1, 1.5f, 2, 2.5f, 3, 3.5f, 4 };

        /// <summary>Big-endian writer whose earlier words can be filled in later.</summary>
        class BigEndian
        {
            public readonly List<byte> Bytes = new List<byte>();
            /// <summary>
            /// The next write position, used to record where a table or block starts.
            /// </summary>
            public int Here { get { return Bytes.Count; } }
            /// <summary>
            /// Writes the most significant byte first: U32(256) gives 00 00 01 00. U16 keeps only
            /// the low 16 bits, so U16(-20) writes FF EC, which the UV reader must treat as signed
            /// to give back -20.
            /// </summary>
            public BigEndian U32(long v) { for (int i = 3; i >= 0; i--) Bytes.Add((byte)(v >> (8 * i))); return this; }
            public BigEndian U16(int v) { Bytes.Add((byte)(v >> 8)); Bytes.Add((byte)v); return this; }
            public BigEndian Raw(byte[] b) { Bytes.AddRange(b); return this; }
            /// <summary>
            /// Overwrites four bytes already written, in the same order, so an offset or length can
            /// be filled in once it is known.
            /// </summary>
            public void Patch(int at, long v) { for (int i = 0; i < 4; i++) Bytes[at + i] = (byte)(v >> (8 * (3 - i))); }
        }

        // LZSS made of literals only: a flag byte of eight set bits before each eight bytes.
        static byte[] Literals(byte[] data)
        {
            var o = new List<byte>();
            for (int i = 0; i < data.Length; i++)
            {
                // The last group may be shorter than eight: 20 bytes get flags before bytes 0, 8
                // and 16, giving 23 bytes.
                if (i % 8 == 0) o.Add(0xFF);
                o.Add(data[i]);
            }
            return o.ToArray();
        }

        static byte[] TextureData(int width, int height, int format, byte[] pixels)
        {
            // A 64-byte header (16 zeros, width, height, format, 40 zeros) comes before the
            // pixels, so the 2 by 2 ARGB texture is 80 bytes unpacked.
            var t = new BigEndian().Raw(new byte[16]).U16(width).U16(height).U32(format).Raw(new byte[40]).Raw(pixels);
            byte[] packed = Literals(t.Bytes.ToArray());
            // Prefixed by the unpacked size and the packed size, both big-endian.
            return new BigEndian().U32(t.Here).U32(packed.Length).Raw(packed).Bytes.ToArray();
        }

        /// <summary>An APK with two textures (or only the first), two UV maps, one shape and one
        /// C1D0B20B part. The second UV map's second point reads negative.</summary>
        static byte[] Apk(int textures)
        {
            string[] textureNames = new[] { "kit_a", "kit_b" }.Take(textures).ToArray();
            // After the four-byte magic and three zero words come 23 zero header words;
            // field(index, value) fills word number index later.
            var w = new BigEndian().Raw(Encoding.ASCII.GetBytes("TXP2")).U32(0).U32(0).U32(0);
            int header = w.Here;
            for (int i = 0; i < 23; i++) w.U32(0);
            Action<int, long> field = (index, value) => w.Patch(header + 4 * index, value);

            var names = new Dictionary<string, int>();
            foreach (string name in new[] { "kit_a", "kit_b", "uv_a", "uv_b", "c1", "shape" })
            {
                names[name] = w.Here;
                w.Raw(Encoding.ASCII.GetBytes(name + "\0"));
            }
            int c1Data = w.Here;
            w.Raw(new byte[] { 9, 8, 7, 6 });
            int shapeData = w.Here;
            // 52 zero bytes, eight floats, 16 zero bytes and six 16-bit numbers make 112 bytes,
            // the size written in the shape info below.
            var shape = new BigEndian().Raw(new byte[52]);
            // BitConverter gives the host's byte order, which Reverse turns into big-endian on a
            // little-endian host.
            foreach (float v in ShapeValues) shape.Raw(BitConverter.GetBytes(v).Reverse().ToArray());
            shape.Raw(new byte[16]);
            for (int i = 1; i <= 6; i++) shape.U16(i);
            w.Raw(shape.Bytes.ToArray());

            // Name tables: textures, UV maps, C1D0B20B parts, shapes.
            foreach (var table in new[] { Tuple.Create(4, textureNames), Tuple.Create(7, new[] { "uv_a", "uv_b" }),
                Tuple.Create(17, new[] { "c1" }), Tuple.Create(20, new[] { "shape" }) })
            {
                // Header words 4, 7, 17 and 20 point to these tables. Each table has seven words,
                // with the count in the fifth, then three words per entry: 0, the entry's index,
                // and its name offset.
                field(table.Item1, w.Here);
                w.U32(0x4E414D50).U32(0).U32(0).U32(0).U32(table.Item2.Length).U32(0).U32(0);
                for (int i = 0; i < table.Item2.Length; i++) w.U32(0).U32(i).U32(names[table.Item2[i]]);
            }
            field(2, textures);
            field(3, w.Here);
            // Each texture info is three words: the name offset, then a data length and data
            // offset, both zero until patched below.
            int infos = w.Here;
            foreach (string name in textureNames) w.U32(names[name]).U32(0).U32(0);
            field(5, 2);
            field(6, w.Here);
            // Two UV maps of five 16-bit values each, which the tests read as a texture index and
            // four points: map 0 has index 0 and points 1 to 4, map 1 has index 1 and points 10,
            // -20, 30, 40.
            w.U16(0).U16(1).U16(2).U16(3).U16(4).U16(1).U16(10).U16(-20).U16(30).U16(40);
            field(15, 1);
            field(16, w.Here);
            // The name offset, data size 4 and data offset of the one C1D0B20B part.
            w.U32(names["c1"]).U32(4).U32(c1Data);
            field(18, 1);
            field(19, w.Here);
            w.U32(names["shape"]).U32(112).U32(shapeData);

            // Texture data follows everything else; each block's length and offset go into its own
            // 12-byte info entry.
            foreach (byte[] data in new[] { TextureData(2, 2, ARGB, ArgbStored), TextureData(4, 4, DXT1, DxtStored) }.Take(textures))
            {
                w.Patch(infos + 4, data.Length);
                w.Patch(infos + 8, w.Here);
                w.Raw(data);
                infos += 12;
            }
            return w.Bytes.ToArray();
        }

        /// <summary>The archive: part count, index start 8, 12-byte entries, names, then each part.
        /// The first part holds two textures, the others one.</summary>
        static byte[] Archive(params string[] partNames)
        {
            var ms = new MemoryStream();
            using (var bw = new BinaryWriter(ms))
            {
                // BinaryWriter writes little-endian, unlike the parts it holds.
                bw.Write(partNames.Length);
                bw.Write(8);
                // Names start right after the index and data starts at 256, so index and names
                // must stay below 256 or the part data overwrites them. Seeking past the end of
                // the MemoryStream leaves zero bytes in the gap.
                int nameAt = 8 + 12 * partNames.Length, dataAt = 256;
                for (int i = 0; i < partNames.Length; i++)
                {
                    byte[] apk = Apk(i == 0 ? 2 : 1);
                    bw.Seek(8 + 12 * i, SeekOrigin.Begin);
                    bw.Write(dataAt);
                    bw.Write(apk.Length);
                    bw.Write(nameAt);
                    bw.Seek(nameAt, SeekOrigin.Begin);
                    bw.Write(Encoding.ASCII.GetBytes(partNames[i] + "\0"));
                    nameAt += partNames[i].Length + 1;
                    bw.Seek(dataAt, SeekOrigin.Begin);
                    bw.Write(apk);
                    dataAt += apk.Length;
                }
            }
            return ms.ToArray();
        }

        [Fact]
        public void APKBIN_ReadsTexturesUvMapsShapesAndParts()
        {
            byte[] bytes = Archive("kits.apk");
            Assert.True(new APKBIN().isapkfile(bytes));
            // This archive differs only in the part name, so isapkfile's answer depends on the
            // name as well as the bytes.
            Assert.False(new APKBIN().isapkfile(Archive("kits.bin")));

            apkfile part = Assert.Single(new APKBIN(bytes).parts);
            Assert.Equal("kits.apk", part.name);
            APK apk = part.apk;
            Assert.Equal(0x54585032u, apk.magic);
            Assert.Equal(new[] { "kit_a", "kit_b" }, apk.textures.texnamp.names);
            TEXTURES argb = apk.textures.texlist[0], dxt1 = apk.textures.texlist[1];
            // 80 is the 64-byte header plus the 16 pixel bytes from TextureData.
            Assert.Equal(new object[] { "kit_a", 2, 2, ARGB, "ARGB", 80 },
                new object[] { argb.texturename, argb.Width, argb.Height, argb.PixelFormat, argb.pformat, argb.uncompresseddata.Length });
            Assert.Equal(ArgbRaw, argb.rawdata);
            Assert.Equal(new object[] { "kit_b", 4, 4, DXT1, "dxt1" }, new object[] { dxt1.texturename, dxt1.Width, dxt1.Height, dxt1.PixelFormat, dxt1.pformat });
            Assert.Equal(DxtRaw, dxt1.rawdata);

            UV uv = apk.uvmaps.uvs[1];
            Assert.Equal(new object[] { "uv_b", (ushort)1 }, new object[] { uv.name, uv.texindex });
            // -20 comes back from the FF EC written by U16.
            Assert.Equal(new decimal[] { 10, -20, 30, 40 }, uv.uvpoints);
            SHAPE shape = apk.shapeparts.shapelist[0];
            Assert.Equal("shape", shape.name);
            Assert.Equal(ShapeValues, shape.shapearrays);
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, shape.order);
            C1D0B20B c1 = apk.C1D0B20BSparts.C1D0B20Blist[0];
            Assert.Equal(new object[] { "c1", "c1" }, new object[] { c1.name, apk.C1D0B20BSparts.C1D0B20Bnamp.names[0] });
            Assert.Equal(new byte[] { 9, 8, 7, 6 }, c1.data);
        }

        [Fact]
        public void APKBIN_ReadsEveryPart()
        {
            APKBIN archive = new APKBIN(Archive("a.apk", "b.apk"));

            Assert.Equal(new[] { "a.apk", "b.apk" }, archive.parts.Select(p => p.name));
            Assert.Equal(new[] { 2, 1 }, archive.parts.Select(p => p.apk.textures.texlist.Length));
            Assert.All(archive.parts, p => Assert.Equal(ArgbRaw, p.apk.textures.texlist[0].rawdata));
        }

        [Fact]
        public void TEXTURES_WritesDdsFiles()
        {
            APK apk = new APKBIN(Archive("kits.apk")).parts[0].apk;
            // A unique temporary folder keeps runs apart; it is deleted before the assertions, so
            // a failing check leaves no folder behind.
            string folder = Path.Combine(Path.GetTempPath(), "peslib-dds-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            foreach (TEXTURES texture in apk.textures.texlist)
                texture.writefile(Path.Combine(folder, texture.texturename + ".dds"));

            byte[] dxt1 = File.ReadAllBytes(Path.Combine(folder, "kit_b.dds"));
            byte[] argb = File.ReadAllBytes(Path.Combine(folder, "kit_a.dds"));
            Directory.Delete(folder, true);
            Func<byte[], int, int> at = (file, offset) => BitConverter.ToInt32(file, offset);
            Assert.Equal("DDS ", Encoding.ASCII.GetString(dxt1, 0, 4));
            // DDS header words: size 124, height and width 4, and a linear size of 8, one DXT1
            // block for 4 by 4; the fourCC sits at 84, and pixels follow the 128-byte header.
            Assert.Equal(new[] { 124, 4, 4, 8 }, new[] { at(dxt1, 4), at(dxt1, 12), at(dxt1, 16), at(dxt1, 20) });
            Assert.Equal("DXT1", Encoding.ASCII.GetString(dxt1, 84, 4));
            Assert.Equal(DxtRaw, dxt1.Skip(128).ToArray());
            // For 2 by 2 ARGB, the word at 20 is 8 (two pixels of four bytes), and the word at 88
            // gives 32 bits per pixel.
            Assert.Equal(new[] { 124, 2, 2, 8, 32 }, new[] { at(argb, 4), at(argb, 12), at(argb, 16), at(argb, 20), at(argb, 88) });
            Assert.Equal(ArgbRaw, argb.Skip(128).ToArray());
        }

        [Fact]
        public void APK_ImportsADdsAndRebuildsTheArchive()
        {
            APKBIN archive = new APKBIN(Archive("kits.apk", "more.apk"));
            APK apk = archive.parts[0].apk;
            // 128 bytes is the DXT1 size for 16 by 16: sixteen 4 by 4 blocks of 8 bytes each.
            byte[] picture = Enumerable.Range(1, 128).Select(b => (byte)(b * 3)).ToArray();

            // A DXT1 picture of 16 by 16, which hardly compresses, replaces the ARGB texture of 2 by
            // 2, so part 0 grows past the start of part 1's data.
            apk.textures.texlist[0].importdds(picture, 16, 16, DXT1);
            apk.shapeparts.shapelist[0].shapearrays[7] = 12.5f;
            apk.shapeparts.shapelist[0].order[5] = 60;
            // The UV point is part 1's, and reaches its bytes through APKBIN.updatefile alone.
            archive.parts[1].apk.uvmaps.uvs[0].uvpoints[2] = 99;
            // updatefile is called before createfile, and the rebuilt archive is expected to hold
            // all three edits.
            archive.updatefile();
            byte[] rebuilt = archive.createfile();
            Assert.True(new APKBIN().isapkfile(rebuilt));
            APKBIN read = new APKBIN(rebuilt);
            Assert.Equal(new[] { "kits.apk", "more.apk" }, read.parts.Select(p => p.name));
            APK again = read.parts[0].apk;

            TEXTURES imported = again.textures.texlist[0];
            Assert.Equal(new object[] { "kit_a", 16, 16, DXT1, "dxt1" },
                new object[] { imported.texturename, imported.Width, imported.Height, imported.PixelFormat, imported.pformat });
            Assert.Equal(picture, imported.rawdata);
            // The second texture and the untouched UV map keep their values even though part 0's
            // first texture was replaced and grew.
            Assert.Equal(DxtRaw, again.textures.texlist[1].rawdata);
            Assert.Equal(12.5f, again.shapeparts.shapelist[0].shapearrays[7]);
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 60 }, again.shapeparts.shapelist[0].order);
            Assert.Equal("uv_b", again.uvmaps.uvs[1].name);
            Assert.Equal(new decimal[] { 10, -20, 30, 40 }, again.uvmaps.uvs[1].uvpoints);
            Assert.Equal(ArgbRaw, read.parts[1].apk.textures.texlist[0].rawdata);
            Assert.Equal(new decimal[] { 1, 2, 99, 4 }, read.parts[1].apk.uvmaps.uvs[0].uvpoints);
        }
    }
}
