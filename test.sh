#!/usr/bin/env bash
# Builds everything and runs all tests under Mono (in a virtual display, for the windows).
set -e
cd "$(dirname "$0")"
dotnet build AllBench.slnx -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/AllBench.Tests/bin/Debug/net48/AllBench.Tests.dll "$@"
