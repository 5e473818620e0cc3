/*
 * Parses one element of a target image. It reads an address, a size, a name (64 chars on DEVO12,
 * 48 otherwise) and 41 big-endian offsets. The library version then sets the language order, the
 * string count, the absolute stream position of the string tables and the number of bitmap slots.
 * Bitmap slot j is read at 293 plus offset j, and its length runs to the next offset. String
 * tables are read back to back from stringsAt, one per language. Flush seeks the same positions so
 * edits land where they were read. The dirty check, export and rendering visit the bitmaps before
 * the strings.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DrareRo
{
    class element
    {
        /// <summary>
        /// Slot j is bounded by offsets j and j+1, so 41 offsets allow at most 40 slots; 25 slots
        /// use the first 26.
        /// </summary>
        const int MAX_OFFSETS = 41;

        LinkedList<resource> bmpll;
        stringResource[] StringRes;

        UInt32 dwAddress;
        UInt32 dwSize;
        char[] szElementName;
        UInt32 stringsAt;
        UInt32[] dwOffsets;

        enum languages { ENGLISH, CHINESE, GERMAN, FRENCH, SPANISH };
        /// <summary>
        /// Each language array gives the file order of the string tables for one layout; each entry
        /// becomes one table read in that order.
        /// </summary>
        languages[] DEVO6_001 =
        {
            languages.ENGLISH,
            languages.GERMAN,
            languages.CHINESE,
        };
        languages[] DEVO6_002 =
        {
            languages.ENGLISH,
            languages.CHINESE,
            languages.GERMAN,
            languages.FRENCH,
            languages.SPANISH
        };
        languages[] DEVO8_003 =
        {
            languages.ENGLISH,
            languages.GERMAN,
            languages.CHINESE,
            languages.FRENCH,
        };
        languages[] DEVO8_004 =
        {
            languages.ENGLISH,
            languages.CHINESE,
            languages.GERMAN,
            languages.FRENCH,
            languages.SPANISH
        };
        languages[] DEVO12_106 =
        {
            languages.ENGLISH,
            languages.FRENCH,
            languages.GERMAN,
            languages.CHINESE,
        };
        languages[] DEVO12_107 =
        {
            languages.ENGLISH,
            languages.CHINESE,
            languages.GERMAN,
            languages.FRENCH,
            languages.SPANISH,
        };


        public element(BinaryReader pbr, targetPrefix.models theModel, int version)
        {
            int i = 0;
            languages[] languages;
            int numStrings = 0;
            int numBmps = 25;

            dwOffsets = new UInt32[MAX_OFFSETS];
            dwAddress = pbr.ReadUInt32();
            dwSize = pbr.ReadUInt32();
            szElementName = pbr.ReadChars(theModel == targetPrefix.models.DEVO12 ? 64 : 48);
            do
            {
                // The offsets are stored big-endian, while BinaryReader reads little-endian, so
                // each one is byte-swapped.
                dwOffsets[i] = SwapUInt32(pbr.ReadUInt32());
            }
            while (++i < MAX_OFFSETS);
            stringsAt = 0;

            // An unknown version throws before any bitmap or string is read.
            switch (version)
            {
                case 1:
                    languages = DEVO6_001;
                    numStrings = 272;
                    stringsAt = 0x17C525;
                    break;
                case 2:
                    languages = DEVO6_002;
                    numStrings = 316;
                    stringsAt = 0x182725;
                    break;
                // Version 3 has two layouts: DEVO8 has its own string table, and any other model
                // uses the five-language order with 319 strings and only 8 bitmap slots.
                case 3:
                    if (theModel == targetPrefix.models.DEVO8)
                    {
                        languages = DEVO8_003;
                        numStrings = 284;
                        stringsAt = 0x17ED25;
                    }
                    else
                    {
                        languages = DEVO6_002;
                        numStrings = 319;
                        numBmps = 8;
                        stringsAt = 0x186625;
                    }
                    break;
                case 4:
                    languages = DEVO8_004;
                    numStrings = 328;
                    stringsAt = 0x184D25;
                    break;
                case 5:
                    languages = DEVO8_004;
                    numStrings = 331;
                    stringsAt = 0x187F25;
                    break;
                case 6:
                    languages = DEVO12_106;
                    numStrings = 436;
                    stringsAt = 0x73E325;
                    break;
                case 7:
                case 8:
                    languages = DEVO12_107;
                    numStrings = 480;
                    stringsAt = 0x7547A5;
                    break;
                default:
                    throw new Exception("Unsupported Lib Verson");
            }

            bmpll = new LinkedList<resource>();

            for (int j = 0; j < numBmps; j++)
            {
                Int32 length;

                // Offsets 0x100 and 0x400 give a slot of 0x300 bytes, read starting at position
                // 293 + 0x100.
                length = (Int32)(dwOffsets[j + 1] - dwOffsets[j]);
                // The seek must happen before the bmpResource is built, because it reads from the
                // current position.
                pbr.BaseStream.Position = 293 + dwOffsets[j];

                bmpResource b = new bmpResource(j, dwOffsets[j], length, theModel, pbr);

                bmpll.AddLast(b);
            }

            // Each table reads numStrings fixed-width slots, which leaves the reader at the start
            // of the next table, so the tables must be built in file order.
            pbr.BaseStream.Position = stringsAt;
            i = 0;
            StringRes = new stringResource[languages.Length];
            foreach (languages language in languages)
            { 
                switch (language)
                {
                    // Every language except Chinese is decoded with UTF7, and Chinese uses
                    // BigEndianUnicode; the name passed here also becomes the export file name.
                    case element.languages.ENGLISH:
                        StringRes[i++] = new stringResource("English", stringsAt,
                            0, theModel, numStrings, Encoding.UTF7, pbr);
                        break;
                    case element.languages.CHINESE:
                        StringRes[i++] = new stringResource("Chinese", stringsAt,
                            0, theModel, numStrings, Encoding.BigEndianUnicode, pbr);
                        break;
                    case element.languages.GERMAN:
                        StringRes[i++] = new stringResource("German", stringsAt,
                            0, theModel, numStrings, Encoding.UTF7, pbr);
                        break;
                    case element.languages.FRENCH:
                        StringRes[i++] = new stringResource("French", stringsAt,
                            0, theModel, numStrings, Encoding.UTF7, pbr);
                        break;
                    case element.languages.SPANISH:
                        StringRes[i++] = new stringResource("Spanish", stringsAt,
                            0, theModel, numStrings, Encoding.UTF7, pbr);
                        break;
                }
            }
        }

        public void flush(BinaryWriter pbw)
        {
            int i = 0;
            foreach (resource b in bmpll)
            {
                // The i-th resource is written at the same 293 + offset position it was read from,
                // because bmpll was filled in offset order.
                pbw.BaseStream.Position = 293 + dwOffsets[i++];
                b.flush(pbw);
            }

            // String tables are written sequentially from stringsAt. A clean table skips writing
            // but still moves the writer past its slots.
            pbw.BaseStream.Position = stringsAt;
            foreach (stringResource s in StringRes)
            {
                s.flush(pbw);
            }
        }

        /// <summary>
        /// Returns true at the first dirty bitmap slot or string table, checking the bitmaps first.
        /// </summary>
        public bool isDirty()
        {
            foreach (resource b in bmpll)
            {
                if (b.isDirty())
                    return true;
            }
            foreach (resource s in StringRes)
            {
                if (s.isDirty())
                    return true;
            }
            return false;
        }

        public void exportAll(string baseDir)
        {
            foreach (resource b in bmpll)
            {
                b.exportAll(baseDir);
            }
            foreach (resource s in StringRes)
            {
                s.exportAll(baseDir);
            }
        }
        public void renderElement(int i, TreeView treeView)
        {
            int j = 0;
            TreeNode[] nodes = new TreeNode[bmpll.Count];
 
            
            foreach (resource r in bmpll)
            {
                nodes[j++] = r.render();
            }

            // Two top-level nodes, "BMPs" and "Strings", are added straight to the tree view for
            // each element rendered.
            TreeNode treeNode = new TreeNode("BMPs", nodes);

            treeView.Nodes.Add(treeNode);
            j = 0;
            nodes = new TreeNode[StringRes.Length];

            foreach (stringResource r in StringRes)
            {
                nodes[j++] = r.render();
            }

            treeNode = new TreeNode("Strings", nodes);
            treeView.Nodes.Add(treeNode);
        }

        /// <summary>
        /// On a little-endian host, a raw read of 0x00010000 has bytes 00 00 01 00; reversed they
        /// give 0x00000100.
        /// </summary>
        private UInt32 SwapUInt32(UInt32 inValue)
        {
            byte[] byteArray = BitConverter.GetBytes(inValue);
            Array.Reverse(byteArray);
            return BitConverter.ToUInt32(byteArray, 0);
        }

        void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
        }
    }
}
