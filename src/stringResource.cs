/*
 * Holds one language's string table. The table is numStrings fixed-width slots, 48 bytes each on
 * DEVO12 and 32 otherwise, read from the reader's current position when the object is built. Each
 * slot is decoded with the given encoding and has its trailing NULs trimmed. Edits through
 * setEncodedString mark the table dirty. Flush rewrites every slot only when dirty and otherwise
 * just moves the writer past the table, so back-to-back tables stay aligned. Export writes each
 * string, followed by CRLF and in the table's encoding, to the language name plus ".rtf".
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DrareRo
{

    public class stringResource : resource
    {
        private Encoding enc;
        private string[] strings;
        private string name; //< Name that goes on top object
        private int numStrings;
        private String fileName;
        private bool dirty;
        private targetPrefix.models model;

        /// <summary>
        /// The string count comes from nStrings; the length argument goes only to the base class.
        /// </summary>
        public stringResource(String n, UInt32 offset, int length, targetPrefix.models m, int nStrings, Encoding e, BinaryReader pbr) : base(offset, length)
        {
            dirty = false;
            name = n;
            fileName = n + ".rtf";
            enc = e;
            numStrings = nStrings;
            model = m;
            strings = new string[numStrings];
            for (int i = 0; i < numStrings; i++)
            {
                byte[] bytes = pbr.ReadBytes(model == targetPrefix.models.DEVO12 ? 48 : 32);
                // Only trailing NULs are removed; with BigEndianUnicode a 32-byte slot decodes to
                // 16 characters.
                strings[i] = (enc.GetString(bytes).TrimEnd('\0'));
            }
        }

        public override String getTypeName()
        {
            return "STRING";
        }

        public override int getNum()
        {
            return numStrings;
        }

        public override void flush(BinaryWriter pbw)
        {
            int i;
            Byte[] zeros = new Byte[48];

            // A clean table writes nothing, but the writer still moves past its slots so the
            // next table lines up.
            if (!dirty)
            {
                pbw.BaseStream.Position += getNum() * (model == targetPrefix.models.DEVO12 ? 48 : 32);
                return;
            }
            for (i = 0; i < getNum(); i++)
            {
                // The buffer is cleared for each string so a shorter string is padded with zeros
                // rather than left with the previous string's bytes.
                Array.Clear(zeros, 0, zeros.Length);
                byte[] e = enc.GetBytes(strings[i]);
                // At most 48 bytes are copied, and only the first 32 are written on models other
                // than DEVO12, so longer text is cut off at the slot's width.
                Array.Copy(e, zeros, Math.Min(e.Length, zeros.Length));
                pbw.Write(zeros, 0 ,model == targetPrefix.models.DEVO12 ? 48 : 32);
            }
            // Clearing the flag makes the next flush skip the table until another edit.
            dirty = false;
        }

        public void export(String exportFilename)
        {
            // FileMode.Create replaces any existing file, and no header is written, only the
            // encoded lines.
            FileStream fs = new FileStream(exportFilename, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(fs);
            int i;

            for (i = 0; i < getNum(); i++)
            {
                bw.Write(getEncodedString(i));
            }
            bw.Close();
        }

        public override void exportAll(string baseDir)
        {
            export(Path.Combine(baseDir, fileName));
        }

        public String getString(int idx)
        {
            return strings[idx];
        }

        public byte[] getEncodedString(int idx)
        {
            String NL = "\r\n";
            // The CRLF is encoded with the string, so with BigEndianUnicode it takes four bytes.
            return enc.GetBytes(strings[idx] + NL);
        }

        public void setEncodedString(int idx, String str)
        {
            // An index at or above the count is ignored and does not mark the table dirty.
            if (idx >= strings.Length)
                return;
            strings[idx] = str;
            dirty = true;
        }

        public override TreeNode render()
        {
            TreeNode node = new TreeNode(name);
            node.Tag = this;
            return node;
        }

        public string getFileName()
        {
            return fileName;
        }

        public Encoding getEncoding()
        {
            return this.enc;
        }

        public override bool isDirty()
        {
            return dirty;
        }
    }
}
