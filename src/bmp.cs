/*
 * Holds one bitmap resource read from the firmware file: an 8-byte header with 16-bit width and
 * height, followed by packed pixel data. Pixels take 4 bytes each for DEVO12 and 2 bytes (RGB565)
 * otherwise. The pixels are converted to and from System.Drawing bitmaps for viewing and editing.
 * An edit marks the object dirty, so that flush writes the new pixels back in place.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DrareRo;
using System.Runtime.InteropServices;


namespace DrareRo
{
    [Serializable()]
    public class BmpResourceException : Exception
    {
        public BmpResourceException() : base() { }
        public BmpResourceException(string message) : base(message) { }
        public BmpResourceException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }


    public class bmp
    {
        string fileName;

        int width;
        int height;
        byte[] bmpData;
        targetPrefix.models model;
        bool dirty;


        /// <summary>
        /// The reader must be positioned at the header. resIdx and idx only feed the export file
        /// name; for example, a 16x8 image at resource 2, index 5 becomes image_16X8_2_5.bmp.
        /// </summary>
        public bmp(BinaryReader pbr,targetPrefix.models theModel,int resIdx, int idx)
        {

            pbr.ReadByte();
            pbr.ReadByte();

            this.width = pbr.ReadUInt16();

            this.height = pbr.ReadUInt16();
            
            pbr.ReadUInt16();

            this.model = theModel;


            // Zero dimensions are rejected here. This also keeps the per-row division by height in
            // the Bitmap conversions from dividing by zero.
            if (this.width == 0 || this.height == 0)
            {
                throw new Exception();
            }

            this.bmpData = pbr.ReadBytes(((this.model == targetPrefix.models.DEVO12) ? 4 : 2) * this.width * this.height);

            dirty = false;
            this.fileName = String.Format("image_{0:d}X{1:d}_{2:d}_{3:d}.bmp", width, height, resIdx, idx);


            // Each 4-byte DEVO12 pixel stored as b0 b1 b2 b3 is held in memory as b2 b3 b0 b3.
            // flush maps it back.
            if (this.model == targetPrefix.models.DEVO12)
            {
                for (int i = 0; i < (width * height * 4); i += 4)
                {
                    byte b = this.bmpData[i];
                    this.bmpData[i] = this.bmpData[i + 2];
                    this.bmpData[i + 1] = this.bmpData[i + 3];
                    this.bmpData[i + 2] = b;

                }
            }

        }

        public int getSize()
        {
            // Header plus pixels; for example, a 16x8 non-DEVO12 image gives 8 + 2*16*8 = 264
            // bytes.
            return 8 + ((this.model == targetPrefix.models.DEVO12) ? 4 : 2) * this.width * this.height;
        }

        public int getWidth()
        {
            return this.width;
        }

        public int getHeight()
        {
            return this.height;
        }

        public bool isDirty()
        {
            return this.dirty;
        }
        
        public string getFileName()
        {

            return this.fileName;
        }

        public void CreateBytesFromBitmap(Bitmap pic)
        {
            // The byte array is overwritten row by row, so the size must match exactly. Nothing is
            // changed when it does not.
            if (pic.Width != this.width || pic.Height != this.height)
            {
                throw new BmpResourceException("Bitmap has incorrect dimensions");
            }

            Rectangle rect = new Rectangle(0, 0, pic.Width, pic.Height);
            // Locking in the model's pixel format makes GDI+ convert the source image into that
            // layout.
            BitmapData bitmapData = pic.LockBits(rect, ImageLockMode.ReadWrite, (this.model==targetPrefix.models.DEVO12) ? PixelFormat.Format32bppRgb : PixelFormat.Format16bppRgb565);
            IntPtr startAddress = bitmapData.Scan0;
            // Locked rows are Stride bytes apart (padded to four bytes), the stored rows are packed.
            int rowLength = this.bmpData.Length / this.height;
            for (int y = 0; y < this.height; y++)
            {
                Marshal.Copy(startAddress + y * bitmapData.Stride, this.bmpData, y * rowLength, rowLength);
            }
            pic.UnlockBits(bitmapData);

            this.dirty = true;
        }

        public Bitmap CreateBitmapFromBytes()
        {

            // The caller owns the returned bitmap and should dispose it.
            Bitmap bitmap = new Bitmap(this.width, this.height, this.model == targetPrefix.models.DEVO12 ? PixelFormat.Format32bppRgb : PixelFormat.Format16bppRgb565);

            Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, bitmap.PixelFormat);
            IntPtr startAddress = bitmapData.Scan0;
            int rowLength = this.bmpData.Length / this.height;
            for (int y = 0; y < this.height; y++)
            {
                Marshal.Copy(this.bmpData, y * rowLength, startAddress + y * bitmapData.Stride, rowLength);
            }
            bitmap.UnlockBits(bitmapData);

            return bitmap;
        }

        virtual public void flush(BinaryWriter pbw)
        {

            // The writer must be positioned at this bitmap's header, which is never rewritten.
            // Whether the bitmap is clean or dirty, the position ends getSize() bytes later, so
            // bitmaps can be flushed one after another.
            pbw.BaseStream.Position += 8;

            if (false == this.dirty)
            {   
                pbw.BaseStream.Position += this.bmpData.Length;
            }
            else
            {
                if (this.model == targetPrefix.models.DEVO12)
                {
                    byte[] write_data = new byte[this.bmpData.Length];
                    // Writes memory bytes m0 m1 m2 m3 as m2 0 m0 m1.
                    for (int i = 0; i < (width * height * 4); i += 4)
                    {
                        write_data[i] = this.bmpData[i + 2];
                        write_data[i + 1] = 0;
                        write_data[i + 2] = this.bmpData[i + 0];
                        write_data[i + 3] = this.bmpData[i + 1];

                    }
                    pbw.Write(write_data, 0, write_data.Length);
                }
                else
                {
                    pbw.Write(this.bmpData, 0, this.bmpData.Length);
                }
                this.dirty = false;
            }


        }
    }
}
