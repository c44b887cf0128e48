#!/bin/sh
# Starts the agent-server stand-in (stubs/AgentServer, direct path on 127.0.0.1:9524) and the agent
# under mono-service, for a try on this machine. Stop both: kill $(cat Ralvorix.Agent/bin/Debug/net48/*.pid)
set -e
cd "$(dirname "$0")/.."
bin=$PWD/Ralvorix.Agent/bin/Debug/net48
server=$PWD/stubs/AgentServer/bin/Debug/net48
[ -f "$bin/Ralvorix.Agent.exe" ] && [ -f "$server/AgentServer.exe" ] || dotnet build Ralvorix.sln
# Setup, not code: a key every Windows has and Mono's registry lacks (RegistryCleanup reads it).
mkdir -p /etc/mono/registry/LocalMachine/system/currentcontrolset/services
[ -f "$bin/ls.agent.config" ] || printf '[default]\nServer=127.0.0.1\nPort=9524\nWriteScanToFile=1\n' > "$bin/ls.agent.config"
# The stand-in's configuration, its trigger made a one-time run now (so a scan is due at once), and
# a folder for the Linux file scan.
sed -e 's|<Value>Interval<|<Value>Once<|' -e "s|2024-01-01T00:00:00|$(date -u +%FT%TZ)|" \
    -e 's|</ArrayOfLsAgentConfigItem>|<LsAgentConfigItem><Type>ScanLinuxFile</Type><Settings><DataItem><Key>Path</Key><Value>/etc</Value></DataItem></Settings></LsAgentConfigItem>&|' \
    "$server/lsagentconfiguration.xml" > "$server/scan-now.xml"
(cd "$server" && exec mono AgentServer.exe --relay "" --config scan-now.xml > agentserver.log 2>&1) & echo $! > "$bin/agentserver.pid"
mono-service -d:"$bin" -l:"$bin/agent.pid" "$bin/Ralvorix.Agent.exe"
