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
export PATH="$out:$here/stubs/bin:$PATH"
export Path="$(echo "$PATH" | tr ':' ';')"
# terminal_tool: the TeraTerm stand-in, in place of the Windows default of the exe's config.
sed -i "s|<value>C:\\\\Program Files\\\\teraterm\\\\ttermpro.exe</value>|<value>$out/ttermpro.exe</value>|" "$out/avrdude-GUI.exe.config"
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
