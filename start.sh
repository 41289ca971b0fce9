#!/usr/bin/env bash
# Starts the program (e-txt.exe) here: builds it if needed, lays out its folder in run/program
# (the database is made from Data/schema.sql at the first start), starts the server stand-in
# (stubs/Server) and runs the program under Mono with a copy of its config that points at the
# stand-ins. Without a display it runs under Xvfb. Put newer files for Help > Auto Upgrade in
# run/server/upgrade.
set -euo pipefail
cd "$(dirname "$0")"
out=006_MelbevikSmsPress/bin/Debug/net48
server=stubs/Server/bin/Debug/net48
if [[ ! -f $out/e-txt.exe || ! -f $server/SmsServer.exe ]]; then
  dotnet build 006_MelbevikSmsPress/MelbevikSmsPress.csproj
  dotnet build stubs/Server/Server.csproj
fi
mkdir -p run/program run/server/upgrade
config=run/program/e-txt.exe.config
[[ -f $config ]] && cp $config run/e-txt.exe.config.keep
cp -r $out/. run/program/
if [[ -f run/e-txt.exe.config.keep ]]; then
  mv run/e-txt.exe.config.keep $config
else
  port=$(sed -n 's/.*key="Port" value="\([0-9]*\)".*/\1/p' $server/SmsServer.exe.config)
  sed -e "s|https\?://service.example/|http://127.0.0.1:$port/|" \
      -e 's|key="DBProvider" value="[^"]*"|key="DBProvider" value="Jet.Sqlite"|' \
      -e 's|</configuration>|  <system.data>\n    <DbProviderFactories>\n      <add name="Jet stand-in" invariant="Jet.Sqlite" description="Jet SQL over SQLite (stubs/Jet)" type="Jet.JetProviderFactory, Jet" />\n    </DbProviderFactories>\n  </system.data>\n  <dllmap dll="kernel32.dll">\n    <dllentry dll="libkernel32.so" name="Beep" target="Beep" />\n  </dllmap>\n</configuration>|' \
      $out/e-txt.exe.config > $config
fi
(cd run/server && exec mono "$OLDPWD/$server/SmsServer.exe") &
server_pid=$!
trap 'kill $server_pid 2>/dev/null' EXIT
cd run/program
export MONO_IOMAP=all
# An upgrade starts the new e-txt.exe (by its full path) as the old one ends: the server stays while it runs.
run='mono e-txt.exe; sleep 1; while pgrep -f "$PWD/e-txt.exe" > /dev/null; do sleep 1; done'
if [[ -n ${DISPLAY:-} ]]; then bash -c "$run"; else xvfb-run -a bash -c "$run"; fi
