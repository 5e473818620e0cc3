/*
 * Shows the images of one bmpResource: the list names each image, selecting one draws its bytes in
 * the picture box, and the file dialogs save the selected image to a file or replace its bytes
 * from one. Every handler acts on the image at the list's current selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DrareRo
{
    public partial class BmpView : Form
    {
        private bmpResource theBmpResource;

        public BmpView(bmpResource br)
        {
            InitializeComponent();

            // Set before the selection below, because setting SelectedIndex raises
            // SelectedIndexChanged, which reads this field to draw the first image.
            theBmpResource = br;

            int num = br.getNum();

            for (int i = 0; i < num; i++)
            {
                listBox1.Items.Add(br.getBmp(i).getFileName());
            }

            if (num > 0)
            {
                listBox1.SelectedIndex = 0;
            }
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            pictureBox1.Image = theBmpResource.getBmp(listBox1.SelectedIndex).CreateBitmapFromBytes();
        }

        private void Import_Click(object sender, EventArgs e)
        {
            openFileDialog1.FileName = theBmpResource.getBmp(listBox1.SelectedIndex).getFileName();

            openFileDialog1.ShowDialog();
        }

        private void Export_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = theBmpResource.getBmp(listBox1.SelectedIndex).getFileName();

            saveFileDialog1.ShowDialog();
        }

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            bmp b = theBmpResource.getBmp(listBox1.SelectedIndex);

            // Only a picture of the image's own size is taken. Any other leaves the image as it was.
            try
            {
                using (Bitmap pic = new Bitmap(openFileDialog1.FileName))
                {
                    b.CreateBytesFromBitmap(pic);
                }
            }
            catch (BmpResourceException exc)
            {
                MessageBox.Show(exc.Message);
                return;
            }

            // Redraws from the stored bytes, not from the file, so the picture shows what the
            // image now holds; after a refusal the return above keeps the old picture.
            pictureBox1.Image = b.CreateBitmapFromBytes();
        }

        private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            // Exporting only reads the stored bytes; the resource itself stays as it was.
            theBmpResource.getBmp(listBox1.SelectedIndex).CreateBitmapFromBytes().Save(saveFileDialog1.FileName);
        }
    }
}
