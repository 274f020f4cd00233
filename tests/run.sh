#!/usr/bin/env bash
# Runs the built launcher under Mono in an empty folder against stubs/update-server.
cd "$(dirname "$0")/.."
root=$PWD
dotnet build -nologo -v q src/_edit_win64_mingw/launcher || exit 1
dotnet build -nologo -v q stubs/AeroGen -o stubs/upload || exit 1
port=18085
stubs/update-server $port > /dev/null 2>&1 & server=$!
dir=$(mktemp -d)
trap 'kill $server; rm -rf "$dir"' EXIT
cd "$dir"

passed=0 failed=0
check()
{
    if "$@"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $*"; fi
}
launch()
{
    mono "$root/src/_edit_win64_mingw/launcher/bin/Debug/net48/launcher.exe" -url=http://127.0.0.1:$port 2>&1
}

out=$(launch)
for f in $(cd "$root/stubs/upload" && ls *.dll platforms/*.dll); do
    check cmp -s "$root/stubs/upload/$f" "$f"
done
check grep -q "AeroGen started" <<< "$out"

echo kept > Qt5Core.dll
echo old > AeroGen.exe
launch > /dev/null
check grep -qx kept Qt5Core.dll
check cmp -s "$root/stubs/upload/AeroGen.exe" AeroGen.exe

echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
