using System;
using System.Collections.Generic;
using System.Linq;

namespace DataStructure
{
    /// <summary>
    /// One script command in a scene: its kind, nesting depth and string arguments, with fold state
    /// kept only in memory.
    /// </summary>
    [Serializable]
    public class EventCommand
    {
        private EventID code;
        private int indent;
        private string[] parameter;
        private int isFold;
        private int foldIndent;
        public EventID Code
        {
            get { return code; }
            set { code = value; }
        }
        public int Indent
        {
            get { return indent; }
            set { indent = value; }
        }
        public string[] Parameter
        {
            get { return parameter; }
            set { parameter = value; }
        }
        public int IsFold
        {
            get { return isFold; }
            set { isFold = value; }
        }
        public int FoldIndent
        {
            get { return foldIndent; }
            set { foldIndent = value; }
        }
        /// <summary>
        /// Reads code, indent, argument count, then each argument, the same order writeData emits;
        /// fold fields are not in the stream and stay zero.
        /// </summary>
        public EventCommand(ReadData read)
        {
            code = (EventID)read.ReadInt();
            indent = read.ReadInt();
            // A count of zero gives an empty argument array rather than null.
            int num = read.ReadInt();
            parameter = new string[num];
            for (int i = 0; i < num; i++)
                parameter[i] = read.ReadString();
        }
        /// <summary>
        /// The argument array is kept by reference, so later edits through the caller's array show
        /// up here.
        /// </summary>
        public EventCommand(EventID code, int indent, string[] par, int isfold = 0 , int foldIndent = 0)
        {
            this.code = code;
            this.indent = indent;
            parameter = par;
            this.isFold = isfold;
            this.foldIndent = foldIndent;
        }
        public byte[] writeData()
        {
            List<byte> listbytes = new List<byte>();
            // Field order here must match the reading constructor; IsFold and FoldIndent are never
            // written, so they are lost on save.
            WriteData.writeInt(listbytes, (int)code, -1);
            WriteData.writeInt(listbytes, indent, -1);
            // Throws if the argument array is null.
            WriteData.writeInt(listbytes, parameter.Length, -1);
            for (int i = 0; i < parameter.Length; i++)
                WriteData.writeString(listbytes, parameter[i], -1);
            // The total length is written last with position 0, which places it ahead of the body
            // so a reader can size the block first.
            WriteData.writeInt(listbytes, listbytes.Count, 0);
            return WriteData.listToByte(listbytes);
        }
        /// <summary>
        /// Values are stored as plain ints, so renumbering a member breaks every saved scene that
        /// uses it.
        /// </summary>
        public enum EventID
        {
            zs注释单独使用 = -2,
            bn不能选 = -1,
            tj添加项 = 0,
            xs显示文章 = 100,
            jq剧情分歧 = 101,
            jq剧情分歧EX = 1010,
            jq剧情分歧EX2 = 1011,
            jq剧情分歧结束 = 102,
            zd自动播放剧情 = 103,
            kj快进剧情 = 104,
            sz数值输入 = 105,
            ts提示消息框 = 106,
            zs注释 = 107,
            fz分支选项内容 = 108,
            xs消失对话框 = 109,
            dk打开指定网页 = 110,
            jy禁用开启菜单功能 = 111,
            xf悬浮组件开关 = 112,
            sx刷新UI画面 = 150,
            fh返回游戏界面 = 151,
            tj条件分歧 = 200,
            tj条件分歧结束 = 201,
            xh循环 = 202,
            ys以上反复 = 203,
            an按钮分歧 = 204,
            an按钮分歧结束 = 205,
            tz跳转剧情 = 206,
            sz数值操作 = 207,
            fh返回标题画面 = 208,
            zd中断循环 = 209,
            dd等待 = 210,
            cc除此之外的场合 = 211,
            an按钮分歧内容 = 212,
            ez二周目变量 = 213,
            hj呼叫游戏界面 = 214,
            zf字符串 = 215,
            gj高级数值操作 = 216,
            gj高级条件分歧 = 217,
            qz强制存档读档 = 218,
            sm气泡式效果 = 219,
            hj呼叫子剧情 = 251,
            tq天气 = 301,
            zd震动 = 302,
            hm画面闪烁 = 303,
            zb准备转场 = 304,
            ks开始转场 = 305,
            gg更改场景色调 = 306,
            cr插入BGM鉴赏 = 307,
            cr插入CG鉴赏 = 308,
            xs显示图片 = 400,
            dc淡出图片 = 401,
            yd移动图片 = 402,
            xs显示心情 = 403,
            xz旋转图片 = 404,
            zy资源预加载 = 405,
            xs显示动态图片 = 406,
            bf播放背景音乐 = 501,
            bf播放音效 = 502,
            bf播放语音 = 503,
            bf播放背景音效 = 504,
            dc淡出背景音乐 = 505,
            tz停止音效 = 506,
            tz停止语音 = 507,
            dc淡出背景音效 = 508,
            bf播放视频 = 600,
            cz操作视频 = 601
        }

    }
}
