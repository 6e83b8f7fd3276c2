using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : GameTest
{
    [Fact]
    public void J1_SplashPlaysBothSoundsThenShowsTheMenu()
    {
        Assert.True(m.gobaudiosplashbt.audio.isPlaying);
        Host.Run(1.1f);
        Assert.Equal(1, m.intGameState);
        Assert.True(m.gobaudiosplashpt.audio.isPlaying);
        Host.Run(1.1f);
        Assert.Equal(2, m.intGameState);
        Assert.Equal(new[] { "Menu" }, m.gobScreens.Where(gob => gob.activeInHierarchy).Select(gob => gob.name));
    }
}
