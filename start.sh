#!/bin/sh
# Starts the program: builds it, creates the database file from the schema when it is missing,
# and runs it with Mono. Where there is no display: xvfb-run -a sh -c 'openbox & ./start.sh'
set -e
cd "$(dirname "$0")"
dotnet build src/Nagrada3/Nagrada3.csproj -c Release -v q -nologo
cd src/Nagrada3/bin/Release/net48
[ -f nagrada3.db ] || sqlite3 nagrada3.db < nagrada3.sql
exec mono Nagrada3.exe
