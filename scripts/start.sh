#!/usr/bin/env bash
# Starts WinTerminal the way an operator does: builds if needed, starts the processing-server
# stand-in on 127.0.0.1:5080 (App.config's ApiUrl), and runs WinTerminal.exe under Mono from its
# folder (where check.bat finds the components), under xvfb-run when there is no DISPLAY.
source "$(dirname "$0")/setup.sh"
dotnet "$ROOT/stubs/ApiServer/bin/Release/net10.0/ApiServer.dll" 5080 &
API=$!
trap 'kill $API' EXIT
sleep 2
cd "$ROOT/src/bin/Release/net48"
if [ -n "${DISPLAY:-}" ]; then mono WinTerminal.exe; else xvfb-run -a -s "-screen 0 1280x900x24" mono WinTerminal.exe; fi
