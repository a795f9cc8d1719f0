{tab}if ibot.call("ifBase", {kwargs}):
{tab}    pass