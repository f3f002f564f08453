// Does the engine's part: puts ADManager on a GameObject of the first scene, starts it,
// then sends each line of standard input to it, as a scene's button calls the method of that name.
using System;
using UnityEngine;

var manager = new GameObject().AddComponent<ADManager>();
manager.isTest = args.Length > 0 && args[0] == "--test";
manager.SendMessage("Start");
string line;
while ((line = Console.ReadLine()) != null)
{
    ADManager.Instance.SendMessage(line.Trim());
}
