/*
 * Converts an animation package between a binary byte layout and in-memory fields, and uploads its
 * pictures by content hash. Loading reads a header, description pairs, a name, actions made of
 * frames, and pictures. Editing adds actions or frames and stores each distinct picture once in
 * ImageByteData. SaveDataToByteArray rebuilds oafFileByteList, writing each picture as its MD5
 * string, and SaveFile then writes that buffer to disk. Writing a picture's MD5 that is not yet in
 * the static picFileDic starts a background upload, and a successful upload records the MD5 there
 * so later saves in any instance skip it.
 */
using System;
using System.IO;
using DataStructure;
using static DataStructure.ORGAnimationFormat;
using RENVALOR;
using System.Collections.Generic;
using Action = DataStructure.ORGAnimationFormat.Action;

namespace MelvoBex.Root
{
    /// <summary>
    /// Holds one package's fields and the byte buffer that loading and saving append to; picFileDic
    /// and lockObj are static, so all instances share them.
    /// </summary>
    [Serializable]
    public class OAFSaveAndUploaHelper
    {
        #region Fields,properties
        /// <summary>
        /// Each frame's Dataindex is an index into ImageByteData.
        /// </summary>
        public List<Action> Actions;
        public List<byte[]> ImageByteData;
        public byte[] Header;
        public string HeaderText;
        /// <summary>
        /// The number of description pairs last read by InitOAFData or InitOAFXData;
        /// SaveDataToByteArray writes Description.Count instead.
        /// </summary>
        public int desccount;
        public System.Collections.Hashtable Description;
        public byte[] BGImageData;
        public string Name;
        /// <summary>
        /// Maps a picture's MD5 to its upload record. Entries are added only after UploadFile
        /// succeeds, under lockObj.
        /// </summary>
        public static Dictionary<string, OAFPartFileInfo> picFileDic = new Dictionary<string, OAFPartFileInfo>();
        private static object lockObj = new object();
        /// <summary>
        /// Output buffer: SaveDataToByteArray clears it, and every ValidateFileContains call
        /// appends one string to it, including calls made while loading.
        /// </summary>
        public List<byte> oafFileByteList = new List<byte>();
        public string initFileName = string.Empty;

        /// <summary>
        /// Upload threads started by ValidateFileContains, kept so DisposeThread can abort them. It
        /// is not serialized, so it is null after deserialization and is recreated on first use.
        /// </summary>
        [NonSerialized]
        private List<System.Threading.Thread> thList = new List<System.Threading.Thread>();
        #endregion

        #region 提交事件
        /// <summary>
        /// Appends the picture's MD5 as its name in the output. If the MD5 is not yet in
        /// picFileDic, it also starts a thread to upload the bytes. Every path returns false, and
        /// the caller does not wait for the upload.
        /// </summary>
        public bool ValidateFileContains(byte[] fileData)
		{
            // Without data an empty name is written: the reader takes a name for each picture.
            if (fileData == null || fileData.Length <= 0) { WriteData.writeString(oafFileByteList, ""); return false; }
            string fileMd5 = RENVALOR.Utils.MD5(fileData);
            if (picFileDic.ContainsKey(fileMd5)) {
                WriteData.writeString(oafFileByteList, fileMd5);
                return false;
            } else {
                // The upload thread receives a single-entry dictionary of MD5 to bytes, which
                // RealValidataFile unpacks.
                System.Threading.Thread processThread = new System.Threading.Thread(RealValidataFile);
                Dictionary<string, byte[]> temp = new Dictionary<string, byte[]>();
                temp.Add(fileMd5, fileData);
                processThread.Start(temp);
                if (thList == null) thList = new List<System.Threading.Thread>();
                thList.Add(processThread);
                WriteData.writeString(oafFileByteList, fileMd5);
                return false;
            }
		}

        /// <summary>
        /// Runs on a thread-pool thread so the caller does not block. It aborts each tracked thread
        /// that is still alive and ignores any exception from Abort.
        /// </summary>
        public void DisposeThread() {
            System.Threading.ThreadPool.QueueUserWorkItem((tempResutl) => {
                if (thList != null && thList.Count > 0) {
                    foreach (var thread in thList) {
                        try {
                            if(thread.IsAlive)
                                thread.Abort();
                        } catch(Exception ex) {
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Requires a seekable stream, because Length and Position are read. It reads from position
        /// 0 into a buffer of Length bytes.
        /// </summary>
        public bool ValidateFileContains(System.IO.Stream fileStream)
		{
            if (fileStream == null || fileStream.Length <= 0) return ValidateFileContains((byte[])null);
            byte[] tempByte = new byte[fileStream.Length];
            fileStream.Position = 0;
            int offset = 0, read;
            // Read may return fewer bytes than asked, so the loop repeats until the buffer is full
            // or Read returns 0.
            while (offset < tempByte.Length && (read = fileStream.Read(tempByte, offset, tempByte.Length - offset)) > 0)
                offset += read;
            fileStream.Flush();
            return ValidateFileContains(tempByte);
		}

        /// <summary>
        /// Threads queue on lockObj, so uploads run one at a time. The same MD5 submitted twice
        /// before its first upload finishes starts two threads; the ContainsKey check keeps
        /// picFileDic to one entry, and any exception is swallowed.
        /// </summary>
        private void RealValidataFile(object tempObj)
        {
            lock (lockObj)
            {
                try
                {
                    var dic = tempObj as Dictionary<string, byte[]>;
                    if (dic != null && dic.Count == 1)
                    {
                        foreach (var item in dic.Keys)
                        {
                            // The MD5 is passed as both the file name and the content hash.
                            if (UploadFile(item, item, dic[item]))
                            {
                                if (!picFileDic.ContainsKey(item))
                                {
                                    OAFPartFileInfo tempFileInfo = new OAFPartFileInfo(item, item, dic[item].Length);
                                    picFileDic.Add(item, tempFileInfo);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }
		#endregion
		#region 保存文件
        /// <summary>
        /// 二进制文件保存
        /// </summary>
        /// <param name="filePath"></param>
        /// <exception cref="IOException">the file could not be written</exception>
        public void SaveFile(string filePath) {
            //文件名不正确/未选择游戏图包文件/未加入图片
            if (string.IsNullOrEmpty(filePath) || filePath.IndexOf(".oafx") <= 0 || oafFileByteList.Count == 0)
                return;
            // On failure the buffer is left intact and an IOException is thrown. It is cleared
            // only after a successful write.
            if (!WriteData.writeFile(oafFileByteList.ToArray(), filePath))
                throw new IOException("无法写入文件：" + filePath);
            oafFileByteList.Clear();
        }
		#endregion
		#region 从文件中读取数据包，使之应用到运行环境
        #region 载入方法
        public OAFSaveAndUploaHelper() {
        }

		/// <summary>
		/// Reads the layout that embeds picture bytes: a 6-byte header, then, if the header
		/// contains ORGA or OAIF, descriptions, the name, a length-prefixed background image,
		/// actions, and length-prefixed pictures. Any other header leaves all later fields
		/// unchanged.
		/// </summary>
		public void InitOAFData(ReadData readData) {
            Header = readData.ReadByte(6);
            // Encoding.Default depends on the platform, so the header text can differ between
            // machines for non-ASCII bytes.
            HeaderText = System.Text.Encoding.Default.GetString(Header);
            if (HeaderText.Contains("ORGA") || HeaderText.Contains("OAIF")) {
                desccount = readData.ReadInt();
                Description = new System.Collections.Hashtable();
                for (int i = 0; i < desccount; i++) {
                    // Hashtable.Add throws on a repeated key, so a description key that appears
                    // twice aborts the load.
                    Description.Add(readData.ReadString(), readData.ReadString());
                }
                Name = readData.ReadString();
                int bgpngbyte = readData.ReadInt();
                BGImageData = readData.ReadByte(bgpngbyte);

                // Loading also appends the background's MD5 to oafFileByteList and may start its
                // upload.
                ValidateFileContains(BGImageData);

                int actioncount = readData.ReadInt();
                Actions = new List<Action>();
                for (int i = 0; i < actioncount; i++) {
                    string name = readData.ReadString();
                    int framecount = readData.ReadInt();
                    List<Frame> tempframes = new List<Frame>();
                    for (int f = 0; f < framecount; f++) {
                        // C# evaluates arguments left to right, so the first int read becomes the
                        // first constructor argument. This matches the Waitframe-then-Dataindex
                        // order that SaveDataToByteArray writes.
                        tempframes.Add(new Frame(readData.ReadInt(), readData.ReadInt()));
                    }
                    Actions.Add(new Action(name, tempframes));
                }
                int imgcount = readData.ReadInt();
                ImageByteData = new List<byte[]>();
                for (int z = 0; z < imgcount; z++) {
                    int byteslength = readData.ReadInt();
                    byte[] tempdata = readData.ReadByte(byteslength);
                    ImageByteData.Add(tempdata);
                    ValidateFileContains(tempdata);
                }
            }
        }

        /// <summary>
        /// Reads the layout that SaveDataToByteArray writes, where the background and parts are MD5
        /// strings instead of bytes. The background name and part MD5s are read into locals only,
        /// so Actions is filled but ImageByteData and BGImageData stay as they were.
        /// </summary>
        public void InitOAFXData(ReadData readData) {
            Header = readData.ReadByte(6);
            HeaderText = System.Text.Encoding.Default.GetString(Header);
            if (HeaderText.Contains("ORGA") || HeaderText.Contains("OAIF")) {
                desccount = readData.ReadInt();
                Description = new System.Collections.Hashtable();
                for (int i = 0; i < desccount; i++) {
                    Description.Add(readData.ReadString(), readData.ReadString());
                }
                Name = readData.ReadString();
                string lmdfileName = readData.ReadString();
                int actioncount = readData.ReadInt();
                Actions = new List<Action>();
                for (int i = 0; i < actioncount; i++) {
                    string name = readData.ReadString();
                    int framecount = readData.ReadInt();
                    List<Frame> tempframes = new List<Frame>();
                    for (int f = 0; f < framecount; f++) {
                        tempframes.Add(new Frame(readData.ReadInt(), readData.ReadInt()));
                    }
                    Actions.Add(new Action(name, tempframes));
                }
                int partsCount = readData.ReadInt();
                List<string> partMd5List = new List<string>();
                for (int i = 0; i < partsCount; i++) {
                    partMd5List.Add(readData.ReadString());
                }
            }
        }

        public void InitOAFData(string filePath) {
            ReadData readData = new ReadData(filePath);
            InitOAFData(readData);
        }

        public void InitOAFData() {
            if (string.IsNullOrEmpty(initFileName)) return;
            ReadData readData = new ReadData(initFileName);
            InitOAFData(readData);
        }
        /// <summary>
        /// Unlike the path-based overloads, a byte array is read as the MD5-based layout.
        /// </summary>
        public void InitOAFData(byte[] fileArr) {
            ReadData readData = new ReadData(fileArr);
            InitOAFXData(readData);
        }
        #endregion
        #region 动作数据编辑方法
        /// <summary>
        /// Builds one action with one frame per part. A part whose bytes already exist in
        /// ImageByteData reuses that index; otherwise the part is appended. For example, with three
        /// stored images and a new part, the part goes to index 3 and its frame gets Dataindex 3.
        /// _framesWait must have at least as many entries as _partsByte.
        /// </summary>
        public void AddAction(string _name, List<byte[]> _partsByte, List<int> _framesWait) {
            if (ImageByteData == null)
                ImageByteData = new List<byte[]>();
            List<Frame> tempframe = new List<Frame>();
            for (int i = 0; i < _partsByte.Count; i++) {
                if (DataStructure.Root.DataEffect.FindBytesIndexInByteList(ImageByteData, _partsByte[i]) != -1)
                    tempframe.Add(new Frame(_framesWait[i], DataStructure.Root.DataEffect.FindBytesIndexInByteList(ImageByteData, _partsByte[i])));
                else {
                    ImageByteData.Add(_partsByte[i]);
                    tempframe.Add(new Frame(_framesWait[i], ImageByteData.Count - 1));
                }
            }
            if (Actions == null) {
                Actions = new List<Action>();
            }
            Actions.Add(new Action(_name, tempframe));
        }
        /// <summary>
        /// Requires Actions to exist and _actionIndex to be in range. With isSelect set, it
        /// replaces the frame at position count, which must already exist. Otherwise it appends a
        /// frame. Either way, the picture is deduplicated against ImageByteData as in AddAction.
        /// </summary>
        public void AddFrame(int _actionIndex, int _frame, byte[] _bitmapByte, bool isSelect = false, int count = 0) {
            if (ImageByteData == null)
                ImageByteData = new List<byte[]>();
            int temp = DataStructure.Root.DataEffect.FindBytesIndexInByteList(ImageByteData, _bitmapByte);
            if (isSelect && Actions[_actionIndex].Frames[count] != null) {
                if (temp != -1)
                    Actions[_actionIndex].Frames[count] = new Frame(_frame, temp);
                else {
                    ImageByteData.Add(_bitmapByte);
                    Actions[_actionIndex].Frames[count] = new Frame(_frame, ImageByteData.Count - 1);
                }
            } else {
                if (temp != -1)
                    Actions[_actionIndex].Frames.Add(new Frame(_frame, temp));
                else {
                    ImageByteData.Add(_bitmapByte);
                    Actions[_actionIndex].Frames.Add(new Frame(_frame, ImageByteData.Count - 1));
                }
            }
        }

        /// <summary>
        /// Rebuilds the buffer in the order InitOAFXData reads it: header, description count and
        /// pairs, name, background MD5, actions with their frames, then the image count followed by
        /// one MD5 string per image. Missing header, description, or name get defaults first, and
        /// these defaults are stored back into the fields.
        /// </summary>
        public void SaveDataToByteArray() {
            oafFileByteList.Clear();
            if (Header == null) {
                Header = System.Text.Encoding.Default.GetBytes("OAIF00");
            }
            // The header bytes are written raw, without a length prefix, which is why the readers
            // take exactly 6 bytes.
            oafFileByteList.AddRange(Header);
            if (Description == null) {
                Description = new System.Collections.Hashtable();
                if (TempVar.uInfo != null && !string.IsNullOrEmpty(TempVar.uInfo.NickName)) {
                    Description.Add("Author", TempVar.uInfo.NickName);
                } else {
                    Description.Add("Author", @"示例工坊");
                }
            }
            WriteData.writeInt(oafFileByteList, Description.Count);
            // Pairs are written in the Hashtable's enumeration order, so the order can differ from
            // the order in which they were read.
            foreach (var item in Description.Keys) {
                WriteData.writeString(oafFileByteList, item.ToString());
                WriteData.writeString(oafFileByteList, Description[item].ToString());
            }
            if (string.IsNullOrEmpty(Name)) {
                Name = @"示例工坊";
            }
            WriteData.writeString(oafFileByteList, Name);
            // Writes the background's MD5, or an empty string when there is no background.
            ValidateFileContains(BGImageData);
            // The reader takes every count, so an absent list is written as a count of 0.
            WriteData.writeInt(oafFileByteList, Actions != null ? Actions.Count : 0);
            if (Actions != null && Actions.Count > 0) {
                foreach (var item in Actions) {
                    WriteData.writeString(oafFileByteList, item.Name);
                    WriteData.writeInt(oafFileByteList, item.Frames != null ? item.Frames.Count : 0);
                    if (item.Frames != null) {
                        foreach (var subitem in item.Frames) {
                            WriteData.writeInt(oafFileByteList, subitem.Waitframe);
                            WriteData.writeInt(oafFileByteList, subitem.Dataindex);
                        }
                    }
                }
            }
            WriteData.writeInt(oafFileByteList, ImageByteData != null ? ImageByteData.Count : 0);
            if (ImageByteData != null) {
                for (int i = 0; i < ImageByteData.Count; i++) {
                    // Each image contributes only its MD5 string here, and unknown images are
                    // uploaded in the background.
                    ValidateFileContains(ImageByteData[i]);
                }
            }
        }

        /// <summary>
        /// Asks the signing endpoint about the MD5 and name. A null reply or ret "0" gives false,
        /// and ret "2" gives true without sending any data. Any other ret uses the returned bucket,
        /// object name, signature, and date to put the bytes, and the result of that put is
        /// returned.
        /// </summary>
        private bool UploadFile(string name, string md5, byte[] data) {

            // TempVar.uInfo is dereferenced without a check; when it is null, the exception
            // reaches RealValidataFile's catch and no upload happens.
            System.Collections.Hashtable hashTable = RENVALOR.Utils.FetchUrlAsHash(RENVALOR.OSS.MiniOSS.API_BASE_URL + @"o_req_put_sign.php?op=3&sessionid=" + TempVar.uInfo.SessionId + "&content_md5=" + md5 + @"&filename=" + RENVALOR.Utils.HexEncode(name) + @"&shared=" + 1);
            if (hashTable == null) return false;
            string ret = (string)hashTable["ret"];
            if (ret == "0") return false;
            if (ret == "2") return true;
            string bucketName = (string)hashTable["bucketname"];
            string objectName = (string)hashTable["objectname"];
            string sign = (string)hashTable["sign"];
            string date = (string)hashTable["date"];

            if (!RENVALOR.OSS.MiniOSS.put_object(bucketName, objectName, data, sign, date, null, null, null))
                return false;
            return true;
        }
        #endregion
        #endregion
	}

    /// <summary>
    /// Records one uploaded picture by name, MD5, and size. As built in RealValidataFile, the name
    /// and MD5 are the same string.
    /// </summary>
    [Serializable]
    public class OAFPartFileInfo
    {
        private string _fileName;
        private string _fileMd5;
        private int _fileSize;

        public OAFPartFileInfo() { }
        public OAFPartFileInfo(string name,string md5,int length)
        {
            fileName = name;
            fileMd5 = md5;
            fileSize = length;
        }
        public string fileName { get { return _fileName; } set { _fileName = value; } }
        public string fileMd5 { get { return _fileMd5; } set { _fileMd5 = value; } }
        public int fileSize { get { return _fileSize; } set { _fileSize = value; } }
        
        /// <summary>
        /// Serializes in the order name, size, MD5, which differs from the constructor's argument
        /// order.
        /// </summary>
        public byte[] writeData()
        {
            List<byte> temp=new List<byte>();
            WriteData.writeString(temp,fileName);
            WriteData.writeInt(temp,fileSize);
            WriteData.writeString(temp,fileMd5);
            return WriteData.listToByte(temp);
        }
    }

}
