#!/bin/sh
# Stand-in for the Windows user profile: Mono keeps the registry in files under ~/.mono/registry, where
# Windows' "Shell Folders" key (the Documents and Desktop folders, read by RegistryUser.GetWorkDir) is
# absent. This writes it once, pointing at $HOME/Documents and $HOME/Desktop.
key="$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/explorer/shell folders"
[ -f "$key/values.xml" ] && exit 0
mkdir -p "$key" "$HOME/Documents" "$HOME/Desktop"
printf '<values>\n<value name="Personal" type="string">%s</value>\n<value name="Desktop" type="string">%s</value>\n</values>\n' \
  "$HOME/Documents" "$HOME/Desktop" > "$key/values.xml"
