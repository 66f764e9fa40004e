using System;
using System.ComponentModel;
using System.Windows.Forms;
using MelvoBex.Control;
using MelvoBex.Control_F;

namespace MelvoBex
{
    /// <summary>
    /// The project's resource folders: a folder chooser above the resource list.
    /// </summary>
    public class ResourcesPlane : UserControl
    {
        /// <summary>
        /// Folders under the project, as the resource list reads them.
        /// </summary>
        private static readonly string[] Folders = {
            "Graphics\\Background", "Graphics\\Half", "Graphics\\Face", "Graphics\\Mood", "Graphics\\Other",
            "Graphics\\Button", "Graphics\\UI", "Graphics\\System", "Graphics\\Transitions", "Graphics\\Oafs",
            "Audio\\BGM", "Audio\\BGS", "Audio\\SE", "Audio\\Voice" };

        public ComboBox folder;
        public ResourcesList_Cloud list;
        private IContainer components = null;

        public ResourcesPlane()
        {
            InitializeComponent();
            folder.Items.AddRange(Folders);
        }

        /// <summary>
        /// Shows the first folder of the open project, with the cloud packs (their catalogue is read
        /// now: the list is made before the server settings are).
        /// </summary>
        public void init()
        {
            if (list.rf != null) list.rf.InitCloudResourceData();
            if (folder.SelectedIndex == 0) folder_SelectedIndexChanged(folder, EventArgs.Empty);
            else folder.SelectedIndex = 0;
        }

        /// <summary>
        /// Stops the music being previewed from the list.
        /// </summary>
        public static void CloseMusic()
        {
            Obvario.Audio.BGM_Stop();
            ResourcesList_Cloud_F.soundPath = "";
        }

        private void folder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (folder.SelectedIndex < 0 || list.rf == null) return;
            CloseMusic();
            string path = Folders[folder.SelectedIndex];
            if (path.StartsWith("Audio"))
            {
                list.rf.setListMusic(list, path);
                list.ResPath = path;
            }
            else list.setList(path);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.folder = new ComboBox();
            this.list = new ResourcesList_Cloud();
            this.SuspendLayout();
            // 
            // folder
            // 
            this.folder.Dock = DockStyle.Top;
            this.folder.DropDownStyle = ComboBoxStyle.DropDownList;
            this.folder.Name = "folder";
            this.folder.SelectedIndexChanged += new EventHandler(this.folder_SelectedIndexChanged);
            // 
            // list
            // 
            this.list.Dock = DockStyle.Fill;
            this.list.Name = "list";
            // 
            // ResourcesPlane
            // 
            this.Controls.Add(this.list);
            this.Controls.Add(this.folder);
            this.Name = "ResourcesPlane";
            this.Size = new System.Drawing.Size(200, 300);
            this.ResumeLayout(false);
        }
    }
}
