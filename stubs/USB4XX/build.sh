#!/usr/bin/env bash
# Builds the USB4XX.dll stand-in as libUSB4XX.so; FenlaRa.Devices copies it beside its assemblies.
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p bin
gcc -shared -fPIC -O2 -o bin/libUSB4XX.so usb4xx.c
