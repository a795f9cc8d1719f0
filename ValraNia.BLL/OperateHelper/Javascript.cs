/*
 * Relays requests from an embedded web page to a native host window. Each public method packs its
 * arguments into a new MsgParams, deciding which shared field carries which value, and hands that
 * record to the private sendMessage. The message number is written either as a literal or as a
 * MessageType member cast to int. sendMessage adds UTF-8 byte copies of the string fields and then
 * passes the record by reference to Win32Helper.SendMessage. The only state shared across calls is
 * the window handle given to the constructor, so calls need no particular order, and no public
 * method returns a value to its caller.
 */
using System;
using ValraNia.BLL.MessageHandler;
using ValraNia.Models;

namespace ValraNia.BLL.OperateHelper
{
    /// <summary>
    /// Forwards each web-interface request to the host window as a synchronous window message;
    /// every public method maps to one fixed message number, and wParam is always 100.
    /// </summary>
    public class Javascript
    {
        /// <summary>
        /// Window handle that receives every message; it is set once in the constructor and never
        /// changed afterwards.
        /// </summary>
        IntPtr handler = IntPtr.Zero;
        /// <summary>
        /// The handle is stored exactly as given and nothing here checks it, so whatever window it
        /// names becomes the target of every later request from this instance.
        /// </summary>
        public Javascript(IntPtr _handler) { 
            handler = _handler;
        }
        /// <summary>
        /// Fills the byte copies of each string field right before sending, so callers only set the
        /// string fields and must not fill bParam themselves.
        /// </summary>
        private void sendMessage(IntPtr hwnd, int wMsg, int wParam, ref MsgParams p)
        {
            // A new ByteParams is built on every call, so byte data left from an earlier request
            // never carries over into this one.
            p.bParam = new ByteParams();
            // Each of the seven string fields gets its own conversion line, so a string field
            // added to MsgParams reaches bParam only if a matching line is added here. The integer
            // fields currentPage and pageNum are not touched and travel exactly as the caller set
            // them.
            p.bParam.url = StringToByteArray(p.url);
            p.bParam.id = StringToByteArray(p.id);
            p.bParam.project = StringToByteArray(p.project);
            p.bParam.flow = StringToByteArray(p.flow);
            p.bParam.content = StringToByteArray(p.content);
            p.bParam.oldName = StringToByteArray(p.oldName);
            p.bParam.stepNo = StringToByteArray(p.stepNo);

            // SendMessage blocks until the host window has handled the message, so the host must
            // not wait on this thread while handling it.
            Win32Helper.SendMessage(hwnd, wMsg, wParam, ref p);
        }
        /// <summary>
        /// Null and empty strings both become a null array, so the host cannot tell an omitted
        /// field from an empty one.
        /// </summary>
        private byte[] StringToByteArray(string msg)
        {
            // UTF-8 is used, so a non-ASCII name takes more bytes than characters; for example a
            // two-character Chinese name becomes six bytes.
            return string.IsNullOrEmpty(msg) ? null : System.Text.Encoding.UTF8.GetBytes(msg);
        }

        #region 请求

        public void openURL(string id,string url)
        {
            // The request id is set by every sending method in this class. Here the second
            // argument goes into url and nothing else is filled.
            var p=new MsgParams() { 
                id=id,
                url=url,
            };
            // Message numbers must match the host's handler table exactly; changing any number
            // here means changing the host as well.
            sendMessage(handler, (int)MessageType.WM_CODE_PAGEURL, 100, ref p);
        }

        public void startChooseElement(string id, string url)
        {
            var p = new MsgParams()
            {
                url=url,
                id=id
            };
            // This sends the same id and url pair as openURL, so only the message number tells the
            // host which of the two requests it is receiving.
            sendMessage(handler, 1282, 100, ref p);
        }
        public void runProject(string id,string project,string flowId) {
            // The caller's flowId is stored in flow, so a run request names both a project and one
            // flow within it.
            var p = new MsgParams()
            {
                project = project,
                id = id,
                flow=flowId
            };
            sendMessage(handler, (int)MessageType.WM_CODE_STARTEXECUTE, 100, ref p);
        }
        public void runProjectManual(string id, string project)
        {
            // The fields match runProject except that flow is left unset, so only the project and
            // id go out.
            var p = new MsgParams()
            {
                project = project,
                id = id,
            };
            sendMessage(handler, (int)MessageType.WM_CODE_ManualData, 100, ref p);
        }
        /// <summary>
        /// The project field carries the app id and the content field carries the version number,
        /// reusing the shared fields for this request.
        /// </summary>
        public void runProjectManualInMagicbox(string id,string appId,string versionNum)
        {
            // versionNum stays a string in content here, whereas installCustomCmdGroup and
            // updateCustomCmdGroup send their version as an integer in pageNum.
            var p = new MsgParams()
            {
                id=id,
                project=appId,
                content=versionNum
            };
            sendMessage(handler, (int)MessageType.WM_CODE_EXECUTECHAIN, 100, ref p);
        }

        public void stopProject(string id)
        {
            // Only the request id goes out; no project or flow is named in this message.
            var p = new MsgParams()
            {
                id = id
            };
            sendMessage(handler, (int)MessageType.WM_CODE_STOPEXECUTE, 100, ref p);
        }
        public void saveProjectInfo(string id,string project,string content)
        {
            // The caller's content string is converted to UTF-8 whole, so its size sets the size
            // of the byte payload.
            var p = new MsgParams()
            {
                project = project,
                id = id,
                content=content
            };
            sendMessage(handler, 1286, 100, ref p);
        }

        public void getProjectInfo(string id,string project)
        {
            // Same two fields as deleteProject and setProjectTitle, so only the message number
            // separates reading, deleting and retitling a project.
            var p = new MsgParams()
            {
                project = project,
                id=id
            };
            sendMessage(handler, 1287, 100, ref p);
        }
        public void getDownloadPath(string id)
        {
            // Only the id is sent; the host supplies the path itself.
            var p = new MsgParams()
            {
                id = id
            };
            sendMessage(handler, 1284, 100, ref p);
        }

        public void chooseLocalFile(string id,string filter)
        {
            // The filter string is passed on unchanged in content and is not parsed or checked
            // here.
            var p = new MsgParams()
            {
                id=id,
                content = filter
            };
            sendMessage(handler, 1285, 100, ref p);
        }

        /// <summary>
        /// The file name travels in the flow field, because the message has no dedicated file-name
        /// field.
        /// </summary>
        public void chooseSaveAs(string id,string filename,string filter)
        {
            // The filter stays in content, the same field chooseLocalFile uses for its filter.
            var p = new MsgParams()
            {
                id = id,
                flow = filename,
                content=filter
            };
            sendMessage(handler, 1297, 100, ref p);
        }
        public void saveFlowFile(string id,string project,string flowId,string content)
        {
            // Four string fields are filled: project, flow for the flow id, and content for the
            // file body.
            var p = new MsgParams()
            {
                id = id,
                project = project,
                flow=flowId,
                content =content
            };
            sendMessage(handler, 1353, 100, ref p);

        }

        public void updateCustomCmdInfo(string id,string appId,string appName,string listContent)
        {
            // appName rides in oldName and the list data in content, while appId takes the project
            // field as in the other app-scoped requests.
            var p = new MsgParams()
            {
                id = id,
                project=appId,
                oldName=appName,
                content=listContent
            };
            sendMessage(handler, 1408, 100, ref p);
        }

        public void createSubFlow(string id,string appId)
        {
            // No flow id is sent; only the app goes in project.
            var p = new MsgParams()
            {
                id = id,
                project = appId
            };
            sendMessage(handler, 1352, 100, ref p);
        }

        public void getFlowFile(string id,string project,string filename)
        {
            // Here flow holds a file name, while deleteFlowFile and saveFlowFile put a flow id in
            // the same field. The host must read flow according to the message number.
            var p = new MsgParams()
            {
                id=id,
                project = project,
                flow = filename
            };
            sendMessage(handler, 1288, 100, ref p);
        }

        public void getFlowFiles(string id,string project)
        {
            // Only the project is named, with no flow, so the request covers the whole project
            // rather than one file.
            var p = new MsgParams()
            {
                id = id,
                project = project
            };
            sendMessage(handler, 1289, 100, ref p);
        }

        public void deleteFlowFile(string id,string project,string flowId)
        {
            // The flow id goes in flow, matching runProject and saveFlowFile.
            var p = new MsgParams()
            {
                id = id,
                project=project,
                flow=flowId

            };
            sendMessage(handler, 1296, 100, ref p);
        }

        /// <summary>
        /// This method sends nothing, so calls to it reach no handler in the host.
        /// </summary>
        public void getAllProjects(string id)
        {
      

        }

        /// <summary>
        /// The page size travels in pageNum, and pageNum is read as the page size here rather than
        /// a page count.
        /// </summary>
        public void getLocalProjectList(string id,int currentPage,int pageSize)
        {
            var p = new MsgParams()
            {
                id=id,
                currentPage=currentPage,
                pageNum=pageSize
            };
            // Integers bypass the UTF-8 step in sendMessage. For example, currentPage 2 with
            // pageSize 20 reaches the host as currentPage 2 and pageNum 20.
            sendMessage(handler, 1303, 100, ref p);
        }
        public void getRemoteProjectList(string id, int currentPage, int pageSize)
        {
            // The fields are identical to getLocalProjectList, so only the message number decides
            // whether the local or the remote list is requested.
            var p = new MsgParams()
            {
                id = id,
                currentPage = currentPage,
                pageNum = pageSize
            };
            sendMessage(handler, 1321, 100, ref p);
        }

        public void deleteProject(string id,string project)
        {
            // The project to delete is named only by the project field.
            var p = new MsgParams()
            {
                id = id,
                project=project
            };
            sendMessage(handler, 1299, 100, ref p);
        }

        public void createProject(string id)
        {
            // Only the id is sent; no name or content for the new project is passed.
            var p = new MsgParams()
            {
                id = id
            };
            sendMessage(handler, 1300, 100, ref p);
        }
        public void setProjectTitle(string id,string project)
        {
            // No separate title argument exists; the project field is the only value beyond the
            // id.
            var p = new MsgParams()
            {
                id = id,
                project=project
            };
            sendMessage(handler, 1301, 100, ref p);
        }

        public void chooseSimilarElements(string id,string url)
        {
            // Same id and url pair as openURL and startChooseElement; the message number alone
            // selects this request.
            var p = new MsgParams()
            {
                url = url,
                id = id,
            };
            sendMessage(handler, 1302, 100, ref p);
        }

        /// <summary>
        /// The new name goes in content and the flow id goes in flow; the host has to read the two
        /// fields in that order of meaning.
        /// </summary>
        public void renameSubflow(string id,string project,string flowId,string newname)
        {
            var p = new MsgParams()
            {
                id = id,
                project = project,
                content=newname,
                flow=flowId
            };
            // The new name goes in content and the flow id in flow, so content and flow both carry
            // a value in this request.
            sendMessage(handler, 1305, 100, ref p);

        }


        public void getSystemPath(string id,string path_type)
        {
            // path_type travels in content as a plain string and is not checked against any set of
            // values here.
            var p = new MsgParams()
            {
                id=id,
                content=path_type,
            };
            sendMessage(handler, (int)MessageType.WM_CODE_SYSTEMINFO, 100, ref p);

        }

        public void createGlobalVariable(string id,string appId,string json)
        {
            // The json string is neither parsed nor validated here and is forwarded as text in
            // content.
            var p = new MsgParams()
            {
                id = id,
                project=appId,
                content=json,
            };
            sendMessage(handler, 1313, 100, ref p);
        }

        public void deleteGlobalVariable(string id,string appId,string name)
        {
            // Here the variable name goes in content, whereas updateGlobalVariable puts the name
            // in oldName and uses content for JSON.
            var p = new MsgParams()
            {
                id = id,
                project=appId,
                content=name,
            };
            sendMessage(handler, 1314, 100, ref p);
        }

        public void getAllGlobalVariables(string id,string appId)
        {
            // Only the app is named, so the request covers all variables of that app.
            var p = new MsgParams()
            {
                id = id,
                project =appId
            };
            sendMessage(handler, 1316, 100, ref p);
        }
        /// <summary>
        /// The old variable name travels in oldName and the new definition in content as JSON.
        /// </summary>
        public void updateGlobalVariable(string id,string appId,string name,string json)
        {
            // oldName and content are both filled, so the host receives the name to match and the
            // new JSON in one message.
            var p = new MsgParams()
            {
                id = id,
                project=appId,
                content =json,
                oldName=name
            };
            sendMessage(handler, 1315, 100, ref p);
        }

        public void reLogin(string id)
        {
            // Only the id is sent; no account data passes through this request.
            var p = new MsgParams()
            {
                id = id
            };
            sendMessage(handler, 1317, 100, ref p);
        }

        public void releaseApplication(string id,string appId)
        {
            // The app to release is named in project, as in the other app-scoped requests.
            var p = new MsgParams()
            {
                id = id,
                project=appId
            };
            sendMessage(handler, 1318, 100, ref p);
        }

        public void reloadTask(string id)
        {
            // Only the id is sent, under a MessageType member.
            var p = new MsgParams()
            {
                id = id
            };
            sendMessage(handler, (int)MessageType.WM_CODE_TASKCHANGED, 100, ref p);
        }

        /// <summary>
        /// The four values are joined with ';', so a host, user name or password that contains ';'
        /// would shift the fields the host splits out.
        /// </summary>
        public void testEmailConnect(string id,string host,string port,string userName,string passWord)
        {
            // C# concatenation turns a null part into an empty string. For example, host h, port
            // 465, a null userName and password p give "h;465;;p", which still splits into four
            // parts.
            var p = new MsgParams()
            {
                id = id,
                content = host + ";" + port + ";" + userName + ";" + passWord
            };
            sendMessage(handler, 1320, 100, ref p);
        }

        public void startWinChooseElement(string id)
        {
            // Only the id is sent; the element is chosen on the host side.
            var p = new MsgParams()
            {
                id = id,
            };
            sendMessage(handler, 1329, 100, ref p);
        }
        public void getCurrentWinformList(string id)
        {
            // Only the id is sent, under a MessageType member.
            var p = new MsgParams()
            {
                id = id,
            };
            sendMessage(handler, (int)MessageType.WM_CODE_GETWINDOWINFO, 100, ref p);
        }

        public void startGetMousePosition(string id) {
            // Start and stop are separate messages. Nothing here tracks whether capture is
            // running, so a stop is sent even if no start came before it.
            var p = new MsgParams()
            {
                id = id
            };
            sendMessage(handler, 1331, 100, ref p);
        }

        public void stopGetMousePosition(string id)
        {
            // Mirrors startGetMousePosition with only the message number changed.
            var p = new MsgParams()
            {
                id = id
            };
            sendMessage(handler, 1332, 100, ref p);
        }

        public void getCurrentWinformTypeList(string id)
        {
            // Only the id is sent.
            var p = new MsgParams()
            {
                id = id,
            };
            sendMessage(handler, 1333, 100, ref p);
        }

        public void getMyCustomCmdGroupList(string id,int page,int rows,string search)
        {
            // rows goes into pageNum and the search text into content. An empty search becomes a
            // null byte array in sendMessage.
            var p = new MsgParams()
            {
                id=id,
                currentPage = page,
                pageNum = rows,
                content = search,
            };
            sendMessage(handler, 1336, 100, ref p);
        }

        public void getCustomOrderListInMarket(string id, int page, int size, string appName)
        {
            // Uses the same field layout as getMyCustomCmdGroupList, with appName as the search
            // text in content.
            var p = new MsgParams()
            {
                id = id,
                currentPage = page,
                pageNum = size,
                content = appName,
            };
            sendMessage(handler, 1417, 100, ref p);
        }

        public void createCustomCmdGroup(string id)
        {
            // Only the id is sent; no group data goes with the create request.
            var p = new MsgParams()
            {
                id = id
            };
            sendMessage(handler, 1334, 100, ref p);
        }

        /// <summary>
        /// The enterprise-app flag travels as a string in stepNo, because the message has no
        /// boolean field for it.
        /// </summary>
        public void releaseCustomCmdGroup(string id, string group, string commit, string enterpriseApp)
        {
            // The group goes in project and the commit text in content. Here project holds a
            // group, while install, update and uninstall put the group in flow and the app in
            // project.
            var p = new MsgParams()
            {
                id = id,
                project=group,
                content=commit,
                stepNo=enterpriseApp
            };
            sendMessage(handler, 1337, 100, ref p);
        }

        public void deleteCustomCmdGroup(string id,string group)
        {
            // As in releaseCustomCmdGroup, the group is carried in project.
            var p = new MsgParams()
            {
                id = id,
                project = group,
            };
            sendMessage(handler, 1344, 100, ref p);
        }

        public void getInstalledCustomCmdGroupList(string id, string appId)
        {
            // project carries the app id here, not a group.
            var p = new MsgParams()
            {
                id = id,
                project=appId
            };
            sendMessage(handler, 1335, 100, ref p);
        }

        public void getAllMyCustomCmdGroupList(string id,string appId,string search)
        {
            // The app goes in project and the search text in content.
            var p = new MsgParams()
            {
                id = id,
                project=appId,
                content=search,
            };
            sendMessage(handler, 1345, 100, ref p);
        }

        /// <summary>
        /// The version number travels in pageNum, the only integer field besides currentPage.
        /// </summary>
        public void installCustomCmdGroup(string id, string appId,string group,string isEnterprise,int versionNum)
        {
            // group goes in flow, isEnterprise stays a string in stepNo, and the integer version
            // goes in pageNum.
            var p = new MsgParams()
            {
                id = id,
                project=appId,
                flow=group,
                stepNo=isEnterprise,
                pageNum=versionNum
            };
            sendMessage(handler, 1346, 100, ref p);
        }

        public void updateCustomCmdGroup(string id, string appId, string group, string isEnterprise, int versionNum)
        {
            // The fields are identical to installCustomCmdGroup; only the message number separates
            // update from install.
            var p = new MsgParams()
            {
                id = id,
                project = appId,
                flow = group,
                stepNo = isEnterprise,
                pageNum = versionNum
            };
            sendMessage(handler, 1347, 100, ref p);
        }

        public void uninstallCustomCmdGroup(string id, string appId, string group, string isEnterprise)
        {
            // Same as installCustomCmdGroup without the version, so pageNum is left unset.
            var p = new MsgParams()
            {
                id = id,
                project = appId,
                flow = group,
                stepNo = isEnterprise,
            };
            sendMessage(handler, 1348, 100, ref p);
        }
        public void checkLocalPath(string id,string path)
        {
            // The path is only forwarded in content; nothing in this method looks at the file
            // system.
            var p = new MsgParams()
            {
                id = id,
                content=path,
            };
            sendMessage(handler, 1349, 100, ref p);

        }

        /// <summary>
        /// The five values are joined with ';' in the order host, port, sender, password,
        /// recipient; a ';' inside any value breaks the split.
        /// </summary>
        public void sendTestEmail(string id, string host, string port, string fromEmailAddress, string passWord,string toEmailAddress)
        {
            // A null part becomes empty in the join. For example, host h, port 25, sender s, a
            // null password and recipient r give "h;25;s;;r", still five parts.
            var p = new MsgParams()
            {
                id = id,
                content = host + ";" + port + ";" + fromEmailAddress + ";" + passWord+";"+ toEmailAddress
            };
            sendMessage(handler, 1350, 100, ref p);
        }

        public void chooseWinSimilarElements(string id)
        {
            // Only the id is sent.
            var p = new MsgParams()
            {
                id = id
            };

            sendMessage(handler, 1351, 100, ref p);
        }

        public void exportDesignLog(string id)
        {
            // Only the id is sent; the host decides what design log to export.
            var p = new MsgParams()
            {
                id = id,
            };
            sendMessage(handler, 1360, 100, ref p);
        }

        public void exportRunLog(string id,string dataId)
        {
            // dataId is carried in project, a field that other requests use for a project or app.
            var p = new MsgParams()
            {
                id = id,
                project=dataId,
            };
            sendMessage(handler, (int)MessageType.WM_CODE_RUNNINGSTATUS, 100, ref p);
        }

        /// <summary>
        /// The step number stays a string and is sent in stepNo unchanged.
        /// </summary>
        public void setFlowBreakpoint(string id, string appId, string flowId, string stepNo)
        {
            // appId goes in project and flowId in flow, the same layout that removeFlowBreakpoint
            // and getFlowBreakpoint use.
            var p = new MsgParams()
            {
                id = id,
                project = appId,
                flow = flowId,
                stepNo=stepNo,
            };
            sendMessage(handler, 1364, 100, ref p);
        }

        public void removeFlowBreakpoint(string id, string appId, string flowId,string index)
        {
            // index goes in stepNo, the same field setFlowBreakpoint uses for its step number.
            var p = new MsgParams()
            {
                id = id,
                project = appId,
                flow = flowId,
                stepNo=index
            };
            sendMessage(handler, 1365, 100, ref p);
        }

        public void getVariableValueListAfterDebug(string id, string appId, string flowId, string variables)
        {
            // The variables argument is sent as one string in content and is not split here.
            var p = new MsgParams()
            {
                id = id,
                project = appId,
                flow = flowId,
                content=variables,
            };
            sendMessage(handler, 1366, 100, ref p);
        }
        public void continueFlowRunning(string id )
        {
            // Only the id is sent, so the host must already know which run to continue.
            var p = new MsgParams()
            {
                id = id,
            };
            sendMessage(handler, 1367, 100, ref p);
        }
        public void debugFlowBySingleStep(string id,string appId,string flowId)
        {
            // Names app and flow like setFlowBreakpoint, but sets no stepNo.
            var p = new MsgParams()
            {
                id = id,
                project = appId,
                flow = flowId,
            };
            sendMessage(handler, 1368, 100, ref p);
        }
        public void continueFlowDebuggingBySingleStep(string id)
        {
            // Only the id is sent, as with continueFlowRunning, but under a different message
            // number.
            var p = new MsgParams()
            {
                id = id,
            };
            sendMessage(handler, 1376, 100, ref p);
        }
        public void getFlowBreakpoint(string id,string appId,string flowId)
        {
            // Same fields as debugFlowBySingleStep; the message number selects a breakpoint query.
            var p = new MsgParams()
            {
                id = id,
                project = appId,
                flow=flowId,
            };
            sendMessage(handler, 1369, 100, ref p);
        }
        public void importResourceFile(string id, string appId)
        {
            // No file name is sent; only the app is named.
            var p = new MsgParams()
            {
                id = id,
                project = appId,
            };
            sendMessage(handler, 1377, 100, ref p);
        }
        public void openResourceFile(string id,string appId,string fileName)
        {
            // The file name goes in content, as in deleteResourceFile.
            var p = new MsgParams()
            {
                id = id,
                project = appId,
                content=fileName
            };
            sendMessage(handler, 1378, 100, ref p);
        }
        public void deleteResourceFile(string id,string appId,string fileName)
        {
            // Same field layout as openResourceFile; only the message number differs.
            var p = new MsgParams()
            {
                id = id,
                project = appId,
                content = fileName
            };
            sendMessage(handler, 1379, 100, ref p);
        }
        /// <summary>
        /// Both names are packed as JSON into content, so names that contain ';' or ',' pass
        /// through unchanged.
        /// </summary>
        public void renameResourceFile(string id,string appId,string oldFileName,string newFileName)
        {
            // JObject.ToString writes indented JSON. For example, a.txt and b.txt become
            // {"oldFileName": "a.txt", "newFileName": "b.txt"} spread over several lines. A null
            // name is written as JSON null.
            var json=new Newtonsoft.Json.Linq.JObject();
            json.Add("oldFileName", oldFileName);
            json.Add("newFileName", newFileName);
            var p = new MsgParams()
            {
                id = id,
                project = appId,
                content = json.ToString()
            };
            sendMessage(handler, 1380, 100, ref p);
        }

        public void getResourceFile(string id,string appId)
        {
            // Same fields as getResourceFileList; only the message number tells them apart.
            var p = new MsgParams()
            {
                id = id,
                project = appId,
            };
            sendMessage(handler, 1381, 100, ref p);
        }

        public void getRunningVideo(string id,string videoName)
        {
            // The video name goes in content, under a MessageType member.
            var p = new MsgParams()
            {
                id = id,
                content = videoName,
            };
            sendMessage(handler, (int)MessageType.WM_CODE_RPAVideo, 100, ref p);
        }
        public void getBrowserBridgeInstallStatus(string id)
        {
            // Only the id is sent.
            var p = new MsgParams()
            {
                id = id,
            };
            sendMessage(handler, 1384, 100, ref p);
        }
        public void getElementLibraryXml(string id,string appId)
        {
            // The app is named in project; compare getElementLibXml, which sends only the id.
            var p = new MsgParams()
            {
                id = id,
                project = appId
            };
            sendMessage(handler, 1385, 100, ref p);

        }
        public void installBridge(string id,string browserType)
        {
            // browserType is passed on unchanged in content.
            var p = new MsgParams()
            {
                id = id,
                content = browserType,
            };
            sendMessage(handler, 1392, 100, ref p);
        }

        public void getTokenInfo(string id)
        {
            // Only the id is sent, under a MessageType member.
            var p = new MsgParams()
            {
                id = id
            };
            sendMessage(handler, (int)MessageType.WM_CODE_GetAccountUserInfo, 100, ref p);
        }

        public void getElementLibXml(string id)
        {
            // Only the id is sent, with no app named.
            var p = new MsgParams()
            {
                id = id
            };
            sendMessage(handler, 1395, 100, ref p);
        }

        /// <summary>
        /// The screenshot string is embedded as-is in the JSON content, so a large image makes the
        /// message payload large as well.
        /// </summary>
        public void editElementNode(string id,string selectorName,string screenshot)
        {
            var p = new MsgParams()
            {
                id = id,
            };
            // content is set after the initializer but before sendMessage, which reads the fields
            // at call time, so the JSON still goes out.
            var json = new Newtonsoft.Json.Linq.JObject();
            json.Add("selectorName", selectorName);
            json.Add("screenshot", screenshot);
            p.content= json.ToString();

            sendMessage(handler, 1397, 100, ref p);
        }

        /// <summary>
        /// Group messages use the 1537-1539 range, apart from the 1281-1424 range used elsewhere.
        /// </summary>
        public void renameGroup(string id,string groupId,string name)
        {
            var p = new MsgParams()
            {
                id = id,
            };
            // groupId and name are packed as JSON keys in content, in the same way
            // renameResourceFile packs its two names.
            var json = new Newtonsoft.Json.Linq.JObject();
            json.Add("groupId",groupId);
            json.Add("name", name);
            p.content =json.ToString();
            sendMessage(handler, 1537, 100, ref p);

        }

        public void deleteGroup(string id,string groupId)
        {
            // Unlike renameGroup, the group id is sent bare in content, not wrapped in JSON.
            var p = new MsgParams()
            {
                id=id,
                content=groupId
            };
            sendMessage(handler, 1538, 100, ref p);
        }

        public void deleteSelector(string id,string selectorName)
        {
            // selectorName is sent bare in content, while editElementNode wraps the same kind of
            // name in JSON.
            var p = new MsgParams()
            {
                id=id,
                content=selectorName
            };
            sendMessage(handler, 1539, 100, ref p);
        }

        public void downLoadAppToLocal(string id,string appId,string type)
        {
            // The app goes in project and type in content, under a MessageType member.
            var p = new MsgParams()
            {
                id=id,
                project=appId,
                content=type
            };
            sendMessage(handler, (int)MessageType.WM_CODE_SWITCH, 100, ref p);
        }

        public void loadDevTool(string id)
        {
            // Only the id is sent.
            var p = new MsgParams()
            {
                id = id,
            };

            sendMessage(handler, (int)MessageType.WM_CODE_OPENDEVTOOLS, 100, ref p);
        }

        public void updateBalance(string id)
        {
            // Only the id is sent, under a MessageType member.
            var p = new MsgParams()
            {
                id = id,
            };

            sendMessage(handler, (int)MessageType.WM_CODE_GetRPAAccountBalance, 100, ref p);
        }

        /// <summary>
        /// The URL goes in content and the target file name goes in oldName.
        /// </summary>
        public void downLoadFileLocal(string id,string url,string name)
        {
            // Here content holds a URL, unlike most requests where it holds text or JSON.
            var p = new MsgParams()
            {
                id = id,
                content=url,
                oldName=name
            };

            sendMessage(handler, 1400, 100, ref p);
        }

        public void getMagicboxVersion(string id)
        {
            // Only the id is sent, under a MessageType member.
            var p = new MsgParams()
            {
                id = id,
            };

            sendMessage(handler, (int)MessageType.WM_CODE_GETCLIENTVERSION, 100, ref p);
        }

        public void openProjectDir(string id,string appId)
        {
            // The app is named in project.
            var p = new MsgParams()
            {
                id = id,
                project=appId
            };

            sendMessage(handler, 1409, 100, ref p);
        }

        public void showNoviceGuide(string id)
        {
            // Show and close are separate messages, and no guide state is kept in this class.
            var p = new MsgParams()
            {
                id = id
            };

            sendMessage(handler, 1410, 100, ref p);
        }

        public void closeNoviceGuide(string id)
        {
            // Mirrors showNoviceGuide with only the message number changed.
            var p = new MsgParams()
            {
                id = id
            };

            sendMessage(handler, 1411, 100, ref p);
        }

        public void copyApplication(string id,string appId)
        {
            // The app to copy is named in project.
            var p = new MsgParams()
            {
                id = id,
                project = appId
            };

            sendMessage(handler, 1412, 100, ref p);
        }

        public void clickRecharge(string id)
        {
            // Only the id is sent.
            var p = new MsgParams()
            {
                id = id
            };
            sendMessage(handler, 1413, 100, ref p);
        }

        public void rechargeSuccess(string id)
        {
            // Only the id is sent; no amount or payment data passes through here.
            var p = new MsgParams()
            {
                id = id
            };
            sendMessage(handler, 1414, 100, ref p);
        }

        public void getResourceFileList(string id,string appId)
        {
            // Same fields as getResourceFile; only the message number differs.
            var p = new MsgParams()
            {
                id = id,
                project=appId
            };
            sendMessage(handler, 1415, 100, ref p);
        }

        public void getClientId(string id)
        {
            // Only the id is sent, under a MessageType member.
            var p = new MsgParams()
            {
                id = id,
            };

            sendMessage(handler, (int)MessageType.WM_CODE_GetMachineCode, 100, ref p);
        }

        #endregion
    }
}
