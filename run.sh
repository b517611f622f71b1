#!/usr/bin/env bash
# Starts JalbeTix from its folder with the adapter stand-ins of stubs/: a COM adapter with
# ФП 11.2К in front of it at /dev/ttyUSB<n>, and a USB adapter with ФП33 at COM<n> in the
# program's folder. The stand-ins stop when the program ends.
set -e
root=$(cd "$(dirname "$0")" && pwd)
[ -f "$root/bin/JalbeTix/JalbeTix.exe" ] || dotnet build "$root/JalbeTix.slnx" -v q -nologo
gcc -shared -fPIC -O2 -o "$root/bin/ptyshim.so" "$root/stubs/ptyshim/ptyshim.c" -ldl
n=0; while [ -e /dev/ttyUSB$n ] || [ -L /dev/ttyUSB$n ]; do n=$((n+1)); done
cd "$root/bin/JalbeTix"
mono "$root/bin/IrdaSim/IrdaSim.exe" --com /dev/ttyUSB$n --device fp112k --id 301 &
com=$!
mono "$root/bin/IrdaSim/IrdaSim.exe" --usb COM3 --device fp33 --id 300 &
usb=$!
trap 'kill $com $usb 2>/dev/null; wait' EXIT
while [ ! -L /dev/ttyUSB$n ] || [ ! -L COM3 ]; do sleep 0.2; done
MONO_IOMAP=all MONO_HELP_VIEWER=xchm LD_PRELOAD="$root/bin/ptyshim.so" mono JalbeTix.exe
