{tab}else:
{tab}    ibot.call("else", {kwargs})