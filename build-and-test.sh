#!/usr/bin/env bash
# Installs Mono when it is missing, builds the program and its tests, and runs the tests under Mono.
set -eo pipefail
cd "$(dirname "$0")"

if ! command -v mono >/dev/null; then
  SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
  $SUDO apt-get update -qq
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq mono-complete >/dev/null
fi

dotnet build tests/ObreVik.Tests/ObreVik.Tests.csproj -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/ObreVik.Tests/bin/Debug/net48/ObreVik.Tests.dll -noshadow "$@"
