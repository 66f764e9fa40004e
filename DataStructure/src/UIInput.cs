/*
 * Holds a UI layout package and converts it to a byte block and back: its name, a background image
 * as raw bytes, its size, system settings, a resource entry list and three sets of game variables.
 * The system settings go through WriteData.ObjectToBytes and BytesToObject instead of a
 * field-by-field writer, while the other parts use count-prefixed blocks. The reader treats the
 * variable sets as optional, but writeData always writes them.
 */
using System;
using System.Collections.Generic;

namespace DataStructure
{

	/// <summary>
	/// Ui-输入.在文件中的组成部分.
	/// </summary>
	[Serializable]
	public class UIInput{
		/// <summary>
		/// ui布局的名字
		/// </summary>
		string uiName;
		/// <summary>
		/// 背景图片的二进制信息.
		/// </summary>
		byte[] bitmap;
		int width;
		int height;
		/// <summary>
		/// 系统信息
		/// </summary>
		SystemData sys;
		/// <summary>
		/// 支持资源文件列表.
		/// </summary>
		List<FileItem> files;
		/// <summary>
		/// 全局变量（数字，字符）
		/// </summary>
		GameVar gameVar;
		GameVar gameVarEx;
		GameStr gameStr;

		public string UiName {
			get {
				return uiName;
			}
			set {
				uiName = value;
			}
		}

		public byte[] Bitmap {
			get {
				return bitmap;
			}
			set {
				bitmap = value;
			}
		}

		public int Width {
			get {
				return width;
			}
			set {
				width = value;
			}
		}

		public int Height {
			get {
				return height;
			}
			set {
				height = value;
			}
		}

		public SystemData Sys {
			get {
				return sys;
			}
			set {
				sys = value;
			}
		}

		public List<FileItem> Files {
			get {
				return files;
			}
			set {
				files = value;
			}
		}

		public GameVar GameVar {
			get {
				return gameVar;
			}
			set {
				gameVar = value;
			}
		}

		public GameVar GameVarEx {
			get {
				return gameVarEx;
			}
			set {
				gameVarEx = value;
			}
		}

		public GameStr GameStr {
			get {
				return gameStr;
			}
			set {
				gameStr = value;
			}
		}

		public UIInput ()
		{
		}

		public UIInput (ReadData read)
		{
			
			uiName = read.ReadString ();
			// The image is stored as its byte count followed by the raw bytes, matching the two
			// steps in writeData.
			bitmap = read.ReadByte (read.ReadInt ());
			width = read.ReadInt ();
			height = read.ReadInt ();
			byte[] sysbyte = read.ReadByte (read.ReadInt ());
			// BytesToObject runs twice on the same bytes: a null result leaves sys null, otherwise
			// the second result is cast to SystemData.
			if (null == WriteData.BytesToObject (sysbyte)) {
				sys = null;
			} else {
				sys = (SystemData)WriteData.BytesToObject (sysbyte);
			}

			Files = new List<FileItem> ();
			int lenFile = read.ReadInt ();
			for (int i = 0; i < lenFile; i++) {
				Files.Add (new FileItem (read.ReadObj (read.ReadInt ())));
			}
			//判断读取是否结束
			if (!read.isReadEnd ()) {
				gameVar = new GameVar (read.ReadObj (read.ReadInt ()));
				gameVarEx = new GameVar (read.ReadObj (read.ReadInt ()));
				gameStr = new GameStr (read.ReadObj (read.ReadInt ()));
			}
		}

		/// <summary>
		/// 写数据.
		/// </summary>
		/// <returns>The data.</returns>
		public byte[] writeData(){
			List<byte> byteS = new List<byte> ();
			WriteData.writeString (byteS, uiName, -1);
			//背景图片
			WriteData.writeInt(byteS, bitmap.Length, -1);
			byteS.AddRange (bitmap);
			WriteData.writeInt (byteS, width, -1);
			WriteData.writeInt (byteS, height, -1);
			//系统信息
			byte[] sysbyte = WriteData.ObjectToBytes (sys);
			WriteData.writeInt (byteS, sysbyte.Length, -1);
			byteS.AddRange (sysbyte);
			//支持资源列表
			WriteData.writeInt (byteS, Files.Count,-1);
			for (int i = 0; i < Files.Count; i++) {
				byteS.AddRange (Files [i].writeData());
			}

			//游戏中用到的全局变量
			byteS.AddRange (gameVar.writeData ());
			byteS.AddRange (gameVarEx.writeData ());
			byteS.AddRange (gameStr.writeData ());
			WriteData.writeInt (byteS, byteS.Count, 0);
			return WriteData.listToByte (byteS);
		}

		/// <summary>
		/// UIInput内部的文件类
		/// </summary>
		public class FileItem{
			/// <summary>
			/// 名字.
			/// </summary>
			public string name;
			/// <summary>
			/// 长度.
			/// </summary>
			public long length;
			/// <summary>
			/// 文件起始地址.
			/// </summary>
			public long point;
			public FileItem(string name, long l, long p){
				this.name = name;
				this.length = l;
				this.point = p;
			}
			/// <summary>
			/// Reads the name and then two longs, the order writeData uses.
			/// </summary>
			public FileItem(ReadData read){
				name = read.ReadString ();
				length = read.ReadLong ();
				point = read.ReadLong ();
			}
			public byte[] writeData(){
				List<byte> byteS = new List<byte> ();

				WriteData.writeString (byteS, name, -1);
				WriteData.writeLong (byteS, length, -1);
				WriteData.writeLong (byteS, point, -1);

				// The byte count closes the entry so that the UIInput reader can take it with
				// ReadObj(ReadInt()).
				WriteData.writeInt (byteS, byteS.Count, 0);
				return WriteData.listToByte (byteS);
			}

		}
	}
}
