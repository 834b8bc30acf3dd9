#!/bin/sh
# Call_ITS example, after `dotnet build Call_ITS/Call_ITS.csproj`:
#   Call_ITS/example/run.sh [Test_Sequence] [SensorID] [FirmwareID] [EDID bytes 8-11, hex]
# Lays out in a new temp folder what Call_ITS reads and writes, under the names it builds with '\'
# (an ordinary file-name character under Mono): app/ (the program), work/ (its working folder) with
# "work\IDPinSetting.ini", the main tool "ITS\ITS_Main.sh" (Process.Start runs ITS/ITS_Main.sh:
# Mono turns '\' into '/' there) and "ITS\Config\History.ini"; then runs Call_ITS against the
# touch-controller stand-in and shows History.ini and what the started tool saw.
# With EDID bytes given, a monitor with that EDID is laid out in Mono's registry (MONO_REGISTRY_PATH,
# key names in lower case) under Enum\DISPLAY, where the EDID order finds it.
# An ID with no entry makes Call_ITS show its error box, which waits for Enter (the tests answer
# it with xdotool).
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=$(mktemp -d)
mkdir -p "$root/app" "$root/work" "$root/ITS"
cp "$here"/../bin/Debug/net48/* "$root/app/"
sed "s/^Test_Sequence=.*/Test_Sequence=${1:-SENSOR_ID|FWID}/" "$here/IDPinSetting.ini" > "$root/work\\IDPinSetting.ini"
sed -e "s/^SensorID=.*/SensorID=${2:-0x07}/" -e "s/^FirmwareID=.*/FirmwareID=${3:-0x0102}/" "$here/touchdev.ini" > "$root/touchdev.ini"
printf '#!/bin/sh\necho "ITS_Main started, History.ini: $(grep Path= "$(dirname "$0")\\\\Config\\\\History.ini")"\nsleep 1\necho "ITS_Main ended"\n' > "$root/ITS/ITS_Main.sh"
chmod +x "$root/ITS/ITS_Main.sh"
cp "$root/ITS/ITS_Main.sh" "$root/ITS\\ITS_Main.sh"
printf '[SensorTest_ProfilePath]\r\nPath=\r\n' > "$root/ITS\\Config\\History.ini"
if [ -n "$4" ]; then
  d="$root/registry/LocalMachine/system/currentcontrolset/enum/display/sam0f0b/5&1a2b3c4d&0&uid4352"
  mkdir -p "$d/device parameters"
  printf '<values>\n<value name="Service"\ntype="string">monitor</value>\n</values>\n' > "$d/values.xml"
  edid=$(python3 -c "import base64,sys; print(base64.b64encode(bytes.fromhex('00FFFFFFFFFFFF00' + sys.argv[1]).ljust(128, b'\0')).decode())" "$4")
  printf '<values>\n<value name="EDID"\ntype="bytearray">%s</value>\n</values>\n' "$edid" > "$d/device parameters/values.xml"
fi
echo "layout: $root"
cd "$root/work"
MONO_REGISTRY_PATH="$root/registry" ITS_DEVICE_INI="$root/touchdev.ini" xvfb-run -a mono ../app/Call_ITS.exe
echo "Call_ITS ended ($?); ITS\\Config\\History.ini:"
cat "$root/ITS\\Config\\History.ini"
