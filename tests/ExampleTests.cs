using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class ExampleTests : Playing
{
    [Fact]
    public void NearestWaypointKeepsTheFirstOfEqualOnesAndIsNullWithoutAny()
    {
        Start("Game");
        Assert.Equal("SecondFloorPath1", Waypoint.GetNearestWaypoint(V(3, 8.4f, 11.2f)).name);
        Assert.Equal("FirstFloorPath4", Waypoint.GetNearestWaypoint(V(17, 4.4f, 12.5f)).name);
        Start("Menu");
        // The Menu scene has no waypoints, so the lookup gives null rather than throwing.
        Assert.Null(Waypoint.GetNearestWaypoint(V(0, 0, 0)));
    }

    [Fact]
    public void MaterialFactoryCachesOneMaterialAShaderAndDisposesThem()
    {
        Start("Wheel");
        // The shader has to exist before the factory asks for it; an unknown name throws
        // ArgumentException.
        new Shader("Hidden/Post FX/Blit");
        var factory = new MaterialFactory();
        Material material = factory.Get("Hidden/Post FX/Blit");
        Assert.Same(material, factory.Get("Hidden/Post FX/Blit"));
        Assert.Equal(("PostFX - Blit", HideFlags.DontSave), (material.name, material.hideFlags));
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        factory.Dispose();
        // Destroy is only queued, so the material compares equal to null only after time has
        // passed.
        Do("wait 0.02");
        Assert.True(material == null);
    }

    [Fact]
    public void WheelSpinsUpAndDownWithinTheMotionClamp()
    {
        // Three seconds up reach the clamp at 0.25; six seconds down pass zero and stop at -0.25.
        Assert.EndsWith("Wheel _MotionAmount 0.25", Start("Wheel", "hold UpArrow 3"));
        Assert.EndsWith("Wheel _MotionAmount -0.25", Do("hold DownArrow 6"));
    }
}
