{tab}ibot.call("break", {kwargs})
{tab}break