/*
 * Runs a scripted Host session that starts free play from the menu, holds Vertical for two seconds
 * and quits, then checks the printed lines and how far the player moved.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class HostTests : EngineTest
{
    [Fact]
    public void StartPlaysFreeModeFromTheMenu()
    {
        Host.Run(new StringReader("click FreePlayModeMM\naxis Vertical 1\nwait 2\nshow\nquit\n"));
        Assert.Equal(1, Count("Flurry: Start Mode Free play {Start Mode Free play=Start Mode Free play}"));
        Assert.Equal(1, Count("PauseMissionName: Free play"));
        Assert.Equal(2f, Player.Instance.transform.position.z, 0);
    }
}
