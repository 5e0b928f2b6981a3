#!/usr/bin/env bash
# 构建，启动门户替身 stubs/PortalServer（127.0.0.1，端口与 App.config 的 PortalUrl 一致），再启动客户端。
# 无显示器时：xvfb-run -a -s "-screen 0 1024x768x24" ./start.sh
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8090}
dotnet build Win.Client.sln -nologo -v q
mono stubs/PortalServer/bin/Debug/net48/PortalServer.exe "$PORT" &
PORTAL=$!
trap 'kill $PORTAL 2>/dev/null' EXIT
sleep 1
cd src/bin/Debug/net48
mono Win.Client.exe
