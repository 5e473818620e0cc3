/*
 * Builds the file in a byte array through a BinaryWriter over a MemoryStream, which writes
 * straight into that array, placing the prefix, target, element, bitmap block, string tables and
 * suffix at fixed positions before saving it to a new temp folder. Bytes never written stay zero,
 * which pads the name and every string slot.
 */
using System;
using System.IO;
using System.Text;

namespace DrareRo.Tests
{
    /// <summary>
    /// Writes a library file in the layout the program reads: one target, one element, 25 bitmap
    /// blocks of which block 0 holds two 4x3 images, and the version's string tables, where slot i
    /// of table t reads "T{t} S{i}".
    /// </summary>
    static class DfuMaker
    {
        public static string Make(string model, int version, string name = null)
        {
            bool devo12 = model == "12";
            // nameOff is where the version digits start: "DEVO-6 Lib V" has 12 characters, is
            // padded with '0' to 14, and becomes "DEVO-6 Lib V001" for version 1.
            int nameOff = model == "6" ? 14 : model == "8" ? 16 : 17;
            long stringsAt = version == 1 ? 0x17C525 : 0x7547A5;
            int numStrings = version == 1 ? 272 : 480;
            Encoding[] tables = version == 1
                ? new[] { Encoding.UTF7, Encoding.UTF7, Encoding.BigEndianUnicode }
                : new[] { Encoding.UTF7, Encoding.BigEndianUnicode, Encoding.UTF7, Encoding.UTF7, Encoding.UTF7 };
            int slot = devo12 ? 48 : 32;
            int pixel = devo12 ? 4 : 2;

            if (name == null)
            {
                name = ("DEVO-" + model + " Lib V").PadRight(nameOff, '0') + version;
            }

            // The length is fixed here: the string tables end the data and the 16-byte suffix
            // follows, and the stream cannot grow past the array.
            byte[] file = new byte[stringsAt + tables.Length * numStrings * slot + 16];
            BinaryWriter w = new BinaryWriter(new MemoryStream(file));

            w.Write(Encoding.ASCII.GetBytes("DfuSe"));
            w.Write((byte)1);
            w.Write((uint)file.Length);
            w.Write((byte)1);

            w.Write(Encoding.ASCII.GetBytes("Target"));
            w.Write((byte)0);
            w.Write((uint)1);
            w.Write(Encoding.ASCII.GetBytes(name.PadRight(255, '\0')));
            // Prefix (11 bytes), target header (274) and suffix (16) make 301, so this is the
            // length of everything between them; the element data starts at 293.
            w.Write((uint)(file.Length - 301));
            w.Write((uint)1);

            w.Write((uint)0x08000000);
            w.Write((uint)(file.Length - 301));
            int data = (devo12 ? 64 : 48) + 41 * 4;
            int blockLength = 2 * (8 + 4 * 3 * pixel);
            for (int j = 0; j < 41; j++)
            {
                // Offsets count from 293 and are reversed from BitConverter's order, giving
                // big-endian on little-endian hardware; entry 0 points at the images and every
                // later entry at the end of block 0, so those blocks are empty.
                byte[] offset = BitConverter.GetBytes((uint)(data + (j == 0 ? 0 : blockLength)));
                Array.Reverse(offset);
                w.Seek(293 + (devo12 ? 64 : 48) + 4 * j, SeekOrigin.Begin);
                w.Write(offset);
            }
            w.Seek(293 + data, SeekOrigin.Begin);
            for (int k = 0; k < 2; k++)
            {
                // Each image is an 8-byte header holding width 4 and height 3, then 12 pixels of 2
                // or 4 bytes, so block 0 spans 64 or 112 bytes.
                w.Write((ushort)0);
                w.Write((ushort)4);
                w.Write((ushort)3);
                w.Write((ushort)0);
                for (int p = 0; p < 4 * 3 * pixel; p++)
                {
                    w.Write((byte)(devo12 && p % 4 == 1 ? 0 : 10 * k + p));
                }
            }

            for (int t = 0; t < tables.Length; t++)
            {
                for (int i = 0; i < numStrings; i++)
                {
                    w.Seek((int)(stringsAt + (t * numStrings + i) * slot), SeekOrigin.Begin);
                    w.Write(tables[t].GetBytes("T" + t + " S" + i));
                }
            }

            w.Seek(file.Length - 16, SeekOrigin.Begin);
            w.Write((ushort)0x0200);
            w.Write((ushort)0xDF11);
            w.Write((ushort)0x0483);
            w.Write((ushort)0x011A);
            w.Write(Encoding.ASCII.GetBytes("UFD"));
            w.Write((byte)16);
            uint crc = 0xFFFFFFFF;
            for (int i = 0; i < file.Length - 4; i++)
            {
                crc ^= file[i];
                for (int b = 0; b < 8; b++)
                {
                    // -(int)(crc & 1) is all ones when the low bit is set and zero otherwise, so
                    // this matches DfuFile.getCrc over every byte but the last four.
                    crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
                }
            }
            w.Write(crc);

            string path = Path.Combine(NewFolder(), "lib.dfu");
            File.WriteAllBytes(path, file);
            return path;
        }

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "drarero-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
