using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TitleTool;

namespace TitleToolTests
{
    // Drives Form1 as a user does: its handlers are called by name, and every modal window they open
    // (file, colour and font dialogs, message boxes, the preview) is answered from a timer by Answer,
    // which presses the window's default button unless a test sets it otherwise.
    sealed class Driver : IDisposable
    {
        public readonly Form1 Form = new Form1();
        public readonly List<Form> Dialogs = new List<Form>();
        public Action<Form> Answer = Accept;
        readonly Timer timer = new Timer { Interval = 50 };

        public Driver()
        {
            var open = new HashSet<Form>();
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (f.Modal && f.Visible && open.Add(f))
                    {
                        f.VisibleChanged += (s2, e2) => open.Remove(f);
                        Dialogs.Add(f);
                        Answer(f);
                    }
            };
            timer.Start();
            Form.Show();
            Application.DoEvents();
        }

        public static void Accept(Form f)
        {
            var ok = f.AcceptButton ?? Buttons(f).FirstOrDefault(b => b.Text == "OK");
            if (ok != null) ok.PerformClick(); else f.Close();
        }

        static IEnumerable<Button> Buttons(Control c) => c.Controls.OfType<Button>().Concat(c.Controls.Cast<Control>().SelectMany(Buttons));

        public T Get<T>(string field) => (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        public void Call(string handler, EventArgs e = null) =>
            typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { null, e });

        public PictureBoxEx Canvas => Get<PictureBoxEx>("pictureBoxEx1");
        public TreeView Tree => Get<TreeView>("treeView1");
        public TreeNode Node(ItemContainer item) => Get<Dictionary<ItemContainer, TreeNode>>("dicItemContainer")[item];
        public ImageViewGroupEx Group(Func<ImageViewGroupEx, bool> which) => Canvas.Childrens.OfType<ImageViewGroupEx>().First(which);
        public ImageViewEx Background => (ImageViewEx)Canvas.Childrens.First(c => c.ItemType == ItemContainerType.BackgroundImg);

        // The next file dialog answers with this path.
        public void File(string path)
        {
            Get<FileDialog>("openFileDialog1").FileName = path;
            Get<FileDialog>("sfd").FileName = path;
        }

        // Clicks the item's node in the tree.
        public void Select(ItemContainer item)
        {
            Tree.SelectedNode = Node(item);
            Call("treeView1_NodeMouseClick");
        }

        // Right-click menu "添加浮层" with a picture of the given colour.
        public ImageViewEx AddLogo(Color c, int w = 100, int h = 50)
        {
            File(Png(c, w, h));
            Call("addLogoMenuItem_Click");
            return (ImageViewEx)Canvas.Childrens.Last();
        }

        // Types one character on the canvas with the given text group selected.
        public TextImageEx AddText(string ch, ImageViewGroupEx group)
        {
            Select(group);
            Get<TextBox>("txtInputText").Text = ch;
            Call("tbInputText_KeyDown", new KeyEventArgs(Keys.Return));
            return (TextImageEx)Tree.SelectedNode.Tag;
        }

        public ImageViewGroupEx TextGroup => Group(g => g.Isfontlist);

        public void Mouse(string what, MouseButtons b, int x, int y) =>
            typeof(Control).GetMethod("On" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Canvas, new object[] { new MouseEventArgs(b, 1, x, y, 0) });

        // A new empty folder. Mono's file dialog makes thumbnails of the pictures it lists on a thread of
        // its own that fails once the dialog has closed, so every file gets a folder of its own, and the
        // pictures an extension that the dialogs' filters hide.
        public static string Dir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "titletool", Guid.NewGuid().ToString("N"))).FullName;

        public static string Png(Color c, int w, int h)
        {
            string path = Path.Combine(Dir(), "layer.pic");
            using (Bitmap b = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(c);
                b.Save(path, ImageFormat.Png);
            }
            return path;
        }

        // Pixels within 40 of the colour on each channel, ignoring clear ones.
        public static int Count(Bitmap b, Color c) =>
            Enumerable.Range(0, b.Width * b.Height).Select(i => b.GetPixel(i % b.Width, i / b.Width))
                .Count(p => p.A > 128 && Math.Abs(p.R - c.R) < 40 && Math.Abs(p.G - c.G) < 40 && Math.Abs(p.B - c.B) < 40);

        // Runs a test's steps with a new Form1 on the tests' one UI thread.
        public static void Run(Action<Driver> steps) => Tests.Common.Ui.Run(() => { using (var d = new Driver()) steps(d); });

        public void Dispose()
        {
            timer.Stop();
            Form.Dispose();
        }
    }
}
