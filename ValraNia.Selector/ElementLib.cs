/*
 * Stores element selectors in an XML repository under the application path. Each method loads the
 * file afresh through LoadDoc, edits the DOM and saves it back, so no document state is kept
 * between calls. Selectors sit as group/selector elements under a repository root. Groups are
 * found by name or by a generated GUID id, and the insert methods pick selector names not yet used
 * in any group. Web and desktop selectors are built from JSON: each path step becomes a child
 * element carrying an optional child for secondary attributes, and new group icons are reported to
 * the main window through SendMessage.
 */
using CefSharp;
using CefSharp.WinForms;
using Microsoft.CSharp;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Automation;
using System.Xml;
using System.Xml.XPath;
using ValraNia.bean;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ValraNia.Selector
{
    public class ElementLib
    {
        /// <summary>
        /// Win32 SendMessage with the struct passed by reference as lParam; it is used to notify
        /// the window given to the constructor about a newly stored group icon.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, ref WinChooseParam lParam);

        //xml所在的文件位置
        private String selectorsFile = String.Empty;
        private String imagePath = String.Empty ;

        IntPtr mainWindowHandle = IntPtr.Zero;

        /// <summary>
        /// Paths are built by plain concatenation with forward slashes, so app_path is expected
        /// without a trailing separator; neither folder is created here.
        /// </summary>
        public ElementLib(IntPtr handle,String app_path)
        {
            mainWindowHandle = handle;
            this.selectorsFile = app_path + "/ibot_robot/selectors.xml";
            this.imagePath = app_path + "/ibot_robot/.project/image/";
        }

        /// <summary>
        /// Every public method calls this first and works on its own copy, so edits reach the next
        /// call only through the saved file. A missing file is seeded with an empty repository
        /// root, so the later "repository" lookups succeed.
        /// </summary>
        public XmlDocument LoadDoc()
        {
            if (!File.Exists(selectorsFile))
            {
                // The FileStream returned by Create is closed at once so WriteAllText can open the
                // same path.
                File.Create(selectorsFile).Close();
                File.WriteAllText(selectorsFile, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><repository></repository>");
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(this.selectorsFile);
            Console.WriteLine(this.selectorsFile);
            return doc;
        }

        /// <summary>
        /// Reads group{name,type,processName,icon}, name, type, winTitle, screenshot, xpath, paths
        /// and, per step, tag, index and properties without null checks; needIndex and innerText
        /// are optional. Each step becomes a web element. Returns the name actually stored, which
        /// can differ from the requested one.
        /// </summary>
        public String InsertSelector(String json)
        {
            XmlDocument doc = this.LoadDoc();
            XmlElement root = doc.DocumentElement;
            JObject obj = JObject.Parse(json);
            JObject group = obj["group"].Value<JObject>();
            //查找应用程序
            String xpath = String.Format("group[@name={0}]", XPathLiteral(group["name"].Value<String>()));
            XmlElement groupElement = (XmlElement)root.SelectSingleNode(xpath);
            //如果组为空，则新增一个组
            if (groupElement == null)
            {
                groupElement = doc.CreateElement("group");
                groupElement.SetAttribute("name", group["name"].Value<String>());
                groupElement.SetAttribute("type", group["type"].Value<String>());
                groupElement.SetAttribute("processName", group["processName"].Value<String>());
                // Only Win and Web types get an icon attribute. For Web the remote URL is replaced
                // by a local file name, or by an empty string if the download or conversion fails.
                if ("Win".Equals(group["type"].Value<String>()))
                    groupElement.SetAttribute("icon", group["icon"].Value<String>());
                else if ("Web".Equals(group["type"].Value<String>()))
                    groupElement.SetAttribute("icon", this.downloadImageToLocal(group["icon"].Value<String>()));
                // RenameGroup and DeleteGroup match on this id, so it stays fixed when the name
                // changes.
                groupElement.SetAttribute("id", Guid.NewGuid().ToString());
                doc.SelectSingleNode("repository").AppendChild(groupElement);
            }
            //查找元素查找器是否存在
            String selectorName = obj["name"].Value<String>();
            String selectorXPath = String.Format("group/selector[@name={0}]", XPathLiteral(selectorName));
            // The search spans every group, and suffixes go on the original name from 2 upward: if
            // "Login" and "Login2" exist, the loop tries Login2, then Login3, and stores "Login3".
            int n = 1;
            while (root.SelectSingleNode(selectorXPath) != null)
            {
                n++;
                selectorName = obj["name"].Value<String>() + n;//生成唯一的查找器名称，如果重复了就在后面加上数字
                selectorXPath = String.Format("group/selector[@name={0}]", XPathLiteral(selectorName));
            }
            XmlElement selectorElement = doc.CreateElement("selector");
            selectorElement.SetAttribute("name", selectorName);
            selectorElement.SetAttribute("type", obj["type"].Value<String>());
            selectorElement.SetAttribute("winTitle", obj["winTitle"].Value<String>());
            selectorElement.SetAttribute("screenshot", obj["screenshot"].Value<String>());
            selectorElement.SetAttribute("xpath", obj["xpath"].Value<String>());
            bool needIndex = obj["needIndex"] != null ? obj["needIndex"].Value<Boolean>() : false;
            JArray paths = obj["paths"].Value<JArray>();
            for (int i = 0; i < paths.Count; i++)
            {
                JObject path = paths[i].Value<JObject>();//取出一个节点
                XmlElement nodeElement = doc.CreateElement("web");
                nodeElement.SetAttribute("tag_name", path["tag"].Value<String>());
                String index = path["index"].Value<String>();
                JArray props = path["properties"].Value<JArray>();
                XmlElement optionalElement = doc.CreateElement("optional");
                // needIndex decides whether the index is a required attribute of the step or only
                // a fallback inside optional.
                if (needIndex)
                    nodeElement.SetAttribute("index", index);
                else
                    optionalElement.SetAttribute("index", index);
                // Intermediate steps keep every property only under optional; SetAttribute
                // replaces values, so a later entry overwrites a same-named earlier one.
                if (i < paths.Count - 1)//中间的节点，把优选属性全部保存
                {
                    for (int j = 0; j < props.Count; j++)
                    {
                        foreach (JProperty prop in props[j].Value<JObject>().Properties())
                        {
                            optionalElement.SetAttribute(prop.Name, prop.Value.ToString());
                        }
                    }
                }
                else//最后一个元素的节点， 如果存在ID节点，则用ID节点为主，否则用第一个优选属性
                {
                    //第一步，先检查是否存在ID属性节点
                    bool hasId = false;
                    for (int j = 0; j < props.Count; j++)
                    {
                        JObject propObj = props[j].Value<JObject>();
                        // Three spellings of the id key are accepted; the first entry with any of
                        // them wins and its value becomes the step's required id.
                        JToken idToken = propObj["id"] ?? propObj["Id"] ?? propObj["ID"];
                        if (idToken != null)
                        {
                            hasId = true;
                            nodeElement.SetAttribute("id", idToken.Value<String>());
                            break;
                        }
                    }
                    //第二步，把节点元素附加到节点上
                    for (int j = 0; j < props.Count; j++)
                    {
                        //如果存在ID属性节点，则放到优选属性下, 合并元素中存在id属性时 仅prop有id节点保存
                        if (hasId)
                        {
                            // Only entries with a lowercase id key are skipped; every other entry
                            // is copied whole into optional.
                            if (props[j].Value<JObject>()["id"] == null)
                                foreach (JProperty prop in props[j].Value<JObject>().Properties())
                                {
                                    optionalElement.SetAttribute(prop.Name, prop.Value.ToString());
                                }
                        }
                        else//如果不存在ID属性节点，则把第一个优选属性放到节点上
                        {
                            // Without an id, every property of every entry becomes required on the
                            // step, and later entries overwrite earlier ones with the same name.
                            foreach (JProperty prop in props[j].Value<JObject>().Properties())
                            {
                                nodeElement.SetAttribute(prop.Name, prop.Value.ToString());
                            }
                        }
                    }
                    //处理innerText属性
                    if (hasId && path["innerText"] != null)
                    {
                        optionalElement.SetAttribute("innerText", path["innerText"].Value<String>());
                    }
                    else if (!hasId && path["innerText"] != null)
                    {
                        nodeElement.SetAttribute("innerText", path["innerText"].Value<String>());
                    }
                }
                // The optional child is appended even with no attributes, so each step element has
                // exactly one optional child.
                nodeElement.AppendChild(optionalElement);
                selectorElement.AppendChild(nodeElement);
            }
            groupElement.AppendChild(selectorElement);
            // Nothing is written until the whole selector is built; an exception before this line
            // leaves the file as it was.
            doc.Save(this.selectorsFile);
            return selectorName;
        }

        /// <summary>
        /// Desktop variant: each paths entry names its element tag in "node", and its other keys
        /// become attributes. The group icon is stored as given rather than downloaded. Returns the
        /// stored, possibly suffixed name.
        /// </summary>
        public String InsertSelectorForWin(String json)
        {
            XmlDocument doc = this.LoadDoc();
            XmlElement root = doc.DocumentElement;
            JObject obj = JObject.Parse(json);
            JObject group = obj["group"].Value<JObject>();
            //查找应用程序
            String xpath = String.Format("group[@name={0}]", XPathLiteral(group["name"].Value<String>()));
            XmlElement groupElement = (XmlElement)root.SelectSingleNode(xpath);
            //如果组为空，则新增一个组
            if (groupElement == null)
            {
                groupElement = doc.CreateElement("group");
                groupElement.SetAttribute("name", group["name"].Value<String>());
                groupElement.SetAttribute("type", group["type"].Value<String>());
                groupElement.SetAttribute("processName", group["processName"].Value<String>());
                groupElement.SetAttribute("icon", group["icon"].Value<String>());
                // The window is notified only for a non-empty icon, as in downloadImageToLocal.
                if (!String.IsNullOrEmpty(groupElement.GetAttribute("icon")))
                {
                    WinChooseParam param = new WinChooseParam();
                    param.operate = 15;
                    param.data = groupElement.GetAttribute("icon");
                    SendMessage(this.mainWindowHandle, 2201, 0, ref param);
                }
                groupElement.SetAttribute("id", Guid.NewGuid().ToString());
                doc.SelectSingleNode("repository").AppendChild(groupElement);
            }
            //查找元素查找器是否存在
            String selectorName = obj["name"].Value<String>();
            String selectorXPath = String.Format("group/selector[@name={0}]", XPathLiteral(selectorName));
            int n = 1;
            while (root.SelectSingleNode(selectorXPath) != null)
            {
                n++;
                selectorName = obj["name"].Value<String>() + n;//生成唯一的查找器名称，如果重复了就在后面加上数字
                selectorXPath = String.Format("group/selector[@name={0}]", XPathLiteral(selectorName));
            }
            XmlElement selectorElement = doc.CreateElement("selector");
            selectorElement.SetAttribute("name", selectorName);
            selectorElement.SetAttribute("type", obj["type"].Value<String>());
            selectorElement.SetAttribute("winTitle", obj["winTitle"].Value<String>());
            selectorElement.SetAttribute("screenshot", obj["screenshot"].Value<String>());
            JArray paths = obj["paths"].Value<JArray>();
            for (int i = 0; i < paths.Count; i++)
            {
                JObject path = paths[i].Value<JObject>();//取出一个节点
                // The node value becomes the element name, so it must be a valid XML name or
                // CreateElement throws.
                String tagName = path["node"].Value<String>();
                XmlElement nodeElement = doc.CreateElement(tagName);
                XmlElement optionalElement = doc.CreateElement("optional");
                foreach (JProperty prop in path.Properties())
                {
                    if ("node".Equals(prop.Name))
                    {
                        continue;
                    }
                    // Steps tagged wnd keep all attributes as required; other steps keep only
                    // index as required and put the rest in optional.
                    if ("wnd".Equals(tagName))
                    {
                        nodeElement.SetAttribute(prop.Name, prop.Value.ToString());
                    }
                    else 
                    {
                        if ("index".Equals(prop.Name))
                            nodeElement.SetAttribute(prop.Name, prop.Value.ToString());
                        else
                            optionalElement.SetAttribute(prop.Name, prop.Value.ToString());
                    }
                }
                nodeElement.AppendChild(optionalElement);
                selectorElement.AppendChild(nodeElement);
            }
            groupElement.AppendChild(selectorElement);
            doc.Save(this.selectorsFile);
            return selectorName;
        }

        //插入相似元素查找器, 依赖于已经存在的查找器
        public String InsertSelectorForSimilarNode(String nodename, String pathmode)
        {
            // Builds a similar-type selector in the same group as an existing one, copying its
            // steps and adding the given mode. nodename must name an existing selector, because
            // the lookup result is dereferenced directly.
            XmlDocument doc = this.LoadDoc();
            XmlElement root = doc.DocumentElement;
            String xpath = String.Format("group/selector[@name={0}]", XPathLiteral(nodename));
            XmlElement nodeElement = (XmlElement)root.SelectSingleNode(xpath);
            // Uses the same suffix scheme as the insert methods, applied to the fixed "_相似元素组"
            // base.
            String newname = nodename + "_相似元素组";
            String newXPath = String.Format("group/selector[@name={0}]", XPathLiteral(newname));
            int n = 1;
            while (root.SelectSingleNode(newXPath) != null)//生成唯一的查找器名称，如果重复了就在后面加上数字
            {
                n++;
                newname = nodename + "_相似元素组" + n;
                newXPath = String.Format("group/selector[@name={0}]", XPathLiteral(newname));
            }
            XmlElement similarElement = doc.CreateElement("selector");
            similarElement.SetAttribute("name", newname);
            similarElement.SetAttribute("type", "similar");
            similarElement.SetAttribute("winTitle", nodeElement.GetAttribute("winTitle"));
            similarElement.SetAttribute("screenshot", nodeElement.GetAttribute("screenshot"));
            similarElement.SetAttribute("mode", pathmode);
            // InnerXml is copied as text, so the new selector gets its own copy of the steps, and
            // later edits to either selector do not affect the other.
            similarElement.InnerXml = nodeElement.InnerXml;//直接复制节点和首个路径不会冲突
            nodeElement.ParentNode.AppendChild(similarElement);
            doc.Save(this.selectorsFile);
            return newname;
        }

        //根据id， 重命名一个组
        public void RenameGroup(String groupId, String name)
        {
            XmlDocument doc = this.LoadDoc();
            XmlElement root = doc.DocumentElement;
            // The id is put in single quotes directly rather than through XPathLiteral; the GUIDs
            // made by the insert methods contain no quotes. groupId must match an existing group.
            String xpath = String.Format("group[@id='{0}']", groupId);
            XmlElement groupElement = (XmlElement)root.SelectSingleNode(xpath);
            groupElement.SetAttribute("name", name);
            doc.Save(this.selectorsFile);
        }

        //删除一个组
        public void DeleteGroup(String groupId)
        {
            XmlDocument doc = this.LoadDoc();
            XmlElement root = doc.DocumentElement;
            String xpath = String.Format("group[@id='{0}']", groupId);
            //查找group节点
            XmlElement groupElement = (XmlElement)root.SelectSingleNode(xpath);
            // Removes the group together with all its selectors; icon files it referenced stay on
            // disk.
            root.RemoveChild(groupElement);
            doc.Save(this.selectorsFile);
        }

        //根据名称， 删除一个SELECTOR
        public void DeleteSelector(String selectorName)
        {
            XmlDocument doc = this.LoadDoc();
            XmlElement root = doc.DocumentElement;
            String xpath = String.Format("group/selector[@name={0}]", XPathLiteral(selectorName));
            //查找selector节点
            XmlElement selectorElement = (XmlElement)root.SelectSingleNode(xpath);
            // Removing through ParentNode detaches the selector from whichever group holds it; a
            // group left empty is kept.
            selectorElement.ParentNode.RemoveChild(selectorElement);
            doc.Save(this.selectorsFile);
        }
        //名称作为XPath字符串字面量，名称中可以含有引号
        private static String XPathLiteral(String value)
        {
            // Uses whichever quote the value lacks and builds a concat call only when both kinds
            // occur.
            if (!value.Contains("'"))
                return "'" + value + "'";
            if (!value.Contains("\""))
                return "\"" + value + "\"";
            // Each apostrophe closes the current literal, is inserted as a double-quoted string,
            // and the literal reopens: a'b"c becomes concat('a',"'",'b"c').
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }
        //下载图片到本地
        private String downloadImageToLocal(String url)
        {
            WebClient wc = new WebClient();
            // The download goes to a temporary GUID name and is then re-saved under a second GUID
            // name in PNG format, so the stored file is PNG-encoded.
            String filename = System.Guid.NewGuid().ToString()+".png";
            try
            {
                wc.DownloadFile(url, imagePath + filename);
                String newname = System.Guid.NewGuid().ToString() + ".png";
                // The content is decoded as an icon; a download that is not in icon format makes
                // the constructor throw, and the catch returns an empty name.
                Image img = new Icon(imagePath + filename).ToBitmap();
                img.Save(imagePath + newname, ImageFormat.Png);
                System.IO.File.Delete(imagePath + filename);
                filename = newname;
            }
            catch (Exception)
            {
                // Any failure in downloading, decoding or saving yields an empty name, which the
                // caller stores as the icon.
                filename = String.Empty;
            }
            // The window is told the new file name only on success; the caller stores the same
            // return value as the group icon.
            if(!String.IsNullOrEmpty(filename))
            {
                WinChooseParam param = new WinChooseParam();
                param.operate = 15;
                param.data = filename;
                SendMessage(this.mainWindowHandle, 2201, 0, ref param);
            }
            return filename;
        }
    }
}
