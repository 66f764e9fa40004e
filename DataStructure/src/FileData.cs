/*
 * Holds display settings and converts them to and from the binary form. The settings are two
 * flags, a background picture, a viewport, grid counts and spacing, text and picture offsets, a
 * zoom value and two buttons. The array constructor supplies defaults. The reader constructor
 * reads fields in exactly the order writeData writes them. Each nested FileName, Viewport and
 * AvgButtonIndex is stored as a length-prefixed block made by that object's own writeData. Of the
 * two button forms, only the AvgButtonIndex one is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataStructure
{
    [Serializable]
    public class FileData
    {
        private bool isMapName;

        public bool IsMapName
        {
            get { return isMapName; }
            set { isMapName = value; }
        }
        private bool isDate;

        public bool IsDate
        {
            get { return isDate; }
            set { isDate = value; }
        }
        private FileName backPic;

        public FileName BackPic
        {
            get { return backPic; }
            set { backPic = value; }
        }
        private Viewport viewport;

        public Viewport Viewport
        {
            get { return viewport; }
            set { viewport = value; }
        }
        private int max;

        public int Max
        {
            get { return max; }
            set { max = value; }
        }
        private int column;

        public int Column
        {
            get { return column; }
            set { column = value; }
        }
        private int spanRow;

        public int SpanRow
        {
            get { return spanRow; }
            set { spanRow = value; }
        }
        private int spanCol;

        public int SpanCol
        {
            get { return spanCol; }
            set { spanCol = value; }
        }

        /// <summary>
        /// Fields and properties are interleaved. CloseButtonEx sits under the backButtonEx field
        /// but reads closeButtonEx, and each property below likewise reads the field that matches
        /// its own name.
        /// </summary>
        private AvgButtonIndex backButtonEx;
        //按钮
        public AvgButtonIndex CloseButtonEx
        {
            get { return closeButtonEx; }
            set { closeButtonEx = value; }
        }
        private AvgButtonIndex closeButtonEx;
        //按钮
        public AvgButtonIndex BackButtonEx
        {
            get { return backButtonEx; }
            set { backButtonEx = value; }
        }
        /// <summary>
        /// backButton and closeButton are set only by the array constructor. writeData skips them
        /// and the reader constructor never assigns them, so after a load only BackButtonEx and
        /// CloseButtonEx hold the buttons' positions.
        /// </summary>
        private AvgButton backButton;
        //按钮
        public AvgButton CloseButton
        {
            get { return closeButton; }
            set { closeButton = value; }
        }
        private AvgButton closeButton;
        //按钮
        public AvgButton BackButton
        {
            get { return backButton; }
            set { backButton = value; }
        }
        private bool isMinPic;

        public bool IsMinPic
        {
            get { return isMinPic; }
            set { isMinPic = value; }
        }

        private int name_X;

        public int Name_X
        {
            get { return name_X; }
            set { name_X = value; }
        }
        private int name_Y;

        public int Name_Y
        {
            get { return name_Y; }
            set { name_Y = value; }
        }
        private int date_X;

        public int Date_X
        {
            get { return date_X; }
            set { date_X = value; }
        }
        private int date_Y;

        public int Date_Y
        {
            get { return date_Y; }
            set { date_Y = value; }
        }
        private int pic_X;

        public int Pic_X
        {
            get { return pic_X; }
            set { pic_X = value; }
        }
        private int pic_Y;

        public int Pic_Y
        {
            get { return pic_Y; }
            set { pic_Y = value; }
        }
        private int zoom;

        public int Zoom
        {
            get { return zoom; }
            set { zoom = value; }
        }

        /// <summary>
        /// Its two numbers match the indexes given to backButtonEx and closeButtonEx. Both
        /// constructors set it to { 22, 15 } and writeData never stores it, so a changed value does
        /// not survive a save.
        /// </summary>
        private int[] btnIndex;

        public int[] BtnIndex
        {
            get { return btnIndex; }
            set { btnIndex = value; }
        }

        /// <summary>
        /// btns must hold at least two buttons: element 0 becomes the back button and element 1 the
        /// close button. A shorter array throws IndexOutOfRangeException.
        /// </summary>
        public FileData(AvgButton[] btns)
        {
            isMapName = true;
            isDate = true;
            isMinPic = true;
            backPic = new FileName(FileName.DEF_TYPE, "FromSystem/Menu/menu_back40.jpg");
            viewport = new Viewport(20, 100, 742, 367);

            max = 10;
            column = 5;
            spanRow = 185;
            spanCol = 150;

           
            backButton = btns[0];
            closeButton = btns[1];

            name_X = 15;
            name_Y = 10;
            date_X = 5;
            date_Y = 40;
            pic_X = 1;
            pic_Y = 70;
            zoom = 19;

            btnIndex = new int[] { 22, 15 };
            // These lines must run after backButton and closeButton are assigned, because they
            // read each button's X and Y.
            backButtonEx = new AvgButtonIndex(22, backButton.X, backButton.Y);
            closeButtonEx = new AvgButtonIndex(15, closeButton.X, closeButton.Y);
        }

        /// <summary>
        /// Reads in writeData's order, which differs from declaration order: isMinPic comes after
        /// spanCol, and viewport comes after zoom. A change to the order in one method must be made
        /// in the other too, or every later field reads the wrong bytes.
        /// </summary>
        public FileData(ReadData read)
        {
            isMapName = read.ReadBool();
            isDate = read.ReadBool();
            // Each nested object is read as an int length, then ReadObj of that length, which
            // matches the block that object's writeData appends.
            backPic = new FileName(read.ReadObj(read.ReadInt()));
            
            max = read.ReadInt();
            column = read.ReadInt();
            spanRow = read.ReadInt();
            spanCol = read.ReadInt();
            isMinPic = read.ReadBool();

            name_X = read.ReadInt();
            name_Y = read.ReadInt();
            date_X = read.ReadInt();
            date_Y = read.ReadInt();
            pic_X = read.ReadInt();
            pic_Y = read.ReadInt();
            zoom = read.ReadInt();
            viewport = new Viewport(read.ReadObj(read.ReadInt()));
            backButtonEx = new AvgButtonIndex(read.ReadObj(read.ReadInt()));
            closeButtonEx = new AvgButtonIndex(read.ReadObj(read.ReadInt()));

            btnIndex = new int[] { 22, 15 };
        }

        public byte[] writeData()
        {
            List<byte> listbyte = new List<byte>();
            WriteData.writeBool(listbyte, isMapName, -1);
            WriteData.writeBool(listbyte, isDate, -1);
            listbyte.AddRange(backPic.writeData());
            WriteData.writeInt(listbyte, max, -1);
            WriteData.writeInt(listbyte, column, -1);
            WriteData.writeInt(listbyte, spanRow, -1);
            WriteData.writeInt(listbyte, spanCol, -1);
            WriteData.writeBool(listbyte, isMinPic, -1);

            WriteData.writeInt(listbyte, name_X, -1);
            WriteData.writeInt(listbyte, name_Y, -1);
            WriteData.writeInt(listbyte, date_X, -1);
            WriteData.writeInt(listbyte, date_Y, -1);
            WriteData.writeInt(listbyte, pic_X, -1);
            WriteData.writeInt(listbyte, pic_Y, -1);
            WriteData.writeInt(listbyte, zoom, -1);
            listbyte.AddRange(viewport.writeData());
            listbyte.AddRange(backButtonEx.writeData());
            listbyte.AddRange(closeButtonEx.writeData());
            // Written last with 0 as the final argument, this records the byte count of everything
            // above. EventCommand and MapInfo end their writeData with the same step.
            WriteData.writeInt(listbyte, listbyte.Count, 0);

            return WriteData.listToByte(listbyte);
        }
        
    }
}
