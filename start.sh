#!/bin/bash
# Starts a program of the tool set next to the bus stand-in (stubs/standin), under Xvfb when no
# display is set:  bash start.sh example|monitor|monitor-net
set -e
root=$(cd "$(dirname "$0")" && pwd)
case "$1" in
    example) project=004_BiDiBLibBeispiel; exe=BiDiBLibBeispiel.exe
        # the example's own setting: registry value "simulation" = x:<COM number>:<baud>
        setting='Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\BiDiBLib\\Beispiel").SetValue("simulation", "x:3:115200");' ;;
    monitor|monitor-net) project=001_BiDiBMonitor; exe=BiDiBMonitor.exe; refs=-r:ConfigHandler.dll
        # the monitor's own settings file UserConfig/GlobalConfig.bidibc: port, baud rate, connect at the start;
        # monitor-net: interface 2 (network) at 127.0.0.1, where the stand-in serves UDP port 62875
        net=1; [ "$1" = monitor-net ] && net=2 && udp="--udp 62875"
        setting='var c = new ConfigHandler.ConfigFileHandler(); c.OpenXML("UserConfig/", "GlobalConfig.bidibc"); c.SetConfigStringParameter("Comport", "COM3"); c.SetConfigStringParameter("Baudrate", "115200"); c.SetConfigIntParameter("DirectConnect", 1); c.SetConfigIntParameter("InterfaceTechnology", '$net'); c.SetConfigStringParameter("Interface_IPAdress", "127.0.0.1");'
        # the XpressNet PC throttle's port: registry value "simulation" under Software\BiDiB-Monitor\XPressNet
        setting="$setting"' Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\BiDiB-Monitor\\XPressNet").SetValue("simulation", "x:4:115200");'
        xpressnet="--xpressnet COM4" ;;
    *) echo "usage: bash start.sh example|monitor|monitor-net" >&2; exit 2 ;;
esac
dotnet build "$root/BiDiB.sln" -v q -nologo >&2
shim=$(bash "$root/stubs/standin/run.sh" shim)
cd "$root/$project/bin/Debug"
csharp $refs -e "$setting" >/dev/null
# the stand-in's stdin commands: echo "CMD" > <program folder>/standin.cmd
rm -f standin.cmd && mkfifo standin.cmd
python3 "$root/stubs/standin/bidib_standin.py" --link COM3 $udp $xpressnet <>standin.cmd &
standin=$!
trap 'kill $standin 2>/dev/null' EXIT
sleep 1
if [ -n "$DISPLAY" ]; then
    LD_PRELOAD=$shim mono $exe
else
    LD_PRELOAD=$shim xvfb-run -a -s "-screen 0 1600x1100x24" mono $exe
fi
