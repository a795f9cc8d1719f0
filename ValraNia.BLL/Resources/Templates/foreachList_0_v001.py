{tab}for _item in ibot.call("foreachList", {kwargs}) or ():
{tab}    pass