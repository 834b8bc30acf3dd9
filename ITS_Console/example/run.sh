#!/bin/sh
# ITS_Console example, after `dotnet build ITS_Console/ITS_Console.csproj`:
#   ITS_Console/example/run.sh [ITS_Console arguments ...]
# Lays out in a new temp folder the program and what it reads, under the names it builds with '\'
# (an ordinary file-name character under Mono): "Config\History.ini", "Config\ChargeCurve.xml",
# IDPinSetting.ini, the sensor-test profile "Profile\Sensor_ID_1.ini", the hex files, and the
# NoFwUpgradeCommonFlow / NoReportCommonFlow folders (the upgrade, sensor test and report decoding
# run through the program's own managed flow; the CommonFlow stand-in refuses them). Then runs each
# job (or the arguments given) against the touch-controller stand-in (a pen added: [Touch] Pen=1),
# with one device memory for the whole run, printing each exit code.
set -e
here=$(cd "$(dirname "$0")" && pwd)
data="$here/../../tests/ITS_Console.Tests/data"
root=$(mktemp -d)
find "$here/../bin/Debug/net48" -maxdepth 1 -type f -exec cp {} "$root/" \;
cp "$data"/*.hex "$data/IDPinSetting.ini" "$root/"
cp "$data/Profile_Sensor.ini" "$root/Profile\\Sensor_ID_1.ini"
cp "$data/ChargeCurve.xml" "$root/Config\\ChargeCurve.xml"
printf '[SensorTest_ProfilePath]\r\nPath=\r\n' > "$root/Config\\History.ini"
mkdir "$root/NoFwUpgradeCommonFlow" "$root/NoReportCommonFlow"
sed 's/^Pen=0/Pen=1/' "$root/touchdev.ini" > "$root/touchdev_pen.ini"
export ITS_DEVICE_INI="$root/touchdev_pen.ini" ITS_DEVICE_STATE="$root/device.state"
echo "layout: $root"
cd "$root"
if [ $# -gt 0 ]; then mono ITS_Console.exe "$@"; exit $?; fi
for cmd in "/h" "/i" "/cmd=03,A3,01,03,42" "/getmode" "/setmode1 /getmode" "/touch_off /touch_on" \
    "/chkic=ILI2901" "/chkic=ILI2316" "/sw_rst" "/c fw_07000002.hex" "/f fw_07000002.hex" "fw_ili2316.hex" \
    "/call_its /sensortest" "/cdc=Mutual_Raw,3" "/wait_hover=3000 /wait_pen=3000" "/get_protocol" \
    "/log_path=logs /get_protocol"; do
    echo "== ITS_Console $cmd"
    set +e; mono ITS_Console.exe $cmd </dev/null; echo "exit code $?"; set -e
done
ls "$root" | grep -v '\.dll\|\.pdb\|\.so\|\.config$'
