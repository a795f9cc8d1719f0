using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CefSharp;
using CefSharp.WinForms;
using ValraNia.Selector;
using Xunit;

namespace ValraNia.Tests
{
    /// <summary>
    /// Classes in the "Global" collection run one after another, never in parallel with each other.
    /// </summary>
    [Collection("Global")]
    public class SelectorTests
    {
        /// <summary>
        /// The last path node has an id, so only the id stays on the node; index, class and
        /// innerText go to its optional element.
        /// </summary>
        const string Web = "{'group':{'name':'example.com','type':'Web','processName':'chrome','icon':''},'name':'btn','type':'web','winTitle':'T','screenshot':'s.png','xpath':'/html[1]/body[1]/button[2]',"
            + "'paths':[{'tag':'body','index':'1','properties':[{'class':'main'}]},{'tag':'button','index':'2','properties':[{'id':'go'},{'class':'big'}],'innerText':'Go'}]}";
        /// <summary>
        /// The wnd node's name, class and index stay on the node, while the uia node's class and
        /// type are expected under optional.
        /// </summary>
        const string Win = "{'group':{'name':'Notepad','type':'Win','processName':'notepad','icon':''},'name':'edit','type':'win','winTitle':'N','screenshot':'e.png',"
            + "'paths':[{'node':'wnd','name':'N','class':'Notepad','index':'0'},{'node':'uia','index':'1','class':'Edit','type':'Document'}]}";

        /// <summary>
        /// Each library gets its own temp directory, so every test starts with an empty repository
        /// and no name clashes.
        /// </summary>
        static ElementLib NewLib()
        {
            string app = TestEnv.TempDir();
            Directory.CreateDirectory(Path.Combine(app, "ibot_robot"));
            return new ElementLib(IntPtr.Zero, app);
        }

        /// <summary>
        /// LoadDoc is called again for every lookup, so each assert sees the state after the last
        /// change.
        /// </summary>
        static XmlElement Node(ElementLib lib, string xpath) => (XmlElement)lib.LoadDoc().SelectSingleNode(xpath);

        [Fact]
        public void InsertSelector_Web_UniqueNameOnClash_OneGroup_IdOnLastNode_RestOptional()
        {
            ElementLib lib = NewLib();
            Assert.Equal("btn", lib.InsertSelector(Web));
            // Inserting the same name again returns it with a "2" suffix instead of replacing the
            // first.
            Assert.Equal("btn2", lib.InsertSelector(Web));
            Assert.Equal(1, lib.LoadDoc().SelectNodes("repository/group").Count);
            Assert.Equal(2, lib.LoadDoc().SelectNodes("repository/group[@name='example.com']/selector").Count);

            XmlElement body = Node(lib, "repository/group/selector[@name='btn']/web[1]");
            Assert.Equal("body", body.GetAttribute("tag_name"));
            // The body node has no id, so index and class move to optional and only tag_name stays
            // on it.
            Assert.False(body.HasAttribute("index") || body.HasAttribute("class"));
            Assert.Equal("main", ((XmlElement)body["optional"]).GetAttribute("class"));

            XmlElement button = Node(lib, "repository/group/selector[@name='btn']/web[2]");
            Assert.Equal("go", button.GetAttribute("id"));
            Assert.False(button.HasAttribute("class"));
            XmlElement optional = button["optional"];
            Assert.Equal(new[] { "2", "big", "Go" }, new[] { optional.GetAttribute("index"), optional.GetAttribute("class"), optional.GetAttribute("innerText") });
        }

        [Fact]
        public void InsertSelector_NamesWithApostrophes()
        {
            ElementLib lib = NewLib();
            // The double-quoted JSON values put apostrophes into both the group and the selector
            // name, which the lookups by name have to handle.
            string web = Web.Replace("'example.com'", "\"Bob's shop\"").Replace("'btn'", "\"Bob's btn\"");
            Assert.Equal("Bob's btn", lib.InsertSelector(web));
            Assert.Equal("Bob's btn2", lib.InsertSelector(web));
            Assert.Equal(1, lib.LoadDoc().SelectNodes("repository/group").Count);
            lib.DeleteSelector("Bob's btn");
            Assert.Equal("Bob's btn2", Node(lib, "repository/group/selector").GetAttribute("name"));
        }

        [Fact]
        public void InsertSelectorForWin_WndKeepsProperties_OthersMoveThemToOptional_AndSimilarGroupCopiesThePath()
        {
            ElementLib lib = NewLib();
            Assert.Equal("edit", lib.InsertSelectorForWin(Win));

            XmlElement wnd = Node(lib, "repository/group[@name='Notepad']/selector[@name='edit']/wnd");
            Assert.Equal(new[] { "N", "Notepad", "0" }, new[] { wnd.GetAttribute("name"), wnd.GetAttribute("class"), wnd.GetAttribute("index") });
            Assert.False(wnd["optional"].HasAttributes);
            XmlElement uia = Node(lib, "repository/group/selector[@name='edit']/uia");
            Assert.Equal("1", uia.GetAttribute("index"));
            Assert.False(uia.HasAttribute("class") || uia.HasAttribute("type"));
            Assert.Equal("Edit", uia["optional"].GetAttribute("class"));
            Assert.Equal("Document", uia["optional"].GetAttribute("type"));

            // The second argument comes back as the selector's mode, and a clash adds "2" as for
            // plain selectors.
            Assert.Equal("edit_相似元素组", lib.InsertSelectorForSimilarNode("edit", "1"));
            Assert.Equal("edit_相似元素组2", lib.InsertSelectorForSimilarNode("edit", "1"));
            XmlElement similar = Node(lib, "repository/group[@name='Notepad']/selector[@name='edit_相似元素组']");
            Assert.Equal(new[] { "similar", "1", "N" }, new[] { similar.GetAttribute("type"), similar.GetAttribute("mode"), similar.GetAttribute("winTitle") });
            // The similar selector holds the same path nodes as the one it was made from.
            Assert.Equal(Node(lib, "repository/group/selector[@name='edit']").InnerXml, similar.InnerXml);
        }

        [Fact]
        public void RenameGroup_DeleteSelector_DeleteGroup()
        {
            ElementLib lib = NewLib();
            lib.InsertSelector(Web);
            lib.InsertSelector(Web);
            lib.InsertSelectorForWin(Win);
            // The group is found by id afterwards, since the rename changes its name.
            string id = Node(lib, "repository/group[@name='Notepad']").GetAttribute("id");

            lib.RenameGroup(id, "Editor");
            Assert.Equal("Editor", Node(lib, "repository/group[@id='" + id + "']").GetAttribute("name"));
            Assert.NotNull(Node(lib, "repository/group[@name='Editor']/selector[@name='edit']"));

            lib.DeleteSelector("btn");
            Assert.Null(Node(lib, "repository/group/selector[@name='btn']"));
            Assert.NotNull(Node(lib, "repository/group/selector[@name='btn2']"));

            lib.DeleteGroup(id);
            Assert.Null(Node(lib, "repository/group[@id='" + id + "']"));
            Assert.Equal(1, lib.LoadDoc().SelectNodes("repository/group").Count);
        }

        [Fact]
        public void FormWeb_ShowsTheLoadedAddress_AndGoesToItsParentPage()
        {
            using (FormWeb form = new FormWeb(IntPtr.Zero, "https://example.com/a/b"))
            {
                form.Show();
                for (int i = 0; i < 10; i++) Application.DoEvents(); // the browser's load events
                Assert.Equal("https://example.com/a/b", form.currentUrl());

                ChromiumWebBrowser first = form.webview;
                // With only a trailing slash added, the same browser instance is kept.
                form.navigateTo("https://example.com/a/b/");
                Assert.Same(first, form.webview);
                // Going to the parent page replaces the browser and disposes the old one.
                form.navigateTo("https://example.com/a");
                Assert.Equal("https://example.com/a", form.webview.Address);
                Assert.True(first.IsDisposed);
            }
        }

        [Fact]
        public void FormWeb_History_OfAPageLoadedBeforeItsTitle()
        {
            using (FormWeb form = new FormWeb(IntPtr.Zero, "http://example.com/"))
            {
                // Raises the load-finished handler directly, before any title has arrived; the
                // test passes if showHistory then completes without throwing.
                typeof(FormWeb).GetMethod("Webview_LoadingStateChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { form.webview, new LoadingStateChangedEventArgs(form.webview.GetBrowser(), false, false, false) });
                form.showHistory();
            }
        }
    }
}
