#!/bin/sh
# Stand-in for what Windows keeps in its registry and Mono's file registry lacks: the user's "Shell Folders"
# (the Documents and Desktop folders, read by RegistryUser.GetWorkDir) under ~/.mono/registry, pointing at
# $HOME/Documents and $HOME/Desktop, and the installed .NET Framework release (HKLM ...\NDP\v4\Full, read by
# Menu_F.CheckDotNetVersion) as 4.8, the framework the programs are built for, under Mono's machine registry.
key="$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/explorer/shell folders"
if [ ! -f "$key/values.xml" ]; then
  mkdir -p "$key" "$HOME/Documents" "$HOME/Desktop"
  printf '<values>\n<value name="Personal" type="string">%s</value>\n<value name="Desktop" type="string">%s</value>\n</values>\n' \
    "$HOME/Documents" "$HOME/Desktop" > "$key/values.xml"
fi
ndp="/etc/mono/registry/LocalMachine/software/microsoft/net framework setup/ndp/v4/full"
if [ ! -f "$ndp/values.xml" ]; then
  mkdir -p "$ndp" 2>/dev/null && printf '<values>\n<value name="Release" type="int">528040</value>\n</values>\n' > "$ndp/values.xml" 2>/dev/null
fi
exit 0
