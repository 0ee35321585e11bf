// The host's start: registers the scenes, loads the one named on the command line (0 by default)
// and runs the console device's player on standard input.
using System;
using UnityEngine;

Scenes.Register();
ConsoleDevice.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
ConsoleDevice.Run(Console.In);
