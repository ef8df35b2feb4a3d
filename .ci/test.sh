#!/usr/bin/env bash
# Installs what the build and the tests need, builds every project and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
export DEBIAN_FRONTEND=noninteractive DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 MONO_IOMAP=all
# redis-server: the ArcSolo Redis tests start it on 127.0.0.1:6379 when none answers.
# tftpd-hpa and python3-pyftpdlib: the ZaltaTra test starts both itself on 127.0.0.1 (free ports) and stops them.
# cups and printer-driver-cups-pdf: Mono's PrintDocument prints through libcups; the report print and
# e-mail tests need a default printer (the CUPS-PDF queue "PDF" set up below).
# fonts-liberation: a TrueType Arial (Liberation Sans) that libgdiplus measures and report PDFs embed alike.
need="cups printer-driver-cups-pdf mono-complete libgdiplus xvfb xauth poppler-utils fontconfig fonts-dejavu-core fonts-liberation tftpd-hpa python3-pyftpdlib snmpd redis-server"
missing=$(for p in $need; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
  apt-get update -qq && apt-get install -y -qq $missing >/dev/null
fi
dotnet build ValreVex.sln -nologo -v:q -clp:ErrorsOnly
# SNMP agent for the SNMP tests: Debian snmpd on 127.0.0.1:16161 with tests/snmpd.conf (stopped on exit).
snmpdir=$(mktemp -d)
SNMP_PERSISTENT_DIR=$snmpdir /usr/sbin/snmpd -C -c tests/snmpd.conf -p $snmpdir/snmpd.pid -Lf /dev/null || echo "snmpd did not start (is 127.0.0.1:16161 taken?)"
trap 'kill $(cat '$snmpdir'/snmpd.pid) 2>/dev/null || true' EXIT
# CUPS with the CUPS-PDF queue "PDF" as the default printer (left running; set up once).
pgrep -x cupsd >/dev/null || /usr/sbin/cupsd || echo "cupsd did not start"
for i in $(seq 20); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null || echo "printer PDF not added"
lpstat -d 2>/dev/null | grep -q ": PDF$" || lpadmin -d PDF 2>/dev/null || true
log=$(mktemp)
# Each test class runs in its own Mono test host: in one long run the Mono runtime aborted now and then
# (SIGSEGV or a type-loader assertion while compiling a method) after many classes had left their threads,
# timers and native state behind.
cat > "$log.sh" <<'RUN'
rc=0
for class in $(dotnet test tests/ValreVex.Tests.csproj --no-build -nologo --list-tests | grep -oE '^\s+ValreVex\.Tests\.[A-Za-z0-9_.]+' | sed 's/\.[^.]*$//' | sort -u); do
  dotnet test tests/ValreVex.Tests.csproj --no-build -nologo --filter "FullyQualifiedName~$class." || rc=1
done
exit $rc
RUN
set +e
# -noreset: Xvfb resets when its last client leaves, and a test host connecting during that reset (libgdiplus
# opens and closes a display of its own just before WinForms opens one) failed with "Could not open display".
xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" bash "$log.sh" 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
set -e
passed=$(grep -oE 'Passed: +[0-9]+' "$log" | grep -oE '[0-9]+' | paste -sd+ | bc)
failed=$(grep -oE 'Failed: +[0-9]+' "$log" | grep -oE '[0-9]+' | paste -sd+ | bc)
echo "${passed:-0} passed, ${failed:-0} failed"
exit $rc
