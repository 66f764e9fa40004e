/*
 * Holds the title screen setup (logo flag and picture, title picture, background music, a
 * text-drawing flag and button positions) and converts it to a byte block and back. writeData and
 * the ReadData constructor share one field order, with nested FileName, MusicItem and
 * AvgButtonIndex blocks read through their count prefixes.
 */
using System;
using System.Collections.Generic;
namespace DataStructure
{
	[Serializable]
	public class Title
	{
		/// <summary>
		/// Logo标志.
		/// </summary>
		bool isLogo;
		/// <summary>
		/// logo索引.
		/// </summary>
		FileName logoPic;
		/// <summary>
		/// 标题图片.
		/// </summary>
		FileName titlePic;
		/// <summary>
		/// 标题音乐
		/// </summary>
		MusicItem titleBGM;

		bool isDrawText;
		/// <summary>
		/// 按钮展示.
		/// </summary>
		AvgButton[] buttons;
		AvgButtonIndex[] buttonsEx;
		int[] bIndex;

		public AvgButtonIndex[] ButtonsEx {
			get {
				return buttonsEx;
			}
			set {
				buttonsEx = value;
			}
		}

		public int[] BIndex {
			get {
				return bIndex;
			}
			set {
				bIndex = value;
			}
		}

		public bool IsLogo {
			get {
				return isLogo;
			}
			set {
				isLogo = value;
			}
		}
			

		public FileName LogoPic {
			get {
				return logoPic;
			}
			set {
				logoPic = value;
			}
		}

		public bool IsDrawText {
			get {
				return isDrawText;
			}
			set {
				isDrawText = value;
			}
		}
			

		public FileName TitlePic {
			get {
				return titlePic;
			}
			set {
				titlePic = value;
			}
		}

		public MusicItem TitleBGM {
			get {
				return titleBGM;
			}
			set {
				titleBGM = value;
			}
		}

		public AvgButton[] Buttons {
			get {
				return buttons;
			}
			set {
				buttons = value;
			}
		}

		public Title (AvgButton[] btn)
		{
			isLogo = true;
			logoPic = new FileName(FileName.DEF_TYPE, "");
			titlePic = new FileName(FileName.DEF_TYPE, "/1/1.png");
			titleBGM = new MusicItem (new FileName (FileName.DEF_TYPE, ""), 80);
			this.buttons = btn;
			isDrawText = true;
			// Six fixed index values are paired with buttons[0] through buttons[5], so btn must
			// hold at least six entries. BIndex and bIndex are the same field.
			BIndex = new int[]{2, 3, 4, 5, 6, 7};
			buttonsEx = new AvgButtonIndex[BIndex.Length];
			for(int i = 0; i < bIndex.Length; i++){
				buttonsEx[i] = new AvgButtonIndex (bIndex [i], buttons [i].X, buttons [i].Y);
			}
		}

		/// <summary>
		/// isDrawText is read before the music block because writeData writes it there, even though
		/// the fields declare it after titleBGM.
		/// </summary>
		public Title (ReadData read)
		{
			isLogo = read.ReadBool ();
			logoPic = new FileName (read.ReadObj (read.ReadInt ()));
			titlePic = new FileName (read.ReadObj (read.ReadInt ()));
			isDrawText = read.ReadBool ();
			titleBGM = new MusicItem (read.ReadObj (read.ReadInt ()));
			int len = read.ReadInt ();
			buttonsEx = new AvgButtonIndex[len];
			for (int i = 0; i < len; i++) {
				buttonsEx [i] = new AvgButtonIndex (read.ReadObj (read.ReadInt ()));
			}
		}

		/// <summary>
		/// 写入数据.
		/// </summary>
		/// <returns>The data.</returns>
		public byte[] writeData(){
			List<byte> byteS = new List<byte> ();
			WriteData.writeBool (byteS, isLogo, -1);
			byteS.AddRange (logoPic.writeData ());
			byteS.AddRange (titlePic.writeData ());
			WriteData.writeBool (byteS, isDrawText, -1);
			byteS.AddRange (titleBGM.writeData ());


			WriteData.writeInt (byteS, buttonsEx.Length, -1);
			for (int i = 0; i < buttonsEx.Length; i++) {
				byteS.AddRange (buttonsEx [i].writeData ());
			}
			// Count of all preceding bytes, the same closing step as the TalkData and UIInput
			// writers.
			WriteData.writeInt (byteS, byteS.Count, 0);
			return WriteData.listToByte (byteS);
		}
	}
}
