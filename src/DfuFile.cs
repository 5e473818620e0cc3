using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DrareRo
{
    /// <summary>
    /// A whole DfuSe file: the prefix, its targets and the 16-byte suffix whose CRC covers every
    /// byte before its last four.
    /// </summary>
    public class DfuFile
    {
        string fileName;
        dfuPrefix prefix;
        targetPrefix[] targets;
        dfuSuffix suffix;

        /// <summary>
        /// Reads the whole file. The prefix, target and suffix exceptions pass on to the caller.
        /// </summary>
        public DfuFile(string fileName)
        {
            this.fileName = fileName;

            using (BinaryReader pbr = new BinaryReader(File.OpenRead(fileName), Encoding.ASCII))
            {
                prefix = new dfuPrefix(pbr);

                targets = new targetPrefix[prefix.dfuGetNumTargets()];
                for (int i = 0; i < targets.Length; i++)
                {
                    targets[i] = new targetPrefix(pbr);
                }

                uint crc = getCrc(pbr.BaseStream);
                pbr.BaseStream.Position = pbr.BaseStream.Length - 16;
                suffix = new dfuSuffix(pbr, crc);
            }
        }

        public bool isDirty()
        {
            foreach (targetPrefix t in targets)
            {
                if (t.isDirty())
                    return true;
            }
            return false;
        }

        public void renderDfu(TreeView treeView)
        {
            prefix.renderPrefix(treeView);
            foreach (targetPrefix t in targets)
            {
                t.renderTarget(treeView);
            }
            suffix.renderSuffix(treeView);
        }

        /// <summary>
        /// Writes every dirty image and string table back in place, then the new CRC into the
        /// last four bytes.
        /// </summary>
        public void flush()
        {
            using (BinaryWriter pbw = new BinaryWriter(File.Open(fileName, FileMode.Open, FileAccess.ReadWrite)))
            {
                foreach (targetPrefix t in targets)
                {
                    t.flush(pbw);
                }

                uint crc = getCrc(pbw.BaseStream);
                pbw.BaseStream.Position = pbw.BaseStream.Length - 4;
                pbw.Write(crc);
            }
        }

        public void exportAll(string baseDir)
        {
            foreach (targetPrefix t in targets)
            {
                t.exportAll(baseDir);
            }
        }

        /// <summary>
        /// DfuSe CRC-32 of every byte but the last four: reflected polynomial 0xEDB88320, register
        /// starting at 0xFFFFFFFF, no final inversion.
        /// </summary>
        private static uint getCrc(Stream s)
        {
            uint crc = 0xFFFFFFFF;
            byte[] buffer = new byte[65536];
            long left = s.Length - 4;

            s.Position = 0;
            while (left > 0)
            {
                int n = s.Read(buffer, 0, (int)Math.Min(buffer.Length, left));
                for (int i = 0; i < n; i++)
                {
                    crc ^= buffer[i];
                    for (int k = 0; k < 8; k++)
                    {
                        crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                    }
                }
                left -= n;
            }
            return crc;
        }
    }
}
