#!/bin/bash
# Builds everything and runs every test assembly; ends with one line "N passed, N failed".
set -o pipefail
cd "$(dirname "$0")"
# Paths the programs write with backslashes (Windows style) resolve under Mono with MONO_IOMAP.
export MONO_IOMAP=all
dotnet build ER.sln -nologo -v quiet || exit 1
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
rm -f bin/TestResults*.xml
# -appdomains denied: Mono 6.8 aborts when it makes the app domain of a second test assembly in bin/.
# Each assembly runs in a runner of its own: a finalizer of Mono's LDAP client can wait on a lock for
# good, and then Mono no longer reaps the child processes that later tests start and wait for.
for dll in bin/*.Tests.dll; do
    xvfb-run -a mono "$RUNNER" "$dll" -noshadow -parallel none -appdomains denied -xml "bin/TestResults.$(basename "$dll" .dll).xml"
done
python3 - <<'PY'
import glob, sys, xml.etree.ElementTree as ET
runs = []
for dll in glob.glob('bin/*.Tests.dll'):
    try:
        runs += ET.parse('bin/TestResults.%s.xml' % dll[4:-4]).getroot().findall('assembly')
    except (OSError, ET.ParseError):
        runs.append(ET.Element('assembly', failed='1'))
passed = sum(int(a.get('passed', 0)) for a in runs)
failed = sum(int(a.get('failed', 0)) + int(a.get('errors', 0)) for a in runs)
print(f'{passed} passed, {failed} failed')
sys.exit(1 if failed or not passed else 0)
PY
