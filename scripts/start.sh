#!/bin/bash
# The start: the outside services on loopback, then the host (example/) with the given options and commands;
# the services stop when the host ends. Options: --prefs FILE --data DIR --lang ru|en --seed N --no-gps-device [FILE]
set -e
cd "$(dirname "$0")/.."
services=$(bash scripts/services.sh start)
trap 'bash scripts/services.sh stop' EXIT
export $services
dotnet build example/CatPvp.Host.csproj -v q -nologo >&2
dotnet example/bin/Debug/net10.0/CatPvp.Host.dll "$@"
