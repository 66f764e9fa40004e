/*
 * Holds the serializable state of canvas views. ImageView stores position, size, stacking order,
 * behaviour flags, opacity, effect, zoom and bitmap; GroupImageView adds a list of child views;
 * TextImageView adds text, font, colours and settings for stroke, gradient, outer light and
 * shadow. The members only store values and compute or check nothing. Because the classes are
 * marked Serializable, their field state, including the public ItemType field, is what gets
 * serialized.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace TitleTool.Model
{
    [Serializable]
    public class ImageView
    {
        /// <summary>
        /// Backing fields for the properties below. Each property reads or writes its field
        /// directly with no validation, so any value, negatives included, is stored as given.
        /// </summary>
        private int minSize;
        private int zIndex;
        private bool isFloat;
        private bool isResize;
        private bool isDrag;
        private int top;
        private int left;
        private int width;
        private int height;
        private int opacity;
        private ImageEffectEnum effect;
        /// <summary>
        /// Backs the virtual Image property.
        /// </summary>
        private Bitmap imaeg;
        private string name;
        private bool visible;
        private float zoomX;
        private float zoomY;
        private bool canOutParent;
        private bool canAdd;

        /// <summary>
        /// 最小的矩形
        /// </summary>
        public virtual int MinSize { get { return minSize; } set { minSize = value; } }
        /// <summary>
        /// 窗体内视图栈
        /// </summary>
        public int ZIndex { get { return zIndex; } set { zIndex = value; } }
        /// <summary>
        /// 是否悬浮前置
        /// </summary>
        public bool IsFloat { get { return isFloat; } set { isFloat = value; } }
        /// <summary>
        /// 是否可改变大小
        /// </summary>
        public bool IsResize { get { return isResize; } set { isResize = value; } }
        /// <summary>
        /// 是否可拖拽
        /// </summary>
        public bool IsDrag { get { return isDrag; } set { isDrag = value; } }

        /// <summary>
        /// 视图距离窗体的顶部偏移量
        /// </summary>
        public int Top { get { return top; } set { top = value; } }
        /// <summary>
        /// 视图距离窗体左侧的偏移量
        /// </summary>
        public int Left { get { return left; } set { left = value; } }
        /// <summary>
        /// 视图宽度
        /// </summary>
        public int Width { get { return width; } set { width = value; } }
        /// <summary>
        /// 视图高度
        /// </summary>
        public int Height { get { return height; } set { height = value; } }
        /// <summary>
        /// 视图透明度
        /// </summary>
        public int Opacity { get { return opacity; } set { opacity = value; } }

        /// <summary>
        /// Stores the chosen ImageEffectEnum value without applying it.
        /// </summary>
        public ImageEffectEnum Effect { get { return effect; } set { effect = value; } }
        /// <summary>
        /// 视图图片
        /// </summary>
        public virtual Bitmap Image { get { return imaeg; } set { imaeg = value; } }
        /// <summary>
        /// 视图名称
        /// </summary>
        public string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool Visible { get { return visible; } set { visible = value; } }
        /// <summary>
        /// X轴比例
        /// </summary>
        public float ZoomX { get { return zoomX; } set { zoomX = value; } }
        /// <summary>
        /// Y轴比例
        /// </summary>
        public float ZoomY { get { return zoomY; } set { zoomY = value; } }
        /// <summary>
        /// 是否能超过视图容器
        /// </summary>
        public bool CanOutParent { get { return canOutParent; } set { canOutParent = value; } }
        /// <summary>
        /// 视图类型
        /// </summary>
        public ItemContainerType ItemType;


        public bool CanAdd { get { return canAdd; } set { canAdd = value; } }
    }
    /// <summary>
    /// Adds three flags and a list of child views. Childrens has no initialiser, so it is null
    /// until it is assigned.
    /// </summary>
    [Serializable]
    public class GroupImageView : ImageView
    {
        public bool isBtns { get; set; }
        public bool isHalfs { get; set; }
        public bool isTexts { get; set; }

        public List<ImageView> Childrens
        {
            get;
            set;
        }

    }
    /// <summary>
    /// Made only of auto-properties, so by default TextFont, Text and LiberalArtsImage are null,
    /// the flags are false, the widths and lengths are 0, and the colours are Color.Empty.
    /// </summary>
    [Serializable]
    public class TextImageView : ImageView
    {
        /// <summary>
        /// 字体
        /// </summary>
        public Font TextFont
        {
            get;
            set;
        }
        /// <summary>
        /// 文字
        /// </summary>
        public string Text
        {
            get;
            set;
        }
        /// <summary>
        /// 颜色
        /// </summary>
        public Color ForeBrush
        {
            get;
            set;
        }
        /// <summary>
        /// 图片艺术字
        /// </summary>
        public Image LiberalArtsImage
        {
            get;
            set;
        }
        /// <summary>
        /// 是否艺术字
        /// </summary>
        public bool IsLiberalArts
        {
            get;
            set;
        }



        /// <summary>
        /// Each effect group pairs an on/off flag with the values it uses: stroke colour and width,
        /// two gradient colours, outer-light colour and length, and a shadow colour.
        /// </summary>
        public bool IsStrokeEffect { get; set; }
        public Color StrokeColor { get; set; }
        public int StrokeWidth { get; set; }

        public Color GradientColor1 { get; set; }
        public Color GradientColor2 { get; set; }
        public bool IsGradientEffect { get; set; }

        public bool IsOutLight { get; set; }
        public Color OutLightColor { get; set; }
        public int OutLightLength { get; set; }

        public Color ShadowColor { get; set; }
        public bool IsShadow { get; set; }

    }
}
