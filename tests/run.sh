#!/usr/bin/env bash
# Builds the program and its tests, then runs every test under Mono and Xvfb.
set -eo pipefail
cd "$(dirname "$0")"
# The program's port search asks gpsbabel on every serial port, and this machine's /dev/ttyS0 is its
# console. Where it can, the run takes its own mount namespace in which each /dev/ttyS* reads as
# /dev/null, so no test writes to the console and each such probe ends at once.
if [ -z "$IXLERA_TEST_PORTS" ] && [ "$(id -u)" = 0 ] && unshare -m true 2>/dev/null; then
  IXLERA_TEST_PORTS=1 exec unshare -m bash -c 'for port in /dev/ttyS*; do [ -e "$port" ] && mount --bind /dev/null "$port"; done; exec bash "$0" "$@"' "$PWD/run.sh" "$@"
fi
dotnet build ixlera.Tests.csproj -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
cd bin/Debug/net48
# openbox, a window manager, activates windows as a desktop does (the image form refreshes on activation).
xvfb-run -a sh -c 'openbox >/dev/null 2>&1 & sleep 1; exec env MONO_IOMAP=all mono "$0" ixlera.Tests.dll -noshadow -parallel none "$@"' "$runner" "$@"
