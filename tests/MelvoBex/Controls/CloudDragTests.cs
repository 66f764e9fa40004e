/*
 * Tests the editor's cloud resource list against the WebStandInFixture that the class shares.
 * openStreet points the async task manager and the editor at the fixture's address, gives them a
 * fresh cache and opens the second pack. The tests then drag one of its pictures, drop it on the
 * simple event list, switch packs while a page is pending, or move to a sound folder. Each drag
 * starts with a 100 ms timer already running, because DargStart stays inside Mono's drag loop
 * until PostEscape ends it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelvoBex.Control;
using MelvoBex.Mall;
using MelvoBex.Root;
using RENVALOR;
using Tests.MelvoBex.Dialogs;
using Tests.WebStandIn;
using Xunit;

namespace Tests.MelvoBex.Controls
{
    /// <summary>
    /// A picture of a cloud pack in the left resource list, dragged onto the editor.
    /// </summary>
    [Collection("editor")]
    public class CloudDragTests : IClassFixture<WebStandInFixture>
    {
        /// <summary>
        /// xUnit creates this once for the class. Its BaseUrl is the root given to both
        /// AsyncTaskManager (under api/) and EditorHost.UseWeb.
        /// </summary>
        private readonly WebStandInFixture web;

        public CloudDragTests(WebStandInFixture web)
        {
            this.web = web;
        }

        /// <summary>
        /// Mono's drag loop runs until a key or button message; an Escape posted by a timer while it runs
        /// ends the drag (XplatUI.PostMessage is internal to Mono's Windows Forms).
        /// </summary>
        private static void PostEscape(System.Windows.Forms.Control c)
        {
            // Msg and XplatUI are internal, so both are looked up by name and PostMessage is
            // picked by its exact four-parameter signature. Enum.ToObject turns 0x100 into a Msg,
            // and the message goes to c's handle with 27 as its wParam.
            Type msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
            typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage", BindingFlags.NonPublic | BindingFlags.Static,
                null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null).Invoke(null, new object[] { c.Handle, Enum.ToObject(msg, 0x100), (IntPtr)27, IntPtr.Zero });
        }

        /// <summary>
        /// The new project shows Graphics\Background with its packs (天空, 街景1); 街景1 opened, its
        /// 540 picture cached.
        /// </summary>
        private ResourcesList_Cloud openStreet()
        {
            AsyncTaskManager.Instance().InitFromMainHandle(16, 0x777, EditorHost.Window.Handle, web.BaseUrl + "api/");
            EditorHost.UseWeb(web.BaseUrl);
            // A new ResCache for each test, so that a picture cached by an earlier test cannot
            // satisfy the File.Exists wait below.
            TempVar.Cache = new ResCache();
            EventListTests.showMap(false);
            ResourcesList_Cloud list = TempVar.MainForm.resourcesPlane.list;
            list.Items[1].Selected = true;
            list.rf.Double();
            // Opening is asynchronous, so this polls until the list holds three items and element
            // 0 of item 1's Tag (an object[]) names a file on disk.
            DialogKit.Until(() => list.Items.Count == 3 && File.Exists(((object[])list.Items[1].Tag)[0].ToString()));
            return list;
        }

        [Fact]
        public void CloudPicture_DroppedOnASimpleRow_IsCopiedIntoTheProjectAsItsBackground()
        {
            EditorHost.Run(() =>
            {
                ResourcesList_Cloud list = openStreet();
                EditorHost.Answer(DialogResult.OK);
                // The timer starts before DargStart because that call does not return until the
                // drag loop ends. Tick keeps firing inside the loop and posts the Escape;
                // disposing the timer afterwards stops the posts.
                using (System.Windows.Forms.Timer escape = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    escape.Tick += (s, a) => PostEscape(list);
                    escape.Start();
                    list.rf.DargStart(list, new ItemDragEventArgs(MouseButtons.Left, list.Items[1]), list);
                }
                Assert.NotNull(TempVar.DargImage);

                EventListEasy2 rows = TempVar.MainForm.eventPanel.eventListEasy2;
                Point at = rows.PointToScreen(rows.GetItemRectangle(0).Location);
                // DragEventArgs takes screen coordinates, so the point 2 pixels inside row 0's
                // top-left corner is converted with PointToScreen. The data is the dragged item's
                // own Tag.
                DragEventArgs drop = new DragEventArgs(new DataObject(list.Items[1].Tag), 1, at.X + 2, at.Y + 2, DragDropEffects.All, DragDropEffects.Copy);
                rows.function.dragDrop(drop);
                string file = rows.function.getEasy(0).V_data.backBack.file_name;
                // The row stores a path relative to the project's Graphics folder, which is how
                // the File.Exists check below rebuilds it.
                Assert.Equal("Background\\540_street1.png", file);
                Assert.True(File.Exists(TempVar.ProjectPath + "\\Graphics\\" + file));
                // Dropped again, the project file is used as it is.
                rows.function.dragDrop(drop);
                Assert.Equal(file, rows.function.getEasy(0).V_data.backBack.file_name);
            });
        }

        [Fact]
        public void CloudPicture_DraggedFromAPack_GivesTheSceneItsKind()
        {
            EditorHost.Run(() =>
            {
                ResourcesList_Cloud list = openStreet();
                using (System.Windows.Forms.Timer escape = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    escape.Tick += (s, a) => PostEscape(list);
                    escape.Start();
                    list.rf.DargStart(list, new ItemDragEventArgs(MouseButtons.Left, list.Items[1]), list);
                }
                // There is no drop in this test: the scene's function.type is read as soon as the
                // drag loop has returned.
                Assert.Equal("Background", TempVar.MainForm.gameScene1.function.type);
            });
        }

        [Fact]
        public void PackOpened_WhileAnotherPacksPageIsOnItsWay_ListsOnlyItsOwnPictures()
        {
            EditorHost.Run(() =>
            {
                AsyncTaskManager.Instance().InitFromMainHandle(16, 0x777, EditorHost.Window.Handle, web.BaseUrl + "api/");
                EditorHost.UseWeb(web.BaseUrl);
                TempVar.Cache = new ResCache();
                EventListTests.showMap(false);
                ResourcesList_Cloud list = TempVar.MainForm.resourcesPlane.list;
                // The packs other tests opened are fetched again.
                list.rf.updateDataCache();
                // 街景1 is opened; its page comes in while the window is busy, and before it is
                // handled the user goes back and opens 天空.
                list.Items[1].Selected = true;
                list.rf.Double();
                // Sleeping blocks the UI thread, so the page can arrive but cannot be handled
                // until the message loop runs again.
                System.Threading.Thread.Sleep(500);
                list.Items[1].Selected = false;
                list.Items[0].Selected = true;
                // Item 0 is opened twice and reselected in between; this carries out the going
                // back and the opening of 天空.
                list.rf.Double();
                list.Items[0].Selected = true;
                list.rf.Double();
                // The names come from element 1 of each item's Tag; items without a Tag are
                // skipped.
                Func<string[]> shown = () => list.Items.Cast<ListViewItem>().Where(i => i.Tag != null).Select(i => ((object[])i.Tag)[1].ToString()).ToArray();
                DialogKit.Until(() => shown().Contains("540_sky.png"));
                // A single name shows that the late 街景1 page added nothing to 天空's list.
                Assert.Equal(new[] { "540_sky.png" }, shown());
            });
        }

        [Fact]
        public void SoundList_AfterAPackWasOpened_HoversAndDragsWithoutError()
        {
            EditorHost.Run(() =>
            {
                ResourcesList_Cloud list = openStreet();
                // 44 zero bytes, the length of a canonical WAV header with no samples, give the
                // folder one sound item.
                File.WriteAllBytes(TempVar.ProjectPath + "\\Audio\\SE\\a.wav", new byte[44]);
                TempVar.MainForm.resourcesPlane.folder.SelectedItem = "Audio\\SE";
                Point at = list.Items[0].Bounds.Location;
                list.rf.MouseMove(list, list, new MouseEventArgs(MouseButtons.None, 0, at.X + 2, at.Y + 2, 0));
                // Nothing is asserted: the test passes when hovering over the sound item and
                // starting a drag on it throw nothing.
                list.rf.DargStart(list, new ItemDragEventArgs(MouseButtons.Left, list.Items[0]), list);
            });
        }
    }
}
