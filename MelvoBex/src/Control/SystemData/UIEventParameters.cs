/*
 * Plain data holders for event command parameters used by the system data editors.
 * StringEventCommandParameter pairs an index with a string, and ValueEventCommandParameter pairs
 * an index with an operator ID, operator data, an integer value, a message and a tag.
 * UIEventParameters and CtrlEventParameters group such parameters, and their constructors give
 * every field its own default instance, so the getters return non-null objects until a setter
 * replaces one. AttString groups the strings for the attribute screen, and the two enums name the
 * picture slots a picker can set.
 */
using System;
using System.Collections.Generic;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// 字符串类型的事件指令参数
    /// </summary>
    public class StringEventCommandParameter
    {
        /// <summary>
        /// Index of the parameter; the parameterless constructor sets it to 0.
        /// </summary>
        private int _index;
        /// <summary>
        /// String payload; defaults to string.Empty, although the two-argument constructor and the
        /// setter store null if given null.
        /// </summary>
        private string _value;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public StringEventCommandParameter() : this(0, string.Empty) { }

        /// <summary>
        /// 带参数构造函数
        /// </summary>
        public StringEventCommandParameter(int index, string value)
        {
            // Arguments are stored as given with no range or null checks, so negative indexes are
            // kept.
            _index = index;
            _value = value;
        }

        /// <summary>
        /// 参数索引
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// 参数值
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

    }


    /// <summary>
    /// 数值类型的事件指令参数
    /// </summary>
    public class ValueEventCommandParameter
    {
        /// <summary>
        /// Parameterless construction leaves every integer field at 0 and the message at
        /// string.Empty.
        /// </summary>
        private int _index;
        /// <summary>
        /// Numeric selector whose meaning is not defined in this class; it is stored and returned
        /// unchanged.
        /// </summary>
        private int _operatorID;
        private int _operatorData;
        private int _value;
        /// <summary>
        /// Free text carried with the parameter; only the parameterless constructor makes it
        /// string.Empty rather than whatever the caller passes.
        /// </summary>
        private string _message;
        private int _tag;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public ValueEventCommandParameter() : this(0, 0, 0, 0, string.Empty, 0) { }

        /// <summary>
        /// 带参数构造函数
        /// </summary>
        public ValueEventCommandParameter(int index, int operatorID, int operatorData, int value, string message, int tag)
        {
            // All six arguments are copied into their fields without checks; the properties below
            // are plain get/set pairs over them.
            _index = index;
            _operatorID = operatorID;
            _operatorData = operatorData;
            _value = value;
            _message = message;
            _tag = tag;
        }

        /// <summary>
        /// 参数索引
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// 计算方式ID
        /// </summary>
        public int OperatorID
        {
            get { return _operatorID; }
            set { _operatorID = value; }
        }

        /// <summary>
        /// 计算数据ID
        /// </summary>
        public int OperatorData
        {
            get { return _operatorData; }
            set { _operatorData = value; }
        }

        /// <summary>
        /// 参数值
        /// </summary>
        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// 设计信息
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// 设计标记
        /// </summary>
        public int Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

    }

    /// <summary>
    /// UI事件数据
    /// </summary>
    public class UIEventParameters
    {
        /// <summary>
        /// Starts as an empty List; the setter stores the caller's list reference itself, including
        /// null.
        /// </summary>
        private IList<StringEventCommandParameter> _faceShowNameList;
        private ValueEventCommandParameter _favourMaxValue;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UIEventParameters()
        {
            // Allocated here so callers can add to FaceShowNameList without assigning it first.
            _faceShowNameList = new List<StringEventCommandParameter>();
            // Default parameter: index 0, all numbers 0, empty message.
            _favourMaxValue = new ValueEventCommandParameter();
        }

        /// <summary>
        /// 人物角色显示名表
        /// </summary>
        public IList<StringEventCommandParameter> FaceShowNameList
        {
            get { return _faceShowNameList; }
            // After a null assignment the getter returns null, so the non-null default holds only
            // until the first set.
            set { _faceShowNameList = value; }
        }

        /// <summary>
        /// 指定人物角色的好感度最高值
        /// </summary>
        public ValueEventCommandParameter FavourMaxValue
        {
            get { return _favourMaxValue; }
            set { _favourMaxValue = value; }
        }
    }


    /// <summary>
    /// 控制指令事件数据
    /// </summary>
    public class CtrlEventParameters
    {

        /// <summary>
        /// Each of the seven fields gets a separate instance in the constructor, so changing one
        /// never affects another.
        /// </summary>
        private ValueEventCommandParameter _selectFlagX;
        private ValueEventCommandParameter _selectFlagY;
        private StringEventCommandParameter _selectFlagInfo;
        private StringEventCommandParameter _extractShowInfo;
        private ValueEventCommandParameter _currentFavourValue;
        private StringEventCommandParameter _favourValueShow;
        private StringEventCommandParameter _currentExtractName;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CtrlEventParameters()
        {
            // Value parameters start all zero and string parameters start as index 0 with an empty
            // string.
            _selectFlagX = new ValueEventCommandParameter();
            _selectFlagY = new ValueEventCommandParameter();
            _selectFlagInfo = new StringEventCommandParameter();
            _extractShowInfo = new StringEventCommandParameter();
            _currentFavourValue = new ValueEventCommandParameter();
            _favourValueShow = new StringEventCommandParameter();
            _currentExtractName = new StringEventCommandParameter();
        }

        /// <summary>
        /// 选项位置X
        /// </summary>
        public ValueEventCommandParameter SelectFlagX
        {
            get { return _selectFlagX; }
            // Setters replace the instance outright; code that kept the old reference will not see
            // later changes.
            set { _selectFlagX = value; }
        }

        /// <summary>
        /// 选项位置Y
        /// </summary>
        public ValueEventCommandParameter SelectFlagY
        {
            get { return _selectFlagY; }
            set { _selectFlagY = value; }
        }

        /// <summary>
        /// 选项标题
        /// </summary>
        public StringEventCommandParameter SelectFlagInfo
        {
            get { return _selectFlagInfo; }
            set { _selectFlagInfo = value; }
        }

        /// <summary>
        /// 立绘显示名
        /// </summary>
        public StringEventCommandParameter ExtractShowInfo
        {
            get { return _extractShowInfo; }
            set { _extractShowInfo = value; }
        }

        /// <summary>
        /// 当前好感度值
        /// </summary>
        public ValueEventCommandParameter CurrentFavourValue
        {
            get { return _currentFavourValue; }
            set { _currentFavourValue = value; }
        }

        /// <summary>
        /// 好感度值显示
        /// </summary>
        public StringEventCommandParameter FavourValueShow
        {
            get { return _favourValueShow; }
            set { _favourValueShow = value; }
        }

        /// <summary>
        /// 当前立绘名
        /// </summary>
        public StringEventCommandParameter CurrentExtractName
        {
            get { return _currentExtractName; }
            set { _currentExtractName = value; }
        }
    }
    /// <summary>
    /// The game strings the character attribute screen writes: the portrait's name, each
    /// attribute's name, the value/maximum separator and the money name.
    /// </summary>
    public class AttString
    {
        /// <summary>
        /// Unlike the other groups, these three fields have no initializer and stay null until
        /// assigned.
        /// </summary>
        public StringEventCommandParameter HalfName;
        public StringEventCommandParameter Bar;
        public StringEventCommandParameter MoneyName;
        /// <summary>
        /// Only the per-attribute name list starts non-null, as an empty list.
        /// </summary>
        public List<StringEventCommandParameter> AttNameItem = new List<StringEventCommandParameter>();
    }

    /// <summary>
    /// Which picture a favour page picker sets.
    /// </summary>
    public enum ImageType { BackImage, ExtractImage, FaceImage, SelectFaceImage, FavourBackImage, FavourDrogImage, CloseButtonImage }

    /// <summary>
    /// Which picture an attribute page picker sets.
    /// </summary>
    public enum AttImageType { AttImage, BackImage, HalfImage, NameImage, VarBarBackImage, VarBarDragImage, CloseButtonImage }
}
