# Sourced by scripts/test.sh and scripts/start.sh: installs what WinTerminal needs on a new Debian
# machine (Mono, Xvfb, CUPS with a PDF printer), builds the program, its stand-ins and tests, and
# sets up the CUPS PDF printer when no printer exists.
set -euo pipefail
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v xvfb-run >/dev/null || need="$need xvfb"
command -v xauth >/dev/null || need="$need xauth"
command -v cupsd >/dev/null || need="$need cups"
[ -e /usr/lib/cups/backend/cups-pdf ] || need="$need printer-driver-cups-pdf"
if [ -n "$need" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
dotnet build "$ROOT/WinTerminal.slnx" -c Release -v q -nologo
pgrep -x cupsd >/dev/null || cupsd
for i in 1 2 3 4 5; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
if [ -z "$(lpstat -e 2>/dev/null)" ]; then
  lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd && lpoptions -d PDF >/dev/null
fi
export MONO_IOMAP=all
