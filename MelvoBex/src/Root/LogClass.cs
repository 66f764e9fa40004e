/*
 * Keeps a short, process-wide history of UI operations and renders it either as text lines or as
 * an XML document. AddLog appends records to a static list that holds at most six entries,
 * dropping the oldest first, while GetLog and ToXML only read that list. Init replaces the list
 * with an empty one. Calling it is optional, because AddLog creates the list on first use and both
 * readers treat a missing list as empty.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using System.IO;


namespace MelvoBex.Root
{
    public class LogClass
    {
        /// <summary>
        /// The numeric values are fixed, but GetLog and ToXML write the member name rather than the
        /// number, because they convert the enum to text.
        /// </summary>
        public enum 操作类型
        {
            鼠标单击 = 1,
            鼠标双击 = 2,
            鼠标按下 = 3,
            鼠标抬起 = 4,
            键盘按下 = 5,
            键盘抬起 = 6,
            拖拽开始=7,
            拖拽进行=8,
            拖拽结束=9,
            键盘输入=10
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
        /// Null until Init or the first AddLog call creates it.
        /// </summary>
        static List<LogST> list;
        public static void Init()
        {
            list = new List<LogST>();
        }

        public static List<string> GetLog()
        {
            List<string> re = new List<string>();
            if (list == null)  return re;
            
            foreach( LogST l in list)
            {
                // The time is left out here: after AddLog(鼠标单击, "btnOK", "x") the line reads
                // "btnOK  鼠标单击 x", with two spaces after the name.
                re.Add(l.name + "  " + l.Ctrl + " " + l.othre);
            }
            return re;
        }
        public static void AddLog(操作类型 ctrl, string name,string other )
        {
            if (list == null) list = new List<LogST>();
            // Trimming before adding caps the list at six: at Count 6 the oldest entry is removed,
            // leaving 5, and the new entry brings it back to 6.
            if(list.Count > 5)
            {
                list.RemoveAt(0);
            }
            list.Add(new LogST(ctrl, name,other, DateTime.Now.ToString()));
        }

        public static string ToXML()
        {
            string re = "";
            XmlDocument xml = new XmlDocument();
            XmlDeclaration first = xml.CreateXmlDeclaration("1.0", "utf-8", null);
            xml.AppendChild(first);
            XmlElement root = xml.CreateElement("", "log", "");
            xml.AppendChild(root);
            XmlNode nroot = xml.SelectSingleNode("log");
            int i = 0;
            foreach( LogST ll in list ?? new List<LogST>())
            {
                // Each record gets its own element name with a running index (操作记录0, 操作记录1, ...),
                // which lets SelectSingleNode on the next line find exactly the element just
                // appended.
                XmlElement Proj = xml.CreateElement("", "操作记录" + i, "");
                nroot.AppendChild(Proj);
                XmlNode ProjItem = nroot.SelectSingleNode("操作记录" + i);
                XmlElement name = xml.CreateElement("", "控件名称", "");
                name.InnerText = ll.name;
                XmlElement ctrl = xml.CreateElement("", "操作行为", "");
                ctrl.InnerText = "" + ll.Ctrl;
                XmlElement othre = xml.CreateElement("", "其他说明", "");
                othre.InnerText = ll.othre;
                XmlElement time = xml.CreateElement("", "操作时间", "");
                time.InnerText = ll.time;
                ProjItem.AppendChild(name);
                ProjItem.AppendChild(ctrl);
                ProjItem.AppendChild(othre);
                ProjItem.AppendChild(time);
                i++;
            }

            // The document is saved to memory with the utf-8 declaration, and the bytes are
            // decoded back as UTF-8 to return a string. With no records the result holds only the
            // declaration and an empty log element.
            MemoryStream ms = new MemoryStream();
            xml.Save(ms);
            byte[] bysxml = new byte[ms.Length];
            ms.Seek(0, SeekOrigin.Begin);
            ms.Read(bysxml, 0, bysxml.Length);
            ms.Close();
            re = System.Text.Encoding.UTF8.GetString(bysxml);
            return re;

        }
        public void ToWeb()
        {
        }
    }



}
