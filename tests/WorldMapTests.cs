using System.Linq;
using UnityEngine;
using Xunit;
using MelsaVo;

// The engine's state (objects, time, singletons) is one per process, as in Unity: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WorldMapTests
{
    [Fact]
    public void WorldMapStart()
    {
        WorldInit map = MapScene.Build();
        MapScene.PassLevels(40);
        Engine.Frame(0.1f);
        Assert.Equal(new[] { 120, 0, 0, 0, 0 }, map._world.Select(w => w._score));
        Assert.Equal(120, map._world[0]._slider.value);
        Assert.True(map._world[0]._defeated.activeSelf);
        Assert.False(map._world[1]._defeated.activeSelf);
        Assert.Equal(120, map._boss._score);
        Assert.Equal(0.2f, map._scrollbar.value, 3);
    }
}
