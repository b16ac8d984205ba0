using Xunit;

// The scene is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Steps
{
    public static Scene Play(string level, params string[] steps)
    {
        Scene scene = Scene.Load(level);
        System.Array.ForEach(steps, scene.Step);
        return scene;
    }
}
