/*
 * Holds one animation in memory, read from a path or a byte array and written back by ToFile in
 * the same field order: six-byte tag, description count with key/value string pairs, name,
 * background image with its length, actions with their frames (wait, image index), then the
 * images, each with its length. Frames refer to images by position in ImageByteData. AddAction and
 * AddFrame pass every image through imageIndex, so identical image bytes are stored once and
 * shared. GetImageBytes goes back from an action and frame to the stored bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace DataStructure
{
    /// <summary>
    /// An .oaf animation: the "OAIF00" tag, descriptions (key, value), name, background image,
    /// the actions (each a list of frames: wait and image index) and the images. Data whose tag is
    /// neither ORGA nor OAIF is left empty.
    /// </summary>
    [Serializable]
    public class ORGAnimationFormat
    {
        public byte[] Header;
        public string HeaderText;
        public Hashtable Description;
        public string Name;
        public byte[] BGImageData;
        public List<Action> Actions;
        public List<byte[]> ImageByteData;

        public ORGAnimationFormat()
        {
            // The reading constructor runs this first. If the tag is rejected, the lists and
            // strings are empty rather than null, while Header and HeaderText keep what was read.
            Header = Encoding.Default.GetBytes("OAIF00");
            HeaderText = "OAIF00";
            Description = new Hashtable();
            Name = "";
            BGImageData = new byte[0];
            Actions = new List<Action>();
            ImageByteData = new List<byte[]>();
        }

        public ORGAnimationFormat(string path) : this(new ReadData(path))
        {
        }

        public ORGAnimationFormat(byte[] data) : this(new ReadData(data))
        {
        }

        private ORGAnimationFormat(ReadData read) : this()
        {
            // The tag is matched with Contains, so any six bytes that include ORGA or OAIF pass,
            // for example "OAIF00".
            Header = read.ReadByte(6);
            HeaderText = Encoding.Default.GetString(Header);
            if (!HeaderText.Contains("ORGA") && !HeaderText.Contains("OAIF"))
                return;
            int count = read.ReadInt();
            for (int i = 0; i < count; i++)
                Description[read.ReadString()] = read.ReadString();
            Name = read.ReadString();
            // The background image is a length followed by that many bytes. ToFile writes it the
            // same way.
            BGImageData = read.ReadByte(read.ReadInt());
            count = read.ReadInt();
            for (int i = 0; i < count; i++)
            {
                string name = read.ReadString();
                List<Frame> frames = new List<Frame>();
                int frameCount = read.ReadInt();
                for (int f = 0; f < frameCount; f++)
                    frames.Add(new Frame(read.ReadInt(), read.ReadInt()));
                Actions.Add(new Action(name, frames));
            }
            count = read.ReadInt();
            for (int i = 0; i < count; i++)
                ImageByteData.Add(read.ReadByte(read.ReadInt()));
        }

        /// <summary>
        /// Adds an action of one frame per part; a part equal to a stored image reuses its index.
        /// </summary>
        public void AddAction(string name, List<byte[]> parts, List<int> framesWait)
        {
            List<Frame> frames = new List<Frame>();
            // Parts and waits are paired by position, so framesWait needs at least parts.Count
            // entries.
            for (int i = 0; i < parts.Count; i++)
                frames.Add(new Frame(framesWait[i], imageIndex(parts[i])));
            Actions.Add(new Action(name, frames));
        }

        /// <summary>
        /// Appends a frame to the action, or with isSelect replaces its frame number count.
        /// </summary>
        public void AddFrame(int action, int wait, byte[] image, bool isSelect = false, int count = 0)
        {
            Frame frame = new Frame(wait, imageIndex(image));
            // With isSelect, count must be an existing frame index in that action. Otherwise count
            // is ignored and the frame is appended.
            if (isSelect)
                Actions[action].Frames[count] = frame;
            else
                Actions[action].Frames.Add(frame);
        }

        private int imageIndex(byte[] image)
        {
            // A stored array with equal bytes returns its index. Otherwise the image is appended.
            // For example, with three images stored, a new image gets index 3.
            int index = Root.DataEffect.FindBytesIndexInByteList(ImageByteData, image);
            if (index != -1)
                return index;
            ImageByteData.Add(image);
            return ImageByteData.Count - 1;
        }

        public byte[] GetImageBytes(int action, int frame)
        {
            // Both indexes must be in range. The frame's Dataindex then picks the shared image.
            return ImageByteData[Actions[action].Frames[frame].Dataindex];
        }

        public void ToFile(string path)
        {
            // The saved tag is whatever Header holds, copied as-is. Descriptions come out in
            // Hashtable enumeration order, and reading them back into a Hashtable does not depend
            // on that order.
            List<byte> list = new List<byte>(Header);
            WriteData.writeInt(list, Description.Count);
            foreach (DictionaryEntry item in Description)
            {
                WriteData.writeString(list, item.Key.ToString());
                WriteData.writeString(list, item.Value.ToString());
            }
            WriteData.writeString(list, Name);
            WriteData.writeInt(list, BGImageData.Length);
            list.AddRange(BGImageData);
            WriteData.writeInt(list, Actions.Count);
            foreach (Action action in Actions)
            {
                WriteData.writeString(list, action.Name);
                WriteData.writeInt(list, action.Frames.Count);
                foreach (Frame frame in action.Frames)
                {
                    WriteData.writeInt(list, frame.Waitframe);
                    WriteData.writeInt(list, frame.Dataindex);
                }
            }
            // Images come last, each with its length, which lets the reader take them as
            // ReadByte(ReadInt()).
            WriteData.writeInt(list, ImageByteData.Count);
            foreach (byte[] image in ImageByteData)
            {
                WriteData.writeInt(list, image.Length);
                list.AddRange(image);
            }
            WriteData.writeFile(WriteData.listToByte(list), path);
        }

        [Serializable]
        public class Action
        {
            public string Name;
            public List<Frame> Frames;

            public Action(string name, List<Frame> frames)
            {
                Name = name;
                Frames = frames;
            }

            /// <summary>
            /// Frames the action lasts: the sum of its frames' waits.
            /// </summary>
            public int GetTotalPlayFrame()
            {
                int total = 0;
                // Waits of 3, 5 and 2 give 10. An action with no frames gives 0.
                foreach (Frame frame in Frames)
                    total += frame.Waitframe;
                return total;
            }
        }

        [Serializable]
        public class Frame
        {
            public int Waitframe;
            public int Dataindex;

            public Frame(int waitframe, int dataindex)
            {
                Waitframe = waitframe;
                Dataindex = dataindex;
            }
        }
    }
}
