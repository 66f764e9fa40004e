/*
 * Defines serializable data for three editor features: the layout and styles of a favour screen, a
 * typed resource reference, and a floating button with its events and state images. PersonFavour
 * is plain data whose constructor fills every style and list, so nothing in it starts null.
 * FileName and FloatButtonData also turn themselves into bytes through WriteData and rebuild
 * themselves from a ReadData, and each read constructor must take its fields in the same order
 * that its writeData emits them.
 */
using System;
using System.Collections.Generic;

namespace DataStructure
{


    //好感度显示
    [Serializable]
    public class PersonFavour
    {
		private CustomUIImageStyle _backImage;                           //背景样式
		private CustomUIImageStyle _extractImage;                        //显示好感度物品样式
		private CustomUIImageStyle _extractName;                        //显示好感度物品样式
		private List<CustomUIImageStyle> _faceImageList;                  //人物头像选项列表
		private List<CustomUIImageStyle> _faceShowList;                  //人物头像选项列表
		private List<CustomUIImageStyle> _faceNameList;                  //人物头像选项列表
		private CustomUIImageStyle _selectImage;                         //选中的人物
		private CustomUIImageStyle _extractBackImage;                    //每一项的人物背景图片
		private CustomUIImageStyle _extractDrogImage;                    //每一项的拖动图片
		private CustomUIImageStyle _extractFavourValue;                  //每一项的某人物的好感度图片
		private CustomUIImageStyle _closeButtonImage;                    //关闭按钮
		private List<PersonFavourItem> _personFavoutList;                //好感度列表人物控制表


		/// <summary>
		/// These layout numbers are only stored; nothing in this class ties MaxFaceCount or
		/// FaceColumnCount to how many entries FaceImageList, FaceShowList or FaceNameList hold.
		/// </summary>
		private int _maxFaceCount;                            //最多几个人物
		private int _faceColumnCount;                         //按钮一行几列
		private int _rowSpacing;                       //上下间距
		private int _columnSpacing;                    //左右间距
		private int _faceStartX;                       //第一个人物图片的x
		private int _faceStartY;                       //第一个人物图片的y

		private int _faceSelectX;                      //选中人物的x
		private int _faceSelectY;                      //选中人物的y
		/// <summary>
		/// FavourValueX/Y and FavourNameX/Y are not set by the constructor, so they start at 0 like
		/// FaceSelectX and FaceSelectY.
		/// </summary>
		private int _favourValueX;                     //要显示好感度的x坐标
		private int _favourValueY;                     //要显示好感度的y坐标
		private int _favourNameX;                      //要显示好感度的x坐标
		private int _favourNameY;                      //要显示好感度的y坐标
		private byte[] _favourNameColor;               //好感度的颜色
		private byte[] _favourValueColor;                   


		public CustomUIImageStyle BackImage
		{
			set
			{
				_backImage = value;
			}
			get
			{
				return _backImage;
			}
		}

		public CustomUIImageStyle ExtractImage
		{
			set
			{
				_extractImage = value;
			}
			get
			{
				return _extractImage;
			}
		}

		public CustomUIImageStyle ExtractName
		{
			set
			{
				_extractName = value;
			}
			get
			{
				return _extractName;
			}
		}

		public List<CustomUIImageStyle> FaceImageList
		{
			set
			{
				_faceImageList = value;
			}
			get
			{
				return _faceImageList;
			}
		}

		public List<CustomUIImageStyle> FaceShowList
		{
			set
			{
				_faceShowList = value;
			}
			get
			{
				return _faceShowList;
			}
		}

		public List<CustomUIImageStyle> FaceNameList
		{
			set
			{
				_faceNameList = value;
			}
			get
			{
				return _faceNameList;
			}
		}

		public CustomUIImageStyle SelectImage
		{
			set
			{
				_selectImage = value;
			}
			get
			{
				return _selectImage;
			}
		}

		public CustomUIImageStyle ExtractBackImage
		{
			set
			{
				_extractBackImage = value;
			}
			get
			{
				return _extractBackImage;
			}
		}

		public CustomUIImageStyle ExtractDrogImage
		{
			set
			{
				_extractDrogImage = value;
			}
			get
			{
				return _extractDrogImage;
			}
		}

		public CustomUIImageStyle ExtractFavourValue
		{
			set
			{
				_extractFavourValue = value;
			}
			get
			{
				return _extractFavourValue;
			}
		}

		public CustomUIImageStyle CloseButtonImage
		{
			set
			{
				_closeButtonImage = value;
			}
			get
			{
				return _closeButtonImage;
			}
		}

		public List<PersonFavourItem> PersonFavoutList
		{
			set
			{
				_personFavoutList = value;
			}
			get
			{
				return _personFavoutList;
			}
		}


		/// <summary>
		/// Every style object and list is created here, so a new PersonFavour can be read without
		/// null checks, and each of the two color arrays gets four bytes.
		/// </summary>
		public PersonFavour()
		{
			_backImage = new CustomUIImageStyle();
			_extractImage = new CustomUIImageStyle();
			_extractName = new CustomUIImageStyle();
			_faceImageList = new List<CustomUIImageStyle>();
			_faceShowList = new List<CustomUIImageStyle>();
			_faceNameList = new List<CustomUIImageStyle>();
			_selectImage = new CustomUIImageStyle();
			_extractBackImage = new CustomUIImageStyle();
			_extractDrogImage = new CustomUIImageStyle();
			_extractFavourValue = new CustomUIImageStyle();
			_closeButtonImage = new CustomUIImageStyle();
			_personFavoutList = new List<PersonFavourItem>();
			_favourNameColor = new byte[4] { 255, 255, 0, 0 };
			_favourValueColor = new byte[4] { 255, 0, 0, 0 };

			_maxFaceCount = 6;
			_faceColumnCount = 3;
			_rowSpacing = 8;
			_columnSpacing = 8;
			_faceStartX = 428;
			_faceStartY = 36;
			_faceSelectX = 0;
			_faceSelectY = 0;
		}

		/// <summary>
		/// The setter stores whatever array it is given, with no length check and no null
		/// replacement, unlike MallResourceModel.File.
		/// </summary>
		public byte[] FavourNameColor
		{
			set
			{
				_favourNameColor = value;
			}
			get
			{
				return _favourNameColor;
			}
		}

		public byte[] FavourValueColor
		{
			set
			{
				_favourValueColor = value;
			}
			get
			{
				return _favourValueColor;
			}
		}

		public int MaxFaceCount
		{
			set
			{
				_maxFaceCount = value;
			}
			get
			{
				return _maxFaceCount;
			}
		}

		public int FaceColumnCount
		{
			set
			{
				_faceColumnCount = value;
			}
			get
			{
				return _faceColumnCount;
			}
		}

		public int RowSpacing
		{
			set
			{
				_rowSpacing = value;
			}
			get
			{
				return _rowSpacing;
			}
		}

		public int ColumnSpacing
		{
			set
			{
				_columnSpacing = value;
			}
			get
			{
				return _columnSpacing;
			}
		}

		public int FaceStartX
		{
			set
			{
				_faceStartX = value;
			}
			get
			{
				return _faceStartX;
			}
		}
		public int FaceStartY
		{
			set
			{
				_faceStartY = value;
			}
			get
			{
				return _faceStartY;
			}
		}

		public int FaceSelectX
		{
			set
			{
				_faceSelectX = value;
			}
			get
			{
				return _faceSelectX;
			}
		}

		public int FaceSelectY
		{
			set
			{
				_faceSelectY = value;
			}
			get
			{
				return _faceSelectY;
			}
		}

		public int FavourValueX
		{
			set
			{
				_favourValueX = value;
			}
			get
			{
				return _favourValueX;
			}
		}

		public int FavourValueY
		{
			set
			{
				_favourValueY = value;
			}
			get
			{
				return _favourValueY;
			}
		}
		public int FavourNameX
		{
			set
			{
				_favourNameX = value;
			}
			get
			{
				return _favourNameX;
			}
		}

		public int FavourNameY
		{
			set
			{
				_favourNameY = value;
			}
			get
			{
				return _favourNameY;
			}
		}

	}
    //人物资源的类型和地址
    [Serializable]
    public class FileName
    {
        //资源类型 显示设置页面里面分了素材库
        /// <summary>
        /// 素材库
        /// 网盘
        /// web and game name the online material library; the editor's other names are the
        /// project's own files, which take the default type.
        /// </summary>
        [Serializable]
        public enum typeF
        {
            /// <summary>
            /// Every name below is an alias of one of these two values, so the enum has just two
            /// distinct values: a value of 1 compares equal to 素材库, web and game alike, and 2
            /// compares equal to 网盘 and all the rest.
            /// </summary>
            素材库 = 1,
            网盘 = 2,
            web = 素材库, game = 素材库,
            DEFAULT = 网盘, other = 网盘, sys = 网盘, UIC = 网盘, Graphics = 网盘, Image = 网盘, Button = 网盘, 按钮选项 = 网盘
        }

        /// <summary>
        /// Shared static default; typeF.网盘 is the same value as DEFAULT and the other aliases of 2.
        /// </summary>
        public static typeF DEF_TYPE = typeF.网盘;
        public typeF type;//资源类型
        public string name;//资源地址

        public FileName(typeF t, string n)
        {
            type = t;
            name = n;
        }
        /// <summary>
        /// Reads type as an int and then the name, the same order writeData writes them; the cast
        /// accepts any int, so a stored value other than 1 or 2 becomes an unnamed typeF rather
        /// than an error.
        /// </summary>
        public FileName(ReadData read)
        {
            type = (typeF)read.ReadInt();
            name = read.ReadString();
        }
        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            WriteData.writeInt(list, (int)type, -1);
            WriteData.writeString(list, name, -1);
            // At this point list.Count is the byte size of type and name together; it is written
            // with 0 as the last argument where the two writes above pass -1, and the read
            // constructor takes only type and name, so whoever reads this record must handle that
            // count itself.
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }
    }

    //浮动按钮数据
    [Serializable]
    public class FloatButtonData
    {
        public int X;                                    //默认插件编辑器打开时坐标位置
        public int Y;
        public string Name;
        public List<FloatButtonElementData> ElementList; //每个按钮状态下的图片信息
        public List<EventCommand> EventList;           //自定义事件集合


        /// <summary>
        /// With empty lists, a position of 0,0 and an empty name, a new button passed to writeData
        /// yields event count 0, X 0, Y 0, the empty name and element count 0.
        /// </summary>
        public FloatButtonData()
        {
            ElementList = new List<FloatButtonElementData>();
            EventList = new List<EventCommand>();
            X = 0;
            Y = 0;
            Name = "";
            ElementList = new List<FloatButtonElementData>();
            EventList = new List<EventCommand>();
        }
        public FloatButtonData(ReadData read)
        {
            ElementList = new List<FloatButtonElementData>();
            EventList = new List<EventCommand>();
            EventList = new List<EventCommand>();
            // listElementLen holds the event count that writeData puts first.
            int listElementLen = read.ReadInt();
            for (int i = 0; i < listElementLen; i++)
            {
                // An int is read and handed to ReadObj before each EventCommand is built, while
                // writeData appends each event's bytes with no extra prefix, so
                // EventCommand.writeData output must itself start with the int this read expects.
                EventList.Add(new EventCommand(read.ReadObj(read.ReadInt())));
            }
            // After the events come X, Y and Name, then the element count and each element, which
            // FloatButtonElementData reads from the same stream; this is the exact order of
            // writeData below.
            X = read.ReadInt();
            Y = read.ReadInt();
            Name = read.ReadString();
            ElementList = new List<FloatButtonElementData>();
            int elementLen = read.ReadInt();
            for (int i = 0; i < elementLen; i++)
            {
                ElementList.Add(new FloatButtonElementData(read));
            }
        }

        /// <summary>
        /// Field order here is the contract with the ReadData constructor above: event count, event
        /// bytes, X, Y, Name, element count, element bytes; changing one side without the other
        /// misreads everything after the change.
        /// </summary>
        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            WriteData.writeInt(list, EventList.Count, -1);
            for (int i = 0; i < EventList.Count; i++)
            {
                list.AddRange(EventList[i].writeData());
            }
            WriteData.writeInt(list, X, -1);
            WriteData.writeInt(list, Y, -1);
            WriteData.writeString(list, Name,-1);
            WriteData.writeInt(list, ElementList.Count, -1);
            foreach (FloatButtonElementData item in ElementList)
            {
                list.AddRange(item.writeData());
            }
            return WriteData.listToByte(list);
        }

    }
}
