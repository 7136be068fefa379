#!/usr/bin/env bash
# Builds everything and runs all the tests under mono and Xvfb; the runner's result goes to
# tests/TestResults.xml. Exits non-zero when the build or a test fails.
set -u
cd "$(dirname "$0")/.."
dotnet build DALDARA.sln -nologo -v q || exit 1
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
export MONO_IOMAP=all
bash stubs/serial-on-pty.sh xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/DALDARA.Tests/bin/Debug/net48/DALDARA.Tests.dll \
    -parallel none -noshadow -xml tests/TestResults.xml
