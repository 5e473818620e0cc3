/*
 * Reads, holds and writes back the bitmaps stored in one bitmap slot of an element. The
 * constructor reads them one after another from the reader's current position, so the caller must
 * seek to the slot first. The reads stop once the summed bitmap sizes reach the slot length. The
 * bitmaps are kept in a linked list in file order, together with the slot index. The dirty check,
 * flush, export and tree rendering each walk that list in the same order, so flush writes the
 * bitmaps back in the order they were read.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using DrareRo;

namespace DrareRo
{
    public class bmpResource: resource
    {
        private LinkedList<bmp> ll;
        private int ridx;

        public bmpResource(int r, UInt32 offset, int length, targetPrefix.models theModel, BinaryReader pbr) : base(offset, length)
        {
            bmp this_bmp;
            int size = 0;

            ridx = r;
            ll = new LinkedList<bmp>();

            // The loop runs at least once, even for a zero length, and it checks the size only
            // after adding a bitmap. With length 1000 and 400-byte bitmaps it reads three,
            // stopping at a total of 1200.
            do
            {
                try
                {
                    // Each bitmap gets the slot index and its own position in the slot, which is
                    // the list count before it is added.
                    this_bmp = new bmp(pbr, theModel, ridx, ll.Count);
                }
                catch
                {
                    // Any exception from the bmp constructor ends the slot quietly and keeps the
                    // bitmaps already read.
                    break;
                }
                size += this_bmp.getSize();
                ll.AddLast(this_bmp);
            } while (size < length);
        }

        public override String getTypeName()
        {
            return "BMP";
        }

        public override int getNum()
        {
            return ll.Count;
        }

        public override bool isDirty()
        {
            foreach (bmp b in ll)
            {
                if (b.isDirty())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The bitmaps are written one after another from wherever the caller left the writer;
        /// element seeks it to the slot start first.
        /// </summary>
        public override void flush(BinaryWriter pbw)
        {
            foreach (bmp b in ll)
            {
                b.flush(pbw);
            }
        }

        public override void exportAll(string baseDir)
        {
            foreach (bmp b in ll)
            {
                String fileName = Path.Combine(baseDir, b.getFileName());
                System.Drawing.Bitmap bitmap = b.CreateBitmapFromBytes();
                bitmap.Save(fileName);
                bitmap.Dispose();
            }
        }


        /// <summary>
        /// Walks from the first node idx more steps, so idx 0 returns the first bitmap.
        /// </summary>
        public bmp getBmp(int idx)
        {
            IEnumerator<bmp> e = ll.GetEnumerator();

            e.MoveNext();
            for (int j = 0; j < idx; j++)
            {
                e.MoveNext();
            }
            return e.Current;
        }

        public override TreeNode render()
        {
            TreeNode node;
            string name;

            if (ll.Count > 0)
            {
                // The label uses only the first bitmap's size; slot 3 holding five 16x16 bitmaps
                // shows "03: Size 16*16 Count 5".
                name = string.Format("{0:d2}: Size {1:d}*{2:d} Count {3:d}", ridx,
                ll.First().getWidth(), ll.First().getHeight(), getNum());
            }
            else
            {
                name = string.Format("{0:d2}", ridx);
            }
            node = new TreeNode(name);
            node.Tag = this;
            return node;
        }
    }
}
