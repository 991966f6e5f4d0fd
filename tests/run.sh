#!/usr/bin/env bash
# Builds the program and its tests, then runs every test under Mono and Xvfb.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build ixlera.Tests.csproj -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
cd bin/Debug/net48
# openbox, a window manager, activates windows as a desktop does (the image form refreshes on activation).
xvfb-run -a sh -c 'openbox >/dev/null 2>&1 & sleep 1; exec env MONO_IOMAP=all mono "$0" ixlera.Tests.dll -noshadow -parallel none "$@"' "$runner" "$@"
