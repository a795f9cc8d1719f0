/*
 * Creates and edits small XML files on disk by path. Each method loads the file into a new
 * XmlDocument, selects nodes with XPath, changes them and saves the whole document back, so no
 * state is kept between calls. CreateXml must run first, because the other methods expect a file
 * they can load.
 */
using System.Xml;

namespace ValraNia.Utils.Utils
{
    public class XmlUtil
    {
        /// <summary>
        /// 创建一个Xml
        /// </summary>
        public static void CreateXml(string xmlPath, string rootElement)
        {
            XmlDocument xml = new XmlDocument();
            XmlDeclaration xmldecl = xml.CreateXmlDeclaration("1.0", "UTF-8", null);//此句代表文档信息
            xml.AppendChild(xmldecl);//此句代表添加XML文档声明部分
            XmlElement root = xml.CreateElement(rootElement);//创建一个根节点（一级）
            xml.AppendChild(root);
            // Save overwrites any existing file at xmlPath with just the declaration and the empty
            // root.
            xml.Save(xmlPath);
        }

        /// <summary>
        ///  创建子节点并赋值，然后保存
        /// </summary>
        /// <param name="parentNodeName">父节点名字</param>
        /// <param name="newNodeName">子节点名字</param>
        /// <param name="newNodeText">子节点文本</param>
        public static void AddXmlNode(string xmlPath, string parentNodeName, string newNodeName, string newNodeText)
        {
            XmlDocument xml = new XmlDocument();
            //加载Xml(如果不加载Xml，则会重新创建Xml文件，如果创建两次以上可以加载)
            xml.Load(xmlPath);
            // parentNodeName is an XPath expression such as "/Root", and it must select an
            // existing node for AppendChild to succeed.
            XmlNode pNode = xml.SelectSingleNode(parentNodeName);//查找父节点
            XmlElement node = xml.CreateElement(newNodeName);//创建一个子节点
            // A null, empty or whitespace-only text leaves the new element empty, so it is written
            // as a self-closing tag.
            if (!string.IsNullOrWhiteSpace(newNodeText))
            {
                node.InnerText = newNodeText;
            }
            pNode.AppendChild(node);
            xml.Save(xmlPath);
        }

        /// <summary>
        /// 读取指定节点的内容
        /// </summary>
        /// <param name="xmlPath">xml文件路径</param>
        /// <param name="nodeName">读取的节点名,不包括节点名前缀 因为查找判断不到前缀</param>
        public static string ReadNodeText(string xmlPath, string nodeName)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(xmlPath);
            XmlNode xn = xml.SelectSingleNode(nodeName);
            // Returns an empty string when the path selects nothing, and only the first match when
            // several nodes fit.
            return xn == null ? string.Empty : xn.InnerText;
        }

        public static void UpdateXmlNodeText(string xmlPath, string nodeName, string newText)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(xmlPath);
            XmlNode xn = xml.SelectSingleNode(nodeName);
            xn.InnerText = newText;
            xml.Save(xmlPath);

        }

        /// <summary>
        /// 删除父节点下的所有子节点
        /// </summary>
        /// <param name="xmlPath">xml文件路径</param>
        /// <param name="parentNodeName">父节点名</param>
        /// <param name="childListNodeName">需要删除的子节点列表(子节点名）,不需要为子节点指定节点名前缀，因为是通过节点名查找的，所以，前缀是可以忽略的,否则会查找失败哦。如/Query_Client/</param>
        public static void RemoveExistNode(string xmlPath, string parentNodeName, string childListNodeName)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(xmlPath);

            XmlNode pNode = xml.SelectSingleNode(parentNodeName);//指定父节点
            // childListNodeName is a separate XPath evaluated against the whole document, so each
            // node it selects must be a direct child of pNode for RemoveChild to work.
            XmlNodeList cNodeList = xml.SelectNodes(childListNodeName);//指定子节点列表
            foreach (XmlNode node in cNodeList)
            {
                pNode.RemoveChild(node);
                // The file is saved after each removal, and it is left untouched when nothing
                // matches.
                xml.Save(xmlPath);
            }
        }



    }
}
