/*
 * Builds the Python source for one flow and writes it to disk together with a step-to-line map.
 * The constructor does all generation: CreateMainStartAndEndContent renders the import, mainStart
 * and mainEnd templates from the flow variables, and CreateMainBodyContent renders each step
 * through OrderTemplate, wrapping it in an error-handling template when the step asks for one.
 * CreatePythonFile then writes start, steps and end in that order, counting file lines before each
 * step. GetValue and its helpers turn step field values from JSON into Python literals and
 * expressions.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ValraNia.BLL.Global;
using ValraNia.Models;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Log;
using ValraNia.Utils.Utils;

namespace ValraNia.BLL.Python
{
    /// <summary>
    /// One rendered step plus what CreatePythonFile needs for the line map: StepNo is the map key
    /// and HandlingMode is added as a line offset.
    /// </summary>
    class FlowStepContent 
    {
        /// <summary>
        /// 流程ID
        /// </summary>
        public string FlowId { get; set; }

        /// <summary>
        /// 步骤序号
        /// </summary>
        public int StepNo { get; set; }

        /// <summary>
        /// 处理方式，0：忽略；1：人工接管；2：重试
        /// </summary>
        public int HandlingMode { get; set; }

        /// <summary>
        /// 步骤写入的内容
        /// </summary>
        public string StepContent { get; set; }
    }

    public class PythonProcessFile
    {
        /// <summary>
        /// Import plus mainStart text; stays null unless the constructor received a flow.
        /// </summary>
        private string MainStart;
        /// <summary>
        /// Rendered steps in flowSteps order; steps whose code came out empty have no entry.
        /// </summary>
        private List<FlowStepContent> FlowStepContents;
        /// <summary>
        /// mainEnd template with {outputsValue} filled, appended after all steps.
        /// </summary>
        private string MainEnd;

        public PythonProcessFile(string appId, FlowModel flowModel)
        {
            this.AppId = appId;
            this.FlowModel = flowModel;
            
            this.FlowStepContents = new List<FlowStepContent>();

            // With a null flow nothing is generated, so MainStart stays null and CreatePythonFile
            // returns false.
            if(FlowModel != null)
            {
                this.CreateMainStartAndEndContent();

                this.CreateMainBodyContent();
            }
        }

        /// <summary>
        /// Returns false only when MainStart is empty; otherwise writes the file and the line map
        /// and returns true.
        /// </summary>
        public bool CreatePythonFile(string filePath)
        {
            // MainStart stays null when the flow was null, and then nothing is written.
            string strContent = this.MainStart + OrderTemplate.NewLine;

            if (string.IsNullOrEmpty(this.MainStart))
            {
                //存在的主程序为空
                return false;
            }

            //创建py主文件
            PythonUtil.CreatePyFile(filePath, strContent);

            //写入流程步骤代码
            Dictionary<string, int> pdbMap = new Dictionary<string, int>();
            // Steps are appended one at a time so that CountLine sees the file as it stands before
            // each step.
            foreach (FlowStepContent onePart in this.FlowStepContents)
            {
                //每个流程部件之前都要换行，0：忽略；1：人工接管；2：重试
                int start = PythonUtil.CountLine(filePath) + 1 + onePart.HandlingMode;
                // Dictionary.Add throws on a repeated key, so step numbers must be unique within a
                // flow.
                pdbMap.Add(onePart.StepNo.ToString(), start);

                strContent = onePart.StepContent + OrderTemplate.NewLine;
                File.AppendAllText(filePath, strContent);
            }
            // The map is serialized as JSON keyed by step number and stored for this app and flow;
            // the end section follows it and is not part of the map.
            GlobalVariables.applicationBLL.WritePdbFile(AppId, this.FlowModel.flowId, pdbMap.ToJson());

            // 结束部分
            strContent = this.MainEnd + OrderTemplate.NewLine;
            File.AppendAllText(filePath, strContent);

            return true;
        }

        private string AppId { get; set; }

        private FlowModel FlowModel { get; set; }

        /// <summary>
        /// Every flow variable becomes Python text: direction "1" variables are set as locals at
        /// the top of main and copied into args at the end, and all others are read from args with
        /// their value as default.
        /// </summary>
        public void CreateMainStartAndEndContent()
        {
            string strInputs = string.Empty;
            string strOutputs = string.Empty;
            string strArgsInputs = string.Empty;
            string strDefault = string.Empty;
            string strParamsInputs = string.Empty;

            foreach (FlowVariableModel flowVariable in FlowModel.flowVariables)
            {
                string name = flowVariable.name;
                string value = flowVariable.value;
                // An empty value becomes Python None; text values are put in single quotes with
                // backslashes, quotes and line breaks escaped.
                if (string.IsNullOrEmpty(value))
                {
                    value = "None";
                }
                else
                {
                    if (flowVariable.kind.Equals("text"))
                    {
                        value = "'" + value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n") + "'";
                    }
                }

                // Example: a direction "1" text variable x with value hi adds x = 'hi' at one
                // indent to the inputs and args['x'] = x at two indents to the outputs.
                if (flowVariable.direction == "1")
                {
                    strInputs = strInputs + OrderTemplate.RepeatTap(1) + name + " = " + value + OrderTemplate.NewLine;
                    strOutputs = strOutputs + OrderTemplate.RepeatTap(2) + "args['" + name + "'] = " + name + OrderTemplate.NewLine;
                }
                else
                {
                    // Example: a variable y with value 5 and any other direction adds y = None to
                    // the if branch and y = args.get('y',5) to the else branch.
                    strArgsInputs = strArgsInputs + OrderTemplate.RepeatTap(2) + name + " = None" + OrderTemplate.NewLine;
                    strParamsInputs = strParamsInputs + OrderTemplate.RepeatTap(2) + name + " = args.get('" + name + "'," + value + ")" + OrderTemplate.NewLine;
                }
            }

            // Both strings grow in the same branch, so the if/else block appears only when at
            // least one such variable exists.
            if (strArgsInputs != "" && strParamsInputs != "")
            {
                strDefault = OrderTemplate.RepeatTap(1) + "if args is None:" + OrderTemplate.NewLine + strArgsInputs + OrderTemplate.RepeatTap(1) + "else:" + OrderTemplate.NewLine + strParamsInputs;
            }

            // 执行开始部分
            string strImport = OrderTemplate.ReadContent("import", "v001");
            string strStart = OrderTemplate.ReadContent("mainStart", "v001");
            // Inputs followed by the args block replace {inputsValue}, and the import template
            // text is put in front unchanged.
            strStart = strStart.Replace("{inputsValue}", strInputs + strDefault);
            this.MainStart = strImport + strStart;

            // 执行结束部分
            string strEnd = OrderTemplate.ReadContent("mainEnd", "v001");
            // Only direction "1" variables are copied back into args through {outputsValue}.
            this.MainEnd = strEnd.Replace("{outputsValue}", strOutputs);
        }

        /// <summary>
        /// The wrapper is looked up before the command because the command's indent depends on the
        /// handling mode it returns.
        /// </summary>
        public void CreateMainBodyContent()
        {
            foreach (FlowStep flowStep in FlowModel.flowSteps)
            {
                // 先获取合并错误处理之后的内容
                int handlingMode;
                string errPattern = this.GetErrorHandlingContent(flowStep, out handlingMode);
                string strContent = this.GetSingleOrderCodeContent(flowStep, handlingMode);
                // Mode 0 leaves the command bare; other modes put it in place of
                // {common-template}, and a null wrapper from a missing template keeps it bare.
                if (!(handlingMode == 0))
                {
                    if (errPattern != null)
                    {
                        strContent = errPattern.Replace("{common-template}", strContent);
                    }
                }

                // Empty code comes from a missing template; such steps get no entry and therefore
                // no line in the map.
                if (string.IsNullOrEmpty(strContent))
                {
                    // 忽略空命令步骤
                }
                else
                {
                    FlowStepContent flowStepContent = new FlowStepContent();
                    flowStepContent.FlowId = FlowModel.flowId;
                    flowStepContent.StepNo = flowStep.stepNo;
                    flowStepContent.HandlingMode = handlingMode;
                    flowStepContent.StepContent = strContent;

                    this.FlowStepContents.Add(flowStepContent);
                }
            }
        }

        /// <summary>
        /// 获取对应模式的错误处理内容
        /// </summary>
        /// <param name="flowStep"></param>
        /// <param name="handlingMode"></param>
        /// <returns></returns>
        private string GetErrorHandlingContent(FlowStep flowStep, out int handlingMode)
        {
            // Starts as ignore; a handlingMode field of type "0" whose value is not an integer
            // logs an error and stays 0.
            handlingMode = 0;

            // 错误参数，所有命令按默认忽略处理
            string templateVersion = flowStep.templateVersion;
            int indent = flowStep.stepIndent;
            Dictionary<string, string> map = new Dictionary<string, string>();
            foreach (FlowStepField field in flowStep.errorHandling.fields)
            {
                if (field.fieldType.Equals("0") && field.fieldKey.Equals("handlingMode"))
                {
                    if (!int.TryParse(field.fieldValue.ToString(), out handlingMode))
                    {
                        handlingMode = 0;
                        RPALog.Error("获取handlingMode值失败，FlowStep=" + flowStep);
                    }
                }

                // printErrorLog, retryTime and retrySecond fill the wrapper template's
                // placeholders; a repeated key makes Add throw.
                if (field.fieldType.Equals("0") && field.fieldKey.Equals("printErrorLog"))
                {
                    map.Add("printErrorLog", field.fieldValue.ToString());
                }

                if (field.fieldType.Equals("0") && field.fieldKey.Equals("retryTime"))
                {
                    map.Add("retryTime", field.fieldValue.ToString());
                }

                if (field.fieldType.Equals("0") && field.fieldKey.Equals("retrySecond"))
                {
                    map.Add("retrySecond", field.fieldValue.ToString());
                }
            }

            // Mode 0 needs no wrapper, so null tells CreateMainBodyContent to keep the bare
            // command.
            if (handlingMode == 0)
            {
                //忽略，不需要
                return null;
            }

            string templateId = null;
            // Mode 1 uses errorHandling; every other non-zero value, including 2, uses
            // errorHandling_retry.
            if (handlingMode == 1)
            {
                templateId = "errorHandling";
            }
            else
            {
                templateId = "errorHandling_retry";
            }

            // The wrapper sits one level deeper than stepIndent, e.g. stepIndent 2 gives three
            // levels or twelve spaces; it uses the step's template version and disable flag and
            // has no kwargs.
            string tab = OrderTemplate.RepeatTap(1 + indent);
            return OrderTemplate.GenerateOrderCode(templateId, templateVersion, flowStep.disable, tab, null, map);
        }

        /// <summary>
        /// 获取不含错误处理模块的单步命令代码
        /// </summary>
        /// <param name="flowStep"></param>
        /// <returns></returns>
        private string GetSingleOrderCodeContent(FlowStep flowStep, int handlingMode)
        {
            string tab;
            // The command is indented past its wrapper, one extra level in mode 1 and two in mode
            // 2; e.g. stepIndent 1 in mode 2 gives four levels, sixteen spaces.
            if (handlingMode == 1)
            {
                tab = OrderTemplate.RepeatTap(1 + flowStep.stepIndent + 1);
            }
            else if (handlingMode == 2)
            {
                tab = OrderTemplate.RepeatTap(1 + flowStep.stepIndent + 2);
            }
            else
            {
                tab = OrderTemplate.RepeatTap(1 + flowStep.stepIndent);
            }

            Dictionary<string, string> map = new Dictionary<string, string>();

            // common fields are read before advance fields, so kwargs keep that order.
            List<List<FlowStepField>> fieldsList = new List<List<FlowStepField>>(); //所以参数集
            fieldsList.Add(flowStep.common.fields);
            fieldsList.Add(flowStep.advance.fields);

            List<string> tempList = new List<string>();

            foreach (List<FlowStepField> fields in fieldsList)
            {
                foreach (FlowStepField field in fields)
                {
                    string fieldType = field.fieldType;
                    string fieldKey = field.fieldKey;
                    object fieldValue = field.fieldValue;
                    string fieldValueType = field.fieldValueType;

                    // Fields of value type "5" go neither into the placeholder map nor into
                    // kwargs.
                    if (fieldValueType.Equals("5")) //变量
                    {
                        continue;
                    }

                    string returnKey;
                    string tempValue = GetValue(flowStep.templateId, fieldType, fieldKey, fieldValue, fieldValueType, out returnKey);
                    // For processRunExtension the outputs placeholder holds the output keys from
                    // returnKey, e.g. ["a", "b"] becomes a, b, rather than the rendered value
                    // list.
                    if (flowStep.templateId.Equals("processRunExtension") && fieldKey.Equals("outputs"))
                    {
                        string value = this.GetReturnValueOfProcessRunExtension(returnKey);
                        map.Add(fieldKey, value);
                    }
                    else if (flowStep.templateId.Equals("insertCodeOfPython") && fieldKey.Equals("codeOfPython"))
                    {
                        // Every line break in user code is followed by the step indent, so
                        // continuation lines stay at the step's indent level.
                        string value = tempValue.Replace("\n", "\n" + tab);
                        map.Add(fieldKey, value);
                    }
                    else
                    {
                        // Add throws if the same key appears in both common and advance fields.
                        map.Add(fieldKey, tempValue);
                    }

                    // Output fields (type "1") still fill their placeholder but are not passed as
                    // keyword arguments.
                    if (fieldType.Equals("1"))
                    {
                        // 输出不放入kwargs参数中
                        continue;
                    }

                    // Example: key text with literal value hi adds text="hi" to kwargs.
                    string temp = fieldKey + "=" + tempValue;
                    tempList.Add(temp);
                }
            }

            // Every command gets _block=("flowId", stepNo, "templateName") as its last keyword
            // argument.
            string tempBlock = "_block=(\"" + this.FlowModel.flowId + "\", " + flowStep.stepNo.ToString() + ", \"" + (flowStep.templateName) + "\")";
            tempList.Add(tempBlock);

            // 生成单个步骤的命令代码
            string kwargs = string.Join(", ", tempList);
            // Variant selection reads values already placed in map, so the map must be complete
            // before this call.
            string templateId = this.GetTemplateId(flowStep, map);
            string version = flowStep.templateVersion;

            // The command is rendered with the step's own disable flag and indent; any wrapper is
            // rendered separately and this text is put into it.
            return OrderTemplate.GenerateOrderCode(templateId, version, flowStep.disable, tab, kwargs, map);
        }

        /// <summary>
        /// 获取processRunExtension命令中的输出返回值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string GetReturnValueOfProcessRunExtension(string value)
        {
            // Parses a JSON array and joins each element's text with ", ", e.g. ["a", "b"] becomes
            // a, b; input that cannot be parsed logs an error and returns an empty string.
            try
            {
                List<string> list = new List<string>();
                JArray ja = value.FromJson<JArray>();
                foreach (JToken jt in ja)
                {
                    list.Add(jt.ToString());
                }
                return string.Join(", ", list);
            }
            catch (Exception ex)
            {
                RPALog.Error($"GetReturnValueOfProcessRunExtension error:" + ex);
                return "";
            }
        }

        /// <summary>
        /// 根据命令模板和参数获取最终需要的命令模板id 如：
        /// forEach 遍历列表命令 根据 outputItemType 获取分别获取的元素类型
        /// screenshots 屏幕截图 根据 source 屏幕截图来源 分为全屏和电脑
        /// loopReadContextFromExcel 按行读取excel 根据 loopMode 是否循环
        /// </summary>
        /// <param name="flowStep"></param>
        /// <param name="map"></param>
        /// <returns></returns>
        private string GetTemplateId(FlowStep flowStep, Dictionary<string, string> map)
        {
            // Returns the step's templateId unchanged unless a branch below matches, in which case
            // one field value chooses the _0 or _1 variant; each branch needs its key in map.
            string result = flowStep.templateId;
            if (result.Equals("foreachList"))
            {
                // Item type "0" picks foreachList_0; any other value picks foreachList_1.
                string outputItemType = map["outputItemType"];
                if (outputItemType.Equals("0"))
                {
                    result = "foreachList_0";
                }
                else
                {
                    result = "foreachList_1";
                }
            }
            else if (result.Equals("screenshots"))
            {
                string source = map["source"];
                // Source "2" picks screenshots_1; every other source picks screenshots_0.
                if (source.Equals("2"))
                {
                    result = "screenshots_1";
                }
                else
                {
                    result = "screenshots_0";
                }
            }
            else if (result.Equals("loopReadContextFromExcel"))
            {
                string loopMode = map["loopMode"];
                // Loop mode "3" picks the _1 variant; every other mode picks _0.
                if (loopMode.Equals("3"))
                {
                    result = "loopReadContextFromExcel_1";
                }
                else
                {
                    result = "loopReadContextFromExcel_0";
                }
            }
            else if (result.Equals("processRun"))
            {
                string processResult = map["processResult"];
                // An empty processResult, or the None that GetValue produces for empty non-literal
                // values, picks processRun_0.
                if (string.IsNullOrEmpty(processResult) || processResult.Equals("None"))
                {
                    result = "processRun_0";
                }
                else
                {
                    result = "processRun_1";
                }
            }
            else if (result.Equals("processRunExtension"))
            {
                string outputs = map["outputs"];
                // outputs holds the joined output keys here, so a step without outputs gives an
                // empty string and picks _0.
                if (string.IsNullOrEmpty(outputs) || outputs.Equals("[]"))
                {
                    result = "processRunExtension_0";
                }
                else
                {
                    result = "processRunExtension_1";
                }
            }
            else if (result.Equals("webPageScreenshot"))
            {
                string isSaveToClipboard = map["isSaveToClipboard"];
                if (isSaveToClipboard.Equals("1"))
                {
                    result = "webPageScreenshot_1";
                }
                else
                {
                    result = "webPageScreenshot_0";
                }
            }
            else if (result.Equals("getListOfSimilarElementOfWin"))
            {
                string number = map["number"];
                if (number.Equals("0"))
                {
                    result = "getListOfSimilarElementOfWin_0";
                }
                else
                {
                    result = "getListOfSimilarElementOfWin_1";
                }
            }
            else if (result.Equals("adjustDatetime"))
            {
                string isSaveToText = map["isSaveToText"];
                if (isSaveToText.Equals("0"))
                {
                    result = "adjustDatetime_0";
                }
                else
                {
                    result = "adjustDatetime_1";
                }
            }

            return result;
        }

        /// <summary>
        /// 获取参数对应的READ到的值
        /// </summary>
        /// <param name="templateId"></param>
        /// <param name="fieldType"></param>
        /// <param name="fieldKey"></param>
        /// <param name="fieldValue"></param>
        /// <param name="fieldValueType"></param>
        /// <returns></returns>
        private string GetValue(string templateId, string fieldType, string fieldKey, object fieldValue, string fieldValueType, out string returnKey)
        {
            // returnKey is only filled for processRunExtension inputs and outputs.
            returnKey = "";
            if (fieldKey.Equals("url") && fieldValueType.Equals("0"))
            {
                //url缺少协议头时补全
                if (!fieldValue.ToString().StartsWith("http"))
                {
                    fieldValue = "https://" + fieldValue;
                }
            }

            string value = string.Empty;
            // Type "0" is a literal string, escaped and quoted; types "1" to "3" are written as
            // raw Python; type "4" is JSON decoded according to the field key; any other type
            // leaves value empty.
            if (fieldValueType.Equals("0"))
            {
                value = this.HandleEscapeCharacters(fieldValue.ToString());
            }
            else if (fieldValueType.Equals("1") || fieldValueType.Equals("2") || fieldValueType.Equals("3"))
            {
                value = fieldValue.ToString();
            }
            else if (fieldValueType.Equals("4"))
            {
                if (fieldKey.Equals("conditionList")) //比较条件列表
                {
                    value = GetValueOfConditionList(fieldType, fieldValue);
                }
                else if (fieldKey.Equals("inputs"))    //执行流程的入参
                {
                    // inputs or outputs on any other template leave value empty, so it becomes
                    // None below.
                    if (templateId.Equals("processRun"))
                    {
                        value = this.GetIoValueOfProcessRun("0", fieldValue);
                    }
                    else if (templateId.Equals("processRunExtension"))
                    {
                        value = this.GetIoValueOfProcessRunExtension("0", fieldValue, out returnKey);
                    }
                }
                else if (fieldKey.Equals("outputs"))    //执行流程的出参
                {
                    if (templateId.Equals("processRun"))
                    {
                        value = this.GetIoValueOfProcessRun("1", fieldValue);
                    }
                    else if (templateId.Equals("processRunExtension"))
                    {
                        value = this.GetIoValueOfProcessRunExtension("1", fieldValue, out returnKey);
                    }
                }
                else
                {
                    //混合变量
                    value = GetValueHybridVariable(fieldType, fieldValue);
                }
            }

            // An empty result becomes an empty Python string for literal fields and None for all
            // others.
            if (string.IsNullOrEmpty(value))
            {
                if (fieldValueType.Equals("0"))
                {
                    value = "\"\"";
                }
                else
                {
                    value = "None";
                }
            }

            return value;
        }

        /// <summary>
        /// 处理转义字符
        /// </summary>
        /// <param name="sourceValue"></param>
        /// <returns></returns>
        private string HandleEscapeCharacters(string sourceValue)
        {
            // Backslashes are doubled before quotes are escaped so the added backslashes are not
            // doubled again; e.g. a"b becomes "a\"b".
            string value = sourceValue;
            value = value.Replace("\\", "\\\\");
            value = value.Replace("\"", "\\\"");

            // Text containing a line feed is wrapped in triple quotes; the \r\n test adds nothing,
            // since such text also contains \n.
            if (sourceValue.Contains("\n") || sourceValue.Contains("\r\n"))
            {
                //处理多行字符串
                value = "\"\"\"" + value + "\"\"\"";
            }
            else
            {
                value = "\"" + value + "\"";
            }

            return value;
        }

        /// <summary>
        /// 获取混合变量
        /// </summary>
        /// <param name="fieldType"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        private string GetValueHybridVariable(string fieldType, object fieldValue)
        {
            // The value is a JSON array of {type, value} parts; type "0" parts become quoted
            // literals, others stay raw expressions, and parts missing either key are skipped.
            List<string> tempList = new List<string>();
            JArray ja = fieldValue.ToString().FromJson<JArray>();
            foreach (JToken jt in ja)
            {
                string type = jt.Value<string>("type");
                string value = jt.Value<string>("value");
                if (string.IsNullOrEmpty(type) || string.IsNullOrEmpty(value))
                {
                    continue;
                }
                string tempValue;
                if (type.Equals("0"))
                {
                    tempValue = this.HandleEscapeCharacters(value);
                }
                else
                {
                    tempValue = value;
                }
                tempList.Add(tempValue);
            }

            // Outputs join parts with commas; otherwise no part gives "", one part stays as is,
            // and several are each wrapped in str() and joined with +, e.g. str("Hi ")+str(name).
            if (fieldType.Equals("1"))
            {
                // 输出
                return string.Join(", ", tempList);
            }
            else if (tempList.Count() == 0)
            {
                return "\"\"";
            }
            else if (tempList.Count() > 1)
            {
                List<string> strWrappedList = new List<string>();
                foreach (string strTemp in tempList)
                {
                    strWrappedList.Add("str(" + strTemp + ")");
                }
                return string.Join("+", strWrappedList);
            }
            else
            {
                return string.Join("+", tempList);
            }
        }

        /// <summary>
        /// 获取比较条件的值
        /// </summary>
        /// <param name="fieldType"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        private string GetValueOfConditionList(string fieldType, object fieldValue)
        {
            try
            {
                // Conditions lacking object1, relation or object2 are skipped; operands with
                // fieldValueType "2" are inserted raw, others go through GetValueHybridVariable.
                List<string> tempList = new List<string>();
                JArray ja = fieldValue.ToString().FromJson<JArray>();
                foreach (JToken jt in ja)
                {
                    JObject jo = JObject.FromObject(jt);
                    JObject object1 = (JObject)jo["object1"];
                    JObject relation = (JObject)jo["relation"];
                    JObject object2 = (JObject)jo["object2"];
                    if (object1 == null || relation == null || object2 == null)
                    {
                        continue;
                    }

                    string object1Value;
                    if (object1.GetValue("fieldValueType").ToString().Equals("2"))
                    {
                        object1Value = object1["fieldValue"].ToString();
                    }
                    else
                    {
                        object1Value = GetValueHybridVariable(fieldType, object1["fieldValue"]);
                    }

                    string object2Value;
                    if (object2["fieldValueType"].ToString().Equals("2"))
                    {
                        object2Value = object2["fieldValue"].ToString();
                    }
                    else
                    {
                        object2Value = GetValueHybridVariable(fieldType, object2["fieldValue"]);
                    }

                    if (string.IsNullOrEmpty(object1Value))
                    {
                        object1Value = "None";
                    }
                    if (string.IsNullOrEmpty(object2Value))
                    {
                        object2Value = "None";
                    }

                    string temp = string.Empty;
                    // Each condition becomes a Python dict such as
                    // {"object1":x,"relation":R,"object2":"1"}, with the relation's fieldValue
                    // inserted as it is.
                    temp = temp + "{\"object1\":" + object1Value + ",";
                    temp = temp + "\"relation\":" + relation.GetValue("fieldValue")?.ToString() + ",";
                    temp = temp + "\"object2\":" + object2Value + "}";
                    
                    tempList.Add(temp);
                }
                // Any parse failure logs an error and gives [] for the whole list.
                return "[" + string.Join(", ", tempList) + "]";
            }
            catch (Exception ex)
            {
                RPALog.Error($"GetValueOfConditionList error:" + ex);
                return "[]";
            }
        }

        /// <summary>
        /// 获取执行流程步骤的入参/出参的值
        /// </summary>
        /// <param name="fieldType"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        private string GetIoValueOfProcessRun(string fieldType, object fieldValue)
        {
            // For fieldType "0" builds a dict of "key":value pairs, rendering type "4" values as
            // hybrid variables and inserting others raw, e.g. {"a":1}; for any other fieldType
            // each array element is quoted into a list. Errors log and return empty, which
            // GetValue turns into None.
            try
            {
                List<string> tempList = new List<string>();
                JArray ja = fieldValue.ToString().FromJson<JArray>();
                foreach (JToken jt in ja)
                {
                    if (fieldType.Equals("0"))
                    {
                        JObject jo = JObject.FromObject(jt);
                        string fieldKey = jo["fieldKey"].ToString();
                        object fv = jo["fieldValue"];
                        string fvt = jo["fieldValueType"].ToString();
                        if (fvt.Equals("4"))
                        {
                            string fvHV = GetValueHybridVariable(fieldType, fv);
                            string temp = "\"" + fieldKey + "\":" + fvHV;
                            tempList.Add(temp);
                        }
                        else
                        {
                            string temp = "\"" + fieldKey + "\":" + fv;
                            tempList.Add(temp);
                        }
                    }
                    else
                    {
                        string strTemp = "\"" + jt.ToString() + "\"";
                        tempList.Add(strTemp);
                    }
                }

                string outputsArray = string.Join(", ", tempList);
                if (fieldType.Equals("0"))
                {
                    outputsArray = "{" + outputsArray + "}";
                }
                else
                {
                    outputsArray = "[" + outputsArray + "]";
                }

                return outputsArray;
            }
            catch (Exception ex)
            {
                RPALog.Error($"GetValueOfInputs error:" + ex);
                return "";
            }
        }

        /// <summary>
        /// 获取执行流程步骤扩展(变量)的入参/出参的值
        /// </summary>
        /// <param name="fieldType"></param>
        /// <param name="fieldValue"></param>
        /// <param name="returnKey"></param>
        /// <returns></returns>
        private string GetIoValueOfProcessRunExtension(string fieldType, object fieldValue, out string returnKey)
        {
            // Inputs build a dict as in GetIoValueOfProcessRun but quote type "0" literals;
            // outputs build a list of quoted values and collect the quoted keys of non-type-4
            // items in returnKey.
            returnKey = "";
            try
            {
                List<string> returnKeyList = new List<string>();
                List<string> tempList = new List<string>();
                JArray ja = fieldValue.ToString().FromJson<JArray>();
                foreach (JToken jt in ja)
                {
                    JObject jo = JObject.FromObject(jt);
                    string fieldKey = jo["fieldKey"].ToString();
                    object fv = jo["fieldValue"];
                    string fvt = jo["fieldValueType"].ToString();
                    if (fvt.Equals("4"))
                    {
                        string fvHV = GetValueHybridVariable(fieldType, fv);
                        if (fieldType.Equals("0"))
                        {
                            string temp = "\"" + fieldKey + "\":" + fvHV;
                            tempList.Add(temp);
                        }
                        else
                        {
                            // Type "4" outputs add their rendered value to the list but add no key
                            // to returnKey.
                            string temp = "\"" + fvHV + "\"";
                            tempList.Add(temp);
                        }
                    }
                    else
                    {
                        if (fieldType.Equals("0"))
                        {
                            if (fvt.Equals("0"))
                            {
                                string temp = "\"" + fieldKey + "\":\"" + fv + "\"";
                                tempList.Add(temp);
                            }
                            else
                            {
                                string temp = "\"" + fieldKey + "\":" + fv;
                                tempList.Add(temp);
                            }
                            
                        }
                        else
                        {
                            string quotedKey = "\"" + fieldKey + "\"";
                            returnKeyList.Add(quotedKey);

                            string temp = "\"" + fv.ToString() + "\"";
                            tempList.Add(temp);
                        }
                    }
                }
                
                returnKey = string.Join(", ", returnKeyList);
                string outputsArray = string.Join(", ", tempList);
                if (fieldType.Equals("0"))
                {
                    outputsArray = "{" + outputsArray + "}";
                }
                else
                {
                    // For outputs returnKey becomes a list such as ["a", "b"], which
                    // GetReturnValueOfProcessRunExtension parses later; for inputs it stays empty.
                    returnKey = "[" + returnKey + "]";
                    outputsArray = "[" + outputsArray + "]";
                }

                return outputsArray;
            }
            catch (Exception ex)
            {
                RPALog.Error($"GetValueOfInputs error:" + ex);
                return "";
            }
        }
    }
}
