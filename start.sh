#!/usr/bin/env bash
# Builds everything, starts the board stand-in, then the program (in a virtual display when
# there is no display). The stand-in browser is put on the PATH for the program to call.
set -e
cd "$(dirname "$0")"
dotnet build AllBench.slnx -nologo -v q
mono stubs/BoardStandIn/bin/Debug/net48/BoardStandIn.exe "$@" &
board=$!
trap 'kill $board' EXIT
export PATH="$PWD/stubs/iexplore:$PATH" MONO_IOMAP=all
cd AllBenchEUI/bin/Debug/net48
if [ -n "$DISPLAY" ]; then mono AllBenchEUI.exe; else xvfb-run -a -s "-screen 0 1280x1024x24" mono AllBenchEUI.exe; fi
