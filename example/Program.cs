// The start: builds one level's scene as the engine would load it, plays a frame, then does each
// step and prints the state line after each.
using System;

if (args.Length == 0)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- SCENE STEP...");
    return 2;
}
try
{
    Scene scene = Scene.Load(args[0]);
    Console.WriteLine("start: " + scene.Line());
    foreach (string step in args[1..])
    {
        scene.Step(step);
        Console.WriteLine(step + ": " + scene.Line());
    }
    return 0;
}
catch (ArgumentException e)
{
    Console.Error.WriteLine(e.Message);
    return 2;
}
