#!/bin/bash
# Builds every part in the build into out/ (with the native Win32 stand-in and the stand-in programs of stubs/);
# "./build.sh test" then runs the tests under Mono in Xvfb and prints "N passed, N failed".
set -e
cd "$(dirname "$0")"
mkdir -p out
if ls stubs/win32/*.c >/dev/null 2>&1; then gcc -shared -fPIC -O2 -o out/libwin32stub.so stubs/win32/*.c; fi
dotnet build MelvoBex.slnx -c Release -nologo -v q
[ "$1" = test ] || exit 0
export MONO_IOMAP=all
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
set +e
rm -f test-results.xml
# The programs keep their settings, caches and recent lists in the home folder: the tests get one of their own.
home=$(mktemp -d)
HOME=$home sh stubs/registry/seed.sh
# Mono once crashed freeing the tests' app domain after the last test, then hung: the domain is left unfreed,
# a run ends after a quarter of an hour at most, and the web stand-ins a crashed run leaves behind are stopped.
(cd out && HOME=$home XDG_CONFIG_HOME= XDG_DATA_HOME= MONO_DEBUG=dont-free-domains xvfb-run -a -s "-screen 0 1600x1000x24" timeout -k 30 900 mono "$runner" Tests.dll -xml ../test-results.xml -parallel none -noshadow)
rc=$?
pkill -f "$PWD/stubs/web/server.py"
rm -rf "$home"
python3 - <<'PY'
import xml.etree.ElementTree as E
import os
if not os.path.exists("test-results.xml"):
    raise SystemExit("0 passed, 1 failed (the test run ended without results)")
a = E.parse("test-results.xml").getroot().find("assembly")
n = lambda k: int(a.get(k) or 0)
print(f"{n('passed')} passed, {n('failed') + n('errors')} failed")
PY
exit $rc
