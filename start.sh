#!/usr/bin/env bash
# Builds the program and starts it against the translator stand-in (stubs/) on a pseudo-terminal.
# The stand-in ends when the window closes.
set -e
cd "$(dirname "$0")"
dotnet build src/PelvoLio.csproj -c Release -nologo -v q
dotnet build stubs/TranslatorStandIn.csproj -c Release -nologo -v q
device=$(mktemp -u /tmp/zennerix-translator.XXXXXX)
socat PTY,link="$device",rawer EXEC:"mono $PWD/stubs/bin/Release/net48/TranslatorStandIn.exe $PWD/stubs/bus.txt" &
standin=$!
trap 'kill $standin 2>/dev/null' EXIT
for i in $(seq 100); do [ -e "$device" ] && break; sleep 0.1; done
cd src/bin/Release/net48
if [ -n "$DISPLAY" ]; then
    TRANSLATOR_DEVICE="$device" mono PelvoLio.exe
else
    TRANSLATOR_DEVICE="$device" xvfb-run -a mono PelvoLio.exe
fi
