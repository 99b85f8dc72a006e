#!/bin/sh
# Starts the add-in's world: ContextServer (the Context service stand-in, accounts and API key from
# stubs/ContextServer/seed.json) on http://127.0.0.1:5080, then OutlookHost with the add-in loaded
# (under xvfb-run when there is no display). Type help for its commands; quit ends both.
set -e
cd "$(dirname "$0")/../.."
dotnet build -v q -nologo stubs/ContextServer
dotnet build -v q -nologo examples/OutlookHost
log="${TMPDIR:-/tmp}/ContextServer.log"
dotnet stubs/ContextServer/bin/Debug/net10.0/ContextServer.dll --urls http://127.0.0.1:5080 >"$log" 2>&1 &
server=$!
trap 'kill $server' EXIT
until grep -q "listening" "$log"; do
    kill -0 $server || { cat "$log"; exit 1; }
    sleep 1
done
echo "ContextServer runs on http://127.0.0.1:5080; its outbox (mails, SMS, codes) goes to $log"
export MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then
    mono examples/OutlookHost/bin/Debug/net48/OutlookHost.exe
else
    xvfb-run -a mono examples/OutlookHost/bin/Debug/net48/OutlookHost.exe
fi
