#!/usr/bin/env bash
# Builds every project (the programs, the stand-ins in stubs/ and the tests) and runs the tests
# under Mono and Xvfb. Needs the dotnet SDK, mono-devel, xvfb, xauth and gcc.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build TeklaForm.sln -c Release -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
export MONO_IOMAP=all
export LD_LIBRARY_PATH="$PWD/stubs/native/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export TEKLA_MODEL="$PWD/stubs/Tekla/SampleModel.xml"
# The programs keep their user settings under the home folder: give the tests a fresh one.
HOME="$(mktemp -d)"
export HOME
xvfb-run -a mono "$runner" tests/TeklaForm.Tests/bin/Release/net48/TeklaForm.Tests.dll -parallel none "$@"
