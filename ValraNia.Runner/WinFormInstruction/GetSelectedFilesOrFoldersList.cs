/*
 * Collects the paths of items selected in open Windows Explorer windows, filtered to files,
 * folders or both, and wraps them in a success response. GetSelectedStringList enumerates the
 * shell windows through COM and keeps those whose host executable is named explorer or the
 * localized name. It then reads each kept window's selected items from its folder view.
 * GetBotResponseModel calls it and, when it returns, reports status 0 with the list under
 * resultList.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SHDocVw;
using Shell32;
using Newtonsoft.Json.Linq;
using System.IO;
using ValraNia.Models;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 获取选中文件或文件夹列表清单【get-common-system-folder-path】
    /// </summary>
    public class GetSelectedFilesOrFoldersList
    {

        /// <summary>
        /// Set once by the constructor; a value other than 0, 1 or 2 causes every selected item to
        /// be skipped.
        /// </summary>
        int findType = 0;
        /// <param name="_findType">查找类型:全部=0,文件=1,文件夹=2  对应选中文件或文件夹列表清单【get-common-system-folder-path】中的全部、文件、文件夹</param>
        public GetSelectedFilesOrFoldersList(int _findType)
        {
            findType = _findType;
        }
        /// <summary>
        /// 获取选中文件或文件夹列表清单
        /// </summary>
        /// <returns></returns>
        public List<string> GetSelectedStringList()
        {
            List<string> list = new List<string>();
            // The COM class is created from its CLSID and cast to ShellWindows; each window it
            // enumerates is treated as an InternetExplorer object.
            Type type = Type.GetTypeFromCLSID(Guid.Parse("9BA05972-F6A8-11CF-A442-00A0C90A8F39"));
            ShellWindows shellWindows = (ShellWindows)Activator.CreateInstance(type);//实例化ShellWindows对象
            foreach (InternetExplorer item in shellWindows)//返回已在运行的Shell窗口集合。
            {

                // The executable name comes from the window's FullName, lower-cased. Selections
                // from all matching windows are merged in enumeration order, with duplicates kept.
                string exeName = Path.GetFileNameWithoutExtension(item.FullName).ToLower();
                //防止打开其他的文件资源，如IE，并不严谨
                if (exeName.ToLowerInvariant() == "explorer" || exeName.ToLowerInvariant() == "资源管理器")
                {
                    //通过该方式获取资源管理器中被选择的对象
                    FolderItems Items = ((Shell32.IShellFolderViewDual2)item.Document).SelectedItems();

                    // For types 1 and 2 each path is checked on disk, so an item that is neither
                    // an existing file nor an existing folder appears only with type 0.
                    foreach (FolderItem subitem in Items)
                    {
                        if (findType == 0)
                        {
                            list.Add(subitem.Path);
                        }
                        else if (findType == 1)
                        {
                            if (System.IO.File.Exists(subitem.Path))
                            {
                                list.Add(subitem.Path);
                            }
                        }
                        else if (findType == 2)
                        {
                            if (System.IO.Directory.Exists(subitem.Path))
                            {
                                list.Add(subitem.Path);
                            }
                        }
                    }
                }
            }
            return list;
        }



        /// <summary>
        /// This class holds no request, so the identifiers to echo back are passed in.
        /// </summary>
        public IBotResponseModel GetBotResponseModel(string command, string version, string request_serial_no)
        {
            IBotResponseModel response = new IBotResponseModel();
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // The selection is read at the moment the response is built; an exception from the COM
            // calls is not caught here.
            dic.Add("resultList", GetSelectedStringList());

            response.command = command;
            response.version = version;
            response.type = 1;
            response.request_serial_no = request_serial_no;
            response.result_serial_no = Guid.NewGuid().ToString();
            response.parameter_object = dic;

            response.result_status = 0;
            response.result_status_reason = "success";
            return response;
        }
    }
}
