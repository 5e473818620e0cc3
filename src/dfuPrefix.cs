/*
 * Parses and displays the 11-byte DfuSe file prefix: a five-character signature, a version byte, a
 * 32-bit image size and a target count. The constructor reads the bytes in that order and throws
 * when the signature is wrong. The render method adds the values under a Prefix node.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DrareRo
{
    class dfuPrefix
    {
        char[] szSignature;
        byte bVersion;
        uint DFUImageSize;
        byte bTargets;

        public dfuPrefix(BinaryReader pbr)
        {
            szSignature = pbr.ReadChars(5);

            if (szSignature[0] != 'D' || szSignature[1] != 'f' || szSignature[2] != 'u' || szSignature[3] != 'S' || szSignature[4] != 'e')
            {
                throw new dfuPrefixException("Not a STM DfuSe File (Bad Magic)");
            }

            bVersion = pbr.ReadByte();
            // Little-endian, as BinaryReader always reads.
            DFUImageSize = pbr.ReadUInt32();
            bTargets = pbr.ReadByte();

        }

        public byte dfuGetNumTargets()
        {
            return bTargets;
        }

        public uint dfuGetImageSize()
        {
            return DFUImageSize;
        }

        public void renderPrefix(TreeView treeView)
        {
            string s;

            s = String.Format("Signature : {0:s}", new string(szSignature));

            TreeNode tn2a = new TreeNode(s);

            s = String.Format("Version : {0:d}", bVersion);

            TreeNode tn2b = new TreeNode(s);

            // The image size is shown in hex; for example, 6700 appears as 1A2C.
            s = String.Format("Image Size : {0:X}", DFUImageSize);

            TreeNode tn2c = new TreeNode(s);

            s = String.Format("Num Targets : {0:d}", bTargets);

            TreeNode tn2d = new TreeNode(s);


            TreeNode[] tn1 = new TreeNode[] { tn2a, tn2b, tn2c, tn2d };

            TreeNode tnPrefix = new TreeNode("Prefix", tn1);
            
            treeView.Nodes.Add(tnPrefix);
        }
    }
}
