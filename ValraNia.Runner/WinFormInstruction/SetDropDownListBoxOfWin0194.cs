using Newtonsoft.Json.Linq;
using System;
using System.Windows.Automation;
using ValraNia.Models;
using ValraNia.Selector;

namespace ValraNia.Runner.WinFormInstruction
{
    /// <summary>
    /// 0194.设置下拉选择框
    /// </summary>
    public class SetDropDownListBoxOfWin0194 : BaseInstruction
    {
        public SetDropDownListBoxOfWin0194(IBotRequestModel request)
        {
            this.request = request;
            parameters = request.parameter_object;
        }

        /// <summary>
        /// Opens the box, selects the item whose Name equals "selectItem" and closes the box
        /// again. Status 1 when no such item supports selection.
        /// </summary>
        public IBotResponseModel DropItemSelect()
        {
            IBotResponseModel responseData = new IBotResponseModel();
            responseData.command = request.command;
            responseData.version = request.version;
            responseData.type = 1;
            responseData.request_serial_no = request.request_serial_no;
            responseData.result_serial_no = Guid.NewGuid().ToString();

            // The Java check comes before activating the window, so a Java selector never brings a
            // window forward.
            WinAutoObject winObj = new WinAutoObject(parameters["elementObject"].Value<string>());
            if (winObj.Java != null)
            {
                responseData.result_status = -1;
                responseData.result_status_reason = "指令不支持Java";
                return responseData;
            }
            winObj.ActivateWindow();
            AutomationElement element = winObj.findUIATarget();
            if (element == null)
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "元素未找到";
                return responseData;
            }
            // Many boxes create their items only when expanded, so the box is opened first.
            ExpandCollapsePattern expand = element.TryGetCurrentPattern(ExpandCollapsePattern.Pattern, out object expandObj) ? (ExpandCollapsePattern)expandObj : null;
            // A box without ExpandCollapsePattern is searched as it is, without expanding.
            expand?.Expand();
            // The Name must match exactly, and the first match among the descendants wins, so only
            // the first of several items with the same name can be chosen.
            AutomationElement item = element.FindFirst(TreeScope.Descendants, new PropertyCondition(AutomationElement.NameProperty, parameters["selectItem"].Value<string>()));
            // An item that is found but does not support SelectionItemPattern gets the same status
            // as a missing item.
            if (item != null && item.TryGetCurrentPattern(SelectionItemPattern.Pattern, out object selectObj))
            {
                ((SelectionItemPattern)selectObj).Select();
                responseData.result_status = 0;
                responseData.result_status_reason = "success";
            }
            else
            {
                responseData.result_status = 1;
                responseData.result_status_reason = "下拉选项未找到";
            }
            // This runs on both success and failure, so the box is left closed either way. The
            // state is checked first so a list that is already closed is not collapsed again.
            if (expand != null && expand.Current.ExpandCollapseState == ExpandCollapseState.Expanded)
            {
                expand.Collapse();
            }
            return responseData;
        }
    }
}
