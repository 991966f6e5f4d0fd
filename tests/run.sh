#!/usr/bin/env bash
# Builds the program and its tests, then runs every test under Mono and Xvfb.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build ixlera.Tests.csproj -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
cd bin/Debug/net48
xvfb-run -a env MONO_IOMAP=all mono "$runner" ixlera.Tests.dll -noappdomain -parallel none "$@"
