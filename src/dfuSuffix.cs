/*
 * Parses and displays the 16-byte DfuSe suffix: device, product, vendor and DFU version words, the
 * three-character signature, a length byte and a 32-bit CRC. The constructor throws if the
 * signature is wrong or if the stored CRC differs from the one passed in. A suffix object
 * therefore exists only for a file whose checksum matched. The render method lists the fields
 * under a Suffix node.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DrareRo
{
    class dfuSuffix
    {
        ushort bcdDevice;
        ushort idProduct;
        ushort idVendor;
        ushort bcdDFU;
        char[] szSignature;
        byte bLength;
        uint dwCRC;

        /// <summary>
        /// crc is the checksum the caller computed over the file. It is only compared here, not
        /// computed.
        /// </summary>
        public dfuSuffix(BinaryReader pbr, uint crc)
        {

            bcdDevice = BitConverter.ToUInt16( pbr.ReadBytes(2),0);
            idProduct = BitConverter.ToUInt16( pbr.ReadBytes(2),0);
            idVendor = BitConverter.ToUInt16( pbr.ReadBytes(2),0);
            bcdDFU = BitConverter.ToUInt16( pbr.ReadBytes(2),0);
            szSignature = pbr.ReadChars(3);

            if (szSignature[0] != 'U' || szSignature[1] != 'F' || szSignature[2] != 'D')
            {
                throw new dfuSuffixException("Not a DrareRo File (Bad Magic)");
            }

            bLength = pbr.ReadByte();
            dwCRC = BitConverter.ToUInt32( pbr.ReadBytes(4),0);

            if (crc != dwCRC)
            {
                throw new dfuSuffixException("CRC Failed");
            }

        }

        public void renderSuffix(TreeView treeView)
        {
            String s;

            // Words are shown as four hex digits; for example, 1155 appears as 0483.
            s = String.Format("Device : {0:X4}", bcdDevice);

            TreeNode tn2a = new TreeNode(s);

            s = String.Format("Product : {0:X4}", idProduct);

            TreeNode tn2b = new TreeNode(s);

            s = String.Format("Vendor : {0:X4}", idVendor);

            TreeNode tn2c = new TreeNode(s);

            s = String.Format("DFU : {0:X4}", bcdDFU);

            TreeNode tn2d = new TreeNode(s);

            s = String.Format("Signature : {0:s}", new string(szSignature));

            TreeNode tn2e = new TreeNode(s);

            s = String.Format("Length : {0:X2}", bLength);

            TreeNode tn2f = new TreeNode(s);

            s = String.Format("CRC : {0:X8}", dwCRC);

            TreeNode tn2g = new TreeNode(s);


            TreeNode[] tn1 = new TreeNode[] { tn2a, tn2b, tn2c, tn2d, tn2e, tn2f, tn2g };

            TreeNode tnSuffix = new TreeNode("Suffix", tn1);
            

            treeView.Nodes.Add(tnSuffix);
        }
    }
}
