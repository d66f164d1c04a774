#!/bin/sh
# Starts avrdude-GUI under Mono with the environment it reads: temp, ComSpec, Path/PATH with the
# stand-ins of stubs/, MONO_IOMAP=all; under xvfb-run when there is no display. Arguments are
# passed on (HEX/EEP files to open).
here=$(cd "$(dirname "$0")" && pwd)
out="$here/src/bin/Release/net48"
dotnet build "$here/src/avrdude-GUI.csproj" -c Release -nologo -v q >/dev/null || exit 1
# temp ends in '/': Mono splits unquoted arguments as a shell does, so the program's unquoted
# "%temp%\_avrdude_tmp." reaches avrdude as ".../_avrdude_tmp." in that folder.
export temp="${TMPDIR:-/tmp}/" ComSpec="$here/stubs/bin/cmd.exe" MONO_IOMAP=all
export PATH="$out:$here/stubs/bin:$PATH" ALSA_CONFIG_PATH="$here/stubs/asound.conf"
export Path="$(echo "$PATH" | tr ':' ';')"
# terminal_tool: the TeraTerm stand-in, in the user settings Mono keeps for this exe.
conf="${XDG_DATA_HOME:-$HOME/.local/share}/avrdude-GUI/avrdude-GUI.exe_Url_$(printf 'file://%s' "$out/avrdude-GUI.exe" | sha1sum | cut -c1-40)/user.config"
tool="<setting name=\"terminal_tool\" serializeAs=\"String\"><value>$out/ttermpro.exe</value></setting>"
if [ ! -f "$conf" ]; then
	mkdir -p "$(dirname "$conf")"
	printf '<?xml version="1.0" encoding="utf-8"?>\n<configuration>\n  <userSettings><Avrdude.Properties.Settings>\n  %s\n</Avrdude.Properties.Settings></userSettings>\n</configuration>\n' "$tool" > "$conf"
elif ! grep -q "$out/ttermpro.exe" "$conf"; then
	sed -i -e '/<setting name="terminal_tool"/,/<\/setting>/d' -e "s|<Avrdude.Properties.Settings>|&\n  $tool|" "$conf"
fi
# The .txt editor stand-in, found by the program through HKCR\.txt in Mono's registry.
reg=/etc/mono/registry/ClassesRoot
if mkdir -p "$reg/.txt" "$reg/txtfile/shell/open/command" 2>/dev/null; then
	printf '<values>\n<value name=""\ntype="string">txtfile</value>\n</values>\n' > "$reg/.txt/values.xml"
	printf '<values>\n<value name=""\ntype="string">"%s" %%1</value>\n</values>\n' "$here/stubs/bin/editor" > "$reg/txtfile/shell/open/command/values.xml"
fi
if [ -z "$DISPLAY" ]; then
	exec xvfb-run -a mono "$out/avrdude-GUI.exe" "$@"
fi
exec mono "$out/avrdude-GUI.exe" "$@"
