#!/usr/bin/env bash
# Builds the suite (laying out install/) and runs all tests under Xvfb with Mono.
set -eu
cd "$(dirname "$0")"
dotnet build Suite.slnx -nologo -v:q
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1024x768x24" mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Tests.dll -noappdomain -parallel none "$@"
