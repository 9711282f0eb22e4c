#!/usr/bin/env bash
# Builds the editor, creates its two databases in data/ from the SQL files there where they are
# missing, and runs it in data/: ./start.sh add COUNTRY | copy ID | view ID | edit ID | delete ID
set -e
cd "$(dirname "$0")"
dotnet build src -v q -nologo
cd data
[ -f 'windows\TimeZones.db' ] || sqlite3 'windows\TimeZones.db' < TimeZones.sql
[ -f 'windows\2330fc3c_manila' ] || sqlite3 'windows\2330fc3c_manila' < cities.sql
exec mono ../src/bin/Debug/net48/WeatherCityEditor.exe "$@"
