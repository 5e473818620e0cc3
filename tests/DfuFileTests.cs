/*
 * Drives DfuFile, Form1, StringView and BmpView against library files built by DfuMaker, checking
 * the rendered tree, the errors bad files raise, and that edits made directly or through the views
 * reach the file on flush. Private controls and dialog handlers are reached by reflection, so no
 * form or dialog is shown. Rendered tree nodes carry the table and image objects in their Tag, and
 * the helpers fetch them from there to edit them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace DrareRo.Tests
{
    public class DfuFileTests
    {
        static T Field<T>(object o, string name)
        {
            // Looks up a private instance field on the object's own type; a misspelled name makes
            // GetField return null and the call throw.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Sets the dialog's FileName and runs its FileOk handler, as the dialog would.</summary>
        static void Choose(Form form, string dialog, string fileName)
        {
            Field<FileDialog>(form, dialog).FileName = fileName;
            form.GetType().GetMethod(dialog + "_FileOk", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { form, new CancelEventArgs() });
        }

        static TreeNode[] Render(DfuFile dfu)
        {
            TreeView tree = new TreeView();
            dfu.renderDfu(tree);
            return tree.Nodes.Cast<TreeNode>().ToArray();
        }

        static stringResource Table(DfuFile dfu, string language)
        {
            // Top node 2 is "Strings"; its child whose text is the language holds that table in
            // Tag.
            return (stringResource)Render(dfu)[2].Nodes.Cast<TreeNode>().First(n => n.Text == language).Tag;
        }

        static bmpResource Block0(DfuFile dfu)
        {
            // Top node 1 is "BMPs"; its first child is block 0, which DfuMaker fills with two 4x3
            // images.
            return (bmpResource)Render(dfu)[1].Nodes[0].Tag;
        }

        static Bitmap Picture(int width, int height)
        {
            Bitmap pic = new Bitmap(width, height);
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                    pic.SetPixel(x, y, Color.FromArgb(40 * x, 60 * y, 200));
            return pic;
        }

        [Theory]
        [InlineData("6", 1, "English German Chinese")]
        [InlineData("12", 7, "English Chinese German French Spanish")]
        public void OpenFillsTheTreeThroughForm1(string model, int version, string languages)
        {
            string path = DfuMaker.Make(model, version);
            using (Form1 form = new Form1())
            {
                Choose(form, "openFileDialog1", path);

                // Form1's FileOk handler has opened the file and filled its tree: 25 bitmap
                // blocks, block 0 describing DfuMaker's two 4x3 images.
                TreeNode[] nodes = Field<TreeView>(form, "treeView1").Nodes.Cast<TreeNode>().ToArray();
                Assert.Equal(new[] { "Prefix", "BMPs", "Strings", "Suffix" }, nodes.Select(n => n.Text));
                Assert.Equal(25, nodes[1].Nodes.Count);
                Assert.Equal("00: Size 4*3 Count 2", nodes[1].Nodes[0].Text);
                Assert.Equal(languages, string.Join(" ", nodes[2].Nodes.Cast<TreeNode>().Select(n => n.Text)));
                // The second language node is table 1, so slot 7 reads "T1 S7" as DfuMaker wrote
                // it.
                Assert.Equal("T1 S7", ((stringResource)nodes[2].Nodes[1].Tag).getString(7));
                Assert.False(Field<Button>(form, "saveButton").Enabled);
            }
        }

        [Fact]
        public void BadFilesAreRefusedWithTheirMessage()
        {
            string path = DfuMaker.Make("6", 1);
            byte[] good = File.ReadAllBytes(path);

            good[0] = (byte)'X';
            File.WriteAllBytes(path, good);
            Assert.Equal("Not a STM DfuSe File (Bad Magic)", Assert.ThrowsAny<Exception>(() => new DfuFile(path)).Message);

            good[0] = (byte)'D';
            // DfuMaker puts the version-1 tables at 0x17C525, so byte 5 is the zero just after "T0
            // S0"; flipping it changes the data without changing the stored CRC.
            good[0x17C525 + 5] ^= 1;
            File.WriteAllBytes(path, good);
            Assert.Equal("CRC Failed", Assert.ThrowsAny<Exception>(() => new DfuFile(path)).Message);

            path = DfuMaker.Make("7", 1, "DEVO-7 Lib V001");
            Assert.StartsWith("Unsupported Model DEVO-7", Assert.ThrowsAny<Exception>(() => new DfuFile(path)).Message);
        }

        [Fact]
        public void StringViewExportsAndImportsATable()
        {
            DfuFile dfu = new DfuFile(DfuMaker.Make("6", 1));
            stringResource chinese = Table(dfu, "Chinese");
            string exported = Path.Combine(DfuMaker.NewFolder(), chinese.getFileName());

            using (StringView view = new StringView(chinese))
            {
                Choose(view, "saveFileDialog1", exported);
                string[] lines = Enumerable.Range(0, 272).Select(i => "T2 S" + i).ToArray();
                // Export writes every slot as one line ending in CRLF, as big-endian UTF-16 with
                // no byte-order mark.
                Assert.Equal(Encoding.BigEndianUnicode.GetBytes(string.Join("\r\n", lines) + "\r\n"), File.ReadAllBytes(exported));

                lines[3] = "新的";
                // Rewritten with a byte-order mark and without the final line break, which the
                // import still has to accept.
                File.WriteAllText(exported, string.Join("\r\n", lines), Encoding.BigEndianUnicode);
                Choose(view, "openFileDialog1", exported);
                Assert.Equal("新的", Field<ListBox>(view, "listBox1").Items[3]);
            }
            Assert.Equal("新的", chinese.getString(3));
            Assert.Equal("T2 S4", chinese.getString(4));
            // The table was taken from a rendered Tag, so this relies on that Tag being the very
            // table the DfuFile checks.
            Assert.True(dfu.isDirty());
        }

        [Fact]
        public void SaveWritesAnEditedTableInPlaceAndANewCrc()
        {
            string path = DfuMaker.Make("6", 1);
            DfuFile dfu = new DfuFile(path);
            Table(dfu, "German").setEncodedString(2, "Neu+1");
            Table(dfu, "German").setEncodedString(4, new string('x', 60));

            // Reopening below checks the suffix CRC, so reading the file back at all shows flush
            // wrote a matching one.
            dfu.flush();
            Assert.False(dfu.isDirty());

            DfuFile saved = new DfuFile(path);
            Assert.Equal("Neu+1", Table(saved, "German").getString(2));
            Assert.Equal("T1 S3", Table(saved, "German").getString(3));
            // Model 6 slots are 32 bytes, so the 60-character string comes back cut to 32, while
            // slots 3 and 5 and the other tables keep DfuMaker's text.
            Assert.Equal(new string('x', 32), Table(saved, "German").getString(4));
            Assert.Equal("T1 S5", Table(saved, "German").getString(5));
            Assert.Equal("T0 S2", Table(saved, "English").getString(2));
            Assert.Equal("T2 S2", Table(saved, "Chinese").getString(2));
        }

        [Fact]
        public void AnImportedImageMustFitAndIsSaved()
        {
            string path = DfuMaker.Make("12", 7);
            DfuFile dfu = new DfuFile(path);
            bmpResource block = Block0(dfu);
            // Read before any change, to show later that writing image 0 leaves image 1 untouched.
            Color next = block.getBmp(1).CreateBitmapFromBytes().GetPixel(2, 1);

            Assert.Equal("Bitmap has incorrect dimensions",
                Assert.Throws<BmpResourceException>(() => block.getBmp(0).CreateBytesFromBitmap(Picture(3, 4))).Message);
            Assert.False(dfu.isDirty());

            block.getBmp(0).CreateBytesFromBitmap(Picture(4, 3));
            Assert.True(dfu.isDirty());
            dfu.flush();

            bmpResource saved = Block0(new DfuFile(path));
            // Picture's (3, 1) is (120, 60, 200), and the model 12 image keeps it exactly through
            // flush and reload.
            Assert.Equal(Color.FromArgb(120, 60, 200).ToArgb(), saved.getBmp(0).CreateBitmapFromBytes().GetPixel(3, 1).ToArgb());
            Assert.Equal(next.ToArgb(), saved.getBmp(1).CreateBitmapFromBytes().GetPixel(2, 1).ToArgb());
        }

        [Fact]
        public void BmpViewExportsAndImportsAnImage()
        {
            DfuFile dfu = new DfuFile(DfuMaker.Make("12", 7));
            bmpResource block = Block0(dfu);
            string folder = DfuMaker.NewFolder();

            using (BmpView view = new BmpView(block))
            {
                string exported = Path.Combine(folder, "out.bmp");
                Choose(view, "saveFileDialog1", exported);
                using (Bitmap pic = new Bitmap(exported))
                {
                    // The constructor selected image 0, so that is what was exported, at its 4x3
                    // size.
                    Assert.Equal(new Size(4, 3), pic.Size);
                }

                string imported = Path.Combine(folder, "in.bmp");
                Picture(4, 3).Save(imported);
                Choose(view, "openFileDialog1", imported);
            }
            // Picture's (2, 2) is (80, 120, 200); the change made through the view stays in block
            // after the view is disposed.
            Assert.Equal(Color.FromArgb(80, 120, 200).ToArgb(), block.getBmp(0).CreateBitmapFromBytes().GetPixel(2, 2).ToArgb());
            Assert.True(dfu.isDirty());
        }

        [Fact]
        public void ExportAllWritesIntoTheChosenFolder()
        {
            DfuFile dfu = new DfuFile(DfuMaker.Make("12", 7));
            string folder = DfuMaker.NewFolder();

            dfu.exportAll(folder);

            string[] expected = { "Chinese.rtf", "English.rtf", "French.rtf", "German.rtf", "Spanish.rtf", "image_4X3_0_0.bmp", "image_4X3_0_1.bmp" };
            // Ordinal order puts the capitalised language files before the lowercase image names.
            Assert.Equal(expected, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            // Version 7 tables have 480 slots, so the French table exports as 480 lines.
            Assert.Equal(480, File.ReadAllLines(Path.Combine(folder, "French.rtf"), Encoding.UTF7).Length);
        }
    }
}
