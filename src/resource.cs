/*
 * Base for resources found in the firmware image. It stores an offset and a length and gives every
 * other member an empty default (zero strings, a null name and node, never dirty, no-op flush and
 * export) for subclasses to override.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DrareRo
{
    public class resource
    {
        UInt32 offset;
        int length;
        public resource(UInt32 o, int l)
        {
            offset = o;
            length = l;
        }

        virtual public int getNum()
        {
            return 0;
        }

        virtual public string getTypeName()
        {

            return null;
        }

        virtual public UInt32 getOffset()
        {
            return this.offset;
        }

        virtual public int getLength()
        {
            return this.length;
        }
        virtual public TreeNode render()
        {
            return null;
        }

        virtual public bool isDirty()
        {
            return false;
        }
        virtual public void flush(BinaryWriter pbw)
        {

        }
        virtual public void exportAll(String baseDir)
        {

        }
    }

}
