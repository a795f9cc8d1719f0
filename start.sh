#!/usr/bin/env bash
# Starts MagicBox here: the business service stand-in on 127.0.0.1:8090 (the ServiceUrl of
# App.config), an X display when none is set, then the program under Mono.
# With "mail" as first argument it also starts the local IMAP server for the e-mail task.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
[ -f ValraNia.MagicBox/bin/Debug/ValraNia.MagicBox.exe ] || dotnet build ValraNia.sln -v q -nologo
[ "${1:-}" = mail ] && bash .ci/dovecot
if ! (exec 3<>/dev/tcp/127.0.0.1/8090) 2>/dev/null; then
  mono stubs/server/bin/Debug/ValraNia.StubServer.exe 8090 &
  trap 'kill $!' EXIT
  sleep 2
fi
cd ValraNia.MagicBox/bin/Debug
if [ -n "${DISPLAY:-}" ]; then mono ValraNia.MagicBox.exe; else xvfb-run -a -s "-screen 0 1920x1080x24" mono ValraNia.MagicBox.exe; fi
