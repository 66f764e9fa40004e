/*
 * Builds templates with PictureBoxEx alone, with no Form1 and no shown window, and reads them
 * back. Template puts a red 960 by 540 BackgroundImg and a font-list group of two CanAdd sample
 * groups on a canvas, then saves them with SerializableChildren. Each test loads that file into a
 * new canvas with DeserializeChildren(path, true), then checks the combined image, changeText, or
 * how getTextViewEx rebuilds a saved text layer.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using TitleTool;
using TitleTool.Model;
using Xunit;

namespace TitleToolTests
{
    // The canvas as the editor (MelvoBex) uses it: templates read without a window, and the title typed there.
    public class PictureBoxExTests
    {
        // A red background and the sample text groups of lengths 1 and 2, saved as a template.
        static string Template()
        {
            var pic = new PictureBoxEx();
            var red = new Bitmap(960, 540);
            using (var g = Graphics.FromImage(red)) g.Clear(Color.Red);
            pic.AddChildren(new ImageViewEx(960, 540, red, pic) { ItemType = ItemContainerType.BackgroundImg });
            var texts = new ImageViewGroupEx { Parent = pic, Isfontlist = true };
            foreach (string sample in new[] { "壹", "壹贰" })
            {
                // The groups are named "1" and "2" by sample length. changeText chooses a group by
                // the length of the new text.
                var group = new ImageViewGroupEx { Parent = pic, Isfontlist = true, CanAdd = true, Name = "" + sample.Length };
                foreach (char c in sample)
                    group.AddItem(new TextImageEx("" + c, pic, true) { TextFont = new Font(FontFamily.GenericSansSerif, 40) });
                texts.AddItem(group);
            }
            pic.AddChildren(texts);
            string path = Path.Combine(Driver.Dir(), "t.ovg");
            Assert.True(pic.SerializableChildren(path));
            return path;
        }

        [Fact]
        public void TemplateOpensAndCombinesWithoutAWindow()
        {
            var pic = new PictureBoxEx();
            // Two members under Tdc.FontGroup show that the loaded font list was recognised.
            Assert.True(pic.DeserializeChildren(Template(), true));
            Assert.Equal(2, pic.Tdc.FontGroup.Members.Count);
            Assert.Equal(Color.Red.ToArgb(), pic.GetCombineImage().GetPixel(5, 5).ToArgb());
        }

        [Fact]
        public void ChangeTextFillsTheGroupOfThatLength()
        {
            var pic = new PictureBoxEx();
            pic.DeserializeChildren(Template(), true);
            var texts = pic.changeText("星光");
            Assert.Equal("星光", string.Concat(texts.Select(t => t.Text)));
            // "星光" has two characters, so only the group named "2" is shown and the group named
            // "1" is hidden.
            Assert.Equal(new[] { false, true }, pic.Tdc.FontGroup.Members.Select(g => g.Visible));
            // There is no three-character group, so changeText returns no text layers.
            Assert.Empty(pic.changeText("星光月"));
        }

        [Fact]
        public void SavedShadowIsDrawnBehindTheText()
        {
            var pic = new PictureBoxEx();
            var text = pic.getTextViewEx(new TextImageView
            {
                Text = "W", TextFont = new Font(FontFamily.GenericSansSerif, 40), ForeBrush = Color.Black,
                IsShadow = true, ShadowColor = Color.Red, Visible = true
            });
            // The red shadow must show up in EffectImage beside the black glyph.
            Assert.True(Driver.Count(text.EffectImage, Color.Red) > 20);
        }
    }
}
