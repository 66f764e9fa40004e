/*
 * Holds one project's whole state and converts it to and from a single binary blob tagged Config.
 * writeData lays out a header (tag, data version, screen size, the two maximum sizes, a guid, the
 * story name, game version, CRC), then a body of system and story-tree data, then the system's
 * new-version block. The ReadData constructor walks the same fields in the same order and skips
 * the ones it does not keep, so any change to the field order on one side must be mirrored on the
 * other. The parameterless constructor builds empty sub-objects instead of reading anything.
 */
using System;
using System.Collections.Generic;

namespace DataStructure
{
    [Serializable]
    public class ProjectMain
    {
        public int DataVersion
        {
            get { return dataVersion; }
            set { dataVersion = value; }
        }

        private StoryTree stroy_tree;
        /// <summary>
        /// 故事树
        /// </summary>
        public StoryTree Story_tree
        {
            get { return stroy_tree; }
            set { stroy_tree = value; }
        }

        private ScreenHash screen_hash;
        public ScreenHash Screen_hash
        {
            get { return screen_hash; }
            set { screen_hash = value; }
        }

        private string project_path;
        public string Project_path
        {
            get { return project_path; }
            set { project_path = value; }
        }

        private bool hardMode;
        public bool HardMode
        {
            get { return hardMode; }
            set { hardMode = value; }
        }

        private ProjectHard projectHard;
        public ProjectHard ProjectHard
        {
            get { return projectHard; }
            set { projectHard = value; }
        }

        private SystemData system;
        public SystemData System
        {
            get { return system; }
            set { system = value; }
        }

        private GameVar gameVar;
        public GameVar GameVar
        {
            get { return gameVar; }
            set { gameVar = value; }
        }

        private GameVar gameVarEx;
        public GameVar GameVarEx
        {
            get { return gameVarEx; }
            set { gameVarEx = value; }
        }

        private GameStr gameStr;
        public GameStr GameStr
        {
            get { return gameStr; }
            set { gameStr = value; }
        }

        public UserUseRember UserRm;

        public string sign_encode;
        public string Sign_encode
        {
            get { return sign_encode; }
            set { sign_encode = value; }
        }
        /// <summary>
        /// Not part of the blob that writeData produces.
        /// </summary>
        public string coverImage = null;
        public int gameVersion = 0;
        private int textIndex = 0;
        private int dataVersion = 101;

        private int autoCheckFlowers = -1;
        private int userFowers = 0;
        public int AutoCheckFlowers
        {
            get { return autoCheckFlowers; }
            set { autoCheckFlowers = value; }
        }

        public int UserFowers
        {
            get { return userFowers; }
            set { userFowers = value; }
        }
        private bool isNewCheck = true;
        public bool IsNewCheck { get => isNewCheck; set => isNewCheck = value; }

        public int TextIndex { get => textIndex; set => textIndex = value; }

        /// <summary>
        /// Creates a blank project: a story tree seeded with one map, a zero-sized screen, and two
        /// GameVar instances that differ only in the flag passed to their constructors.
        /// </summary>
        public ProjectMain()
        {
            stroy_tree = new StoryTree();
            // Calling new on this struct with no arguments gives its zero value, so Width and
            // Height are 0 and Scale is null, not the 16:9 default of its own constructor.
            screen_hash = new ScreenHash();
            project_path = "";
            HardMode = false;
            ProjectHard = new ProjectHard();
            system = new SystemData();
            gameVar = new GameVar(false);
            gameVarEx = new GameVar(true);
            gameStr = new GameStr();
            UserRm = new UserUseRember();
            gameVersion = 0;
            textIndex = 0;
            autoCheckFlowers = -1;
            userFowers = 0;
        }
        /// <summary>
        /// 通过读取配置文件的方式构造一个工程文件
        /// </summary>
        /// <param name="read">工程文件的数据</param>
        public ProjectMain(ReadData read)
        {
            // Only a blob that starts with the 6-byte Config tag is parsed. For anything else,
            // every object field stays null and the initialized fields keep their values (data
            // version 101, -1, true), so callers get a half-empty project rather than an
            // exception. Even the Config branch leaves gameVar, gameVarEx, gameStr and UserRm null
            // and HardMode false.
            if (read.ReadMs() == "Config")
            {
                screen_hash = new ScreenHash();
                project_path = "";
                ProjectHard = new ProjectHard();


                dataVersion = read.ReadInt();
                // screen_hash is a struct, so assigning Width through the field changes it in
                // place. The same assignment through the Screen_hash property would not compile,
                // because its getter returns a copy.
                screen_hash.Width = read.ReadInt();
                screen_hash.Height = read.ReadInt();
                // These two ints are the max_width and max_height that writeData stores; they are
                // read only to move past them.
                read.ReadInt();//只读数据，不进行解密
                read.ReadInt();//只读数据，不进行解密
                // The guid written by writeData lands here.
                ProjectHard.ID = read.ReadString();
                // The story name from the header is discarded; the story tree below reads its own
                // copy from its block.
                string unUse = read.ReadString();
                gameVersion = read.ReadInt();
                // Skips the stored CRC and then the body length that writeData puts ahead of the
                // system data; neither value is checked here.
                read.ReadInt();
                read.ReadInt();
                // Each block is read as a length followed by that many bytes in its own
                // sub-reader, so a parser that under-consumes its block cannot shift the fields
                // after it.
                system = new SystemData(read.ReadObj(read.ReadInt()), dataVersion);
                stroy_tree = new StoryTree(read.ReadObj(read.ReadInt()));
                // The trailing block written by writeNewVersionData is parsed through a separate,
                // freshly built SystemData, and only its button list is kept.
                SystemData newVersionSystem = new SystemData();
                system.FBtnList = newVersionSystem.readNewVersionData(read);
            }

        }
        /// <summary>
        /// Returns the full Config blob. With onlyOneBin false, the story tree is not embedded: its
        /// maps go to separate files derived from binPartsName, and the body holds only the system
        /// data.
        /// </summary>
        public byte[] writeData(int max_width, int max_height, string guid, bool onlyOneBin = true, string binPartsName = "")
        {
            List<byte> list = new List<byte>();
            list.AddRange(system.writeData());
            if (onlyOneBin)
            {
                list.AddRange(stroy_tree.writeData());
            }
            else
            {
                stroy_tree.writeData(binPartsName);
            }
            // The body count is written with the 0 argument, after the body is complete, unlike
            // the -1 used for every header field; the reading side expects this length ahead of
            // the system block.
            WriteData.writeInt(list, list.Count, 0);

            // The CRC covers the body including that length, but not the header or the new-version
            // data appended at the end.
            CRC32Effect crc = new CRC32Effect();
            crc.CrcAdd(WriteData.listToByte(list), list.Count);
            List<byte> outList = new List<byte>();
            WriteData.writeMstring(outList, "Config", -1);

            WriteData.writeInt(outList, DataVersion, -1);
            WriteData.writeInt(outList, screen_hash.Width, -1);
            WriteData.writeInt(outList, screen_hash.Height, -1);
            WriteData.writeInt(outList, max_width, -1);
            WriteData.writeInt(outList, max_height, -1);
            WriteData.writeString(outList, guid, -1);
            WriteData.writeString(outList, stroy_tree.ProjectName, -1);
            WriteData.writeInt(outList, gameVersion, -1);
            // The CRC is the last header field, placed immediately before the body it was computed
            // over.
            WriteData.writeUInt(outList, crc.CrcGet(), -1);
            outList.AddRange(list);
            outList.AddRange(system.writeNewVersionData());
            return WriteData.listToByte(outList);
        }
    }
}
