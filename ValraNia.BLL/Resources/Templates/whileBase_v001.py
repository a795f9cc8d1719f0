{tab}while ibot.call("whileBase", {kwargs}):
{tab}    pass