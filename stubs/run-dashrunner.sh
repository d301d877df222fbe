#!/usr/bin/env bash
# Starts DashRunner under Mono with the stand-in (stubs/StandIn) answering for its devices and
# web services. Builds first, makes the registry key Config.SaveConfig opens, trusts the
# stand-in's certificate, starts the stand-in on 127.0.0.1:8080 (WeMo on 127.0.0.1:49153) and
# points http_proxy at it (addresses of fake-lan's test network, 10.77.0.x, go direct). Extra arguments go to the stand-in (e.g. --update-dir DIR).
# The stand-in keeps registered Hue users and Nest tokens in standin-kept.json beside its build, as a real bridge and Nest keep them.
set -eu
here=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$here/DashRunner.sln" -v q -nologo >/dev/null
mkdir -p ~/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run
cert-sync --user "$here/stubs/certs/standin.crt" >/dev/null
mono "$here/stubs/StandIn/bin/Debug/net48/StandIn.exe" --keep "$here/stubs/StandIn/bin/Debug/net48/standin-kept.json" "$@" &
standin=$!
trap 'kill $standin 2>/dev/null' EXIT
export http_proxy=http://127.0.0.1:8080 https_proxy=http://127.0.0.1:8080 no_proxy='*10.77.0.*' MONO_IOMAP=all
cd "$here/DashRunner/bin/Debug/net48"
mono DashRunner.exe
