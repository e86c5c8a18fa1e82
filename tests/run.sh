#!/usr/bin/env bash
# Builds both programs and the stand-in, then runs them as a user would.
cd "$(dirname "$0")/.." || exit 1
dotnet build -nologo -v q >/dev/null && cc -o stubs/Calvinia.exe stubs/Calvinia.c || exit 1
export MONO_TRACE_LISTENER=Console.Out
pass=0 fail=0
check() { if [ $? = 0 ]; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAILED: $1"; fi; }
watchdog() { mono IxmeFen/bin/Debug/net48/IxmeFen.exe; }
# Process IDs of the stand-in; with "live", zombies left out.
calvinia() { for f in /proc/[0-9]*/stat; do read -r pid name state _ <"$f" 2>/dev/null || continue
  [ "$name" = "(Calvinia.exe)" ] && { [ "$1" != live ] || [ "$state" != Z ]; } && echo "$pid"; done; }

for _ in $(seq 30); do [ -z "$(calvinia)" ] && break; sleep 1; done
out=$(watchdog)
[[ $out == *"No running process found for 'Calvinia.exe'"* ]]; check "no Calvinia running"

stubs/Calvinia.exe 2 >/dev/null &
out=$(watchdog)
[[ $out == *"has exited"* ]]; check "stand-in exits by itself"
wait

(cd stubs && timeout 10 mono ../MivaTix/bin/Debug/net48/MivaTix.exe >/dev/null 2>&1); check "launcher returns at once"
[ -n "$(calvinia live)" ]; check "launcher started Calvinia.exe"

out=$(watchdog)
[[ $out == *"has not exited after 5 seconds"* ]]; check "watchdog warns after 5 seconds"
[[ $out == *"has been successfully terminated"* ]] && [ -z "$(calvinia live)" ]; check "watchdog kills Calvinia.exe"

echo "$pass passed, $fail failed"
[ "$fail" = 0 ]
