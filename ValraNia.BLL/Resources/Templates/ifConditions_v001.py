{tab}if ibot.call("ifConditions", {kwargs}):
{tab}    pass