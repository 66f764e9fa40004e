/*
 * Holds the dialogue screen layout (a text style, a button picture index, a message window and a
 * name window) and turns it into a byte block and back. writeData appends the two ints and then
 * the nested messageWin and nameWin blocks, and the ReadData constructors consume the same fields
 * in the same order, so both sides must change together. Each block closes with its own byte
 * count, written with position argument 0. The coordinate setters clamp values, but constructors
 * assign fields directly.
 */
using System;
using System.Collections.Generic;

namespace DataStructure
{
	
	[Serializable]
	public class TalkData{
		/// <summary>
		/// 文本式样
		/// 0 正常打字机式样 1正常显示 2逐条清除 3逐渐出现 4隔一条清除
		/// </summary>
		int faceStyle;
		//默认按钮索引为16 
		int selectButton;
		messageWin talkWin;
		nameWin nameWinS;
		public messageWin TalkWin {
			get {
				return talkWin;
			}
			set {
				talkWin = value;
			}
		}

		public nameWin NameWinS {
			get {
				return nameWinS;
			}
			set {
				nameWinS = value;
			}
		}

		public int FaceStyle {
			get {
				return faceStyle;
			}
			set {
				faceStyle = value;
			}
		}

		/// <summary>
		/// 模板中可选按钮的图片索引
		/// </summary>
		/// <returns>对话中选择索引.</returns>
		public int SelectPic {
			get {
				return selectButton;
			}
			set {
				selectButton = value;
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="btn">可选按钮数组</param>
		public TalkData(AvgButton[] btn){
			faceStyle = 2;
			selectButton = 16;
			// The name window starts at (20, -35) with offsets (5, 5); nameWin's constructor also
			// turns centering on.
			nameWinS = new nameWin(20, -35, new FileName (FileName.DEF_TYPE, "/1/2.png"), 5, 5);
			// btn is passed on to messageWin, which reads its first five entries, so btn needs at
			// least five buttons.
			talkWin = new messageWin(20, 20, new FileName (FileName.DEF_TYPE, "/1/w.png"),
						5, 28, new FileName (FileName.DEF_TYPE, ""), 10, 10, btn);
		}

		/// <summary>
		/// Reads in the order writeData writes: the two ints, then the message window block, then
		/// the name window block, each fetched with ReadObj using the count read just before it.
		/// </summary>
		public TalkData(ReadData read){
			faceStyle = read.ReadInt ();
			selectButton = read.ReadInt ();
			talkWin = new messageWin (read.ReadObj (read.ReadInt ()));
			nameWinS = new nameWin(read.ReadObj(read.ReadInt()));
		}

		/// <summary>
		/// Writes the data.
		/// </summary>
		/// <returns>The data.</returns>
		public byte[] writeData(){
			List<byte> byteS = new List<byte> ();
			WriteData.writeInt (byteS, faceStyle, -1);
			WriteData.writeInt (byteS, selectButton, -1);
			byteS.AddRange (talkWin.writeData ());
			byteS.AddRange (nameWinS.writeData ());
			// The count is taken before it is added, so it covers only the preceding bytes. It
			// uses position argument 0 rather than the -1 used for fields, and readers take the
			// block back with ReadObj(ReadInt()).
			WriteData.writeInt (byteS, byteS.Count, 0);
			return WriteData.listToByte (byteS);
		}

		//内部伪数据类
		[Serializable]
		public class messageWin{
			int x;
			int y;

			FileName backPic;   
			FileName facePic;

			int f_x;
			int f_y;
			/// <summary>
			/// 对话背景窗口坐标
			/// </summary>
			int p_x1;
			int p_y1;
			int p_viewW;
			int p_viewH;

			AvgButton[] buttons;
			AvgButtonIndex[] buttonsEx;
			int[] bIndex;

			/// <summary>
			/// Arguments go straight into fields, so the setter clamping does not apply here. p_x
			/// and p_y become p_x1 and p_y1, and the view size starts at 0 by 0.
			/// </summary>
			public messageWin(int x, int y, FileName backPic,
					int p_x, int p_y, FileName facePic,
					int f_x, int f_y, AvgButton[] btn){
				this.x = x;
				this.y = y;
				this.backPic = backPic;
				this.facePic = facePic;
				this.f_x = f_x;
				this.f_y = f_y;
				this.p_x1 = p_x;
				this.p_y1 = p_y;

				p_viewW = 0;
				p_viewH = 0;
				buttons = btn;
				// Five fixed index values. The loop pairs bIndex[i] with the position of
				// buttons[i], so a btn shorter than five throws, and a null btn throws at the
				// first access.
				bIndex = new int[]{9, 10, 11, 12, 13};
				buttonsEx = new AvgButtonIndex[bIndex.Length];
				for(int i = 0; i < bIndex.Length; i++){
					buttonsEx[i] = new AvgButtonIndex (bIndex [i], buttons [i].X, buttons [i].Y);
				}
			}

			/// <summary>
			/// Follows writeData's order, which interleaves p_x1, p_viewW, p_y1, p_viewH; the
			/// button pairs come back as a counted list of AvgButtonIndex blocks.
			/// </summary>
			public messageWin(ReadData read){
				x = read.ReadInt ();
				y = read.ReadInt ();
				backPic = new FileName (read.ReadObj (read.ReadInt ()));
				facePic = new FileName (read.ReadObj (read.ReadInt ()));
				f_x = read.ReadInt ();
				f_y = read.ReadInt ();
				p_x1 = read.ReadInt ();
				p_viewW = read.ReadInt ();
				p_y1 = read.ReadInt ();
				p_viewH = read.ReadInt ();
	
				int len = read.ReadInt ();
				buttonsEx = new AvgButtonIndex[len];
				for (int i = 0; i < len; i++) {
					buttonsEx [i] = new AvgButtonIndex (read.ReadObj (read.ReadInt ()));
				}
			}
			public int X
			{
				get{
					return x;
				}
				set{
					// Clamps to -2000..2000: 2500 stores 2000, -3000 stores -2000, 150 stores 150.
					// Y, F_x, F_y, P_x1 and P_y1 use the same rule.
					if (value > 2000) {
						x = 2000;
					} else if(value < -2000){
						x = -2000;
					}else
						x = value;
				}
			}
			public int Y
			{
				get{
					return y;
				}
				set{
					if (value > 2000) {
						y = 2000;
					} else if(value < -2000){
						y = -2000;
					}else
						y = value;
				}
			}

			public FileName FacePic {
				get {
					return facePic;
				}
				set {
					facePic = value;
				}
			}

			public int F_y {
				get {
					return f_y;
				}
				set {
					if (value > 2000) {
						f_y = 2000;
					} else if(value < -2000){
						f_y = -2000;
					}else
						f_y = value;
				}
			}

			public int F_x {
				get {
					return f_x;
				}
				set {
					if (value > 2000) {
						f_x = 2000;
					} else if(value < -2000){
						f_x = -2000;
					}else
						f_x = value;
				}
			}

			public FileName BackPic {
				get {
					return backPic;
				}
				set {
					backPic = value;
				}
			}

			public int P_x1 {
				get {
					return p_x1;
				}
				set {
					if (value > 2000) {
						p_x1 = 2000;
					} else if(value < -2000){
						p_x1 = -2000;
					}else
						p_x1 = value;
				}
			}

			public int P_y1 {
				get {
					return p_y1;
				}
				set {
					
					if (value > 2000) {
						p_y1 = 2000;
					} else if(value < -2000){
						p_y1 = -2000;
					}else
						p_y1 = value;
				}
			}

			public int P_viewW {
				get {
					return p_viewW;
				}
				set {
					// Width has a narrower bound of -960..960, so 1280 stores 960.
					if (value > 960) {
						p_viewW = 960;
					} else if(value < -960){
						p_viewW = -960;
					}else
						p_viewW = value;
				}
			}

			public int P_viewH {
				get {
					return p_viewH;
				}
				set {
					// Height is clamped to -540..540, so 600 stores 540.
					if (value > 540) {
						p_viewH = 540;
					} else if(value < -540){
						p_viewH = -540;
					}else
						p_viewH = value;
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
			/// <summary>
			/// 写入数据
			/// </summary>
			/// <returns>数据.</returns>
			public byte[] writeData(){
				List<byte> byteS = new List<byte> ();
				WriteData.writeInt (byteS, x, -1);
				WriteData.writeInt (byteS, y, -1);

				byteS.AddRange (backPic.writeData ());
				byteS.AddRange (facePic.writeData ());
				WriteData.writeInt (byteS, f_x, -1);
				WriteData.writeInt (byteS, f_y, -1);
				WriteData.writeInt (byteS, p_x1, -1);
				WriteData.writeInt (byteS, p_viewW, -1);
				WriteData.writeInt (byteS, p_y1, -1);
				WriteData.writeInt (byteS, p_viewH, -1);
				// The count comes before the blocks so the reader knows how many to read; an empty
				// array writes just 0.
				WriteData.writeInt (byteS, buttonsEx.Length, -1);
				for (int i = 0; i < buttonsEx.Length; i++) {
					byteS.AddRange (buttonsEx [i].writeData ());
				}
				WriteData.writeInt (byteS, byteS.Count, 0);
				return WriteData.listToByte (byteS);
			}
		}
		//内部伪数据类
		[Serializable]
		public class nameWin{
			/// <summary>
			/// 名称的坐标
			/// </summary>
			int x;
			int y;
			FileName backPic;
			int p_x;
			int p_y;
			/// <summary>
			/// 是否根据文本长度居中
			/// </summary>
			bool isCenter;

			public bool IsCenter {
				get {
					return isCenter;
				}
				set {
					isCenter = value;
				}
			}

			public int Y {
				get {
					return y;
				}
				set {
					if (value > 2000) {
						y = 2000;
					} else if(value < -2000){
						y = -2000;
					}else
						y = value;
				}
			}

			public int X {
				get {
					return x;
				}
				set {
					if (value > 2000) {
						x = 2000;
					} else if(value < -2000){
						x = -2000;
					}else
						x = value;
				}
			}

			public FileName BackPic {
				get {
					return backPic;
				}
				set {
					backPic = value;
				}
			}

			/// <summary>
			/// Unlike X and Y, these offsets are not clamped.
			/// </summary>
			public int P_y {
				get {
					return p_y;
				}
				set {
					p_y = value;
				}
			}

			public int P_x {
				get {
					return p_x;
				}
				set {
					p_x = value;
				}
			}

			/// <summary>
			/// Centering defaults to true; the fields are set directly, bypassing the setter
			/// clamping.
			/// </summary>
			public nameWin(int x, int y, FileName backPic, int pX, int pY)
			{	
				this.x = x;
				this.y = y;
				this.backPic = backPic;
				this.p_x = pX;
				this.p_y = pY;
				isCenter = true;
			}

			/// <summary>
			/// Order is x, y, background block, isCenter, p_x, p_y, matching writeData; the bool
			/// sits between the picture block and the offsets.
			/// </summary>
			public nameWin(ReadData read){		
				x = read.ReadInt ();
				y = read.ReadInt ();
				backPic = new FileName (read.ReadObj (read.ReadInt ()));
				isCenter = read.ReadBool ();
				p_x = read.ReadInt ();
				p_y = read.ReadInt ();
			}

			public byte[] writeData(){
				List<byte> byteS = new List<byte> ();
				WriteData.writeInt (byteS, x, -1);
				WriteData.writeInt (byteS, Y, -1);
				byteS.AddRange (backPic.writeData ());
				WriteData.writeBool (byteS, isCenter, -1);
				WriteData.writeInt (byteS, p_x, -1);
				WriteData.writeInt (byteS, P_y, -1);
				WriteData.writeInt (byteS, byteS.Count, 0);
				return WriteData.listToByte (byteS);
			}
		}
	}
}
