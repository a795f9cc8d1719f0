# Stand-in for the robot interpreter's instruction library (ibot_interpreter), an outside engine:
# a plain stand-in that logs each instruction a generated step calls instead of carrying it out,
# and prints the runner's stdout protocol (one JSON line each, as PythonRunnerProcess parses it).
import base64
import datetime
import json
import time

current = {}  # the step last started, named again by orderError


def emit(cmd, message):
    """Prints one protocol line: {"cmd", "datetime", "message"} (LogModel)."""
    line = {"cmd": cmd, "datetime": datetime.datetime.now().strftime("%Y-%m-%d %H:%M:%S"), "message": message}
    print(json.dumps(line, default=str), flush=True)


def log(text, log_type=1):
    """A log line; the text is Base64 of its UTF-8 bytes (enableLogBas64Encode), logType 1 = info."""
    emit("log", {"logType": log_type, "logContent": base64.b64encode(str(text).encode("utf-8")).decode("ascii")})


def call(name, /, _block=None, _outputs=None, **kwargs):
    """Logs instruction `name` with its arguments; a step's _block=(flowId, stepNo, templateName)
    is framed by orderStart/orderEnd. Returns None, one None per name in _outputs, or the text
    for "raise"."""
    global current
    text = name + "(" + ", ".join(k + "=" + repr(v) for k, v in kwargs.items()) + ")"
    if _block:
        current = {"orderId": name, "flowId": _block[0], "lineNo": str(_block[1]), "orderName": _block[2]}
        emit("orderStart", current)
    log(text)
    if name == "timeSleep":
        try:
            time.sleep(min(float(kwargs.get("second") or 0), 1))
        except (TypeError, ValueError):
            pass
    if _block:
        emit("orderEnd", current)
    if name == "raise":
        return text
    if _outputs is not None:
        return [None for o in _outputs.split(",") if o.strip()]
    return None
