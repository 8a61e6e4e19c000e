#!/usr/bin/env bash
# Builds everything and runs all tests under Mono, in a virtual display for the windows.
# The runner is run from the test output folder, where the program's data files are, and runs
# the tests in its own application domain, so that the program finds its entry assembly and
# its settings file beside it.
set -e
cd "$(dirname "$0")"
dotnet build AllBench.slnx -nologo -v q
out=tests/AllBench.Tests/bin/Debug/net48
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* "$out"/
cd "$out"
MONO_IOMAP=all xvfb-run -a mono xunit.console.exe AllBench.Tests.dll -noappdomain "$@"
