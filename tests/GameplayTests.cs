/*
 * Drives the game end to end through the GameTest helpers and asserts on the shared manager, on
 * static ApplicationManager state, on scene objects and on the captured log. Input comes from
 * script strings passed to Do (wait, click, key, swipe, tilt, touches, set), from single frames
 * stepped with Host, and from StartRace. Expected state numbers follow the game's own:
 * intGameState 2 goes with the Menu screen, after the splash and after a finished race.
 * intRaceState 5 goes with "You LOSE!" and 6 with "You WIN!".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    /// <summary>
    /// Returns the texture now on the scene object named Vehicle1Exhaust, so the nitro test can
    /// compare it by reference with the manager's exhaust textures.
    /// </summary>
    private static Texture Exhaust()
    {
        return GameObject.Find("Vehicle1Exhaust").renderer.material.mainTexture;
    }

    [Fact]
    public void SplashPlaysBothSoundsThenShowsTheMenu()
    {
        // The first splash sound plays from the start. After 1.1 s the state becomes 1 and the
        // second sound plays, and another 1.1 s reaches state 2.
        Assert.True(manager.gobaudiosplashbt.audio.isPlaying);
        Host.Run(1.1f);
        Assert.Equal(1, manager.intGameState);
        Assert.True(manager.gobaudiosplashpt.audio.isPlaying);
        Host.Run(1.1f);
        Assert.Equal(2, manager.intGameState);
        // Comparing the filtered names as a sequence fails if any other screen in gobScreens is
        // still active.
        Assert.Equal(new[] { "Menu" }, manager.gobScreens.Where(gob => gob.activeInHierarchy).Select(gob => gob.name));
    }

    [Fact]
    public void MenuClicksRecordTheChoicesAndShowTheNextScreen()
    {
        // Waiting 2.2 s covers both 1.1 s splash steps, so the click lands on the menu.
        Do("wait 2.2", "click 240 400");
        Assert.Equal(3, manager.intGameState);
        // The expected 2, 3, 2, 3 pair up in order with player, track, vehicle and weapon.
        Do("click 320 400", "click 288 400", "click 192 400", "click 360 400");
        Assert.Equal(new[] { 2, 3, 2, 3 }, new[] { manager.intPlayer, manager.intTrack, manager.intVehicle, manager.intWeapon });
        Assert.Equal(new[] { "Race" }, manager.gobScreens.Where(gob => gob.activeInHierarchy).Select(gob => gob.name));
    }

    [Fact]
    public void TheRaceIsSetUpAndCountsDown()
    {
        // With these clicks only gobvhc3 is given a start position, while the other three vehicles
        // stay at z 1000.
        Do("wait 2.2", "click 240 400", "click 160 400", "click 288 400", "click 288 400", "click 120 400");
        Assert.Equal(-27.58717f, manager.gobvhc3.transform.position.z);
        Assert.Equal(new float[] { 1000, 1000, 1000 }, new[] { manager.gobvhc1, manager.gobvhc2, manager.gobvhc4 }.Select(gob => gob.transform.position.z));
        // The jungle set must be the selected one, with at least one of its objects inside the x
        // band from -11 to -7.
        Assert.Same(manager.TerrainObjectsJungle, manager.SelectedTerrainObjects);
        Assert.Contains(manager.TerrainObjectsJungle, o => o.TerrainObject.transform.position.x > -11 && o.TerrainObject.transform.position.x < -7);
        Assert.True(manager.gobaudioracecountdown1.audio.isPlaying);
        // In the countdown, 2.1 s brings race state 2 and 1.1 s more brings state 3, when vehicle
        // 3's engine sound is playing on loop.
        Do("wait 2.1");
        Assert.Equal(2, ApplicationManager.intRaceState);
        Do("wait 1.1");
        Assert.Equal(3, ApplicationManager.intRaceState);
        Assert.True(manager.gobaudioracevhcl3snd.audio.isPlaying && manager.gobaudioracevhcl3snd.audio.loop);
    }

    [Fact]
    public void DrivingReachesTopSpeedLeapfrogsTheSegmentsAndMovesTraffic()
    {
        StartRace();
        Do("wait 6");
        // After 6 s the speed equals fltVehicleTopSpeed exactly, and segment gobtrc1 is still
        // behind gobtrc2.
        Assert.Equal(manager.fltVehicleTopSpeed, manager.fltSpeed);
        Assert.True(manager.gobtrc1.transform.position.z < manager.gobtrc2.transform.position.z);
        // After 14 s in all, one distance unit is covered, one unit of a full tank is spent, and
        // gobtrc1 has been moved ahead of gobtrc2.
        Do("wait 8");
        Assert.Equal(1, manager.intDistance);
        Assert.Equal(manager.intRechargeOfFuel - 1, manager.intFuel);
        Assert.True(manager.gobtrc1.transform.position.z > manager.gobtrc2.transform.position.z);
        // 69 and 33 are the two local z values SetTrack gives traffic, so a different value shows
        // the traffic has moved.
        Assert.Contains(GameObject.sceneObjects, gob => gob.name.StartsWith("Track") && gob.name.EndsWith("Vehicle1") && gob.transform.localPosition.z != 69 && gob.transform.localPosition.z != 33);
    }

    [Fact]
    public void SteeringByKeyAndByTiltStopsNearTheRoadsEdge()
    {
        StartRace();
        // Holding right for 2 s ends between x 5.5 and 5.6, and tilting -1 for 3 s ends between
        // -5.7 and -5.5. Each input stops at a limit instead of going further.
        Do("key right 2");
        Assert.InRange(manager.gobVehicle.transform.position.x, 5.5f, 5.6f);
        Do("tilt -1 3");
        Assert.InRange(manager.gobVehicle.transform.position.x, -5.7f, -5.5f);
    }

    [Fact]
    public void JumpByKeyAndBySwipeOnTheRightButNotMidAir()
    {
        StartRace();
        // A 0.02 s press starts a jump (state 1), and single frames are stepped until it leaves
        // state 1.
        Do("key up 0.02");
        Assert.Equal(1, manager.intVehicleJump);
        while (manager.intVehicleJump == 1)
        {
            Host.Frame();
        }
        // Pressing while the jump is in state 2 leaves it there. After 2 s, a swipe on the right
        // half starts a new one.
        Do("key up 0.02");
        Assert.Equal(2, manager.intVehicleJump);
        Do("wait 2", "swipe 400 100 400 400");
        Assert.Equal(1, manager.intVehicleJump);
    }

    [Fact]
    public void FireByKeyAndBySwipeOnTheLeftSpendsAmmo()
    {
        StartRace(strWeaponX: "240");
        Do("key down 0.02");
        // The newest scene object must be the spawned bullet clone.
        GameObject gobBullet = GameObject.sceneObjects.Last();
        Assert.Equal("Bullet(Clone)", gobBullet.name);
        Assert.Equal(new Vector3(0.4f, 0.3f, 0.5f), gobBullet.transform.localScale);
        Assert.Equal(manager.intRechargeOfAmmo - 1, manager.intAmmo);
        // Firing also calls Handheld.Vibrate, which shows up in the captured log.
        Assert.Contains("Handheld.Vibrate", log.ToString());
        Do("swipe 100 100 100 400");
        Assert.Equal(manager.intRechargeOfAmmo - 2, manager.intAmmo);
        // With no ammo, a press must add no scene object. The count is taken just before the
        // press.
        manager.intAmmo = 0;
        int intObjects = GameObject.sceneObjects.Count;
        Do("key down 0.02");
        Assert.Equal(intObjects, GameObject.sceneObjects.Count);
    }

    [Fact]
    public void NitroBoostsAboveTopSpeedWithItsExhaust()
    {
        StartRace();
        // Setting fltNitroTimer to 12 starts nitro, and after 4 s the speed is above top speed. A
        // further 8.1 s runs the timer out (4 + 8.1 > 12), so speed and exhaust texture return to
        // normal.
        Do("wait 5", "set fltNitroTimer 12", "wait 4");
        Assert.True(manager.fltSpeed > manager.fltVehicleTopSpeed);
        Assert.Same(manager.RaceExhaustNitro, Exhaust());
        Do("wait 8.1");
        Assert.Equal(0, manager.fltNitroTimer);
        Assert.Equal(manager.fltVehicleTopSpeed, manager.fltSpeed);
        Assert.Same(manager.RaceExhaust, Exhaust());
    }

    [Fact]
    public void TheFriendDescendsHoversOverTheMirroredXAndClimbsBack()
    {
        StartRace();
        // After 1.5 s and a short steer, the helicopter hovers near y 1 at the vehicle's x
        // negated, and the bullet uses the friend texture.
        ApplicationManager.SetFriendActiveNow();
        Do("wait 1.5", "key right 0.5");
        Assert.InRange(manager.gobhlcp.transform.position.y, 0.9f, 1.1f);
        Assert.Equal(-manager.gobVehicle.transform.position.x, manager.gobhlcp.transform.position.x);
        Assert.Same(manager.RaceBulletFriend, manager.gobwpblt.renderer.material.mainTexture);
        Do("wait 6.6");
        float fltHigher = manager.gobhlcp.transform.position.y;
        // A second call after 6.6 s more sets fltFriendTimer between 1.3 and 1.45 and turns the
        // helicopter downward again.
        ApplicationManager.SetFriendActiveNow();
        Assert.InRange(ApplicationManager.fltFriendTimer, 1.3f, 1.45f);
        Do("wait 0.1");
        Assert.True(manager.gobhlcp.transform.position.y < fltHigher);
        // After 9.5 s more the friend is inactive, the helicopter is back at fltHelicopterY and
        // the bullet texture is normal again.
        Do("wait 9.5");
        Assert.False(ApplicationManager.blnFriendIsActive);
        Assert.Equal(manager.fltHelicopterY, manager.gobhlcp.transform.position.y);
        Assert.Same(manager.RaceBullet, manager.gobwpblt.renderer.material.mainTexture);
    }

    [Fact]
    public void CheatsGiveAmmoOnlyInTheFreeBuildAndMoreInThePaidBuild()
    {
        StartRace();
        manager.intAmmo = 0;
        manager.intFuel = 5;
        manager.intShield = 0;
        // In the free build only the five-touch pattern acts: it refills ammo, while fuel, shield,
        // friend and nitro stay unchanged.
        Do("touches 5 100 1", "touches 3 400 5", "touches 3 600 5");
        Assert.Equal(new[] { manager.intRechargeOfAmmo, 5, 0 }, new[] { manager.intAmmo, manager.intFuel, manager.intShield });
        Assert.False(ApplicationManager.blnFriendIsActive || manager.fltNitroTimer > 0);
        // In the paid build the same three patterns start the friend, set nitro to its full
        // duration and refill all three stocks.
        ApplicationManager.IsPaidVersion = true;
        Do("touches 3 400 5");
        Assert.True(ApplicationManager.blnFriendIsActive);
        Do("touches 3 600 5");
        Assert.Equal(manager.fltNitroDuration, manager.fltNitroTimer);
        Do("touches 5 100 1");
        Assert.Equal(new[] { manager.intRechargeOfAmmo, manager.intRechargeOfFuel, manager.intRechargeOfShield }, new[] { manager.intAmmo, manager.intFuel, manager.intShield });
    }

    [Fact]
    public void TheFuelWarningRingsAtTheSuperDangerLevelUntilARefill()
    {
        StartRace();
        // Starting one above intSuperDangerLevel, 14 s spends exactly one unit, as in the driving
        // test, which lands on the level where the warning loops.
        manager.intFuel = manager.intSuperDangerLevel + 1;
        Do("wait 14");
        Assert.Equal(manager.intSuperDangerLevel, manager.intFuel);
        Assert.True(manager.gobaudioracedlevlwarn.audio.isPlaying && manager.gobaudioracedlevlwarn.audio.loop);
        ApplicationManager.IsPaidVersion = true;
        // The paid refill cheat stops the warning.
        Do("touches 5 100 1");
        Assert.False(manager.gobaudioracedlevlwarn.audio.isPlaying);
    }

    [Fact]
    public void TheRaceEndsByTimeByDistanceAndByFuel()
    {
        // With a 3 s track time, the car still moves at 2.9 s. About 3.2 s later the race is lost
        // with speed 0 and the engine sound stopped.
        Do("set fltTrackLengthTime 3");
        StartRace();
        Do("wait 2.9");
        Assert.True(manager.fltSpeed > 0 && manager.fltLetRaceEndInXSeconds == 3);
        Do("wait 3.2");
        Assert.Equal(new[] { 2, 5 }, new[] { manager.intGameState, ApplicationManager.intRaceState });
        Assert.Equal("You LOSE!", manager.strMessageLine2);
        Assert.Equal(0, manager.fltSpeed);
        Assert.False(manager.gobaudioracevhcl1snd.audio.isPlaying);
        // With a 90 s limit and track length 1, 14 s covers one distance unit and wins.
        Do("set fltTrackLengthTime 90", "set intTrackLength 1");
        StartRace();
        Do("wait 14");
        Assert.Equal(new[] { 2, 6 }, new[] { manager.intGameState, ApplicationManager.intRaceState });
        Assert.Equal("You WIN!", manager.strMessageLine2);
        // With 1 fuel, the tank is empty after 14 s, long before 5 units are covered, so 16 s ends
        // in a loss.
        Do("set intTrackLength 5", "set intRechargeOfFuel 1");
        StartRace();
        Do("wait 16");
        Assert.Equal(new[] { 2, 5 }, new[] { manager.intGameState, ApplicationManager.intRaceState });
    }

    [Fact]
    public void MessagesShowForThreeSeconds()
    {
        StartRace();
        // The ammo cheat's two lines are still shown at 2.9 s and gone by 3.0 s.
        Assert.Empty(GUI.labels);
        Do("touches 5 100 1", "wait 2.9");
        Assert.Equal(new[] { "Hey cheater...", "You got AMMO!" }, GUI.labels);
        Do("wait 0.1");
        Assert.Empty(GUI.labels);
    }

    [Fact]
    public void EscapeQuits()
    {
        // Pressing escape is expected to call Application.Quit, seen through
        // Application.quitCalled.
        Do("key escape 0.02");
        Assert.True(Application.quitCalled);
    }
}
