/*
 * Checks single game rules by calling private manager methods through Call, and by short input
 * scripts. SetTrack, GetVehicleSpeed, FillTerrainObjectsForFirstTime and LaneAvailable are reached
 * this way. SetTrack and the terrain fill are called repeatedly, and results are gathered over the
 * calls, because one call need not show every outcome. InLeftBand picks the terrain objects used
 * for the placement checks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    /// <summary>
    /// Uses the object's right face. For example, x -9 with width 2 gives an edge of -8, which lies
    /// inside the band.
    /// </summary>
    private static bool InLeftBand(GameObject gob)
    {
        float fltEdge = gob.transform.position.x + gob.transform.localScale.x / 2;
        return fltEdge >= -10 && fltEdge <= -7;
    }

    [Fact]
    public void SetTrackOffersPickupsByTheirThresholdsAndHidesWhatItsFlagsLeaveOut()
    {
        StartRace();
        // Each stock sits just above its threshold and all four flags are false, so no non-coin
        // Track1 object may be shown after any of 20 calls.
        manager.intAmmo = manager.intRechargeOfAmmo + 1;
        manager.intFuel = manager.intDangerLevelOfFuel + 1;
        manager.intShield = manager.intRechargeOfShield + 1;
        for (int i = 0; i < 20; i++)
        {
            Call("SetTrack", 1, false, false, false, false);
            Assert.DoesNotContain(GameObject.sceneObjects, gob => gob.name.StartsWith("Track1") && !gob.name.Contains("Coin") && gob.renderer && gob.renderer.enabled);
        }
        // At the thresholds with every flag true, 30 calls gather the shown names. Substring(11)
        // drops the 11-character "Track1LaneN" prefix, so "Track1Lane1Ammo1" becomes "Ammo1".
        manager.intAmmo = manager.intRechargeOfAmmo;
        manager.intFuel = manager.intDangerLevelOfFuel;
        manager.intShield = manager.intRechargeOfShield;
        HashSet<string> objShown = new HashSet<string>();
        for (int i = 0; i < 30; i++)
        {
            Call("SetTrack", 1, true, true, true, true);
            objShown.UnionWith(GameObject.sceneObjects.Where(gob => gob.name.StartsWith("Track1") && gob.renderer && gob.renderer.enabled).Select(gob => gob.name.Substring(11)));
        }
        // Every shown suffix must be in this list, but not every listed item has to appear.
        Assert.Subset(objShown, new HashSet<string> { "Ammo1", "Fuel1", "Shield1", "Hazard1", "Hazard4", "Vehicle1Body", "Nitro1", "Friend1" });
    }

    [Fact]
    public void GetVehicleSpeedFollowsTheNearestHazardAndIsZeroForAHiddenVehicle()
    {
        StartRace();
        // These are the expected speeds at z 69 and 33 when hazard h alone is shown, read at index
        // h - 1.
        float[] fltAt69 = { 110f / 150, 80f / 180, 50f / 210, 20f / 240 };
        float[] fltAt33 = { 30f / 90, 10f / 90, 60f / 90, 60f / 90 };
        GameObject gobBody = GameObject.Find("Track1Lane1Vehicle1Body");
        gobBody.renderer.enabled = true;
        for (int h = 0; h <= 4; h++)
        {
            for (int j = 1; j <= 4; j++)
            {
                // Only hazard h is rendered. With h = 0 none are, and the expected speeds become
                // 140/120 at z 69 and 60/90 at z 33.
                GameObject.Find("Track1Lane1Hazard" + j).renderer.enabled = j == h;
            }
            // Precision 5 compares to five decimal places, since the ratios are not exact in
            // float.
            Assert.Equal(h == 0 ? 140f / 120 : fltAt69[h - 1], (float)Call("GetVehicleSpeed", 1, 1, 69f), 5);
            Assert.Equal(h == 0 ? 60f / 90 : fltAt33[h - 1], (float)Call("GetVehicleSpeed", 1, 1, 33f), 5);
        }
        // At z 50 the speed is 0 even with the body shown, and hiding the body gives 0 even at z
        // 69.
        Assert.Equal(0f, (float)Call("GetVehicleSpeed", 1, 1, 50f));
        gobBody.renderer.enabled = false;
        Assert.Equal(0f, (float)Call("GetVehicleSpeed", 1, 1, 69f));
    }

    [Fact]
    public void TheTerrainFillCoversTheLeftBandWithoutOverlapAndRecyclesPastTheLowerEdge()
    {
        StartRace();
        Call("FillTerrainObjectsForFirstTime");
        List<Transform> objLeft = manager.SelectedTerrainObjects.Select(o => o.TerrainObject).Where(InLeftBand).Select(gob => gob.transform).OrderBy(t => t.position.z).ToList();
        // Sorted by z, the left-band objects must reach within one gap of both road edges. No
        // upper face may pass the next object's lower face.
        Assert.True(objLeft[0].position.z - objLeft[0].localScale.z / 2 <= manager.fltRoadLowerEdge + manager.fltTerrainObjectsGap);
        Assert.True(objLeft.Last().position.z + objLeft.Last().localScale.z / 2 >= manager.fltRoadUpperEdge - manager.fltTerrainObjectsGap);
        for (int i = 1; i < objLeft.Count; i++)
        {
            Assert.True(objLeft[i - 1].position.z + objLeft[i - 1].localScale.z / 2 <= objLeft[i].position.z - objLeft[i].localScale.z / 2);
        }
        // After 5 s the lowest object has left the band. Every object still in the band ends above
        // fltRoadLowerEdge.
        Do("wait 5");
        Assert.False(InLeftBand(objLeft[0].gameObject));
        Assert.All(manager.SelectedTerrainObjects.Select(o => o.TerrainObject).Where(InLeftBand), gob => Assert.True(gob.transform.position.z + gob.transform.localScale.z / 2 > manager.fltRoadLowerEdge));
    }

    [Fact]
    public void ClicksAreIgnoredWithTwoOrMoreTouches()
    {
        Do("wait 2.2");
        // Two fake touches make the click be ignored, so the state stays 2. The touches are
        // cleared again before the assert.
        Input.touches = new Touch[2];
        Do("click 240 400");
        Input.touches = new Touch[0];
        Assert.Equal(2, manager.intGameState);
    }

    [Fact]
    public void ASlowSwipeOrOneThatEndsLowIsIgnored()
    {
        StartRace();
        // Neither the slow swipe nor the one ending at y 140 may jump or spend ammo.
        Do("swipe 400 100 400 400 1", "swipe 100 50 100 140");
        Assert.Equal(0, manager.intVehicleJump);
        Assert.Equal(manager.intRechargeOfAmmo, manager.intAmmo);
    }

    [Fact]
    public void AJumpLandsAtRestHeightAndShakesTheCamera()
    {
        StartRace();
        // Any frame where the camera differs from its starting position counts as a shake. After
        // 250 frames the camera must be back exactly there, with the car resting at fltVehicleY.
        Vector3 vc3Camera = manager.gobmc.transform.position;
        bool blnShook = false;
        Do("key up 0.02");
        for (int i = 0; i < 250; i++)
        {
            Host.Frame();
            blnShook |= !manager.gobmc.transform.position.Equals(vc3Camera);
        }
        Assert.Equal(0, manager.intVehicleJump);
        Assert.Equal(manager.fltVehicleY, manager.gobVehicle.transform.position.y);
        Assert.True(blnShook);
        Assert.Equal(vc3Camera, manager.gobmc.transform.position);
    }

    [Fact]
    public void SetTrack2ShowsOnlyItsOwnPickupsAndTrafficTakesBothDirections()
    {
        StartRace();
        // Hiding these Track1 pickups first shows that SetTrack with 2 leaves Track1 alone. Ten
        // calls must place the Track2 lane 1 vehicle at both z 69 and z 33.
        manager.gobtrc1lne4ntr1.renderer.enabled = false;
        manager.gobtrc1lne1frn1.renderer.enabled = false;
        HashSet<float> objDirections = new HashSet<float>();
        for (int i = 0; i < 10; i++)
        {
            Call("SetTrack", 2, true, true, true, true);
            objDirections.Add(manager.gobtrc2lne1vhc1.transform.localPosition.z);
        }
        Assert.True(manager.gobtrc2lne1ntr1.renderer.enabled && manager.gobtrc2lne4frn1.renderer.enabled);
        Assert.False(manager.gobtrc1lne4ntr1.renderer.enabled || manager.gobtrc1lne1frn1.renderer.enabled);
        Assert.Equal(new HashSet<float> { 69, 33 }, objDirections);
    }

    [Fact]
    public void ADeepObjectKeepsItsLaneBusyAndTheFillCanPlaceElementZero()
    {
        StartRace("96");
        GameObject gobFirst = manager.TerrainObjectsHighway[0].TerrainObject;
        bool blnFirstPlaced = false;
        // The fill is retried up to 10 times until element 0 lands within x -11 to 11.
        for (int i = 0; i < 10 && !blnFirstPlaced; i++)
        {
            Call("FillTerrainObjectsForFirstTime");
            blnFirstPlaced = gobFirst.transform.position.x > -11 && gobFirst.transform.position.x < 11;
        }
        Assert.True(blnFirstPlaced);

        // Width 2 and depth 8: its centre 2 below the top edge, it reaches 4 above it.
        foreach (ApplicationManager.clsTerrainObjects objTerrain in manager.SelectedTerrainObjects)
        {
            // Every selected object is moved to x -1000, so only gobFirst can block a lane.
            objTerrain.TerrainObject.transform.position = new Vector3(-1000, 0, 0);
        }
        gobFirst.transform.position = new Vector3(-10, 0, manager.fltRoadUpperEdge - 2);
        // Reaching past the top edge, gobFirst makes LaneAvailable return false with true and true
        // with false.
        Assert.False((bool)Call("LaneAvailable", true, manager.fltRoadUpperEdge));
        Assert.True((bool)Call("LaneAvailable", false, manager.fltRoadUpperEdge));
    }
}
