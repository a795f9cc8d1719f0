{tab}ibot.call("continue", {kwargs})
{tab}continue