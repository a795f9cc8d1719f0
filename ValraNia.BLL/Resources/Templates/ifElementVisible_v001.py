{tab}if ibot.call("ifElementVisible", {kwargs}):
{tab}    pass