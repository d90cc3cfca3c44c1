#!/usr/bin/env bash
# Android プラットフォームの代役 (stubs/Host) の起動: サーバー代役を立ててからアプリを起動する。
# 使い方: stubs/Host/start.sh [--link URL | --notification] < コマンド   (対話でもパイプでも)
# 環境変数: JUKENKISO_SERVER_URL (既定 http://127.0.0.1:5080)、JUKENKISO_DATA_DIR (既定 一時フォルダー配下)
set -e
cd "$(dirname "$0")/../.."
export JUKENKISO_SERVER_URL="${JUKENKISO_SERVER_URL:-http://127.0.0.1:5080}"
dotnet build stubs/Server/Server.csproj -v q -nologo >&2
dotnet build stubs/Host/Host.csproj -v q -nologo >&2
setsid dotnet run --project stubs/Server --no-build -- --urls "$JUKENKISO_SERVER_URL" >/dev/null 2>&1 &
server=$!
trap 'kill -- -$server 2>/dev/null' EXIT
until curl -s -o /dev/null "$JUKENKISO_SERVER_URL"; do kill -0 $server; sleep 0.5; done
dotnet run --project stubs/Host --no-build -- "$@"
