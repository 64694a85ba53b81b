#!/usr/bin/env bash
# Builds the library, the add-in, the stand-in, the examples and the tests, then runs all tests
# with the xunit console runner under mono, inside a virtual X display for the screens.
set -e
cd "$(dirname "$0")"
for p in tests/Tests.csproj examples/*/*.csproj; do
  [ -f "$p" ] && dotnet build "$p" -nologo -v q
done
export MONO_IOMAP=all
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/Debug/net48/Tests.dll -noappdomain -parallel none "$@"
