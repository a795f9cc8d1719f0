{tab}for _item in ibot.call("loopReadContextFromExcel", {kwargs}) or ():
{tab}    pass