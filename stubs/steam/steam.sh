#!/bin/sh
# Stand-in for a Steam installation: Steam.CheckSteam looks for this file; it starts nothing.
echo "This is a stand-in for Steam, not Steam."
