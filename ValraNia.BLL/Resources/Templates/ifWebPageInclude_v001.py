{tab}if ibot.call("ifWebPageInclude", {kwargs}):
{tab}    pass