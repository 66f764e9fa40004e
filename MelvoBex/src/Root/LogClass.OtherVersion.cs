/*
 * Keeps a shared, bounded static list of recent interface operations and renders it as text lines
 * or as a UTF-8 XML string. AddLog creates the list on first use and drops the oldest entry once
 * more than five are held. GetLog and ToXML read that same list and return empty output if it was
 * never created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace MelvoBex.Root
{

    public class LogClass
    {

        /// <summary>
        /// Numbering starts at 1, so the later members take 2 through 10; GetLog and ToXML print
        /// the member name, not the number.
        /// </summary>
        public enum 操作类型
        {
            鼠标单击 = 1,
            鼠标双击,
            鼠标按下,
            鼠标抬起,
            键盘按下,
            键盘抬起,
            拖拽开始,
            拖拽进行,
            拖拽结束,
            键盘输入
        }

        public struct LogST
        {
            public 操作类型 Ctrl;
            public string name;
            public string othre;
            public string time;

            public LogST(操作类型 c, string n, string o, string t)
            {
                Ctrl = c;
                name = n;
                othre = o;
                time = t;
            }
        }

        /// <summary>
        /// Null until Init or the first AddLog call.
        /// </summary>
        private static List<LogST> list;

        /// <summary>
        /// Replaces the list, discarding any entries already logged.
        /// </summary>
        public static void Init()
        {
            list = new List<LogST>();
        }

        public static List<string> GetLog()
        {
            List<string> list1 = new List<string>();
            if (list == null)
                return list1;
            foreach (LogST t in list)
            {
                // For example, name "btnOk", Ctrl 鼠标单击 and other "x" give "btnOk  鼠标单击 x".
                list1.Add(t.name + "  " + t.Ctrl + " " + t.othre);
            }

            return list1;
        }

        public static void AddLog(操作类型 ctrl, string name, string other)
        {
            if (list == null)
                list = new List<LogST>();
            // The removal happens before the add, so the list holds at most six entries: at six,
            // one is removed and one added.
            if (list.Count > 5)
            {
                list.RemoveAt(0);
            }
            // The time is stored as text in the current culture's default format.
            list.Add(new LogST(ctrl, name, other, DateTime.Now.ToString()));
        }

        public static string ToXML()
        {
            string s = "";
            XmlDocument document = new XmlDocument();
            XmlDeclaration xmlDeclaration = document.CreateXmlDeclaration("1.0", "utf-8", null);
            document.AppendChild(xmlDeclaration);
            XmlElement log = document.CreateElement("", "log", "");
            document.AppendChild(log);
            XmlNode selectSingleNode = document.SelectSingleNode("log");

            int i = 0;
            if (list != null)
            {
                foreach (LogST logST in list)
                {
                    // Each element name carries the entry's position (操作记录0, 操作记录1 and so on), so
                    // the next line can find it by name.
                    XmlElement 操作记录 = document.CreateElement("", "操作记录" + i, "");
                    selectSingleNode.AppendChild(操作记录);
                    XmlNode node = selectSingleNode.SelectSingleNode("操作记录" + i);

                    XmlElement 控件名称 = document.CreateElement("", "控件名称", "");
                    控件名称.InnerText = logST.name;
                    XmlElement 操作行为 = document.CreateElement("", "操作行为", "");
                    操作行为.InnerText = "" + logST.Ctrl;
                    XmlElement 其他说明 = document.CreateElement("", "其他说明", "");
                    其他说明.InnerText = logST.othre;
                    XmlElement 操作时间 = document.CreateElement("", "操作时间", "");
                    操作时间.InnerText = logST.time;

                    node.AppendChild(控件名称);
                    node.AppendChild(操作行为);
                    node.AppendChild(其他说明);
                    node.AppendChild(操作时间);

                    i++;
                }
            }

            // Saves the document to memory, then decodes the bytes as UTF-8 to return the XML as a
            // string.
            MemoryStream stream = new MemoryStream();
            document.Save(stream);
            byte[] b = new byte[stream.Length];
            stream.Seek(0, SeekOrigin.Begin);
            stream.Read(b, 0, b.Length);
            stream.Close();
            s = Encoding.UTF8.GetString(b);
            return s;
        }

        public void ToWeb()
        {
        }
    }
}
