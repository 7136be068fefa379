#!/bin/bash
# Runs the device stand-in (stubs/DeviceStub) on a pseudo-terminal pair made by socat.
#
#   bash stubs/device.sh TYPE LOOPS FWNUMBER FWREVISION [LINK] [-- extra stub options]
#
# TYPE 0 panel or 6 SMS module; LINK (default /dev/ttyUSB50) is the end the program opens; the stub
# gets the other end, /tmp/daldara-dev-PID. Extra options go to the stub as they are, for example
# -- --clock-offset 3600 --empty-log. Build the stub first:
#   dotnet build stubs/DeviceStub/DeviceStub.csproj

set -u

if [ $# -lt 4 ]; then
    echo "usage: bash $0 TYPE LOOPS FWNUMBER FWREVISION [LINK] [-- extra stub options]" >&2
    exit 2
fi

TYPE=$1
LOOPS=$2
FW=$3
REV=$4
shift 4
LINK=/dev/ttyUSB50
if [ $# -gt 0 ] && [ "$1" != "--" ]; then
    LINK=$1
    shift
fi
if [ $# -gt 0 ] && [ "$1" = "--" ]; then
    shift
fi

HERE=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
STUB="$HERE/DeviceStub/bin/Debug/net48/DeviceStub.exe"
DEVEND=/tmp/daldara-dev-$$

if [ ! -f "$STUB" ]; then
    echo "$STUB is missing; build it with: dotnet build $HERE/DeviceStub/DeviceStub.csproj" >&2
    exit 1
fi

# A link left by a stand-in that was killed hard points to a pty that is gone: clear it. A live
# one belongs to a running stand-in: leave it alone.
if [ -L "$LINK" ] && [ ! -e "$LINK" ]; then
    rm -f "$LINK"
fi
if [ -e "$LINK" ] || [ -L "$LINK" ]; then
    echo "$LINK already exists (another stand-in running?)" >&2
    exit 1
fi

SOCAT_PID=
STUB_PID=
cleanup()
{
    trap - EXIT INT TERM
    if [ -n "$STUB_PID" ]; then
        kill "$STUB_PID" 2>/dev/null
    fi
    if [ -n "$SOCAT_PID" ]; then
        kill "$SOCAT_PID" 2>/dev/null
    fi
    wait 2>/dev/null
    rm -f "$LINK" "$DEVEND"
}
trap cleanup EXIT
trap 'exit 130' INT
trap 'exit 143' TERM

socat pty,raw,echo=0,link="$LINK" pty,raw,echo=0,link="$DEVEND" &
SOCAT_PID=$!

for _ in $(seq 1 100); do
    if [ -e "$LINK" ] && [ -e "$DEVEND" ]; then
        break
    fi
    if ! kill -0 "$SOCAT_PID" 2>/dev/null; then
        echo "socat failed to start" >&2
        exit 1
    fi
    sleep 0.05
done
if [ ! -e "$LINK" ] || [ ! -e "$DEVEND" ]; then
    echo "socat did not make $LINK and $DEVEND" >&2
    exit 1
fi
echo "device.sh: the program opens $LINK; the stand-in has $DEVEND"

# Started in the background and waited for, so that a signal to this script runs the cleanup at
# once instead of after the stub ends.
mono "$STUB" "$TYPE" "$LOOPS" "$FW" "$REV" "$DEVEND" "$@" &
STUB_PID=$!
wait "$STUB_PID"
RC=$?
STUB_PID=
exit $RC
