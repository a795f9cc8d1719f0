namespace ValraNia.BLL.MessageHandler
{
    /// <summary>
    /// 主窗体消息号：页面请求的号与 OperateHelper.Javascript 发送的号一一对应，
    /// 其余为程序内部消息（2305-2307 由 ShortcutListener、ClassifyTasks、MessageNotify 发送）
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// Custom numbers lie above WM_USER (0x0400 = 1024), the range Windows leaves to
        /// applications. For example, 1281 is 0x0501.
        /// </summary>
        WM_CODE_PAGEURL = 1281,             //openURL
        WM_CODE_STARTEXECUTE = 1283,        //runProject
        WM_CODE_STOPEXECUTE = 1304,         //stopProject
        WM_CODE_SYSTEMINFO = 1312,          //getSystemPath
        WM_CODE_TASKCHANGED = 1319,         //reloadTask
        WM_CODE_ManualData = 1328,          //runProjectManual
        WM_CODE_GETWINDOWINFO = 1330,       //getCurrentWinformList
        WM_CODE_RUNNINGSTATUS = 1361,       //exportRunLog
        WM_CODE_RPAVideo = 1383,            //getRunningVideo
        WM_CODE_GetAccountUserInfo = 1393,  //getTokenInfo
        WM_CODE_SWITCH = 1396,              //downLoadAppToLocal
        WM_CODE_OPENDEVTOOLS = 1398,        //loadDevTool
        WM_CODE_GetRPAAccountBalance = 1399,//updateBalance
        WM_CODE_GETCLIENTVERSION = 1401,    //getMagicboxVersion
        WM_CODE_EXECUTECHAIN = 1416,        //runProjectManualInMagicbox
        WM_CODE_GetMachineCode = 1424,      //getClientId
        /// <summary>
        /// Values 2305 and up are used inside the program and never come from the page.
        /// </summary>
        WM_MAGIC_REGIST_HRESKEY = 2305,
        WM_MAGIC_UNREGIST_HRESKEY = 2306,
        WM_CODE_MESSAGE = 2307,
        WM_CODE_CHOOSEFOLDER = 2308,
        WM_CODE_CLICKTASKBUTTON = 2309,
        WM_CODE_HASLOGIN = 2310,
        WM_CODE_SENDMOBILECODE = 2311,
        WM_CODE_INTELLIGENTRECORD = 2312,
        /// <summary>
        /// This is the standard Windows WM_HOTKEY value. It must stay 0x0312 to match what the
        /// system posts.
        /// </summary>
        WM_HOTKEY = 0x0312,
    }
}
