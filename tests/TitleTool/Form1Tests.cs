/*
 * Tests Form1 end to end through Driver. Each test builds a new form with Driver.Run, gives the
 * file dialogs a generated picture path with d.File before calling a handler, and then checks the
 * canvas children, the tree nodes and the pixels of the rendered images. Driver's timer answers
 * any modal window a handler opens and records it in d.Dialogs, so a test can check that a message
 * box or the preview appeared. The export and import tests write a template in one Driver.Run and
 * read it in a second one, so only the file carries over. The style tests measure their results
 * with Driver.Count.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TitleTool;
using TitleTool.Controls;
using Xunit;

namespace TitleToolTests
{
    public class Form1Tests
    {
        [Fact]
        public void StartBuildsTheDefaultScene()
        {
            Driver.Run(d =>
            {
                // The default scene has four top-level canvas children and four tree nodes. Adding
                // one floating layer makes five nodes, as the failed-import test expects.
                Assert.Equal(4, d.Canvas.Childrens.Count);
                Assert.Equal(4, d.Tree.Nodes.Count);
                // The ten sample groups are named by the strings "1" to "10", in that order, so
                // this compares the names as a sequence.
                Assert.Equal(Enumerable.Range(1, 10).Select(i => "" + i), d.TextGroup.Members.Select(m => m.Name));
            });
        }

        [Fact]
        public void AddBackgroundReplacesTheBackgroundImage()
        {
            Driver.Run(d =>
            {
                // 960 by 540 is the size of the saved picture and the preview, so this picture
                // covers the whole background.
                d.File(Driver.Png(Color.Red, 960, 540));
                d.Call("addImageMenu_Click");
                // The count stays at four because the background is replaced in place, not added
                // as a fifth child.
                Assert.Equal(4, d.Canvas.Childrens.Count);
                // Pixel (10,10) is red only if the new picture has become the background's image.
                Assert.Equal(Color.Red.ToArgb(), d.Background.Image.GetPixel(10, 10).ToArgb());
            });
        }

        [Fact]
        public void AddImageMakesAFloatingLayer()
        {
            Driver.Run(d =>
            {
                var logo = d.AddLogo(Color.Blue);
                Assert.True(logo.IsFloat && logo.IsDrag && logo.IsResize);
                // Png's default 100 by 50 picture gives a 100 by 50 layer, so the layer keeps the
                // picture's own size.
                Assert.Equal(new Size(100, 50), new Size(logo.Width, logo.Height));
                // A floating layer gets a top-level tree node whose Tag is the layer itself. Later
                // tests find layers in the tree this way.
                Assert.Contains(d.Tree.Nodes.Cast<TreeNode>(), n => n.Tag == logo);
            });
        }

        [Fact]
        public void AddPortraitGoesIntoThePortraitGroup()
        {
            Driver.Run(d =>
            {
                d.File(Driver.Png(Color.Pink, 200, 400));
                d.Call("addHalf_Click");
                // Single holds because the portrait group starts empty and one addHalf_Click adds
                // exactly one member.
                var half = d.Group(g => g.Ishalflist).Members.Single();
                Assert.Equal(ItemContainerType.HalfImg, half.ItemType);
            });
        }

        [Fact]
        public void AddButtonTakesTwoImagesAtMost()
        {
            Driver.Run(d =>
            {
                // The first button slot is itself a group. Selecting it makes it the target of
                // addButton_Click.
                var start = (ImageViewGroupEx)d.Group(g => g.Isbtnlist).Members[0];
                d.Select(start);
                d.File(Driver.Png(Color.Green, 160, 50));
                d.Call("addButton_Click");
                // One call leaves the slot with two members, both of type ButtonImg.
                Assert.Equal(2, start.Members.Count);
                Assert.All(start.Members, m => Assert.Equal(ItemContainerType.ButtonImg, m.ItemType));
                // The second call is refused: the count stays at 2, and the last recorded window
                // is the message box titled "提示", which Driver.Accept closed.
                d.Call("addButton_Click");
                Assert.Equal(2, start.Members.Count);
                Assert.Equal("提示", d.Dialogs.Last().Text);
            });
        }

        [Fact]
        public void AddTextWrapsTheCharacterInANewGroup()
        {
            Driver.Run(d =>
            {
                // AddText selects the text group, types the character and sends Return, then
                // returns the layer held by the newly selected node.
                var text = d.AddText("星", d.TextGroup);
                Assert.Equal("星", text.Text);
                // The character is not added straight to the text group. It is wrapped in a new
                // group, which becomes the last member and has CanAdd set.
                var group = (ImageViewGroupEx)d.TextGroup.Members.Last();
                Assert.True(group.CanAdd);
                Assert.Same(text, group.Members.Single());
                // A positive width and a non-null EffectImage show that the character was
                // rendered, not just created.
                Assert.True(text.Width > 0 && text.EffectImage != null);
            });
        }
    }
}

namespace TitleToolTests
{
    public class Form1EditTests
    {
        [Fact]
        public void ClickOnTheCanvasSelectsTheLayerAndItsNode()
        {
            Driver.Run(d =>
            {
                var logo = d.AddLogo(Color.Blue);
                d.Select(d.Background);
                // The logo sits at the canvas origin at 100 by 50, so (5,5) is over both the logo
                // and the background. The press must pick the logo even though the background was
                // selected before it.
                d.Mouse("MouseDown", MouseButtons.Left, 5, 5);
                Assert.Same(logo, d.Canvas.SelectedItem);
                // The selection the press makes on the canvas is mirrored in the tree.
                Assert.Same(logo, d.Tree.SelectedNode.Tag);
            });
        }

        [Fact]
        public void DragAndTheXYBoxesMoveALayer()
        {
            Driver.Run(d =>
            {
                var logo = d.AddLogo(Color.Blue);
                // The hover that picks "drag" over "resize" comes after the press: the selection that the
                // press makes refreshes the form, and Mono then reports where the real pointer is.
                d.Mouse("MouseDown", MouseButtons.Left, 20, 20);
                d.Mouse("MouseMove", MouseButtons.None, 20, 20);
                // With the left button held, the pointer moves by (40,30) from where it was
                // pressed.
                d.Mouse("MouseMove", MouseButtons.Left, 60, 50);
                d.Mouse("MouseUp", MouseButtons.Left, 60, 50);
                // The logo started at (0,0), so any positive Left and Top shows that the drag
                // moved it.
                Assert.True(logo.Left > 0 && logo.Top > 0);
                // The XY boxes edit the selected layer, so the logo is selected before updX is
                // set.
                d.Select(logo);
                d.Get<NumericUpDown>("updX").Value = 123;
                Assert.Equal(123, logo.Left);
            });
        }

        [Fact]
        public void CopyAndPasteMakeASecondLayer()
        {
            Driver.Run(d =>
            {
                var logo = d.AddLogo(Color.Blue);
                d.Select(logo);
                d.Call("toolCopy_Click");
                // The paste is appended as the last canvas child.
                d.Call("toolPast_Click");
                var copy = (ImageViewEx)d.Canvas.Childrens.Last();
                // The paste makes a new object with the same name and the same pixels.
                Assert.NotSame(logo, copy);
                Assert.Equal(logo.Name, copy.Name);
                Assert.Equal(Color.Blue.ToArgb(), copy.Image.GetPixel(1, 1).ToArgb());
            });
        }

        [Fact]
        public void PasteOntoTheButtonGroupGoesOnTheCanvasAndPreviewWorks()
        {
            Driver.Run(d =>
            {
                d.Select(d.AddLogo(Color.Blue));
                d.Call("toolCopy_Click");
                var buttons = d.Group(g => g.Isbtnlist);
                // The paste happens while the button group is selected.
                d.Select(buttons);
                d.Call("toolPast_Click");
                // The button group still holds only slot groups, so the pasted layer did not go
                // into it.
                Assert.All(buttons.Members, m => Assert.IsType<ImageViewGroupEx>(m));
                // The paste landed at the end of the canvas children and got a top-level node.
                Assert.Contains(d.Tree.Nodes.Cast<TreeNode>(), n => n.Tag == d.Canvas.Childrens.Last());
                d.Call("btnPreView_Click");
                // The preview is recorded exactly once. The timer accepts or closes it, so
                // btnPreView_Click returns.
                Assert.Single(d.Dialogs.OfType<PriviewWindow>());
            });
        }

        [Fact]
        public void DeleteRemovesALayerButNotTheBackground()
        {
            Driver.Run(d =>
            {
                var logo = d.AddLogo(Color.Blue);
                d.Select(logo);
                d.Call("menuItemDelete_Click");
                Assert.DoesNotContain(logo, d.Canvas.Childrens);
                // Deleting removes both the canvas child and the tree node whose Tag is the layer.
                Assert.DoesNotContain(d.Tree.Nodes.Cast<TreeNode>(), n => n.Tag == logo);
                var background = d.Background;
                d.Select(background);
                d.Call("menuItemDelete_Click");
                // With the background selected, the delete handler leaves it on the canvas.
                Assert.Contains(background, d.Canvas.Childrens);
            });
        }

        [Fact]
        public void MoveDownSwapsTheOrderOfTwoPortraits()
        {
            Driver.Run(d =>
            {
                var group = d.Group(g => g.Ishalflist);
                // Two 50 by 50 portraits are added, red first and then blue.
                d.File(Driver.Png(Color.Red, 50, 50));
                d.Call("addHalf_Click");
                d.File(Driver.Png(Color.Blue, 50, 50));
                d.Call("addHalf_Click");
                // The newest node is on top; moving it down puts the blue portrait under the red one.
                d.Tree.SelectedNode = d.Node(group).Nodes[0];
                // Moves the newest node, which holds the blue portrait, down one place.
                d.Call("toolDownLevel_Click");
                var red = (ImageViewEx)group.Members[0];
                var blue = (ImageViewEx)group.Members[1];
                Assert.Equal(Color.Red.ToArgb(), red.Image.GetPixel(1, 1).ToArgb());
                // After the move, red is the first member and blue has the lower ZIndex, which
                // puts it under red.
                Assert.True(blue.ZIndex < red.ZIndex);
            });
        }

        [Fact]
        public void RenameInTheTreeRenamesTheLayerAndRedrawsText()
        {
            Driver.Run(d =>
            {
                var text = d.AddText("星", d.TextGroup);
                // Giving AfterLabelEdit a label renames the layer and also changes the text it
                // draws.
                d.Call("treeView1_AfterLabelEdit", new NodeLabelEditEventArgs(d.Node(text), "月"));
                Assert.Equal("月", text.Name);
                Assert.Equal("月", text.Text);
                // Built without a label, the event arguments carry a null Label, as when an edit
                // is cancelled. The name must stay "月".
                d.Call("treeView1_AfterLabelEdit", new NodeLabelEditEventArgs(d.Node(text)));
                Assert.Equal("月", text.Name);
            });
        }
    }
}

namespace TitleToolTests
{
    public class Form1TextStyleTests
    {
        // A text layer alone in a new group, with only the given effect panels left on.
        static TextImageEx Text(Driver d, bool glow = false, bool stroke = false, bool gradient = false)
        {
            var text = d.AddText("W", d.TextGroup);
            // Selecting through a node click makes this layer the one the style controls act on
            // before the checkboxes are set.
            d.Select(text);
            d.Get<CheckBox>("cbOutLight").Checked = glow;
            d.Get<CheckBox>("cbStroke").Checked = stroke;
            d.Get<CheckBox>("cbLineGrit").Checked = gradient;
            return text;
        }

        static void PickColour(Driver d, Color c, string handler)
        {
            // The colour dialog field is preset, so the OK press that Driver.Accept makes returns
            // this colour.
            d.Get<ColorDialog>("colorDialog").Color = c;
            // The handlers are mouse handlers, so they are given a left click at (1,1).
            d.Call(handler, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        }

        [Fact]
        public void FontAppliesToOneCharacterItsGroupOrAll()
        {
            Driver.Run(d =>
            {
                var text = Text(d);
                // "V" gets a group of its own, so the group scope can be told apart from the
                // single-character scope.
                var other = d.AddText("V", d.TextGroup);
                // The sample is the first character of the first sample group, which no scope
                // touches until btnAll.
                var sample = (TextImageEx)((ImageViewGroupEx)d.TextGroup.Members[0]).Members[0];
                string before = sample.TextFont.Name;
                string font = null;
                foreach (var scope in new[] { "btnOnly", "btnOkGroup", "btnAll" })
                {
                    d.Answer = f =>
                    {
                        var list = (ListBox)typeof(FontDialogEx).GetField("listBox1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f);
                        // The chosen font differs from the sample's starting font and from the
                        // previous pass's choice. It must also be installed: if a family is
                        // missing, new Font falls back to another one whose name differs from n.
                        // So each pass makes a change that can be seen.
                        font = list.Items.Cast<string>().First(n => n != before && new Font(n, 10).Name == n && n != font);
                        list.SelectedItem = font;
                        ((Button)typeof(FontDialogEx).GetField(scope, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f)).PerformClick();
                    };
                    // For the group scope, the last text group (the one holding "V") is selected.
                    // Otherwise the "W" layer is selected.
                    d.Select(scope == "btnOkGroup" ? d.TextGroup.Members.OfType<ImageViewGroupEx>().Last() : (ItemContainer)text);
                    d.Call("fontTxtBtn_Click");
                    // Trace: btnOnly gives "W" the font. btnOkGroup gives it to "V". btnAll gives
                    // it to "V" and also to the sample.
                    Assert.Equal(scope == "btnOnly" ? text.TextFont.Name : other.TextFont.Name, font);
                    // The sample keeps its starting font through the first two scopes and changes
                    // only under btnAll.
                    Assert.Equal(scope == "btnAll" ? font : before, sample.TextFont.Name);
                }
            });
        }

        [Fact]
        public void SizeAndColourRedrawTheCharacter()
        {
            Driver.Run(d =>
            {
                var text = Text(d);
                int width = text.Width;
                d.Get<NumericUpDown>("nudFontSize").Value = 60;
                Assert.Equal(60, text.TextFont.Size);
                // Size 60 narrows the layer, so the starting size is above 60 and the width
                // follows the font.
                Assert.True(text.Width < width);
                PickColour(d, Color.Red, "panelFontColor_MouseClick");
                // More than 50 red pixels leaves room for antialiased edges, which Count skips if
                // they stray by 40 or more on a channel.
                Assert.True(Driver.Count(text.EffectImage, Color.Red) > 50);
            });
        }

        [Fact]
        public void OuterGlowSurroundsTheCharacter()
        {
            Driver.Run(d =>
            {
                var text = Text(d);
                int width = text.Width;
                // Glow size and colour are set before the box is ticked, so ticking applies both
                // at once.
                d.Get<NumericUpDown>("nudOutLight").Value = 10;
                PickColour(d, Color.Lime, "plOutLight_MouseDown");
                d.Get<CheckBox>("cbOutLight").Checked = true;
                // A glow of 10 widens the layer by 10 on each side, so it is 20 wider in all.
                Assert.Equal(width + 20, text.Width);
                Assert.True(Driver.Count(text.EffectImage, Color.Lime) > 20);
            });
        }

        [Fact]
        public void GlowAppliesAfterAPortraitIsAdded()
        {
            Driver.Run(d =>
            {
                var text = Text(d);
                d.File(Driver.Png(Color.Pink, 20, 40));
                d.Call("addHalf_Click");
                // Adding a portrait in between must not stop the glow checkbox from reaching the
                // text layer.
                d.Get<CheckBox>("cbOutLight").Checked = true;
                Assert.True(text.IsOutLight);
            });
        }

        [Fact]
        public void StrokeOutlinesTheCharacter()
        {
            Driver.Run(d =>
            {
                var text = Text(d);
                d.Get<NumericUpDown>("nudStorkeWidth").Value = 4;
                PickColour(d, Color.Magenta, "plStroke_MouseDown");
                d.Get<CheckBox>("cbStroke").Checked = true;
                // Width 4 gives the outline enough pixels to pass 50 after Count's colour
                // tolerance.
                Assert.True(Driver.Count(text.EffectImage, Color.Magenta) > 50);
                d.Get<CheckBox>("cbStroke").Checked = false;
                // Unticking must remove every magenta-like pixel, not just most of them.
                Assert.Equal(0, Driver.Count(text.EffectImage, Color.Magenta));
            });
        }

        [Fact]
        public void GradientRunsFromTopToBottom()
        {
            Driver.Run(d =>
            {
                // The gradient is on from the start, so each colour pick redraws with the
                // gradient.
                var text = Text(d, gradient: true);
                PickColour(d, Color.Red, "plLIneGrit1_MouseDown");
                PickColour(d, Color.Blue, "plLIneGrit2_MouseDown");
                // Keeps only fully opaque pixels, so the edge blending does not tip the averages,
                // and drops rows that hold no glyph.
                var rows = Enumerable.Range(0, text.EffectImage.Height)
                    .Select(y => Enumerable.Range(0, text.EffectImage.Width).Select(x => text.EffectImage.GetPixel(x, y)).Where(p => p.A == 255).ToList())
                    .Where(r => r.Count > 0).ToList();
                Assert.True(rows.First().Average(p => p.R) > rows.First().Average(p => p.B));
                // The top glyph row leans red and the bottom row leans blue, so the first colour
                // is at the top.
                Assert.True(rows.Last().Average(p => p.B) > rows.Last().Average(p => p.R));
            });
        }

        [Fact]
        public void ImageFillPaintsTheCharacterWithThePicture()
        {
            Driver.Run(d =>
            {
                var text = Text(d);
                // An 8 by 8 orange picture becomes the fill. Ticking cbLiberalArts turns that fill
                // on.
                d.File(Driver.Png(Color.Orange, 8, 8));
                d.Call("picLineAr_MouseDown");
                d.Get<CheckBox>("cbLiberalArts").Checked = true;
                Assert.True(Driver.Count(text.EffectImage, Color.Orange) > 50);
            });
        }
    }

    public class Form1ImageTests
    {
        [Fact]
        public void EffectButtonsChangeTheSelectedImage()
        {
            Driver.Run(d =>
            {
                d.File(Driver.Png(Color.Red, 960, 540));
                d.Call("addImageMenu_Click");
                d.Select(d.Background);
                var effects = new[] { ("rbCameo", ImageEffectEnum.Cameo), ("rbSharpen", ImageEffectEnum.Sharpen), ("rbSun", ImageEffectEnum.Sun),
                    ("rbDarkWhite", ImageEffectEnum.DarkWhite), ("rbFlip", ImageEffectEnum.Flip), ("rbNegative", ImageEffectEnum.Negative) };
                // Each radio button has to set Effect on the selected background at the moment it
                // is checked.
                foreach (var (button, effect) in effects)
                {
                    d.Get<RadioButton>(button).Checked = true;
                    Assert.Equal(effect, d.Background.Effect);
                }
                // Negative is the last button. Red (255,0,0) inverted is (0,255,255), which is
                // cyan.
                Assert.Equal(Color.Cyan.ToArgb(), d.Background.EffectImage.GetPixel(5, 5).ToArgb());
                d.Get<RadioButton>("rbOriginal").Checked = true;
                // rbOriginal brings back the unchanged red.
                Assert.Equal(Color.Red.ToArgb(), d.Background.EffectImage.GetPixel(5, 5).ToArgb());
            });
        }

        [Fact]
        public void NegativeTurnsBlackWhite()
        {
            Driver.Run(d =>
            {
                d.File(Driver.Png(Color.Black, 960, 540));
                d.Call("addImageMenu_Click");
                d.Select(d.Background);
                d.Get<RadioButton>("rbNegative").Checked = true;
                // Black (0,0,0) inverted is white (255,255,255).
                Assert.Equal(Color.White.ToArgb(), d.Background.EffectImage.GetPixel(5, 5).ToArgb());
            });
        }

        [Fact]
        public void TestTextFillsTheSlotsAndFinishingPutsTheSamplesBack()
        {
            Driver.Run(d =>
            {
                // The sample group named "2" has two characters, so a two-character test text is
                // routed to it.
                var two = (ImageViewGroupEx)d.TextGroup.Members.First(g => g.Name == "2");
                d.Get<TextBox>("txtFastText").Text = "星光";
                d.Call("btnTest_Click");
                Assert.True(two.Visible);
                Assert.Equal("星光", string.Concat(two.Members.Cast<TextImageEx>().Select(t => t.Text)));
                // Every other sample group is hidden while the test text is shown.
                Assert.All(d.TextGroup.Members.Where(g => g != two), g => Assert.False(g.Visible));
                d.Call("btnTestOver_Click");
                Assert.False(two.Visible);
                // Finishing the test hides the group again and puts its sample characters back.
                Assert.Equal("壹贰", string.Concat(two.Members.Cast<TextImageEx>().Select(t => t.Text)));
            });
        }

        // Fills every shown button slot, as export asks.
        static void FillButtons(Driver d)
        {
            // Only the shown slots are filled. One green picture per slot gives each slot its two
            // button images.
            foreach (ImageViewGroupEx slot in d.Group(g => g.Isbtnlist).Members.Where(m => m.Visible).ToList())
            {
                d.Select(slot);
                d.File(Driver.Png(Color.Green, 80, 30));
                d.Call("addButton_Click");
            }
        }

        [Fact]
        public void ExportedTemplateImportsBack()
        {
            // The path is made outside both runs, because the second Driver reads what the first
            // one wrote.
            string path = Path.Combine(Driver.Dir(), "t.ovg");
            Driver.Run(d =>
            {
                var logo = d.AddLogo(Color.Blue);
                // Left is set straight to 300 to check that positions survive the round trip.
                logo.Left = 300;
                // Export needs every shown button slot filled, so they are filled before
                // exporting.
                FillButtons(d);
                d.File(path);
                d.Call("btnExport_Click");
            });
            Driver.Run(d =>
            {
                d.File(path);
                d.Call("btnImport_Click");
                // The name "layer" comes from Png's file name, layer.pic.
                var logo = (ImageViewEx)d.Canvas.Childrens.Single(c => c.Name == "layer");
                Assert.Equal(300, logo.Left);
                Assert.True(logo.IsFloat);
                Assert.Equal(ItemContainerType.Bg, d.Background.ItemType);
                // Three slots come back with both of their button images.
                Assert.Equal(3, d.Group(g => g.Isbtnlist).Members.Count(m => ((ImageViewGroupEx)m).Members.Count == 2));
                Assert.Contains(d.Tree.Nodes.Cast<TreeNode>(), n => n.Tag == logo);
            });
        }

        [Fact]
        public void ImportWithANestedLayerSelectedListsEveryLayer()
        {
            string path = Path.Combine(Driver.Dir(), "t.ovg");
            Driver.Run(d =>
            {
                var text = d.AddText("星", d.TextGroup);
                d.Select(text);
                d.Call("toolCopy_Click");
                d.Select(d.Group(g => g.Isbtnlist));
                // With the button group selected, the copy is pasted onto the canvas as a
                // top-level text layer.
                d.Call("toolPast_Click");
                FillButtons(d);
                var before = d.Canvas.GetCombineImage();
                d.File(path);
                d.Call("btnExport_Click");
                // The nested original is selected before import, and the import must still rebuild
                // the whole tree.
                d.Select(text);
                d.File(path);
                d.Call("btnImport_Click");
                // The pasted copy is the only TextImageEx at canvas top level.
                var root = d.Canvas.Childrens.OfType<TextImageEx>().Single();
                Assert.Contains(d.Tree.Nodes.Cast<TreeNode>(), n => n.Tag == d.Background);
                Assert.Contains(d.Tree.Nodes.Cast<TreeNode>(), n => n.Tag == root);
                var after = d.Canvas.GetCombineImage();
                int w = before.Width;
                // Compares the combined images pixel by pixel, so the import must reproduce the
                // exported scene exactly.
                Assert.True(Enumerable.Range(0, w * before.Height).All(i => before.GetPixel(i % w, i / w) == after.GetPixel(i % w, i / w)));
                // SelectedItem is set directly, without a tree click, before deleting.
                d.Canvas.SelectedItem = root;
                d.Call("menuItemDelete_Click");
                Assert.DoesNotContain(root, d.Canvas.Childrens);
            });
        }

        [Fact]
        public void AFailedImportKeepsTheLayersInTheTree()
        {
            Driver.Run(d =>
            {
                var logo = d.AddLogo(Color.Blue);
                d.File(Driver.Png(Color.Red, 10, 10));
                // A PNG is not a template, so the import fails and a "提示" message box is shown.
                d.Call("btnImport_Click");
                Assert.Equal("提示", d.Dialogs.Last().Text);
                // Five nodes remain: the four default ones plus the logo.
                Assert.Equal(5, d.Tree.Nodes.Count);
                Assert.Contains(d.Tree.Nodes.Cast<TreeNode>(), n => n.Tag == logo);
            });
        }

        [Fact]
        public void ExportRefusesEmptyButtonsAndLatinPortraitNames()
        {
            string path = Path.Combine(Driver.Dir(), "t.ovg");
            Driver.Run(d =>
            {
                d.File(path);
                d.Call("btnExport_Click");
                // With the button slots empty, export writes nothing.
                Assert.False(File.Exists(path));
                FillButtons(d);
                d.File(Driver.Png(Color.Pink, 20, 40));
                d.Call("addHalf_Click");
                var half = d.Group(g => g.Ishalflist).Members.Single();
                half.Name = "hero";
                d.File(path);
                d.Call("btnExport_Click");
                // A portrait named "hero" is also refused.
                Assert.False(File.Exists(path));
                half.Name = "LOGO角色";
                d.File(path);
                d.Call("btnExport_Click");
                // Only the name "LOGO角色" lets export write the file.
                Assert.True(File.Exists(path));
            });
        }

        [Fact]
        public void SaveImageWritesTheCombinedPicture()
        {
            string path = Path.Combine(Driver.Dir(), "title.png");
            Driver.Run(d =>
            {
                d.AddLogo(Color.Blue);
                d.File(path);
                // The save runs inside the Driver. The file is read after the Driver is disposed.
                d.Call("btnSaveImg_Click");
            });
            using (var saved = new Bitmap(path))
            {
                Assert.Equal(new Size(960, 540), saved.Size);
                // Pixel (10,10) lies inside the 100 by 50 logo at the origin, so it is blue.
                Assert.Equal(Color.Blue.ToArgb(), saved.GetPixel(10, 10).ToArgb());
            }
        }

        [Fact]
        public void PreviewShowsTheTitleAt960x540()
        {
            Driver.Run(d =>
            {
                d.Call("btnPreView_Click");
                var preview = d.Dialogs.OfType<PriviewWindow>().Single();
                // The preview's single PictureBox holds the whole title at 960 by 540.
                Assert.Equal(new Size(960, 540), preview.Controls.OfType<PictureBox>().Single().Image.Size);
            });
        }
    }
}
