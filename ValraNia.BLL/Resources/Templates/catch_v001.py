{tab}except Exception:
{tab}    ibot.call("catch", {kwargs})