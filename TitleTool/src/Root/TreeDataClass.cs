/*
 * Defines a serialization-based deep-copy helper and a plain container that holds lists of
 * TextImageEx, ImageViewEx and ImageViewGroupEx items plus three separately held groups.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace TitleTool.Root
{
    public static class OpClass
    {
        /// <summary>
        /// Round-trips the object through BinaryFormatter in memory, so every object in its graph
        /// must be marked serializable or Serialize throws. A null input returns null without any
        /// serialization. The result is a new graph that shares no references with the input, and
        /// the caller must cast it back.
        /// </summary>
        public static object DeepCopy(object obj)
        {
            if (obj == null)
                return null;
            object targetDeepCopyObj;
            using (MemoryStream m = new MemoryStream())
            {
                //序列化/反序列化
                BinaryFormatter b = new BinaryFormatter();
                b.Serialize(m, obj);  //将obj序列化到内存
                //重置到开始位置
                m.Seek(0, SeekOrigin.Begin); //重置到头
                targetDeepCopyObj = b.Deserialize(m); //从内存中读取
                m.Close();
            }
            return targetDeepCopyObj;
        }
    }
    public class TreeDataClass
    {
        private List<TextImageEx> textimage = new List<TextImageEx>();
        private List<ImageViewEx> imageex = new List<ImageViewEx>();
        private List<ImageViewGroupEx> grouplist = new List<ImageViewGroupEx>();
        private ImageViewGroupEx btnGroup;

        private ImageViewGroupEx halfGroup;

        private ImageViewGroupEx fontGroup;

        public List<TextImageEx> Textimage { get => textimage; set => textimage = value; }
        public List<ImageViewEx> Imageex { get => imageex; set => imageex = value; }
        public List<ImageViewGroupEx> Grouplist { get => grouplist; set => grouplist = value; }
        public ImageViewGroupEx BtnGroup { get => btnGroup; set => btnGroup = value; }
        public ImageViewGroupEx HalfGroup { get => halfGroup; set => halfGroup = value; }
        public ImageViewGroupEx FontGroup { get => fontGroup; set => fontGroup = value; }
    }
}
