{tab}ibot.call("insertCodeOfPython")
{tab}{codeOfPython}