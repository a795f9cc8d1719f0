{tab}if ibot.call("ifFileExist", {kwargs}):
{tab}    pass