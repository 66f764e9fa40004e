/*
 * Round-trips the project's binary formats. Most tests build objects, serialize them with
 * writeData, rebuild them through the constructors that take a ReadData, and compare the rewritten
 * bytes as well as chosen fields. A field that is read but not written, or the other way round,
 * therefore shows up as a byte difference. Other tests trace the CRC stored in the project header,
 * the fallback for a system block that lacks its custom-UI list, the shop export with and without
 * tips, the DataEffect package check, and the ORG animation file. Length prefixes are stripped in
 * three ways: Block for GameVar and GameStr, Body for the UI packages, and a plain Skip(4) for
 * SystemData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataStructure;
using DataStructure.Root;
using Xunit;

namespace Tests.DataStructure
{
    public class ProjectDataTests
    {
        /// <summary>
        /// Opens a block the same way the readers do, so the GameVar and GameStr constructors below
        /// get the same kind of reader they would get inside a full file.
        /// </summary>
        static ReadData Block(byte[] data)
        {
            // Every block starts with its own length, as the readers take it with ReadObj(ReadInt()).
            var read = new ReadData(data);
            return read.ReadObj(read.ReadInt());
        }

        [Fact]
        public void NewProject_WrittenAndReadBack_Equal()
        {
            // A default project already holds a first story node, a first CG slot and five
            // custom-UI pages, and the lines below rely on these by index.
            var project = new ProjectMain();
            project.Screen_hash = new ScreenHash(960, 540);
            project.gameVersion = 3;
            project.Story_tree.ProjectName = "星河";
            project.Story_tree.List[0].List.Add(new EventCommand(EventCommand.EventID.对话事件, 0, new[] { "A", "#FFFFFF", "你好" }));
            // Although it is built as FILLADD_OPTION, this command is expected to read back with
            // the code Choice, as asserted below.
            project.Story_tree.List[0].List.Add(new EventCommand(EventCommand.EventID.FILLADD_OPTION, 0, new[] { "选项1", "选项2" }));
            // Appended at index 1, where its name is checked after reading.
            project.Story_tree.List.Add(new MapInfo("第二章", 2, 1, 0, new List<EventCommand>()));
            project.System.FontName = "黑体";
            project.System.CG.CGs[0] = new CGData("cg1", new FileName(FileName.typeF.DEFAULT, "cg1.png"), "msg");
            project.System.BGM.BGMs.Add(new BGMdata(new FileName(FileName.DEF_TYPE, "bgm1"), new FileName(FileName.DEF_TYPE, "bgm1.png")));
            var ui = new CustomUIData(CustomUIData.customUIType.自制UI) { Name = "菜单" };
            ui.ControlList.Add(new CustomUIItem(CustomUIItem.controlType.Button));
            ui.PsnFavour = new PersonFavour();
            ui.PsnFavour.PersonFavoutList.Add(new PersonFavourItem { ID = 1, Name = "A" });
            // Appended after the five default pages, this page sits at index 5 when read back,
            // which is where its name and favour entry are checked.
            project.System.CUIList.Add(ui);
            var floatButton = new FloatButtonData { Name = "fb" };
            // A new element has no font colour; it is written as an empty string.
            floatButton.ElementList.Add(new FloatButtonElementData(FloatButtonElementData.controlType.Pic));
            project.System.FBtnList.Add(floatButton);

            // The guid comes back as ProjectHard.ID, while the 1920 and 1080 passed here leave
            // Screen_hash alone: it still reads a width of 960.
            byte[] data = project.writeData(1920, 1080, "guid-1");
            var read = new ProjectMain(new ReadData(data));

            // Rewriting the read project with the same arguments must reproduce every byte,
            // including the empty FontColor of the float button element. This catches any field
            // the reader skips or the writer omits.
            Assert.Equal(data, read.writeData(1920, 1080, "guid-1"));
            Assert.Equal("guid-1", read.ProjectHard.ID);
            Assert.Equal(960, read.Screen_hash.Width);
            Assert.Equal(3, read.gameVersion);
            Assert.Equal(EventCommand.EventID.Choice, read.Story_tree.List[0].List[1].Code);
            Assert.Equal("第二章", read.Story_tree.List[1].Name);
            Assert.Equal("菜单", read.System.CUIList[5].Name);
            Assert.Equal("A", read.System.CUIList[5].PsnFavour.PersonFavoutList[0].Name);
            Assert.Equal("", read.System.FBtnList[0].ElementList[0].FontColor);

            // Slot 3 of the variables and slot 2 of the strings are replaced, so the default
            // tables hold at least four and three entries. The comparison joins name and value per
            // entry, which checks order as well as content.
            var vars = new GameVar(true);
            vars.Data[3] = new GameVar.var(7, "金钱");
            var strs = new GameStr();
            strs.Data[2] = new GameStr.Str("值", "名");
            var readVars = new GameVar(Block(vars.writeData()));
            var readStrs = new GameStr(Block(strs.writeData()));
            Assert.Equal(vars.Data.Select(v => v.Name + v.Value), readVars.Data.Select(v => v.Name + v.Value));
            Assert.Equal(strs.Data.Select(s => s.Name + s.Value), readStrs.Data.Select(s => s.Name + s.Value));
        }

        [Fact]
        public void GameBin_CrcCoversSystemAndStoryBlocks()
        {
            var project = new ProjectMain();
            byte[] data = project.writeData(960, 540, "g");
            var read = new ReadData(data);
            // The header is walked field by field up to the CRC: what ReadMs consumes, five ints,
            // two strings and one more int, whose values this test ignores.
            read.ReadMs();
            for (int i = 0; i < 5; i++) read.ReadInt();
            read.ReadString();
            read.ReadString();
            read.ReadInt();
            // The CRC is stored as a 4-byte int and cast to uint to match CrcGet; the int after it
            // is the number of covered bytes.
            uint stored = (uint)read.ReadInt();
            int length = read.ReadInt();
            // The covered span is length + 4 bytes and ends where the trailing new-version system
            // data begins. For example, 1000 bytes of data, 100 bytes of new-version data and a
            // length of 600 give a start of 296 and a span from byte 296 to byte 899.
            int start = data.Length - project.System.writeNewVersionData().Length - length - 4;

            var crc = new CRC32Effect();
            crc.CrcAdd(data.Skip(start).ToArray(), length + 4);
            Assert.Equal(stored, crc.CrcGet());
        }

        [Fact]
        public void SystemData_WithoutCustomUiBlock_FallsBackToFiveDefaultPages()
        {
            var system = new SystemData();
            // This extra page makes the written list differ from the five default pages the reader
            // is expected to fall back to.
            system.CUIList.Add(new CustomUIData(CustomUIData.customUIType.好感));
            byte[] block = system.writeData();
            // Older data ends after Init_savedata: drop the custom-UI list and menuIndex.
            int cut = system.CUIList.Sum(c => c.writeData().Length) + 8;
            // Skip(4) drops the block's own length prefix, since the constructor is handed the
            // body directly.
            byte[] old = block.Skip(4).Take(block.Length - 4 - cut).ToArray();

            // 101 is passed to the reader with the data ending early. It is expected to build five
            // default pages, the first named Playerステータス, and to set MenuIndex to 10001, while
            // Buttons still come from the bytes.
            var read = new SystemData(new ReadData(old), 101);

            Assert.Equal(5, read.CUIList.Count);
            Assert.Equal("Playerステータス", read.CUIList[0].Name);
            Assert.Equal(10001, read.MenuIndex);
            Assert.Equal(system.Buttons.Count, read.Buttons.Count);
        }
    }

    public class PackageTests
    {
        /// <summary>
        /// Fails the test unless the first 4 bytes hold the length of the rest, then returns the
        /// rest for the reader.
        /// </summary>
        static byte[] Body(byte[] data)
        {
            int length = BitConverter.ToInt32(data, 0);
            Assert.Equal(data.Length - 4, length);
            return data.Skip(4).ToArray();
        }

        [Fact]
        public void UiPackage_WrittenAndReadBack()
        {
            var input = new UIInput
            {
                UiName = "ui",
                Bitmap = new byte[] { 1, 2, 3 },
                Width = 960,
                Height = 540,
                Sys = new SystemData(),
                Files = new List<UIInput.FileItem> { new UIInput.FileItem("\\UI\\a.png", 10, 0) },
                GameVar = new GameVar(false),
                GameVarEx = new GameVar(true),
                GameStr = new GameStr()
            };
            // Set on a default page so the round trip has a ChaAttributes value to carry; it is
            // checked by name after reading.
            input.Sys.CUIList[1].ChaAttributes = new ChaAttributes { AttName = "力量" };

            var read = new UIInput(new ReadData(Body(input.writeData())));

            // input is written twice, once to build the reader and once here, so this comparison
            // also needs writeData to give the same bytes on each call.
            Assert.Equal(input.writeData(), read.writeData());
            Assert.Equal("力量", read.Sys.CUIList[1].ChaAttributes.AttName);
            Assert.Equal(10, read.Files[0].length);

            // The OUP item reuses the same file list with an update text, and both come back
            // through its ReadData constructor.
            var oup = new OUPItem("1.2 更新", input.Files);
            var readOup = new OUPItem(new ReadData(Body(oup.writeData())));
            Assert.Equal("1.2 更新", readOup.UpdateInfo);
            Assert.Equal("\\UI\\a.png", readOup.FileItems[0].name);

            // Assembled from parts of the same input plus two button indexes, and checked only by
            // comparing rewritten bytes.
            var ex = new UIExInput
            {
                UiData = input.Sys.CUIList[0],
                Buttons = input.Sys.Buttons,
                GameVar = input.GameVar,
                GameVarEx = input.GameVarEx,
                GameStr = input.GameStr,
                BtnIndexList = new List<int> { 2, 15 },
                Files = input.Files
            };
            Assert.Equal(ex.writeData(), new UIExInput(new ReadData(Body(ex.writeData()))).writeData());
        }

        [Fact]
        public void ShopExport_ReadsBackWithAndWithoutTips()
        {
            var shop = new CustomUIGood { G_count = 2, BuyImagePath = "buy.png" };
            shop.GoodList.Add(new CustomUIGoodItem(1, 100, 80, 10, 20) { Name = "花", Price = 5, PreImge = new byte[] { 9 } });
            // This goods item keeps its defaults, and its PreImge is expected to read back as
            // null.
            shop.GoodList.Add(new CustomUIGoodItem(2, 100, 80, 120, 20));
            // Set before writing, yet the copy read without tips shows 0, so the index travels
            // only in writeTipsData and not in writeData.
            shop.TipsUIIndex = 6;

            // As the shop export lays it out: the shop, its file names, its images, then the tips.
            var data = new List<byte>(shop.writeData());
            // One file name, bg.png, then a zero, following the layout in the comment above; these
            // are read back by hand after the shop.
            WriteData.writeInt(data, 1);
            WriteData.writeString(data, "bg.png");
            WriteData.writeInt(data, 0);
            // Snapshot taken before the tips are appended, used for an export that has none.
            byte[] withoutTips = data.ToArray();
            data.AddRange(shop.writeTipsData());

            var read = new ReadData(data.ToArray());
            // The constructor reads only the shop, which leaves the reader at the file-name count;
            // the next asserts consume those values in order.
            var good = new CustomUIGood(read);
            Assert.Equal(1, read.ReadInt());
            Assert.Equal("bg.png", read.ReadString());
            Assert.Equal(0, read.ReadInt());
            // Bytes remain here only because the tips were appended, and readTipsData must consume
            // exactly those bytes for the end check after it to pass.
            Assert.False(read.isReadEnd());
            // The read object is passed as the target, and the tips set its TipsUIIndex back to 6.
            good.readTipsData(read, good);
            Assert.True(read.isReadEnd());
            Assert.Equal(6, good.TipsUIIndex);
            Assert.Equal(new byte[] { 9 }, good.GoodList[0].PreImge);
            Assert.Null(good.GoodList[1].PreImge);
            // The rebuilt shop, images included, matches the original's bytes.
            Assert.Equal(shop.writeData(), good.writeData());

            var old = new ReadData(withoutTips);
            Assert.Equal(0, new CustomUIGood(old).TipsUIIndex);
        }

        static string TempFile()
        {
            // Format N gives 32 hex digits without hyphens, so every call names a new file in the
            // temp folder.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// Builds a package in the form DataEffect checks: an Mstring name, the ints 101, 960 and
        /// 540, the CRC of the body as an unsigned int, then the body itself.
        /// </summary>
        static byte[] Package(byte[] body)
        {
            var list = new List<byte>();
            WriteData.writeMstring(list, "Config");
            WriteData.writeInt(list, 101);
            WriteData.writeInt(list, 960);
            WriteData.writeInt(list, 540);
            var crc = new CRC32Effect();
            crc.CrcAdd(body, body.Length);
            WriteData.writeUInt(list, crc.CrcGet());
            list.AddRange(body);
            return WriteData.listToByte(list);
        }

        [Fact]
        public void DataEffect_AcceptsItsPackage_RefusesCorruptedOne()
        {
            // The body is a default SystemData block, its length prefix included.
            byte[] package = Package(new SystemData().writeData());
            string good = TempFile(), bad = TempFile();
            try
            {
                Assert.True(WriteData.writeFile(package, good));
                package[package.Length / 2] ^= 0xFF;
                // The good file was written before the byte at the midpoint was XOR-ed with 0xFF,
                // which flips all eight of its bits. The bad copy is expected to fail the check,
                // so that midpoint has to lie in the CRC-covered body.
                Assert.True(WriteData.writeFile(package, bad));

                Assert.True(new DataEffect(good).CrcEffect());
                // Only the end of the returned string is checked, so text before Config is
                // allowed.
                Assert.EndsWith("Config", new DataEffect(good).getMstring());
                Assert.False(new DataEffect(bad).CrcEffect());
            }
            finally
            {
                // Both files are removed even when an assertion fails.
                File.Delete(good);
                File.Delete(bad);
            }
        }
    }

    public class AnimationTests
    {
        [Fact]
        public void Oaf_SavedToFileAndLoadedBack()
        {
            var oaf = new ORGAnimationFormat { Name = "smile", BGImageData = new byte[] { 7, 7 } };
            oaf.Description["Author"] = "me";
            byte[] a = { 1, 2 }, b = { 3 };
            // The third image is a copy equal to the first, so the file is expected to store one
            // shared image for both; the waits are 5, 5 and 20.
            oaf.AddAction("默认", new List<byte[]> { a, b, (byte[])a.Clone() }, new List<int> { 5, 5, 20 });
            // Appends a fourth frame with wait 9 and a new image.
            oaf.AddFrame(0, 9, new byte[] { 4 });
            // The expected frames show that this call replaces frame 0 with image b and wait 2
            // instead of inserting. The action ends with four frames, b(2), b(5), a(20) and the
            // new image(9), giving indexes 1, 1, 0, 2 and a total of 2 + 5 + 20 + 9 = 36.
            oaf.AddFrame(0, 2, b, true, 0);
            // A fresh subfolder that does not exist yet, so ToFile is expected to create it; the
            // finally block deletes the whole folder.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "smile.oaf");
            try
            {
                oaf.ToFile(path);
                var read = new ORGAnimationFormat(path);

                Assert.Equal("OAIF00", read.HeaderText);
                Assert.Equal("me", read.Description["Author"]);
                Assert.Equal("smile", read.Name);
                Assert.Equal(new byte[] { 7, 7 }, read.BGImageData);
                // Equal images are stored once and shared by index.
                Assert.Equal(3, read.ImageByteData.Count);
                // Index 0 holds a, index 1 holds b and index 2 holds the image added by AddFrame.
                Assert.Equal(new[] { 1, 1, 0, 2 }, read.Actions[0].Frames.Select(f => f.Dataindex));
                Assert.Equal(new[] { 2, 5, 20, 9 }, read.Actions[0].Frames.Select(f => f.Waitframe));
                Assert.Equal(36, read.Actions[0].GetTotalPlayFrame());
                // Action 0, frame 0 resolves through its index to b's bytes.
                Assert.Equal(b, read.GetImageBytes(0, 0));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(path), true);
            }
        }

        [Fact]
        public void Oaf_WithOtherTag_StaysEmpty()
        {
            // A header tag other than the animation's own, followed by a single int.
            var data = new List<byte>(System.Text.Encoding.Default.GetBytes("GIF89a"));
            WriteData.writeInt(data, 1);

            // Built from bytes rather than from a path.
            var read = new ORGAnimationFormat(data.ToArray());

            // The tag is still read, but no actions or images are built from what follows it.
            Assert.Equal("GIF89a", read.HeaderText);
            Assert.Empty(read.Actions);
            Assert.Empty(read.ImageByteData);
        }
    }
}
