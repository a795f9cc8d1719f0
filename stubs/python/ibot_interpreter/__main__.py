# Stand-in for the robot interpreter's entry point (`python -m ibot_interpreter`), an outside
# engine: reads the one Base64 parameter line the runner writes to stdin, runs the generated flow
# `mod` with its inputs and prints processStart, the steps' lines and processEnd (after
# orderError when the flow raises: the runner then counts the run as failed).
import base64
import importlib
import json
import os
import sys
import traceback

import ibot_interpreter as ibot

line = sys.stdin.buffer.readline().decode("utf-8-sig").strip()
if not line:
    sys.exit(0)
params = json.loads(base64.b64decode(line).decode("utf-8"))
# Paths come written the Windows way (backslashes); off Windows they are turned into this OS's.
sys.path[0:0] = [p.replace("\\", os.sep) for p in params.get("sys_path_list") or []]
inputs = params.get("inputs")
args = json.loads(inputs) if isinstance(inputs, str) and inputs.strip() else (inputs or None)

ibot.emit("processStart", {"appId": params.get("app_id"), "mod": params.get("mod")})
failed = False
try:
    args = importlib.import_module(params["mod"]).main(args)
except BaseException as e:
    failed = True
    ibot.emit("orderError", dict(ibot.current, error=str(e) or type(e).__name__, tracback=traceback.format_exc()))
ibot.emit("processEnd", {"outputs": args})
sys.exit(1 if failed else 0)
