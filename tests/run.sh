#!/bin/bash
# Builds the wrapper, the RegAsm.exe stand-in and a sample assembly, then runs the wrapper as a user does.
cd "$(dirname "$0")/.." || exit 1
set -e
dotnet build src -o bin
dotnet build stubs -o stubs/bin
dotnet build tests/Sample -o tests/Sample/bin
set +e
regasm=/usr/lib/mono/4.5/RegAsm.exe
sample=tests/Sample/bin/Sample.dll
install -m 644 stubs/bin/RegAsm.exe $regasm
passed=0 failed=0

check() { # expected exit code, expected start of output, arguments
  output=$(mono bin/RegAsmWrapper.exe "${@:3}")
  code=$?
  if [[ $code == "$1" && $output == "$2"* ]]; then
    passed=$((passed + 1))
  else
    failed=$((failed + 1))
    echo "FAIL: ${*:3}: expected $1 '$2', got $code '$output'"
  fi
}

usage='usage: RegAsmWrapper ( /r | /u ) AssemblyFile'
check 0 '[0] Types registered successfully' /r $sample
check 0 '[0] Types un-registered successfully' /u $sample
check 100 '[100] RegAsm : error RA0000' /r README.md
check 255 "$usage" /r
check 255 "$usage" /x $sample
check 255 'missing.dll not found.' /r missing.dll
echo 'not a program' > $regasm
check 255 'Run RegAsm.exe failed.' /r $sample
rm $regasm
check 255 "$regasm not found." /r $sample
install -m 644 stubs/bin/RegAsm.exe $regasm

echo "$passed passed, $failed failed"
[[ $failed == 0 ]]
