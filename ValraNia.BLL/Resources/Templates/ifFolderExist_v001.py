{tab}if ibot.call("ifFolderExist", {kwargs}):
{tab}    pass