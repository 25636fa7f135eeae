# Builds AutoUTorrent, its tests and the User32.dll stand-in; tests and runs go inside the LAN stand-in.
export LD_LIBRARY_PATH := $(CURDIR)/stubs/user32
export DOTNET_CLI_TELEMETRY_OPTOUT := 1

build: stubs/user32/libUser32.so
	dotnet build AutoUTorrent.slnx

stubs/user32/libUser32.so: stubs/user32/user32.c
	gcc -shared -fPIC -o $@ $< -lXss -lX11

test: build
	stubs/lan.sh xvfb-run -a sh -c 'openbox >/dev/null 2>&1 & dotnet test AutoUTorrent.slnx --no-build'

# on $DISPLAY when it is set, else on a display of its own; the uTorrent Web UI stand-in runs beside it
run: build
	stubs/lan.sh $(if $(DISPLAY),,xvfb-run -a) sh -c 'python3 stubs/utorrent_webui.py & mono src/bin/Debug/net48/AutoUTorrent.exe; kill $$!'

.PHONY: build test run
