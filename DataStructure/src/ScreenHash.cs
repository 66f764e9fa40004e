/*
 * Defines the screen-size struct and the story tree, which is the list of maps making up a
 * project's story. StoryTree can serialize itself as one block that its reading constructor parses
 * back, write each map to its own file, or write a separate block of map ID data.
 */
using System;
using System.Collections.Generic;

namespace DataStructure
{
    /// <summary>
    /// As a struct, ScreenHash is copied on assignment and when returned from property getters.
    /// </summary>
    [System.Serializable]
    public struct ScreenHash
    {
        private int width;
        public int Width
        {
            get { return width; }
            set { width = value; }
        }
        private int height;
        public int Height
        {
            get { return height; }
            set { height = value; }
        }
        /// <summary>
        /// Only the constructor below supplies a default; the zero value leaves Scale null.
        /// </summary>
        private string scale;
        public string Scale
        {
            get { return scale; }
            set { scale = value; }
        }
        /// <summary>
        /// 定义屏幕模型
        /// </summary>
        /// <param name="w">宽度</param>
        /// <param name="h">高度</param>
        public ScreenHash(int w, int h, string s = "16:9")
        {
            width = w;
            height = h;
            scale = s;
        }
    }

    [System.Serializable]
    public class StoryTree
    {
        private string projectName;
        private List<MapInfo> list;
        private int select_map_index;

        /// <summary>
        /// Always 0, whatever the tree contains.
        /// </summary>
        public int Id => 0;

        public int Select_map_index
        {
            get { return select_map_index; }
            set { select_map_index = value; }
        }

        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }
        public List<MapInfo> List
        {
            get { return list; }
            set { list = value; }
        }

        /// <summary>
        /// A new tree starts with one map and select_map_index 1.
        /// </summary>
        public StoryTree()
        {
            projectName = "";
            select_map_index = 1;
            list = new List<MapInfo>();
            MapInfo map = new MapInfo();
            list.Add(map);
        }
        /// <summary>
        /// Parses the block that writeData produces: the name, the map count, then that many maps,
        /// each given as a length and a sub-reader over that many bytes. select_map_index is not
        /// stored, so a loaded tree has 0. The block's own length is not read here, because the
        /// caller consumes it to build this reader.
        /// </summary>
        public StoryTree(ReadData read)
        {
            projectName = read.ReadString();
            int listnum = read.ReadInt();
            list = new List<MapInfo>();
            for (int i = 0; i < listnum; i++)
            {
                list.Add(new MapInfo(read.ReadObj(read.ReadInt())));
            }
        }
        /// <summary>
        /// 将故事树的数据以字节流的形式写入数组
        /// 写入过程为当前数据长度+数据长度
        /// 读过程为数据长度+数据部分
        /// </summary>
        /// <returns></returns>
        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            WriteData.writeString(list, this.projectName, -1);
            WriteData.writeInt(list, this.list.Count, -1);
            for (int i = 0; i < this.list.Count; i++)
            {
                list.AddRange(this.list[i].writeData());
            }
            // The total count is written last with the 0 argument; the reading side expects a
            // length before this block.
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }
        /// <summary>
        /// 将故事树写入二进制文件
        /// </summary>
        public byte[] writeData(string path)
        {
            // Each map goes to path + _srp/map_<Id>.bin, so maps sharing an Id target the same
            // file; the method always returns null.
            for (var i = 0; i < list.Count; i++)
            {
                var mapData = list[i].writeData();
                WriteData.writeFile(mapData, path + "_srp/map_" + list[i].Id + ".bin");
            }

            return null;
        }

        /// <summary>
        /// Writes the map count and each map's ID data, then the total count with the 0 argument,
        /// and returns the result of writeFile.
        /// </summary>
        public bool writeIdData(string path)
        {
            List<byte> data = new List<byte>();
            WriteData.writeInt(data, list.Count, -1);
            for (int i = 0; i < list.Count; i++)
            {
                data.AddRange(list[i].writeIDData());
            }
            WriteData.writeInt(data, data.Count, 0);
            return WriteData.writeFile(WriteData.listToByte(data), path);
        }
    }
}
