/*
 * XmlDocument loaded in its constructor from either a file path or a string of XML text, chosen by
 * isLocal. XmlResolver is cleared first, so external references such as DTDs are not resolved.
 * GetNodeValue and GetNodeList take the first XPath match and throw a NullReferenceException when
 * nothing matches, which callers turn into fallbacks through their catch blocks; FindNode returns
 * null instead.
 */
using System.Xml;

namespace MelneVan
{
    public class XmlFileList : XmlDocument
    {
        /// <summary> 
        /// xml文件名称
        /// </summary>
        public string XmlFileName { get; set; }

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="xmlFile">内容&路径</param>
        /// <param name="isLocal">是否本地</param>
        public XmlFileList(string xmlFile, bool isLocal)
        {
            XmlResolver = null;
            XmlFileName = xmlFile;
            if (isLocal)
            {
                //注意本地文件的获取
                Load(xmlFile);
            }
            else
            {
                LoadXml(xmlFile);
            }
        }

        /// <summary>
        /// 获取XmlNode
        /// </summary>
        public XmlNode FindNode(string xPath)
        {
            XmlNode node = this.SelectSingleNode(xPath);
            return node;
        }
        /// <summary>
        /// 获取结点值
        /// </summary>
        public string GetNodeValue(string xPath)
        {
            XmlNode node = this.SelectSingleNode(xPath);
            return node.InnerText;
        }

        /// <summary>
        /// 获取结点子类
        /// </summary>
        public XmlNodeList GetNodeList(string xPath)
        {
            XmlNodeList Lstother = this.SelectSingleNode(xPath).ChildNodes;
            return Lstother;
        }
    }
}
