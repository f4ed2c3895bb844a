#!/usr/bin/env bash
# Builds everything (All.sln: both parts, the stand-ins in stubs/, the tests) and runs every test
# assembly under tests/ with Mono under Xvfb. Ends with "N passed, N failed".
set -eu
cd "$(dirname "$0")"
dotnet build All.sln -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
status=0
results=()
for dll in tests/*/bin/Debug/net48/*.Tests.dll; do
  dir=$(dirname "$dll")
  xml="$PWD/$dir/results.xml"
  (cd "$dir" && xvfb-run -a -s "-screen 0 1024x900x24" mono "$runner" "$(basename "$dll")" -noshadow -xml "$xml") || status=1
  results+=("$xml")
done
python3 - "${results[@]}" <<'PY'
import sys, xml.etree.ElementTree as ET
passed = failed = 0
for path in sys.argv[1:]:
    try:
        root = ET.parse(path).getroot()
    except (OSError, ET.ParseError):
        failed += 1
        continue
    for a in root.iter("assembly"):
        passed += int(a.get("passed", 0))
        failed += int(a.get("failed", 0)) + int(a.get("errors", 0) or 0)
print(f"{passed} passed, {failed} failed")
PY
exit $status
