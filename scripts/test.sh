#!/bin/bash
# The README's test command: builds every project and runs the tests with the outside services
# (PostgreSQL + Parse Server, the time service) started on loopback, and stops them afterwards.
set -e
cd "$(dirname "$0")/.."
services=$(bash scripts/services.sh start)
trap 'bash scripts/services.sh stop' EXIT
export $services
dotnet build CatPvp.sln
dotnet test CatPvp.sln --no-build
