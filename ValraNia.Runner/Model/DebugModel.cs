/*
 * Drives a line-based debugger in a child process by writing "break path:line" and "clear
 * path:line" commands to its standard input. Manual mode reads breakpoints from JSON .bp files in
 * the app's assist folder, one file per flow, and auto mode takes every line from a flow's
 * step-to-line map file. Each command sent is recorded in one of two lists so that
 * ClearBreakPoints can undo it later. BreakPointByInterrupt adds or removes single breakpoints
 * during a run through the same step map, and keeps the manual list matching what was sent.
 */
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Log;
using ValraNia.Utils.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValraNia.Models;
using ValraNia.BLL.OperateHelper;

namespace ValraNia.Runner.Model
{
	public class DebugModel
	{
		string appId = string.Empty;//应用Id
		/// <summary>
		/// Every command goes through ExecuteCommand on this writer, so each one is logged and
		/// flushed.
		/// </summary>
		StreamWriter standardInput = null;//写入流
		PathHelper pathHelper = null;//路径帮助类

		/// <summary>
		/// Filled by BreakPointByManual and BreakPointByInterrupt; ClearBreakPoints undoes these
		/// entries when DebugType is "0".
		/// </summary>
		public List<string> BpStringManualList { get; set; } = new List<string>();
		/// <summary>
		/// Filled by BreakPointByAuto; ClearBreakPoints undoes these entries when DebugType is "1".
		/// </summary>
		public List<string> BpStringAutoList { get; set; } = new List<string>();

		public bool isContinueRun = false;//是否继续运行：continue命令执行完毕，isContinueRun为true
		public bool isContinueDebugStep = false;//是否继续调试step&单步跳过：step&单步跳过命令执行完毕，isContinueDebugStep为true；
		/// <summary>
		/// ClearBreakPoints acts only on "0" and "1"; any other value clears nothing.
		/// </summary>
		public string DebugType { get; set; }//调试方式
		public int variableCount = 0;//变量个数
		public int variableIndex = 0;//执行完变量表达式的个数

		public DebugModel(string _appId, StreamWriter _streamWriter, PathHelper _pathHelper)
		{
			this.appId = _appId;
			this.standardInput = _streamWriter;
			this.pathHelper = _pathHelper;
		}

		/// <summary>
		/// 执行命令
		/// </summary>
		/// <param name="command"></param>
		public void ExecuteCommand(string command)
		{
			standardInput.WriteLine(command);
			RPALog.Info("输入命令：" + command);
			//保证标准输入被正确发送
			standardInput.Flush();
		}

		/// <summary>
		/// 设置断点 -运行模式【手动】
		/// </summary>
		public void BreakPointByManual(out int count)
		{
			// Rebuilt on every call, so count reports only the commands sent by this call.
			BpStringManualList.Clear();

			//取出设断点文件
			string assistPath = pathHelper.GetAssistPath(appId);
			string[] files = Directory.GetFiles(assistPath);
			for (int i = 0; i < files.Length; i++)
			{
				string extension = Path.GetExtension(files[i]);
				// The comparison is exact and case-sensitive, so only files ending in lowercase
				// ".bp" are read.
				if (extension != ".bp")
					continue;
				List<BreakPointModel> pointList = JsonFileUtil.ReadJsonFile(files[i]).FromJson<List<BreakPointModel>>();
				// The file name without its extension is taken as the flow id, which selects the
				// script each breakpoint targets.
				string flowId = Path.GetFileNameWithoutExtension(files[i]);
				string pyPath = pathHelper.GetPythonFilePath(appId, flowId);
				foreach (var p in pointList)
				{
					// For a breakpoint with lineNo 12 this sends "break <script path>:12".
					string bpString = "break " + pyPath + ":" + p.lineNo;
					ExecuteCommand(bpString);
					BpStringManualList.Add(bpString);//记录添加的断点
					RPALog.Info("写入断点信息:" + bpString);
				}

			}
			count = BpStringManualList.Count;
		}

		/// <summary>
		/// 设置断点 -运行模式【自动】
		/// </summary>
		/// <param name="appId"></param>
		public void BreakPointByAuto(string appId, string flowId, out int breakPointsCount)
		{
			BpStringAutoList.Clear();
			// Uses the appId argument here, not the field set in the constructor.
			string pdbPath = pathHelper.GetPdbPath(appId, flowId);
			Dictionary<string, int> stepLineMap = JsonFileUtil.ReadJsonFile(pdbPath).FromJson<Dictionary<string, int>>();

			string pyPath = pathHelper.GetPythonFilePath(appId, flowId);
			// Only the line numbers are used, so two steps mapped to the same line send the same
			// break command twice.
			List<int> lineNoList = stepLineMap.Values.ToList();
			for (int i = 0; i < lineNoList.Count; i++)
			{
				string bpString = "break " + pyPath + ":" + lineNoList[i];
				ExecuteCommand(bpString);
				BpStringAutoList.Add(bpString);//记录添加的断点
				RPALog.Info("写入断点信息:" + bpString);
			}
			breakPointsCount = lineNoList.Count;
		}

		/// <summary>
		/// 清除断点
		/// </summary>
		public void ClearBreakPoints()
		{
			if (DebugType == "0")
			{
				for (int i = 0; i < BpStringManualList.Count; i++)
				{
					// Swapping the leading word turns "break p:n" into "clear p:n", matching the
					// stored command exactly; a "break" inside the path is kept.
					string clearCommand = "clear" + BpStringManualList[i].Substring("break".Length);
					ExecuteCommand(clearCommand);
				}
			}
			else if (DebugType == "1")
			{
				for (int i = 0; i < BpStringAutoList.Count; i++)
				{
					string clearCommand = "clear" + BpStringAutoList[i].Substring("break".Length);
					ExecuteCommand(clearCommand);
				}
			}
		}

		/// <summary>
		/// 动态添加或移除断点
		/// </summary>
		/// <param name="flowId"></param>
		/// <param name="stepNo"></param>
		/// <param name="setType"></param>
		/// <returns></returns>
		public bool BreakPointByInterrupt(string flowId, string stepNo, string setType)
		{
			string pyPath = pathHelper.GetPythonFilePath(appId, flowId);
			//从Pdb文件中获取对应的行号
			int lineNo = GetLineNoFromPdb(flowId, stepNo);
			// A step missing from the map returns false before any command is sent.
			if (lineNo == -1)
				return false;


			// "0" adds and "1" removes; any other setType sends nothing but still returns true.
			if (setType == "0")//动态添加断点
			{
				string bpString = "break " + pyPath + ":" + lineNo;
				ExecuteCommand(bpString);
				// The check keeps the list free of duplicates, so ClearBreakPoints later sends one
				// clear per breakpoint.
				if (!BpStringManualList.Contains(bpString))//添加到断点列表中
				{
					BpStringManualList.Add(bpString);
				}
				RPALog.Info("写入断点信息:" + bpString);
			}
			else if (setType == "1")//动态移除断点
			{
				string command = "clear " + pyPath + ":" + lineNo;
				ExecuteCommand(command);
				// The list stores break commands, so the matching break text is rebuilt to find
				// the entry to drop.
				string bpString = "break " + pyPath + ":" + lineNo;
				if (BpStringManualList.Contains(bpString))//移除断点
				{
					BpStringManualList.Remove(bpString);
				}
				RPALog.Info("移除断点信息:" + command);
			}
			return true;
		}
		/// <summary>
		/// 从Pdb获取lineNo
		/// </summary>
		/// <param name="flowId"></param>
		/// <param name="stepNo"></param>
		/// <returns></returns>
		private int GetLineNoFromPdb(string flowId, string stepNo)
		{
			string pdbPath = pathHelper.GetPdbPath(appId, flowId);
			string contentString = JsonFileUtil.ReadJsonFile(pdbPath);
			Dictionary<string, int> stepLineMap = contentString.FromJson<Dictionary<string, int>>();
			// Keys are step numbers as strings: with the map {"3": 42}, stepNo "3" gives 42 and
			// stepNo "4" gives -1.
			if (stepLineMap.ContainsKey(stepNo))
			{
				return stepLineMap[stepNo];
			}
			else
			{
				return -1;
			}
		}


	}
}
