/*
 * Reads one text value from the XML config file in the application start-up folder, returning an
 * empty string when the file, the node or the key is missing.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace MelvoBex.Root
{
    class ReadXMLClass
    {
        public static string ReadXML(string node, string key)
        {
            string strValue = "";
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, external resources referenced by the document are not fetched
            // during Load.
            xDoc.XmlResolver = null;
            if (File.Exists(Application.StartupPath + "\\PelraZoORG.config"))
                xDoc.Load(Application.StartupPath + "\\PelraZoORG.config");
            else
                return "";
            XmlNode xmlNode = xDoc.SelectSingleNode(node);
            if (xmlNode == null)
                return "";
            else
            {
                // The key is an XPath evaluated relative to the node found above, and only the
                // first match is read.
                XmlNode keyNode = xmlNode.SelectSingleNode(key);
                if (keyNode == null)
                    return "";
                strValue = keyNode.InnerText;
                return strValue;
            }
        }
        public static bool ExistsConfig()
        {
            return File.Exists(Application.StartupPath + "\\PelraZoORG.config");
        }
    }
}
