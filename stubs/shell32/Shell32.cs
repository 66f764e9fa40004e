// Stand-in for the Windows shell's COM library (Interop.Shell32), which doesn't exist outside Windows.
// It holds the members the editor calls: a folder's item and its summary text (column -1), which for
// a sound file holds its length as h:mm:ss, read with NAudio. Other files get an empty summary.
using System;
using System.IO;
using NAudio.Wave;

namespace Shell32
{
    public class ShellClass
    {
        public Folder NameSpace(object dir)
        {
            return new Folder(dir.ToString());
        }
    }

    public class Folder
    {
        private readonly string dir;

        public Folder(string dir)
        {
            this.dir = dir;
        }

        public FolderItem ParseName(string name)
        {
            return new FolderItem(Path.Combine(dir, name));
        }

        public string GetDetailsOf(object item, int column)
        {
            FolderItem fi = item as FolderItem;
            if (column != -1 || fi == null || !File.Exists(fi.Path)) return "";
            TimeSpan length = Length(fi.Path);
            return length == TimeSpan.Zero ? "" : "时长: " + (int)length.TotalHours + ":" + length.ToString(@"mm\:ss");
        }

        /// <summary>
        /// The length of a WAV file, or of an MP3 by adding up its frames.
        /// </summary>
        private static TimeSpan Length(string path)
        {
            try
            {
                if (path.EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
                    using (WaveFileReader r = new WaveFileReader(path))
                        return r.TotalTime;
                if (path.EndsWith(".mp3", StringComparison.OrdinalIgnoreCase))
                    using (FileStream s = File.OpenRead(path))
                    {
                        double seconds = 0;
                        Mp3Frame frame;
                        while ((frame = Mp3Frame.LoadFromStream(s)) != null)
                            seconds += (double)frame.SampleCount / frame.SampleRate;
                        return TimeSpan.FromSeconds(seconds);
                    }
            }
            catch
            {
            }
            return TimeSpan.Zero;
        }
    }

    public class FolderItem
    {
        public string Path;

        public FolderItem(string path)
        {
            Path = path;
        }
    }
}
