{tab}for _retry in range(int("{retryTime}") + 1):
{tab}    try:
{common-template}
{tab}        break
{tab}    except Exception as _error:
{tab}        ibot.call("errorHandling_retry", error=_error, printErrorLog="{printErrorLog}", retryTime="{retryTime}", retrySecond="{retrySecond}", retry=_retry)