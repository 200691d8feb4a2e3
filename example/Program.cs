// The host's part: loads the scene for the store named on the command line (GooglePlay,
// AppleAppStore or Web), runs it for the seconds named next (10 by default), then ends.
using System;
using System.Globalization;
using UnityEngine;

GameManager.DeploymentPlatform store = Enum.Parse<GameManager.DeploymentPlatform>(args[0]);
Scene.Build(store);
Scene.Run(args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 10);
Host.Unload();
