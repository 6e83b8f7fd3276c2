using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : GameTest
{
    private static Texture Exhaust()
    {
        return GameObject.Find("Vehicle1Exhaust").renderer.material.mainTexture;
    }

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

    [Fact]
    public void J2_MenuClicksRecordTheChoicesAndShowTheNextScreen()
    {
        Do("wait 2.2", "click 240 400");
        Assert.Equal(3, m.intGameState);
        Do("click 320 400", "click 288 400", "click 192 400", "click 360 400");
        Assert.Equal(new[] { 2, 3, 2, 3 }, new[] { m.intPlayer, m.intTrack, m.intVehicle, m.intWeapon });
        Assert.Equal(new[] { "Race" }, m.gobScreens.Where(gob => gob.activeInHierarchy).Select(gob => gob.name));
    }

    [Fact]
    public void J3_TheRaceIsSetUpAndCountsDown()
    {
        Do("wait 2.2", "click 240 400", "click 160 400", "click 288 400", "click 288 400", "click 120 400");
        Assert.Equal(-27.58717f, m.gobvhc3.transform.position.z);
        Assert.Equal(new float[] { 1000, 1000, 1000 }, new[] { m.gobvhc1, m.gobvhc2, m.gobvhc4 }.Select(gob => gob.transform.position.z));
        Assert.Same(m.TerrainObjectsJungle, m.SelectedTerrainObjects);
        Assert.Contains(m.TerrainObjectsJungle, o => o.TerrainObject.transform.position.x > -11 && o.TerrainObject.transform.position.x < -7);
        Assert.True(m.gobaudioracecountdown1.audio.isPlaying);
        Do("wait 2.1");
        Assert.Equal(2, ApplicationManager.intRaceState);
        Do("wait 1.1");
        Assert.Equal(3, ApplicationManager.intRaceState);
        Assert.True(m.gobaudioracevhcl3snd.audio.isPlaying && m.gobaudioracevhcl3snd.audio.loop);
    }

    [Fact]
    public void J4_DrivingReachesTopSpeedLeapfrogsTheSegmentsAndMovesTraffic()
    {
        StartRace();
        Do("wait 6");
        Assert.Equal(m.fltVehicleTopSpeed, m.fltSpeed);
        Assert.True(m.gobtrc1.transform.position.z < m.gobtrc2.transform.position.z);
        Do("wait 8");
        Assert.Equal(1, m.intDistance);
        Assert.Equal(m.intRechargeOfFuel - 1, m.intFuel);
        Assert.True(m.gobtrc1.transform.position.z > m.gobtrc2.transform.position.z);
        Assert.Contains(GameObject.sceneObjects, gob => gob.name.StartsWith("Track") && gob.name.EndsWith("Vehicle1") && gob.transform.localPosition.z != 69 && gob.transform.localPosition.z != 33);
    }

    [Fact]
    public void J5_SteeringByKeyAndByTiltStopsNearTheRoadsEdge()
    {
        StartRace();
        Do("key right 2");
        Assert.InRange(m.gobVehicle.transform.position.x, 5.5f, 5.6f);
        Do("tilt -1 3");
        Assert.InRange(m.gobVehicle.transform.position.x, -5.7f, -5.5f);
    }

    [Fact]
    public void J6_JumpByKeyAndBySwipeOnTheRightButNotMidAir()
    {
        StartRace();
        Do("key up 0.02");
        Assert.Equal(1, m.intVehicleJump);
        while (m.intVehicleJump == 1)
        {
            Host.Frame();
        }
        Do("key up 0.02");
        Assert.Equal(2, m.intVehicleJump);
        Do("wait 2", "swipe 400 100 400 400");
        Assert.Equal(1, m.intVehicleJump);
    }

    [Fact]
    public void J7_FireByKeyAndBySwipeOnTheLeftSpendsAmmo()
    {
        StartRace(strWeaponX: "240");
        Do("key down 0.02");
        GameObject gobBullet = GameObject.sceneObjects.Last();
        Assert.Equal("Bullet(Clone)", gobBullet.name);
        Assert.Equal(new Vector3(0.4f, 0.3f, 0.5f), gobBullet.transform.localScale);
        Assert.Equal(m.intRechargeOfAmmo - 1, m.intAmmo);
        Assert.Contains("Handheld.Vibrate", log.ToString());
        Do("swipe 100 100 100 400");
        Assert.Equal(m.intRechargeOfAmmo - 2, m.intAmmo);
        m.intAmmo = 0;
        int intObjects = GameObject.sceneObjects.Count;
        Do("key down 0.02");
        Assert.Equal(intObjects, GameObject.sceneObjects.Count);
    }

    [Fact]
    public void J8_NitroBoostsAboveTopSpeedWithItsExhaust()
    {
        StartRace();
        Do("wait 5", "set fltNitroTimer 12", "wait 4");
        Assert.True(m.fltSpeed > m.fltVehicleTopSpeed);
        Assert.Same(m.RaceExhaustNitro, Exhaust());
        Do("wait 8.1");
        Assert.Equal(0, m.fltNitroTimer);
        Assert.Equal(m.fltVehicleTopSpeed, m.fltSpeed);
        Assert.Same(m.RaceExhaust, Exhaust());
    }

    [Fact]
    public void J9_TheFriendDescendsHoversOverTheMirroredXAndClimbsBack()
    {
        StartRace();
        ApplicationManager.SetFriendActiveNow();
        Do("wait 1.5", "key right 0.5");
        Assert.InRange(m.gobhlcp.transform.position.y, 0.9f, 1.1f);
        Assert.Equal(-m.gobVehicle.transform.position.x, m.gobhlcp.transform.position.x);
        Assert.Same(m.RaceBulletFriend, m.gobwpblt.renderer.material.mainTexture);
        Do("wait 6.6");
        float fltHigher = m.gobhlcp.transform.position.y;
        ApplicationManager.SetFriendActiveNow();
        Assert.InRange(ApplicationManager.fltFriendTimer, 1.3f, 1.45f);
        Do("wait 0.1");
        Assert.True(m.gobhlcp.transform.position.y < fltHigher);
        Do("wait 9.5");
        Assert.False(ApplicationManager.blnFriendIsActive);
        Assert.Equal(m.fltHelicopterY, m.gobhlcp.transform.position.y);
        Assert.Same(m.RaceBullet, m.gobwpblt.renderer.material.mainTexture);
    }

    [Fact]
    public void J10_CheatsGiveAmmoOnlyInTheFreeBuildAndMoreInThePaidBuild()
    {
        StartRace();
        m.intAmmo = 0;
        m.intFuel = 5;
        m.intShield = 0;
        Do("touches 5 100 1", "touches 3 400 5", "touches 3 600 5");
        Assert.Equal(new[] { 10, 5, 0 }, new[] { m.intAmmo, m.intFuel, m.intShield });
        Assert.False(ApplicationManager.blnFriendIsActive || m.fltNitroTimer > 0);
        ApplicationManager.IsPaidVersion = true;
        Do("touches 3 400 5");
        Assert.True(ApplicationManager.blnFriendIsActive);
        Do("touches 3 600 5");
        Assert.Equal(m.fltNitroDuration, m.fltNitroTimer);
        Do("touches 5 100 1");
        Assert.Equal(new[] { 10, 10, 3 }, new[] { m.intAmmo, m.intFuel, m.intShield });
    }

    [Fact]
    public void J11_TheFuelWarningRingsAtTheSuperDangerLevelUntilARefill()
    {
        StartRace();
        m.intFuel = m.intSuperDangerLevel + 1;
        Do("wait 14");
        Assert.Equal(m.intSuperDangerLevel, m.intFuel);
        Assert.True(m.gobaudioracedlevlwarn.audio.isPlaying && m.gobaudioracedlevlwarn.audio.loop);
        ApplicationManager.IsPaidVersion = true;
        Do("touches 5 100 1");
        Assert.False(m.gobaudioracedlevlwarn.audio.isPlaying);
    }

    [Fact]
    public void J12_TheRaceEndsByTimeByDistanceAndByFuel()
    {
        Do("set fltTrackLengthTime 3");
        StartRace();
        Do("wait 2.9");
        Assert.True(m.fltSpeed > 0 && m.fltLetRaceEndInXSeconds == 3);
        Do("wait 3.2");
        Assert.Equal(new[] { 2, 5 }, new[] { m.intGameState, ApplicationManager.intRaceState });
        Assert.Equal("You LOSE!", m.strMessageLine2);
        Assert.Equal(0, m.fltSpeed);
        Assert.False(m.gobaudioracevhcl1snd.audio.isPlaying);
        Do("set fltTrackLengthTime 90", "set intTrackLength 1");
        StartRace();
        Do("wait 14");
        Assert.Equal(new[] { 2, 6 }, new[] { m.intGameState, ApplicationManager.intRaceState });
        Assert.Equal("You WIN!", m.strMessageLine2);
        Do("set intTrackLength 5", "set intRechargeOfFuel 1");
        StartRace();
        Do("wait 16");
        Assert.Equal(new[] { 2, 5 }, new[] { m.intGameState, ApplicationManager.intRaceState });
    }

    [Fact]
    public void J13_MessagesShowForThreeSeconds()
    {
        StartRace();
        Assert.Empty(GUI.labels);
        Do("touches 5 100 1", "wait 2.9");
        Assert.Equal(new[] { "Hey cheater...", "You got AMMO!" }, GUI.labels);
        Do("wait 0.1");
        Assert.Empty(GUI.labels);
    }

    [Fact]
    public void J14_EscapeQuits()
    {
        Do("key escape 0.02");
        Assert.True(Application.quitCalled);
    }
}
