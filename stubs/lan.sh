#!/usr/bin/env bash
# Stand-in for the LAN: runs its command line in a new network namespace (as root) where multicast
# travels on loopback only, so AutoUTorrent instances started inside see each other and nothing leaves this machine.
exec unshare -n bash -c 'ip link set lo up && ip link set lo multicast on && ip route add 224.0.0.0/4 dev lo && exec "$@"' lan "$@"
