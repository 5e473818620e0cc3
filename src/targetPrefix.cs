/*
 * Parses a DfuSe target prefix and the elements that follow it. The signature must read "Target".
 * The 255-char target name must start with "DEVO-", then a model number of 6, 8 or 12, then "Lib"
 * just after it, and a version digit from 1 to 8 at a position set by the model. Any mismatch
 * throws targetPrefixException. The target size and element count come next, and each element is
 * built in turn from the same reader, so each one starts where the previous one left it.
 * Rendering, export, flush and the dirty check are passed on to the elements in order.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DrareRo
{
    public class targetPrefix
    {
        public enum models { DEVO6, DEVO8, DEVO12 };

        models modelType;
        int version;
        char[] szSignature;
        byte bAlternateSetting;
	    UInt32 bTargetNamed;
	    char[] szTargetName;
        UInt32 dwTargetSize;
	    UInt32 dwNbElements;

        element[] elements;

    public targetPrefix(BinaryReader pbr)
        {
            int i;
            int nameOff;
            string s;

            // ReadChars decodes with the reader's encoding, so the checks below assume single-byte
            // ASCII characters.
            szSignature = pbr.ReadChars(6);
            if (szSignature[0] != 'T' ||
                szSignature[1] != 'a' ||
                szSignature[2] != 'r' ||
                szSignature[3] != 'g' ||
                szSignature[4] != 'e' ||
                szSignature[5] != 't')
            {
                throw new targetPrefixException("Not a ST DfuSe Target (Bad Target)");
            }
            bAlternateSetting = pbr.ReadByte();
            bTargetNamed = pbr.ReadUInt32();
            szTargetName = pbr.ReadChars(255);
            if (szTargetName[0] != 'D' ||
                szTargetName[1] != 'E' ||
                szTargetName[2] != 'V' ||
                szTargetName[3] != 'O' ||
                szTargetName[4] != '-')
            {
                throw new targetPrefixException("Not a Daltefen DEVO LIB File (Bad Target Name)");
            }
            // The model comes from name character 5; a '1' is accepted only when followed by '2',
            // making DEVO12.
            switch (szTargetName[5])
            {
                case '6':
                    modelType = models.DEVO6;
                    nameOff = 14;
                    break;
                case '8':
                    modelType = models.DEVO8;
                    nameOff = 16;
                    break;
                case '1':
                    if (szTargetName[6] == '2')
                    {
                        modelType = models.DEVO12;
                        nameOff = 17;
                    }
                    else
                    {
                        s = string.Format("Unsupported Model DEVO-{0:c}{1:c}", szTargetName[5], szTargetName[6]);
                        throw new targetPrefixException(s);

                    }
                    break;
                default:
                    s = string.Format("Unsupported Model DEVO-{0:c}{1:c}", szTargetName[5], szTargetName[6]);
                    throw new targetPrefixException(s);
            }

            // "Lib" starts one character after the model number: index 7 for "DEVO-6" and
            // "DEVO-8", and index 8 for "DEVO-12".
            if (szTargetName[modelType == models.DEVO12 ? 8 : 7] != 'L' ||
                szTargetName[modelType == models.DEVO12 ? 9 : 8] != 'i' ||
                szTargetName[modelType == models.DEVO12 ? 10 : 9] != 'b')
            {
                throw new targetPrefixException("Not a Daltefen DEVO LIB File (Bad Target Name)");
            }

            // nameOff is 14, 16 or 17 by model, and the digit there becomes the version that
            // element uses to pick its layout.
            switch (szTargetName[nameOff])
            {
                case '1':
                    version = 1;
                    break;
                case '2':
                    version = 2;
                    break;
                case '3':
                    version = 3;
                    break;
                case '4':
                    version = 4;
                    break;
                case '5':
                    version = 5;
                    break;
                case '6':
                    version = 6;
                    break;
                case '7':
                    version = 7;
                    break;
                case '8':
                    version = 8;
                    break;
                default:
                    throw new targetPrefixException("Unsupported Daltefen DEVO LIB version");
            }
            dwTargetSize = pbr.ReadUInt32();
            dwNbElements = pbr.ReadUInt32();
            // The element count read from the file sizes the array, and the elements are parsed
            // back to back.
            elements = new element[dwNbElements];
            for (i = 0; i < dwNbElements; i++)
            {
                elements[i] = new element(pbr, modelType, version);
            }
        }

        public void renderTarget(TreeView treeView)
        {
            int i;
            for (i = 0; i < dwNbElements; i++)
            {
                elements[i].renderElement(i, treeView);
            }
        }

        public void exportAll(string baseDir)
        {
            int i;
            for (i = 0; i < dwNbElements; i++)
            {
                elements[i].exportAll(baseDir);
            }
        }

        /// <summary>
        /// Each element seeks its own positions, so the writer's stream must hold the same layout
        /// the reader parsed.
        /// </summary>
        public void flush(BinaryWriter pbw)
        {
            int i;
            for (i = 0; i < dwNbElements; i++)
            {
                elements[i].flush(pbw);
            }
        }

        public bool isDirty()
        {
            int i;
            // Returns true at the first dirty element and false when none is dirty or there are no
            // elements.
            for (i = 0; i < dwNbElements; i++)
            {
                if (elements[i].isDirty())
                    return true;
            }
            return false;
        }
    }
}
