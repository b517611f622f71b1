#!/usr/bin/env bash
# Builds everything and runs all tests under mono and Xvfb, with the pty shim preloaded.
set -e
root=$(cd "$(dirname "$0")" && pwd)
dotnet build "$root/JalbeTix.slnx" -nologo -v q
gcc -shared -fPIC -O2 -o "$root/bin/ptyshim.so" "$root/stubs/ptyshim/ptyshim.c" -ldl
cd "$root/bin/tests"
rm -f results.xml
set +e
MONO_IOMAP=all LD_PRELOAD="$root/bin/ptyshim.so" xvfb-run -a mono xunit.console.exe JalbeTix.Tests.dll -xml results.xml "$@"
rc=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("results.xml").getroot().find("assembly")
print(f"{a.get('passed')} passed, {a.get('failed')} failed, {a.get('skipped')} skipped")
PY
exit $rc
