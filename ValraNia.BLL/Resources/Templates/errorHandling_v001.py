{tab}try:
{common-template}
{tab}    pass
{tab}except Exception as _error:
{tab}    ibot.call("errorHandling", error=_error, printErrorLog="{printErrorLog}")