/*
 * Dialog that lists a stringResource's strings. Import reads a text file line by line into the
 * resource, using the resource's encoding and replacing strings from index 0 upward. Export writes
 * the resource to a chosen file. After each import the list box is refilled from the resource.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrareRo
{
    public partial class StringView : Form
    {
        private stringResource theStringResource;

        public StringView(stringResource sr)
        {
            InitializeComponent();

            theStringResource = sr;

            int num = sr.getNum();

            for (int i = 0; i < num; i++)
            {
                String s = sr.getString(i);

                listBox1.Items.Add(s);
            }

        }

        private void Import_Click(object sender, EventArgs e)
        {
            // Both file dialogs open with the resource's own file name filled in. The work happens
            // in the FileOk handlers, which run only when the user confirms a file.
            openFileDialog1.FileName = theStringResource.getFileName();

            openFileDialog1.ShowDialog();
        }

        private void Export_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = theStringResource.getFileName();

            saveFileDialog1.ShowDialog();

        }

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            int idx = 0;
            String[] lines = System.IO.File.ReadAllLines(openFileDialog1.FileName, theStringResource.getEncoding());
 
            foreach (string line in lines)
            {
                theStringResource.setEncodedString(idx++, line.TrimEnd(new char[] { '\r', '\n' }));
            }

            listBox1.Items.Clear();

            for (int i = 0, num = theStringResource.getNum(); i < num; i++)
            {
                string s = theStringResource.getString(i);
                listBox1.Items.Add(s);
            }
        }

        

        private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            theStringResource.export(saveFileDialog1.FileName);
        }


     
    }
}
