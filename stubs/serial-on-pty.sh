#!/usr/bin/env bash
# Stand-in for a serial adapter's modem lines: runs a command (mono ...) so that Mono's SerialPort
# can open a pseudo-terminal such as the device stand-in's /dev/ttyUSB50. Mono sets DTR and RTS when
# it opens a port, and a pseudo-terminal refuses that ioctl. The Mono configuration made here (a copy
# of /etc/mono made of links, plus a config for System.dll alone) maps that one call, set_signal, to
# a harmless libc call; System.dll's other MonoPosixHelper calls and every other mapping stay as
# they are.
#
#   bash stubs/serial-on-pty.sh mono DALDARA/bin/Debug/net48/DALDARA.exe
set -u
dir=/tmp/daldara-mono-$(id -u)
if [ ! -f "$dir/mono/assemblies/System/System.config" ]; then
    rm -rf "$dir"
    mkdir -p "$dir"
    cp -rs /etc/mono "$dir/"
    mkdir -p "$dir/mono/assemblies/System"
    {
        echo '<configuration><dllmap dll="MonoPosixHelper" os="!windows">'
        for name in open_serial read_serial poll_serial write_serial close_serial set_attributes \
                    get_bytes_in_buffer discard_buffer get_signals breakprop is_baud_rate_legal \
                    CreateZStream CloseZStream Flush ReadZStream WriteZStream \
                    CreateNLSocket ReadEvents CloseNLSocket; do
            echo "<dllentry dll=\"libMonoPosixHelper.so\" name=\"$name\" target=\"$name\"/>"
        done
        echo '<dllentry dll="libc.so.6" name="set_signal" target="isatty"/>'
        echo '</dllmap></configuration>'
    } > "$dir/mono/assemblies/System/System.config"
fi
export MONO_CFG_DIR="$dir"
exec "$@"
