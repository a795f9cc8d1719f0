{tab}for _item in ibot.call("forBase", {kwargs}) or ():
{tab}    pass