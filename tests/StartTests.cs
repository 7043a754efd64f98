using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void MainControllerBuildsTheManagersOnTheFrameLoop()
    {
        Scenes.Start();
        bool built = Host.RunUntil(() => GameObject.Find("GlobalManagers") != null, 5f);
        Assert.True(built);
    }
}
