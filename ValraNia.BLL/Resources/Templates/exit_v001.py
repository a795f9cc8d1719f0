{tab}ibot.call("exit", {kwargs})
{tab}return args