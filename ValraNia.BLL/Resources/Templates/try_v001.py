{tab}try:
{tab}    ibot.call("try", {kwargs})