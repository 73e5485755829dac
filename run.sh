#!/usr/bin/env bash
# Builds the site and serves it on http://127.0.0.1:8080/ (see README).
set -e
cd "$(dirname "$0")"
dotnet build Site.csproj -v q -nologo
exec ./serve.sh src 8080
