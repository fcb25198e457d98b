#!/usr/bin/env bash
# eFileStore's commands (README.md):
#   ./efs.sh test          install what is missing, build, run all the tests
#   ./efs.sh server        start the file service (Ctrl+C stops it)
#   ./efs.sh healthcheck   ask the running service for its info
#   ./efs.sh config        start the configuration tool
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
install="$here/install"
# The code's backslash paths (settings\settings.xml, dir\ + name) work under Mono with this.
export MONO_IOMAP=all

deps() {
  if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null; then
    apt-get update && apt-get install -y mono-complete xvfb xauth
  fi
}

build() {
  deps
  dotnet build "$here/eFileStore.slnx" -nologo -v quiet
}

built() {
  [ -f "$install/eFileStoreConfig.exe" ] || build
}

register() {
  SERVICE="$1" IMAGE="$2" csharp -e 'Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\" + System.Environment.GetEnvironmentVariable("SERVICE"), "ImagePath", "\"" + System.Environment.GetEnvironmentVariable("IMAGE") + "\"");'
}

# Windows Forms programs need a display: the current one, or Xvfb when there is none.
gui() {
  if [ -n "${DISPLAY:-}" ]; then mono "$@"; else xvfb-run -a mono "$@"; fi
}

case "${1:-}" in
  test)
    build
    xvfb-run -a dotnet test "$here/tests/eFileStore.Tests/eFileStore.Tests.csproj" --no-build -nologo
    ;;
  server)
    built
    exec mono "$install/eFileStoreServer.exe"
    ;;
  config)
    built
    # Register the two services as the installer would (Mono's registry, HKLM). The client service
    # (replication) is not part of this code: its key names its place in the install folder,
    # where the config tool reads the install folder from.
    register "eFileStore Server Service" "$install/eFileStoreServer.exe"
    register "eFileStore Client Service" "$install/eFileStoreClient.exe"
    # Explorer's stand-in, for the tool's open-folder buttons.
    PATH="$here/stubs/explorer:$PATH" gui "$install/eFileStoreConfig.exe"
    ;;
  healthcheck)
    built
    gui "$install/eFileStoreHealthCheck.exe"
    ;;
  *)
    sed -n '2,6p' "$0"
    exit 2
    ;;
esac
