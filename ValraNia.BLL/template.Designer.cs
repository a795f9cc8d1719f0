namespace ValraNia.BLL {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class template {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal template() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ValraNia.BLL.template", typeof(template).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static byte[] activateSheetOfExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("activateSheetOfExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] activateWinformOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("activateWinformOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] addColumnToExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("addColumnToExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] addListIndex_v001 {
            get {
                object obj = ResourceManager.GetObject("addListIndex_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] addRowToExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("addRowToExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] addSheetToExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("addSheetToExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] adjustDatetime_0_v001 {
            get {
                object obj = ResourceManager.GetObject("adjustDatetime_0_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] adjustDatetime_1_v001 {
            get {
                object obj = ResourceManager.GetObject("adjustDatetime_1_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] alerts_v001 {
            get {
                object obj = ResourceManager.GetObject("alerts_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] appendText_v001 {
            get {
                object obj = ResourceManager.GetObject("appendText_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] batchCaptureData_v001 {
            get {
                object obj = ResourceManager.GetObject("batchCaptureData_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] break_v001 {
            get {
                object obj = ResourceManager.GetObject("break_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] catch_v001 {
            get {
                object obj = ResourceManager.GetObject("catch_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] changeCaseOfText_v001 {
            get {
                object obj = ResourceManager.GetObject("changeCaseOfText_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] clearClipboard_v001 {
            get {
                object obj = ResourceManager.GetObject("clearClipboard_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] clearFolder_v001 {
            get {
                object obj = ResourceManager.GetObject("clearFolder_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] clearList_v001 {
            get {
                object obj = ResourceManager.GetObject("clearList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] clickElement_v001 {
            get {
                object obj = ResourceManager.GetObject("clickElement_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] clickElementOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("clickElementOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] closeBrowser_v001 {
            get {
                object obj = ResourceManager.GetObject("closeBrowser_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] closeExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("closeExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] closeWindowOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("closeWindowOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] closeWord_v001 {
            get {
                object obj = ResourceManager.GetObject("closeWord_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] collectEmail_v001 {
            get {
                object obj = ResourceManager.GetObject("collectEmail_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] compressFiles_v001 {
            get {
                object obj = ResourceManager.GetObject("compressFiles_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] continue_v001 {
            get {
                object obj = ResourceManager.GetObject("continue_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] convertDatetimeToText_v001 {
            get {
                object obj = ResourceManager.GetObject("convertDatetimeToText_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] convertDatetimeToTimestamp_v001 {
            get {
                object obj = ResourceManager.GetObject("convertDatetimeToTimestamp_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] convertJsonObjectToText_v001 {
            get {
                object obj = ResourceManager.GetObject("convertJsonObjectToText_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] convertListToText_v001 {
            get {
                object obj = ResourceManager.GetObject("convertListToText_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] convertTextToDatetime_v001 {
            get {
                object obj = ResourceManager.GetObject("convertTextToDatetime_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] convertTextToJsonObject_v001 {
            get {
                object obj = ResourceManager.GetObject("convertTextToJsonObject_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] convertTimestampToDatetime_v001 {
            get {
                object obj = ResourceManager.GetObject("convertTimestampToDatetime_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] copyContextFromExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("copyContextFromExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] copyFile_v001 {
            get {
                object obj = ResourceManager.GetObject("copyFile_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] copyFileToClipboard_v001 {
            get {
                object obj = ResourceManager.GetObject("copyFileToClipboard_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] copyFolder_v001 {
            get {
                object obj = ResourceManager.GetObject("copyFolder_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] copyResourceFile_v001 {
            get {
                object obj = ResourceManager.GetObject("copyResourceFile_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] copyResourceFileToClipboard_v001 {
            get {
                object obj = ResourceManager.GetObject("copyResourceFileToClipboard_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] copySheetOfExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("copySheetOfExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] createFolder_v001 {
            get {
                object obj = ResourceManager.GetObject("createFolder_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] createNewDict_v001 {
            get {
                object obj = ResourceManager.GetObject("createNewDict_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] createNewList_v001 {
            get {
                object obj = ResourceManager.GetObject("createNewList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] dealDownloadDialog_v001 {
            get {
                object obj = ResourceManager.GetObject("dealDownloadDialog_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] dealUploadDialog_v001 {
            get {
                object obj = ResourceManager.GetObject("dealUploadDialog_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] dealWebDialog_v001 {
            get {
                object obj = ResourceManager.GetObject("dealWebDialog_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] decodeBase64_v001 {
            get {
                object obj = ResourceManager.GetObject("decodeBase64_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] decompressingFiles_v001 {
            get {
                object obj = ResourceManager.GetObject("decompressingFiles_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] deductionFeeOfPerUse_v001 {
            get {
                object obj = ResourceManager.GetObject("deductionFeeOfPerUse_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] deleteAllRowOfExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("deleteAllRowOfExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] deleteColumnOfExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("deleteColumnOfExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] deleteDuplicateItemOfList_v001 {
            get {
                object obj = ResourceManager.GetObject("deleteDuplicateItemOfList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] deleteFile_v001 {
            get {
                object obj = ResourceManager.GetObject("deleteFile_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] deleteFolder_v001 {
            get {
                object obj = ResourceManager.GetObject("deleteFolder_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] deleteItemOfList_v001 {
            get {
                object obj = ResourceManager.GetObject("deleteItemOfList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] deleteRepeatRowOfExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("deleteRepeatRowOfExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] deleteRowOfExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("deleteRowOfExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] deleteSheetOfExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("deleteSheetOfExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] deleteSpaceAtEndOfText_v001 {
            get {
                object obj = ResourceManager.GetObject("deleteSpaceAtEndOfText_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] deleteValueOfDict_v001 {
            get {
                object obj = ResourceManager.GetObject("deleteValueOfDict_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] downloadFile_v001 {
            get {
                object obj = ResourceManager.GetObject("downloadFile_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] elementDragAndDropOfWeb_v001 {
            get {
                object obj = ResourceManager.GetObject("elementDragAndDropOfWeb_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] elementDragAndDropOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("elementDragAndDropOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] elementScreenshotOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("elementScreenshotOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] else_v001 {
            get {
                object obj = ResourceManager.GetObject("else_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] emptyExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("emptyExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] encodeBase64_v001 {
            get {
                object obj = ResourceManager.GetObject("encodeBase64_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] encodePictureToBase64_v001 {
            get {
                object obj = ResourceManager.GetObject("encodePictureToBase64_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] encryptMD5_v001 {
            get {
                object obj = ResourceManager.GetObject("encryptMD5_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] endIf_v001 {
            get {
                object obj = ResourceManager.GetObject("endIf_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] endTry_v001 {
            get {
                object obj = ResourceManager.GetObject("endTry_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] errorHandling_retry_v001 {
            get {
                object obj = ResourceManager.GetObject("errorHandling_retry_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] errorHandling_v001 {
            get {
                object obj = ResourceManager.GetObject("errorHandling_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] exit_v001 {
            get {
                object obj = ResourceManager.GetObject("exit_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] extractText_v001 {
            get {
                object obj = ResourceManager.GetObject("extractText_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] fetchInterval_v001 {
            get {
                object obj = ResourceManager.GetObject("fetchInterval_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] filterItemOfList_v001 {
            get {
                object obj = ResourceManager.GetObject("filterItemOfList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] forBase_v001 {
            get {
                object obj = ResourceManager.GetObject("forBase_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] foreachList_0_v001 {
            get {
                object obj = ResourceManager.GetObject("foreachList_0_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] foreachList_1_v001 {
            get {
                object obj = ResourceManager.GetObject("foreachList_1_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getAppOrderInfo_v001 {
            get {
                object obj = ResourceManager.GetObject("getAppOrderInfo_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getAssociatedElementOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("getAssociatedElementOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getContentOfClipboard_v001 {
            get {
                object obj = ResourceManager.GetObject("getContentOfClipboard_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getCookie_v001 {
            get {
                object obj = ResourceManager.GetObject("getCookie_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getCurrentActiveExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("getCurrentActiveExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getCurrentDatetime_v001 {
            get {
                object obj = ResourceManager.GetObject("getCurrentDatetime_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getDetailOfDatetime_v001 {
            get {
                object obj = ResourceManager.GetObject("getDetailOfDatetime_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getDropDownBoxOptionsOfWeb_v001 {
            get {
                object obj = ResourceManager.GetObject("getDropDownBoxOptionsOfWeb_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getDropDownBoxOptionsOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("getDropDownBoxOptionsOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getElementInfo_v001 {
            get {
                object obj = ResourceManager.GetObject("getElementInfo_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getElementInfoOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("getElementInfoOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getElementObject_v001 {
            get {
                object obj = ResourceManager.GetObject("getElementObject_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getElementObjectOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("getElementObjectOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getElementPositionOfWeb_v001 {
            get {
                object obj = ResourceManager.GetObject("getElementPositionOfWeb_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getElementPositionOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("getElementPositionOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getFileList_v001 {
            get {
                object obj = ResourceManager.GetObject("getFileList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getFirstAvailableColumn_v001 {
            get {
                object obj = ResourceManager.GetObject("getFirstAvailableColumn_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getFirstAvailableColumnByRowNum_v001 {
            get {
                object obj = ResourceManager.GetObject("getFirstAvailableColumnByRowNum_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getFirstAvailableRow_v001 {
            get {
                object obj = ResourceManager.GetObject("getFirstAvailableRow_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getFirstAvailableRowByColumnName_v001 {
            get {
                object obj = ResourceManager.GetObject("getFirstAvailableRowByColumnName_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getFolderList_v001 {
            get {
                object obj = ResourceManager.GetObject("getFolderList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getInputMethod_v001 {
            get {
                object obj = ResourceManager.GetObject("getInputMethod_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getItemIndexOfList_v001 {
            get {
                object obj = ResourceManager.GetObject("getItemIndexOfList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getItemValueOfList_v001 {
            get {
                object obj = ResourceManager.GetObject("getItemValueOfList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getKeyListOfDict_v001 {
            get {
                object obj = ResourceManager.GetObject("getKeyListOfDict_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getLastColumnName_v001 {
            get {
                object obj = ResourceManager.GetObject("getLastColumnName_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getListLength_v001 {
            get {
                object obj = ResourceManager.GetObject("getListLength_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getListOfSimilarElementOfWeb_v001 {
            get {
                object obj = ResourceManager.GetObject("getListOfSimilarElementOfWeb_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getListOfSimilarElementOfWin_0_v001 {
            get {
                object obj = ResourceManager.GetObject("getListOfSimilarElementOfWin_0_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getListOfSimilarElementOfWin_1_v001 {
            get {
                object obj = ResourceManager.GetObject("getListOfSimilarElementOfWin_1_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getMousePosition_v001 {
            get {
                object obj = ResourceManager.GetObject("getMousePosition_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getObjectOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("getObjectOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getOpenedBrowser_v001 {
            get {
                object obj = ResourceManager.GetObject("getOpenedBrowser_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getPartsOfFile_v001 {
            get {
                object obj = ResourceManager.GetObject("getPartsOfFile_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getResourceFilePath_v001 {
            get {
                object obj = ResourceManager.GetObject("getResourceFilePath_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getRunningAppInfo_v001 {
            get {
                object obj = ResourceManager.GetObject("getRunningAppInfo_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getSameItemOfList_v001 {
            get {
                object obj = ResourceManager.GetObject("getSameItemOfList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getSelectedAreaOfExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("getSelectedAreaOfExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getSelectedContentOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("getSelectedContentOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getSelectedFilesOrFoldersList_v001 {
            get {
                object obj = ResourceManager.GetObject("getSelectedFilesOrFoldersList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getSheetNameOfExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("getSheetNameOfExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getSpecifiedCookie_v001 {
            get {
                object obj = ResourceManager.GetObject("getSpecifiedCookie_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getSystemFolder_v001 {
            get {
                object obj = ResourceManager.GetObject("getSystemFolder_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getTextLength_v001 {
            get {
                object obj = ResourceManager.GetObject("getTextLength_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getValueListOfDict_v001 {
            get {
                object obj = ResourceManager.GetObject("getValueListOfDict_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getValueOfDict_v001 {
            get {
                object obj = ResourceManager.GetObject("getValueOfDict_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getWebInfo_v001 {
            get {
                object obj = ResourceManager.GetObject("getWebInfo_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] getWinformInfoOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("getWinformInfoOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] globalPackage_v001 {
            get {
                object obj = ResourceManager.GetObject("globalPackage_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] httpDownload_v001 {
            get {
                object obj = ResourceManager.GetObject("httpDownload_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] httpRequest_v001 {
            get {
                object obj = ResourceManager.GetObject("httpRequest_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ifBase_v001 {
            get {
                object obj = ResourceManager.GetObject("ifBase_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ifConditions_v001 {
            get {
                object obj = ResourceManager.GetObject("ifConditions_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ifElementVisible_v001 {
            get {
                object obj = ResourceManager.GetObject("ifElementVisible_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ifFileExist_v001 {
            get {
                object obj = ResourceManager.GetObject("ifFileExist_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ifFolderExist_v001 {
            get {
                object obj = ResourceManager.GetObject("ifFolderExist_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ifWebPageInclude_v001 {
            get {
                object obj = ResourceManager.GetObject("ifWebPageInclude_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] import_v001 {
            get {
                object obj = ResourceManager.GetObject("import_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] insertCodeOfPython_v001 {
            get {
                object obj = ResourceManager.GetObject("insertCodeOfPython_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] insertHyperlinkToWord_v001 {
            get {
                object obj = ResourceManager.GetObject("insertHyperlinkToWord_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] insertImageToWord_v001 {
            get {
                object obj = ResourceManager.GetObject("insertImageToWord_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] insertTableToWord_v001 {
            get {
                object obj = ResourceManager.GetObject("insertTableToWord_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] jumpToNewURL_v001 {
            get {
                object obj = ResourceManager.GetObject("jumpToNewURL_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] jumpToRecharge_v001 {
            get {
                object obj = ResourceManager.GetObject("jumpToRecharge_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] keyboardInput_v001 {
            get {
                object obj = ResourceManager.GetObject("keyboardInput_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] locateWordCursor_v001 {
            get {
                object obj = ResourceManager.GetObject("locateWordCursor_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] lockScreen_v001 {
            get {
                object obj = ResourceManager.GetObject("lockScreen_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] loopReadContextFromExcel_0_v001 {
            get {
                object obj = ResourceManager.GetObject("loopReadContextFromExcel_0_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] loopReadContextFromExcel_1_v001 {
            get {
                object obj = ResourceManager.GetObject("loopReadContextFromExcel_1_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] mainEnd_v001 {
            get {
                object obj = ResourceManager.GetObject("mainEnd_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] mainEndNotMain_v001 {
            get {
                object obj = ResourceManager.GetObject("mainEndNotMain_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] mainStart_v001 {
            get {
                object obj = ResourceManager.GetObject("mainStart_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] mergeList_v001 {
            get {
                object obj = ResourceManager.GetObject("mergeList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] modifyItemOfList_v001 {
            get {
                object obj = ResourceManager.GetObject("modifyItemOfList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] mouseClick_v001 {
            get {
                object obj = ResourceManager.GetObject("mouseClick_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] mouseHoverOverElementOfWeb_v001 {
            get {
                object obj = ResourceManager.GetObject("mouseHoverOverElementOfWeb_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] mouseHoverOverElementOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("mouseHoverOverElementOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] mouseMove_v001 {
            get {
                object obj = ResourceManager.GetObject("mouseMove_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] mouseToScroll_v001 {
            get {
                object obj = ResourceManager.GetObject("mouseToScroll_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] mouseWheelScrolling_v001 {
            get {
                object obj = ResourceManager.GetObject("mouseWheelScrolling_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] moveFile_v001 {
            get {
                object obj = ResourceManager.GetObject("moveFile_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] moveFolder_v001 {
            get {
                object obj = ResourceManager.GetObject("moveFolder_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] moveMouse_v001 {
            get {
                object obj = ResourceManager.GetObject("moveMouse_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] moveWinformPositionOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("moveWinformPositionOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] moveWordCursor_v001 {
            get {
                object obj = ResourceManager.GetObject("moveWordCursor_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] openBrowser_v001 {
            get {
                object obj = ResourceManager.GetObject("openBrowser_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] openChooseDialog_v001 {
            get {
                object obj = ResourceManager.GetObject("openChooseDialog_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] openExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("openExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] openFolder_v001 {
            get {
                object obj = ResourceManager.GetObject("openFolder_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] openInfoDialog_v001 {
            get {
                object obj = ResourceManager.GetObject("openInfoDialog_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] openInputDialog_v001 {
            get {
                object obj = ResourceManager.GetObject("openInputDialog_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] openSelectFileDialog_v001 {
            get {
                object obj = ResourceManager.GetObject("openSelectFileDialog_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] openSelectFolderDialog_v001 {
            get {
                object obj = ResourceManager.GetObject("openSelectFolderDialog_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] openWord_v001 {
            get {
                object obj = ResourceManager.GetObject("openWord_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] orderByList_v001 {
            get {
                object obj = ResourceManager.GetObject("orderByList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] orderRandomByList_v001 {
            get {
                object obj = ResourceManager.GetObject("orderRandomByList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] pasteContextToExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("pasteContextToExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] printLog_v001 {
            get {
                object obj = ResourceManager.GetObject("printLog_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] processRun_0_v001 {
            get {
                object obj = ResourceManager.GetObject("processRun_0_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] processRun_1_v001 {
            get {
                object obj = ResourceManager.GetObject("processRun_1_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] processRunExtension_0_v001 {
            get {
                object obj = ResourceManager.GetObject("processRunExtension_0_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] processRunExtension_1_v001 {
            get {
                object obj = ResourceManager.GetObject("processRunExtension_1_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] queryStorage_v001 {
            get {
                object obj = ResourceManager.GetObject("queryStorage_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] raise_v001 {
            get {
                object obj = ResourceManager.GetObject("raise_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] random_v001 {
            get {
                object obj = ResourceManager.GetObject("random_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] readContextFromExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("readContextFromExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] readCountOfRowsFromExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("readCountOfRowsFromExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] readDataFromCSV_v001 {
            get {
                object obj = ResourceManager.GetObject("readDataFromCSV_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] readFile_v001 {
            get {
                object obj = ResourceManager.GetObject("readFile_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] readResourceFile_v001 {
            get {
                object obj = ResourceManager.GetObject("readResourceFile_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] readTableOfWord_v001 {
            get {
                object obj = ResourceManager.GetObject("readTableOfWord_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] readWord_v001 {
            get {
                object obj = ResourceManager.GetObject("readWord_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] removeCookie_v001 {
            get {
                object obj = ResourceManager.GetObject("removeCookie_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] renameFile_v001 {
            get {
                object obj = ResourceManager.GetObject("renameFile_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] renameFolder_v001 {
            get {
                object obj = ResourceManager.GetObject("renameFolder_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] renameSheetOfExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("renameSheetOfExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] repairText_v001 {
            get {
                object obj = ResourceManager.GetObject("repairText_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] replaceText_v001 {
            get {
                object obj = ResourceManager.GetObject("replaceText_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] replaceWordText_v001 {
            get {
                object obj = ResourceManager.GetObject("replaceWordText_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] resizeWindowOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("resizeWindowOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] reverseList_v001 {
            get {
                object obj = ResourceManager.GetObject("reverseList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] runDosCommand_v001 {
            get {
                object obj = ResourceManager.GetObject("runDosCommand_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] runOrOpen_v001 {
            get {
                object obj = ResourceManager.GetObject("runOrOpen_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] saveExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("saveExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] saveStorage_v001 {
            get {
                object obj = ResourceManager.GetObject("saveStorage_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] saveWord_v001 {
            get {
                object obj = ResourceManager.GetObject("saveWord_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] screenshots_0_v001 {
            get {
                object obj = ResourceManager.GetObject("screenshots_0_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] screenshots_1_v001 {
            get {
                object obj = ResourceManager.GetObject("screenshots_1_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] selectAreaOfExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("selectAreaOfExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] sendEmail_v001 {
            get {
                object obj = ResourceManager.GetObject("sendEmail_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] sendKeys_v001 {
            get {
                object obj = ResourceManager.GetObject("sendKeys_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] sendKeysOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("sendKeysOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] sendPassword_v001 {
            get {
                object obj = ResourceManager.GetObject("sendPassword_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] sendPasswordOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("sendPasswordOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setCheckBoxOfWeb_v001 {
            get {
                object obj = ResourceManager.GetObject("setCheckBoxOfWeb_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setCheckBoxOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("setCheckBoxOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setContentOfClipboard_v001 {
            get {
                object obj = ResourceManager.GetObject("setContentOfClipboard_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setCookie_v001 {
            get {
                object obj = ResourceManager.GetObject("setCookie_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setDropDownListBoxOfWeb_v001 {
            get {
                object obj = ResourceManager.GetObject("setDropDownListBoxOfWeb_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setDropDownListBoxOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("setDropDownListBoxOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setElementValueOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("setElementValueOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setHideOfRowsAndColumnsToExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("setHideOfRowsAndColumnsToExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setInputMethod_v001 {
            get {
                object obj = ResourceManager.GetObject("setInputMethod_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setValueOfDict_v001 {
            get {
                object obj = ResourceManager.GetObject("setValueOfDict_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setVariable_v001 {
            get {
                object obj = ResourceManager.GetObject("setVariable_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setWinformDisplayOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("setWinformDisplayOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] setWinformStatusOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("setWinformStatusOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] splitText_v001 {
            get {
                object obj = ResourceManager.GetObject("splitText_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] stopPageLoad_v001 {
            get {
                object obj = ResourceManager.GetObject("stopPageLoad_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] switchToIframe_v001 {
            get {
                object obj = ResourceManager.GetObject("switchToIframe_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] terminateProcess_v001 {
            get {
                object obj = ResourceManager.GetObject("terminateProcess_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] textSplitList_v001 {
            get {
                object obj = ResourceManager.GetObject("textSplitList_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] timeSleep_v001 {
            get {
                object obj = ResourceManager.GetObject("timeSleep_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] try_v001 {
            get {
                object obj = ResourceManager.GetObject("try_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] txtToDatetime_v001 {
            get {
                object obj = ResourceManager.GetObject("txtToDatetime_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] unlockScreen_v001 {
            get {
                object obj = ResourceManager.GetObject("unlockScreen_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] uploadFile_v001 {
            get {
                object obj = ResourceManager.GetObject("uploadFile_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] urlencode_v001 {
            get {
                object obj = ResourceManager.GetObject("urlencode_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] wait_v001 {
            get {
                object obj = ResourceManager.GetObject("wait_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] waitElement_v001 {
            get {
                object obj = ResourceManager.GetObject("waitElement_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] waitElementOfWin_v001 {
            get {
                object obj = ResourceManager.GetObject("waitElementOfWin_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] waitingFile_v001 {
            get {
                object obj = ResourceManager.GetObject("waitingFile_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] waitPageLoad_v001 {
            get {
                object obj = ResourceManager.GetObject("waitPageLoad_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] webPageScreenshot_0_v001 {
            get {
                object obj = ResourceManager.GetObject("webPageScreenshot_0_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] webPageScreenshot_1_v001 {
            get {
                object obj = ResourceManager.GetObject("webPageScreenshot_1_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] whileBase_v001 {
            get {
                object obj = ResourceManager.GetObject("whileBase_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] wordExportPDF_v001 {
            get {
                object obj = ResourceManager.GetObject("wordExportPDF_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] writeContextToExcel_v001 {
            get {
                object obj = ResourceManager.GetObject("writeContextToExcel_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] writeDataToCSV_v001 {
            get {
                object obj = ResourceManager.GetObject("writeDataToCSV_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] writeFile_v001 {
            get {
                object obj = ResourceManager.GetObject("writeFile_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] writeWord_v001 {
            get {
                object obj = ResourceManager.GetObject("writeWord_v001", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
