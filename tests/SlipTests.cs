using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The five mended slips: landing height and shake, track 2's pickups, traffic direction, the
/// lane's depth test and element 0 of the terrain fill.
/// </summary>
public class SlipTests : GameTest
{
    [Fact]
    public void AJumpLandsAtRestHeightAndShakesTheCamera()
    {
        StartRace();
        Vector3 vc3Camera = m.gobmc.transform.position;
        bool blnShook = false;
        Do("key up 0.02");
        for (int i = 0; i < 250; i++)
        {
            Host.Frame();
            blnShook |= !m.gobmc.transform.position.Equals(vc3Camera);
        }
        Assert.Equal(0, m.intVehicleJump);
        Assert.Equal(m.fltVehicleY, m.gobVehicle.transform.position.y);
        Assert.True(blnShook);
        Assert.Equal(vc3Camera, m.gobmc.transform.position);
    }

    [Fact]
    public void SetTrack2ShowsOnlyItsOwnPickupsAndTrafficTakesBothDirections()
    {
        StartRace();
        m.gobtrc1lne4ntr1.renderer.enabled = false;
        m.gobtrc1lne1frn1.renderer.enabled = false;
        HashSet<float> objDirections = new HashSet<float>();
        for (int i = 0; i < 10; i++)
        {
            Call("SetTrack", 2, true, true, true, true);
            objDirections.Add(m.gobtrc2lne1vhc1.transform.localPosition.z);
        }
        Assert.True(m.gobtrc2lne1ntr1.renderer.enabled && m.gobtrc2lne4frn1.renderer.enabled);
        Assert.False(m.gobtrc1lne4ntr1.renderer.enabled || m.gobtrc1lne1frn1.renderer.enabled);
        Assert.Equal(new HashSet<float> { 69, 33 }, objDirections);
    }

    [Fact]
    public void ADeepObjectKeepsItsLaneBusyAndTheFillCanPlaceElementZero()
    {
        StartRace("96");
        GameObject gobFirst = m.TerrainObjectsHighway[0].TerrainObject;
        bool blnFirstPlaced = false;
        for (int i = 0; i < 10 && !blnFirstPlaced; i++)
        {
            Call("FillTerrainObjectsForFirstTime");
            blnFirstPlaced = gobFirst.transform.position.x > -11 && gobFirst.transform.position.x < 11;
        }
        Assert.True(blnFirstPlaced);

        // Width 2 and depth 8: its centre 2 below the top edge, it reaches 4 above it.
        foreach (ApplicationManager.clsTerrainObjects objTerrain in m.SelectedTerrainObjects)
        {
            objTerrain.TerrainObject.transform.position = new Vector3(-1000, 0, 0);
        }
        gobFirst.transform.position = new Vector3(-10, 0, m.fltRoadUpperEdge - 2);
        Assert.False((bool)Call("LaneAvailable", true, m.fltRoadUpperEdge));
        Assert.True((bool)Call("LaneAvailable", false, m.fltRoadUpperEdge));
    }
}
