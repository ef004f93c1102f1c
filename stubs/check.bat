#!/bin/sh
# Stand-in for the Windows registry query that WinTerminal's Program.Main runs at start
# (check.bat): it prints a 10-character header, then the folder where the fiscal-printer
# component is installed on this machine - the folder holding the LibRro stand-in (LibRro.dll),
# which is this script's own folder. A start from that folder skips RegisterComponent.
dir=$(cd "$(dirname "$0")" && pwd)
printf 'ECRCommX: '
if [ -f "$dir/LibRro.dll" ]; then echo "$dir"; else echo; fi
