/*
 * Main window: opening a DfuSe file parses it into a DfuFile that is shown in the tree view,
 * double-clicking an image or string node opens its editor dialog, and Save and Export All act on
 * the loaded file. After each step that can change the file, the Save button's enabled state is
 * read again from DfuFile.isDirty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrareRo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Null until a load succeeds, and set back to null when a load fails.
        /// </summary>
        private DfuFile theDfuFile;

        /// <summary>
        /// These two controls are created and wired in InitializeComponent like the rest. Export
        /// All starts disabled and is enabled only by a successful load.
        /// </summary>
        private Button ExportAll;
        private FolderBrowserDialog folderBrowserDialog1;
        public Form1()
        {
            InitializeComponent();
        }

        private void selectFile_Click(object sender, EventArgs e)
        {
            // The discard prompt appears only when a loaded file has unsaved edits. Answering No
            // keeps the current file and never opens the dialog.
            if (theDfuFile != null)
            {
                if(theDfuFile.isDirty())
                {
                    if (MessageBox.Show("Discard Changes?", "DFU Changed", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }
            }

            openFileDialog1.ShowDialog();
 
        }

 
        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {

            // The tree is cleared before parsing, so a failed load leaves it empty instead of
            // showing the previous file's nodes.
            treeView1.Nodes.Clear();

 
            try
            {
                theDfuFile = new DfuFile(openFileDialog1.FileName);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Load Failed");
                fileName.Text = "Load Failed";
                // The previous file is dropped too, so Save cannot write its discarded edits.
                theDfuFile = null;
                saveButton.Enabled = false;
                ExportAll.Enabled = false;
                return;
            }

            ExportAll.Enabled = true;

            fileName.Text = openFileDialog1.FileName;

            theDfuFile.renderDfu(treeView1);

            saveButton.Enabled = theDfuFile.isDirty();
            
        }

 
  

        private void treeView1_DoubleClick(object sender, EventArgs e)
        {
            TreeNode selected = treeView1.SelectedNode;

            if (selected != null)
            {
                if (selected.Tag != null)
                {

                    // Tag holds the resource that a node represents. Nodes whose Tag is of any
                    // other type are ignored.
                    bmpResource br = selected.Tag as bmpResource;
                    stringResource sr = selected.Tag as stringResource;

                    if (br != null)
                    {

                        BmpView bv = new BmpView(br);

                        // The modal dialog may edit the resource, so the dirty state is read again
                        // once it closes. A form shown with ShowDialog is not disposed when it
                        // closes, which is why Dispose is called here.
                        bv.ShowDialog();
                        bv.Dispose();
                        saveButton.Enabled = theDfuFile.isDirty();
                    }
                    else if (sr != null)
                    {
                        StringView sv = new StringView(sr);

                        sv.ShowDialog();
                        sv.Dispose();
                        saveButton.Enabled = theDfuFile.isDirty();
                    }
                }
            }

        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to update the DFU file?", "DFU Changed", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            theDfuFile.flush();
            saveButton.Enabled = theDfuFile.isDirty();

        }

        private void ExportAll_Click(object sender, EventArgs e)
        {

            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // This handler can only be reached after a successful load, because the button is
                // enabled only then.
                this.theDfuFile.exportAll(folderBrowserDialog1.SelectedPath);
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }
    }
}
