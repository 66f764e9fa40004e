/*
 * Holds the stored settings of one custom UI control and of one text style, and turns each into
 * bytes and back. Each class has a writeData that appends its fields to a byte list through
 * WriteData, and a constructor that reads the same fields from a ReadData in the same order, so
 * the two sides must change together. A control item also carries its event commands, written as a
 * count followed by each command's own bytes. Both writeData methods end by writing the number of
 * bytes gathered so far.
 */
using System.Collections.Generic;

namespace DataStructure
{
	//自定义UI控件
	[System.Serializable]
	public class CustomUIItem
	{
		//触发事件集合
		private List<EventCommand> eventList;
		//颜色(rgb)
		private string color;
		public string Color { get => color; set => color = value; }
		public List<EventCommand> EventList { get => eventList; set => eventList = value; }
		//控件的类型
		private controlType type;
		//是否填入字符串映射索引
		private bool isUserString;
		//图片路径
		private string imagePath1, imagePath2;
		//字符串索引
		private int stringIndex;
		//是否使用变量控制
		private bool isUserVar;
		//坐标(可以是变量索引可以是值)
		private int x, y;
		//是否使用变量(序号)控制
		private bool isUserIndex;
		//索引
		private int index;
		//滑动滚动条(进度条)的时候，滚动条右侧的变量的最大值(为0的时候就是默认100),上限:100(设定的话会变成百分比)
		private int maxVar;
		//控件类型 (the names after each kind are the ones the editor's forms give it)
		public enum controlType
		{
			/// <summary>
			/// Only these first ten names get their own values, 0 to 9. Every later name is an
			/// alias of one of them, so ImageButton is stored as the same int as 按钮 and the alias
			/// name is lost on reload. Reordering these ten changes the meaning of data already
			/// written.
			/// </summary>
			按钮,//目前支持控制开关
			字符串,//目前支持输出所有类型显示/输出数字
			变量,//目前支持编辑数字类型
			图片,//目前支持使用变量来替换
			拖拽条,//滚动条/滑动滚动条（暂不支持）、进度条
			动画,
			圆形进度条,
			check_box,
			Input,
			HotPoint,
			Button = 按钮, button = 按钮, 按键 = 按钮, ImageButton = 按钮, event_button = 按钮, ShineButton = 按钮,
			String = 字符串, Text = 字符串, 文字 = 字符串,
			Var = 变量, 数值 = 变量, 数值滚动文本 = 变量,
			Image = 图片, image = 图片, Pic = 图片, Picture = 图片, Graph = 图片, 自定义图片 = 图片, sImage = 图片,
			Bar = 拖拽条, ValueBar = 拖拽条, valueBar = 拖拽条, 数值条 = 拖拽条, 条状进度条 = 拖拽条,
			animation = 动画,
			Checkbox = check_box, StateButton = check_box
		}
		public controlType Type { get => type; set => type = value; }
		public bool IsUserString { get => isUserString; set => isUserString = value; }
		public string ImagePath1 { get => imagePath1; set => imagePath1 = value; }
		public string ImagePath2 { get => imagePath2; set => imagePath2 = value; }
		public int StringIndex { get => stringIndex; set => stringIndex = value; }
		public bool IsUserVar { get => isUserVar; set => isUserVar = value; }
		public int X { get => x; set => x = value; }
		public int Y { get => y; set => y = value; }
		public bool IsUserIndex { get => isUserIndex; set => isUserIndex = value; }
		public int Index { get => index; set => index = value; }
		public int MaxVar { get => maxVar; set => maxVar = value; }

		public byte[] writeData()
		{
			List<byte> ret = new List<byte>();
			// Events go first: the count, then each EventCommand's bytes back to back. The reader
			// constructor reads the count, then for each event reads an int that it passes to
			// ReadObj.
			WriteData.writeInt(ret, eventList.Count, -1);
			for (int i = 0; i < eventList.Count; i++)
			{
				ret.AddRange(eventList[i].writeData());
			}
			// The type is stored by its int value, so Pic is written as 3.
			WriteData.writeInt(ret, (int)type, -1);
			WriteData.writeBool(ret, isUserString, -1);
			WriteData.writeString(ret, imagePath1, -1);
			WriteData.writeString(ret, imagePath2, -1);
			WriteData.writeInt(ret, stringIndex, -1);
			WriteData.writeBool(ret, isUserVar, -1);
			WriteData.writeInt(ret, x, -1);
			WriteData.writeInt(ret, y, -1);
			WriteData.writeBool(ret, isUserIndex, -1);
			WriteData.writeInt(ret, index, -1);
			WriteData.writeInt(ret, maxVar, -1);
			WriteData.writeString(ret, Color, -1);
			// Closes the record with ret.Count, the byte total of every field above, passed with a
			// position argument of 0 where every other write passes -1. The ReadData constructor
			// reads no such value.
			WriteData.writeInt(ret, ret.Count, 0);
			return WriteData.listToByte(ret);
		}

		/// <summary>
		/// A new item has no events, empty image paths, zero for every number, every flag false,
		/// and white as an "r,g,b" string.
		/// </summary>
		public CustomUIItem(controlType type)
		{
			eventList = new List<EventCommand>();
			this.type = type;
			isUserString = false;
			imagePath1 = "";
			imagePath2 = "";
			stringIndex = 0;
			isUserVar = false;
			x = y = 0;
			isUserIndex = false;
			index = 0;
			maxVar = 0;
			Color = "255,255,255";
		}
		/// <summary>
		/// Reads fields in exactly the order writeData writes them. A field added on one side must
		/// go in the same place on the other, or every later field is misread.
		/// </summary>
		public CustomUIItem(ReadData read)
		{
			eventList = new List<EventCommand>();
			int count = read.ReadInt();
			for (int i = 0; i < count; i++)
			{
				eventList.Add(new EventCommand(read.ReadObj(read.ReadInt())));
			}
			type = (controlType)read.ReadInt();
			isUserString = read.ReadBool();
			imagePath1 = read.ReadString();
			imagePath2 = read.ReadString();
			stringIndex = read.ReadInt();
			isUserVar = read.ReadBool();
			x = read.ReadInt();
			y = read.ReadInt();
			isUserIndex = read.ReadBool();
			index = read.ReadInt();
			maxVar = read.ReadInt();
			Color = read.ReadString();
		}

	}
	/// <summary>
	/// 自定义UI的文本样式
	/// </summary>
	[System.Serializable]
	public class CustomUIFontStyle
	{
		//字体大小
		private int fontSize;
		//字体名字
		private string fontName;
		//字体颜色(rgb)
		private string fontCor;
		public int FontSize { get => fontSize; set => fontSize = value; }
		public string FontName { get => fontName; set => fontName = value; }
		public string FontCor { get => fontCor; set => fontCor = value; }
		public int X { get => x; set => x = value; }
		public int Y { get => y; set => y = value; }
		//坐标(只能是值)
		private int x, y;


		public CustomUIFontStyle()
		{
			fontSize = 30;
			fontName = "黑体";
			fontCor = "0,0,0";
			x = 0; y = 0;
		}
		/// <summary>
		/// Every parameter is optional, yet new CustomUIFontStyle() still picks the parameterless
		/// constructor. Both give size 30, 黑体 and black at (0,0).
		/// </summary>
		public CustomUIFontStyle(int fot = 30, string fontName = "黑体", string cor = "0,0,0", int x = 0, int y = 0)
		{
			this.fontSize = fot;
			this.fontName = fontName;
			this.fontCor = cor;
			this.x = x;
			this.y = y;
		}
		public CustomUIFontStyle(ReadData read)
		{
			fontSize = read.ReadInt();
			fontName = read.ReadString();
			fontCor = read.ReadString();
			x = read.ReadInt();
			y = read.ReadInt();
		}
		public byte[] writeData()
		{
			List<byte> ret = new List<byte>();
			WriteData.writeInt(ret, fontSize, -1);
			WriteData.writeString(ret, fontName, -1);
			WriteData.writeString(ret, fontCor, -1);
			WriteData.writeInt(ret, x, -1);
			WriteData.writeInt(ret, y, -1);
			// As in CustomUIItem, the total of bytes gathered so far is written last with a
			// position argument of 0, after size, name, colour, x and y.
			WriteData.writeInt(ret, ret.Count, 0);
			return WriteData.listToByte(ret);
		}
	}
}
