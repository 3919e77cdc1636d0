/*
 * Reads and edits tag text and attributes in the config XML file, whose path is built from
 * GlobalVar.ConfigPath and GlobalVar.CfgFileName. Each call loads the file again, so nothing is
 * cached between calls, and the setter saves the file back immediately. Only the first element
 * with the given tag name, found at any depth in document order, is used.
 */
using System.IO;
using System.Xml;

namespace RevitOP.Utils.Common
{
    internal class Xml
    {
        /// <summary>
        /// 获取config.xml配置文件里指定的标签InnerText
        /// </summary>
        /// <param name="tagName">标签名</param>
        public static string GetConfigInnerText(string tagName)
        {
            if (string.IsNullOrEmpty(tagName))
            {
                return null;
            }
            try
            {
                string path = Path.Combine(GlobalVar.ConfigPath, GlobalVar.CfgFileName);
                var xmlDoc = new XmlDocument();
                xmlDoc.Load(path);
                XmlNodeList nodeList = xmlDoc.GetElementsByTagName(tagName);
                // When no element has this tag, nodeList[0] is null and reading InnerText throws a
                // NullReferenceException, which reaches the caller.
                return nodeList[0].InnerText;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        ///  编辑config.xml配置文件里指定的标签InnerText
        /// </summary>
        public static void SetConfigInnerText(string tagName, string value)
        {
            // A null value is ignored, but an empty string is written and clears the element's
            // text.
            if (string.IsNullOrEmpty(tagName) || value == null)
            {
                return;
            }
            try
            {
                string path = Path.Combine(GlobalVar.ConfigPath, GlobalVar.CfgFileName);
                var xmlDoc = new XmlDocument();
                xmlDoc.Load(path);
                XmlNodeList nodeList = xmlDoc.GetElementsByTagName(tagName);
                // Setting InnerText replaces all of the element's content, including any child
                // elements, before the whole file is rewritten.
                nodeList[0].InnerText = value;
                xmlDoc.Save(path);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取config.xml配置文件里指定的标签指定的属性值
        /// </summary>
        /// <param name="tagName">标签名</param>
        /// <param name="attrName">属性名</param>
        public static string GetConfigInnerAttribute(string tagName, string attrName)
        {
            if (string.IsNullOrEmpty(tagName) || string.IsNullOrEmpty(attrName))
            {
                return null;
            }
            try
            {
                string path = Path.Combine(GlobalVar.ConfigPath, GlobalVar.CfgFileName);
                var xmlDoc = new XmlDocument();
                xmlDoc.Load(path);
                XmlNodeList nodeList = xmlDoc.GetElementsByTagName(tagName);
                // A missing attribute makes the indexer return null, so reading Value throws. A
                // missing tag fails one step earlier.
                XmlAttribute xmlAttribute = nodeList[0].Attributes[attrName];
                return xmlAttribute.Value;
            }
            catch
            {
                throw;
            }
        }
    }
}
