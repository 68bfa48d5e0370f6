#!/usr/bin/env bash
# Starts the built screen saver under Mono with the switch it is given: /s (run), /c (settings), /p (preview).
# Windows keeps the desktop's screen saver timeout in the registry; Mono keeps its registry under
# ~/.mono/registry, so the stand-in stubs/registry/values.xml is put there first when it is absent.
set -e
here=$(cd "$(dirname "$0")" && pwd)
key="$HOME/.mono/registry/CurrentUser/control panel/desktop"
if [ ! -f "$key/values.xml" ]; then
  mkdir -p "$key"
  cp "$here/stubs/registry/values.xml" "$key/values.xml"
fi
exe="$here/src/bin/Debug/net48/DigitalAlbumScreenSaver.exe"
[ -f "$exe" ] || dotnet build "$here/src/DigitalAlbumScreenSaver.csproj" >&2
# Mono shares no named mutex between processes, so the program's one-instance mutexes hold only
# within a process; a lock file for each switch stands in for them.
exec flock -n "${TMPDIR:-/tmp}/DigitalAlbumScreenSaver${1//\//-}.lock" mono "$exe" "$@"
