/*
 * Picks the player's vehicle and copies its tuning into shared fields, fires bullets, shakes the
 * camera, and runs the scrolling road. Roadside terrain objects for the chosen track are scattered
 * into a left band (an edge between -10 and -7 in x) and a right band (an edge between 7 and 10).
 * Each step they move down in z, leave the bands once they pass the lower road edge, and are
 * refilled one at a time at the top edge. Two road segments scroll together. When one wraps it is
 * moved back to z 36 and re-rolled: coins, pickups, hazards, traffic vehicles and their direction,
 * and then the vehicle speeds that depend on which hazards are showing.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ApplicationManager : MonoBehaviour
{
    /// <summary>
    /// Puts the chosen vehicle at its start spot and parks the other three at z 1000. If intVehicle
    /// is outside 1..4, no branch runs and gobVehicle keeps whatever it held before.
    /// </summary>
    private void MakeVehicleAndPlayerVisible()
    {
        if (intVehicle == 1)
        {
            gobvhc1.transform.position = new Vector3(0, 0.1556501f, -27.90786f);
            gobvhc2.transform.position = new Vector3(0, 0, 1000);
            gobvhc3.transform.position = new Vector3(0, 0, 1000);
            gobvhc4.transform.position = new Vector3(0, 0, 1000);
            gobVehicle = gobvhc1;
        }
        else if (intVehicle == 2)
        {
            gobvhc1.transform.position = new Vector3(0, 0, 1000);
            gobvhc2.transform.position = new Vector3(0, 0.1627188f, -27.55072f);
            gobvhc3.transform.position = new Vector3(0, 0, 1000);
            gobvhc4.transform.position = new Vector3(0, 0, 1000);
            gobVehicle = gobvhc2;
        }
        else if (intVehicle == 3)
        {
            gobvhc1.transform.position = new Vector3(0, 0, 1000);
            gobvhc2.transform.position = new Vector3(0, 0, 1000);
            gobvhc3.transform.position = new Vector3(0, 0.1409826f, -27.58717f);
            gobvhc4.transform.position = new Vector3(0, 0, 1000);
            gobVehicle = gobvhc3;
        }
        else if (intVehicle == 4)
        {
            gobvhc1.transform.position = new Vector3(0, 0, 1000);
            gobvhc2.transform.position = new Vector3(0, 0, 1000);
            gobvhc3.transform.position = new Vector3(0, 0, 1000);
            gobvhc4.transform.position = new Vector3(0, 0.1295586f, -27.50513f);
            gobVehicle = gobvhc4;
        }
        // Records the resting height of the chosen vehicle and clears the jump state. The y values
        // differ per vehicle, so this has to be read after the move.
        fltVehicleY = gobVehicle.transform.position.y;
        intVehicleJump = 0;
    }

    /// <summary>
    /// Copies the chosen vehicle's sound, speeds, rotation, angles and jump height into the shared
    /// fields. Any value outside 1..4 falls back to vehicle 1.
    /// </summary>
    private void GetVehicleInfo()
    {
        if (intVehicle == 1)
        {
            gobVehicleSound = gobaudioracevhcl1snd;
            fltVehicleTopSpeed = fltVehicle1Speed;
            fltVehicleTurnSpeed = fltVehicle1TurnSpeed;
            quaVehicleQuaternion = quaVehicle1Quaternion;
            fltVehicleTurnAngle = fltVehicle1TurnAngle;
            fltVehicleTiltAngle = fltVehicle1TiltAngle;
            fltVehicleJumpHeight = fltVehicle1JumpHeight;
        }
        else if (intVehicle == 2)
        {
            gobVehicleSound = gobaudioracevhcl2snd;
            fltVehicleTopSpeed = fltVehicle2Speed;
            fltVehicleTurnSpeed = fltVehicle2TurnSpeed;
            quaVehicleQuaternion = quaVehicle2Quaternion;
            fltVehicleTurnAngle = fltVehicle2TurnAngle;
            fltVehicleTiltAngle = fltVehicle2TiltAngle;
            fltVehicleJumpHeight = fltVehicle2JumpHeight;
        }
        else if (intVehicle == 3)
        {
            gobVehicleSound = gobaudioracevhcl3snd;
            fltVehicleTopSpeed = fltVehicle3Speed;
            fltVehicleTurnSpeed = fltVehicle3TurnSpeed;
            quaVehicleQuaternion = quaVehicle3Quaternion;
            fltVehicleTurnAngle = fltVehicle3TurnAngle;
            fltVehicleTiltAngle = fltVehicle3TiltAngle;
            fltVehicleJumpHeight = fltVehicle3JumpHeight;
        }
        else if (intVehicle == 4)
        {
            gobVehicleSound = gobaudioracevhcl4snd;
            fltVehicleTopSpeed = fltVehicle4Speed;
            fltVehicleTurnSpeed = fltVehicle4TurnSpeed;
            quaVehicleQuaternion = quaVehicle4Quaternion;
            fltVehicleTurnAngle = fltVehicle4TurnAngle;
            fltVehicleTiltAngle = fltVehicle4TiltAngle;
            fltVehicleJumpHeight = fltVehicle4JumpHeight;
        }
        else
        {
            gobVehicleSound = gobaudioracevhcl1snd;
            fltVehicleTopSpeed = fltVehicle1Speed;
            fltVehicleTurnSpeed = fltVehicle1TurnSpeed;
            quaVehicleQuaternion = quaVehicle1Quaternion;
            fltVehicleTurnAngle = fltVehicle1TurnAngle;
            fltVehicleTiltAngle = fltVehicle1TiltAngle;
            fltVehicleJumpHeight = fltVehicle1JumpHeight;
        }

        // Resets the pitch and stops the sound, so the selected engine sound starts each race from
        // a known state.
        gobVehicleSound.audio.pitch = 1.0f;
        gobVehicleSound.audio.Stop();
    }

    /// <summary>
    /// Same lookup as GetVehicleInfo, but here an out-of-range intVehicle falls back to vehicle 4,
    /// not vehicle 1.
    /// </summary>
    private float GetVehicleTopSpeed()
    {
        if (intVehicle == 1)
        {
            return fltVehicle1Speed;
        }
        else if (intVehicle == 2)
        {
            return fltVehicle2Speed;
        }
        else if (intVehicle == 3)
        {
            return fltVehicle3Speed;
        }
        else if (intVehicle == 4)
        {
            return fltVehicle4Speed;
        }
        else
        {
            return fltVehicle4Speed;
        }
    }

    /// <summary>
    /// An out-of-range intVehicle falls back to vehicle 4, the same as GetVehicleTopSpeed.
    /// </summary>
    private float GetVehicleTurnSpeed()
    {
        if (intVehicle == 1)
        {
            return fltVehicle1TurnSpeed;
        }
        else if (intVehicle == 2)
        {
            return fltVehicle2TurnSpeed;
        }
        else if (intVehicle == 3)
        {
            return fltVehicle3TurnSpeed;
        }
        else if (intVehicle == 4)
        {
            return fltVehicle4TurnSpeed;
        }
        else
        {
            return fltVehicle4TurnSpeed;
        }
    }

    /// <summary>
    /// This getter and the three after it fall back to vehicle 1 for values outside 1..4.
    /// </summary>
    private Quaternion GetVehicleQuaternion()
    {
        if (intVehicle == 1)
        {
            return quaVehicle1Quaternion;
        }
        else if (intVehicle == 2)
        {
            return quaVehicle2Quaternion;
        }
        else if (intVehicle == 3)
        {
            return quaVehicle3Quaternion;
        }
        else if (intVehicle == 4)
        {
            return quaVehicle4Quaternion;
        }
        else
        {
            return quaVehicle1Quaternion;
        }
    }

    private float GetVehicleTurnAngle()
    {
        if (intVehicle == 1)
        {
            return fltVehicle1TurnAngle;
        }
        else if (intVehicle == 2)
        {
            return fltVehicle2TurnAngle;
        }
        else if (intVehicle == 3)
        {
            return fltVehicle3TurnAngle;
        }
        else if (intVehicle == 4)
        {
            return fltVehicle4TurnAngle;
        }
        else
        {
            return fltVehicle1TurnAngle;
        }
    }

    private float GetVehicleTiltAngle()
    {
        if (intVehicle == 1)
        {
            return fltVehicle1TiltAngle;
        }
        else if (intVehicle == 2)
        {
            return fltVehicle2TiltAngle;
        }
        else if (intVehicle == 3)
        {
            return fltVehicle3TiltAngle;
        }
        else if (intVehicle == 4)
        {
            return fltVehicle4TiltAngle;
        }
        else
        {
            return fltVehicle1TiltAngle;
        }
    }

    private float GetVehicleJumpHeight()
    {
        if (intVehicle == 1)
        {
            return fltVehicle1JumpHeight;
        }
        else if (intVehicle == 2)
        {
            return fltVehicle2JumpHeight;
        }
        else if (intVehicle == 3)
        {
            return fltVehicle3JumpHeight;
        }
        else if (intVehicle == 4)
        {
            return fltVehicle4JumpHeight;
        }
        else
        {
            return fltVehicle1JumpHeight;
        }
    }

    /// <summary>
    /// Static, so it works on static timer fields. An inactive friend starts at timer 0. An active
    /// one changes only while its timer is in the closing window.
    /// </summary>
    public static void SetFriendActiveNow()
    {
        if (blnFriendIsActive == false)
        {
            fltFriendTimer = 0;
            blnFriendIsActive = true;
        }
        else
        {
            if (fltFriendTimer > fltFriendInOutTime)
            {
                // Inside the last fltFriendInOutTime before fltFriendTime, the timer is mirrored
                // into the opening window. With time 10, in/out 2 and timer 9: 2 - (9 - (10 - 2))
                // = 1. In the middle stretch the timer is left alone.
                if ((fltFriendTimer >= (fltFriendTime - fltFriendInOutTime)) && (fltFriendTimer < fltFriendTime))
                {
                    fltFriendTimer = fltFriendInOutTime - (fltFriendTimer - (fltFriendTime - fltFriendInOutTime));
                }
            }
        }
    }

    /// <summary>
    /// Does nothing at zero ammo. Otherwise it clones the gobwpblt template and sizes and pushes
    /// the clone by intWeapon.
    /// </summary>
    private void FireBullet()
    {
        if (intAmmo > 0)
        {
            GameObject gobTempBullet = (GameObject)Instantiate(gobwpblt, gobwpblt.transform.position, gobwpblt.transform.rotation);
            // X is multiplied by intWeapon. Y becomes y + y*intWeapon/4, and y*intWeapon is a
            // float, so there is no integer truncation. For weapon 2, x doubles and y grows by 1.5
            // times.
            gobTempBullet.transform.localScale = new Vector3(gobTempBullet.transform.localScale.x * intWeapon, gobTempBullet.transform.localScale.y + gobTempBullet.transform.localScale.y * intWeapon / 4, gobTempBullet.transform.localScale.z);
            // The bullet spawns 0.8 above and 3 ahead in z of the current vehicle, so gobVehicle
            // must already be set by MakeVehicleAndPlayerVisible.
            gobTempBullet.transform.position = gobVehicle.transform.position + new Vector3(0, 0.8f, 3);
            gobTempBullet.rigidbody.useGravity = false;
            // Gravity is off, so this single push keeps it moving forward. The force in z is 0.2 +
            // intWeapon/20, which is 0.3 for weapon 2.
            gobTempBullet.rigidbody.AddForce(new Vector3(0, 0, 0.2f + (intWeapon / 20f)));
            gobaudioraceweaponf.audio.Play();
            intAmmo--;
            PlayTouchEffect(86);
        }
    }

    /// <summary>
    /// A coroutine, so it runs only when started through StartCoroutine. The neutral position is
    /// taken from wherever the camera is when it starts, and the camera is put back there at the
    /// end.
    /// </summary>
    IEnumerator ShakeCam(float fltShakeTime, float fltShakeDistance)
    {
        float startTime = Time.time;
        vc3CamNeutralPosition = gobmc.transform.position;
        while (Time.time < startTime + fltShakeTime)
        {
            // Each tick offsets the camera by a random point inside a sphere of radius
            // fltShakeDistance. The 0.01 s wait means at most one offset per frame.
            gobmc.transform.position = vc3CamNeutralPosition + UnityEngine.Random.insideUnitSphere * fltShakeDistance;
            yield return new WaitForSeconds(0.01f);
        }
        gobmc.transform.position = vc3CamNeutralPosition;
    }

    /// <summary>
    /// Maps intTrack 2, 3 and 4 to desert, jungle and city. Track 1 and any other value give the
    /// highway set.
    /// </summary>
    private clsTerrainObjects[] GetSelectedTerrainObjects()
    {
        clsTerrainObjects[] SelectedTerrainObjectsTemp = TerrainObjectsHighway;
        if (intTrack == 2)
        {
            SelectedTerrainObjectsTemp = TerrainObjectsDesert;
        }
        else if (intTrack == 3)
        {
            SelectedTerrainObjectsTemp = TerrainObjectsJungle;
        }
        else if (intTrack == 4)
        {
            SelectedTerrainObjectsTemp = TerrainObjectsCity;
        }
        return SelectedTerrainObjectsTemp;
    }

    /// <summary>
    /// Shifts every object in all four terrain sets 100 units along its own left axis (Translate
    /// uses local space by default), moving them away from where they were before the fill.
    /// </summary>
    private void MoveAllTerrainObjectsOutOfTerrain()
    {
        foreach (clsTerrainObjects TerrainObjectsTemp in TerrainObjectsHighway)
        {
            TerrainObjectsTemp.TerrainObject.transform.Translate(Vector3.left * 100);
        }

        foreach (clsTerrainObjects TerrainObjectsTemp in TerrainObjectsDesert)
        {
            TerrainObjectsTemp.TerrainObject.transform.Translate(Vector3.left * 100);
        }

        foreach (clsTerrainObjects TerrainObjectsTemp in TerrainObjectsJungle)
        {
            TerrainObjectsTemp.TerrainObject.transform.Translate(Vector3.left * 100);
        }

        foreach (clsTerrainObjects TerrainObjectsTemp in TerrainObjectsCity)
        {
            TerrainObjectsTemp.TerrainObject.transform.Translate(Vector3.left * 100);
        }
    }

    /// <summary>
    /// Fills the left band and then the right band with randomly picked objects, stacked in z along
    /// a length equal to the road renderer's z size. Each placed object uses up its own depth plus
    /// fltTerrainObjectsGap.
    /// </summary>
    private void FillTerrainObjectsForFirstTime()
    {
        MoveAllTerrainObjectsOutOfTerrain();
        //SelectedTerrainObjects hold all related terrain objects 
        float fltTerrainLengthToSet = (gobrd.transform.renderer.bounds.size.z);
        // The picked index is taken from SelectedTerrainObjects, so that array must already hold
        // the current track's set.
        int intSelectedTerrainObjectsQty = SelectedTerrainObjects.Length;

        int intRndIndex;
        float fltObjectLimitLeft;
        float fltObjectLimitRight;
        float fltObjectToSetX;
        float fltObjectToSetY;
        float fltObjectGap;
        float fltObjectToSetNewZ;
        float fltTerrainLengthToSetRight = fltTerrainLengthToSet;
        while (fltTerrainLengthToSet > 0)
        {
            // Int Random.Range excludes the maximum, so indices run from 0 to Length-1.
            intRndIndex = UnityEngine.Random.Range(0, intSelectedTerrainObjectsQty);
            fltObjectLimitLeft = (SelectedTerrainObjects[intRndIndex].TerrainObject.transform.position.x + (SelectedTerrainObjects[intRndIndex].TerrainObject.renderer.bounds.size.x / 2));
            fltObjectLimitRight = (SelectedTerrainObjects[intRndIndex].TerrainObject.transform.position.x - (SelectedTerrainObjects[intRndIndex].TerrainObject.renderer.bounds.size.x / 2));
            // A pick already sitting in a band is skipped without using up any length, so objects
            // placed earlier are not moved again.
            if (((fltObjectLimitLeft >= -10) && (fltObjectLimitLeft <= -7)) || ((fltObjectLimitRight >= 7) && (fltObjectLimitRight <= 10)))
            {
                continue;
            }
            // Integer division makes intObjectToSetLeftBoundary / 10 equal 0, 1 or 2, so the
            // object's x plus half its width lands at -10, -9 or -8. That is inside the band the
            // test above checks. For example, 17 gives 1, so the edge is at -9.
            int intObjectToSetLeftBoundary = UnityEngine.Random.Range(1, 30);
            fltObjectToSetX = (-10 + intObjectToSetLeftBoundary / 10 - SelectedTerrainObjects[intRndIndex].TerrainObject.renderer.bounds.size.x / 2);
            fltObjectToSetY = SelectedTerrainObjects[intRndIndex].TerrainObject.transform.position.y;
            fltObjectGap = SelectedTerrainObjects[intRndIndex].TerrainObject.renderer.bounds.size.z + fltTerrainObjectsGap;
            // Objects are stacked upward from fltRoadUpperEdge minus the full length. With upper
            // edge 20, length 40 and gap 6, the first centre is at 20 - 40 + 3 = -17 and 34 is
            // left to fill.
            fltObjectToSetNewZ = fltRoadUpperEdge - fltTerrainLengthToSet + fltObjectGap / 2;
            SelectedTerrainObjects[intRndIndex].TerrainObject.transform.position = new Vector3(fltObjectToSetX, fltObjectToSetY, fltObjectToSetNewZ);
            fltTerrainLengthToSet -= (fltObjectGap);
        }
        // The right band repeats the left fill. Objects placed in the left pass count as in a
        // band, so they are skipped here.
        while (fltTerrainLengthToSetRight > 0)
        {
            intRndIndex = UnityEngine.Random.Range(0, intSelectedTerrainObjectsQty);
            fltObjectLimitLeft = (SelectedTerrainObjects[intRndIndex].TerrainObject.transform.position.x + (SelectedTerrainObjects[intRndIndex].TerrainObject.renderer.bounds.size.x / 2));
            fltObjectLimitRight = (SelectedTerrainObjects[intRndIndex].TerrainObject.transform.position.x - (SelectedTerrainObjects[intRndIndex].TerrainObject.renderer.bounds.size.x / 2));
            if (((fltObjectLimitLeft >= -10) && (fltObjectLimitLeft <= -7)) || ((fltObjectLimitRight >= 7) && (fltObjectLimitRight <= 10)))
            {
                continue;
            }
            int intObjectToSetRightBoundary = UnityEngine.Random.Range(1, 30);
            // Mirrors the left formula. The object's x minus half its width lands at 10, 9 or 8.
            fltObjectToSetX = (10 - intObjectToSetRightBoundary / 10 + SelectedTerrainObjects[intRndIndex].TerrainObject.renderer.bounds.size.x / 2);
            fltObjectToSetY = SelectedTerrainObjects[intRndIndex].TerrainObject.transform.position.y;
            fltObjectGap = SelectedTerrainObjects[intRndIndex].TerrainObject.renderer.bounds.size.z + fltTerrainObjectsGap;
            fltObjectToSetNewZ = fltRoadUpperEdge - fltTerrainLengthToSetRight + fltObjectGap / 2;
            SelectedTerrainObjects[intRndIndex].TerrainObject.transform.position = new Vector3(fltObjectToSetX, fltObjectToSetY, fltObjectToSetNewZ);
            fltTerrainLengthToSetRight -= (fltObjectGap);
        }
    }

    /// <summary>
    /// Adds at most one new object per side at the road top edge before moving anything, and only
    /// when LaneAvailable finds the top of that band clear.
    /// </summary>
    private void MoveTerrainObjects(float fltTransform)
    {
        if (LaneAvailable(true, fltRoadUpperEdge) == true)
        {
            SetAvailableRandomObjectInLane(true, fltRoadUpperEdge);
        }
        if (LaneAvailable(false, fltRoadUpperEdge) == true)
        {
            SetAvailableRandomObjectInLane(false, fltRoadUpperEdge);
        }

        foreach (clsTerrainObjects TerrainObjectsTemp in SelectedTerrainObjects)
        {
            // Scrolls each object down by fltTransform in z, so the terrain moves with the road
            // segments.
            TerrainObjectsTemp.TerrainObject.transform.position = new Vector3(TerrainObjectsTemp.TerrainObject.transform.position.x, TerrainObjectsTemp.TerrainObject.transform.position.y, TerrainObjectsTemp.TerrainObject.transform.position.z - fltTransform);
            // Once an object's top (centre z plus half its depth) reaches fltRoadLowerEdge, it is
            // pushed 1000 left in x. Its edges then leave both bands, so it counts as free for
            // SetAvailableRandomObjectInLane again.
            if ((TerrainObjectsTemp.TerrainObject.transform.position.z + TerrainObjectsTemp.TerrainObject.transform.renderer.bounds.size.z / 2) <= fltRoadLowerEdge)
            {
                TerrainObjectsTemp.TerrainObject.transform.position = new Vector3(TerrainObjectsTemp.TerrainObject.transform.position.x - 1000, TerrainObjectsTemp.TerrainObject.transform.position.y, TerrainObjectsTemp.TerrainObject.transform.position.z);
            }
        }
    }

    private bool LaneAvailable(bool blnIsLeftLaneOrViceVersa, float fltRoadTopEdge) //returns true if the specific lane is available for add a new TerrainObject
    {
        float fltTerrainObjectLimitLeft = 0;
        float fltTerrainObjectLimitRight = 0;
        float fltTerrainObjectPosZ = 0;

        foreach (clsTerrainObjects TerrainObjectsTemp in SelectedTerrainObjects)
        {
            fltTerrainObjectLimitLeft = TerrainObjectsTemp.TerrainObject.transform.position.x + TerrainObjectsTemp.TerrainObject.renderer.bounds.size.x / 2;
            fltTerrainObjectLimitRight = TerrainObjectsTemp.TerrainObject.transform.position.x - TerrainObjectsTemp.TerrainObject.renderer.bounds.size.x / 2;
            // The extent past the centre is half the z size (the depth), plus half the configured
            // gap. A lane is busy while any object in its band reaches above the road top edge.
            fltTerrainObjectPosZ = TerrainObjectsTemp.TerrainObject.transform.position.z + TerrainObjectsTemp.TerrainObject.renderer.bounds.size.z / 2 + fltTerrainObjectsGap / 2;
            if (blnIsLeftLaneOrViceVersa == true) //When the LaneAvailable function gets true mean that it 's checking the left lane, otherwise the right lane is being checked.
            {
                // An object placed by SetAvailableRandomObjectInLane sits at top + (size + gap)/2,
                // so its value here is top + size + gap. The lane stays busy until that object has
                // scrolled down by its own depth plus the gap.
                if ((fltTerrainObjectPosZ > fltRoadTopEdge) && ((fltTerrainObjectLimitLeft >= -10) && (fltTerrainObjectLimitLeft <= -7)))
                {
                    return false;
                }
            }
            else
            {
                // The right band is tested on x minus half the width, the mirror of the left test.
                if ((fltTerrainObjectPosZ > fltRoadTopEdge) && ((fltTerrainObjectLimitRight >= 7) && (fltTerrainObjectLimitRight <= 10)))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns true after moving one free object into the requested band just above fltRoadTopEdge.
    /// MoveTerrainObjects ignores the result.
    /// </summary>
    private bool SetAvailableRandomObjectInLane(bool blnIsLeftLaneOrViceVersa, float fltRoadTopEdge) //If the lane is available, finds a terrain object which is not currently in the track and put it on a new position in the specific lane.
    {
        bool blnIsFilled = false;
        int intFreeObjectsNo = 0;
        float fltTerrainObjectLimitLeft = 0;
        float fltTerrainObjectLimitRight = 0;
        float fltTerrainObjectX = 0;
        float fltTerrainObjectY = 0;
        float fltTerrainObjectTopZ = 0;
        float fltTerrainObjectGap = 0; //the gap between TerrainObjects which is related to fltTerrainObjectsGap variable
        foreach (clsTerrainObjects TerrainObjectsTemp in SelectedTerrainObjects)
        {
            fltTerrainObjectLimitLeft = TerrainObjectsTemp.TerrainObject.transform.position.x + TerrainObjectsTemp.TerrainObject.renderer.bounds.size.x / 2;
            fltTerrainObjectLimitRight = TerrainObjectsTemp.TerrainObject.transform.position.x - TerrainObjectsTemp.TerrainObject.renderer.bounds.size.x / 2;
            // Objects in either band are in use. Only the others are counted as free.
            if (((fltTerrainObjectLimitLeft >= -10) && (fltTerrainObjectLimitLeft <= -7)) || ((fltTerrainObjectLimitRight >= 7) && (fltTerrainObjectLimitRight <= 10)))
            {
                continue;
            }
            else
            {
                intFreeObjectsNo++;
            }
        }
        // The first pass counted the free objects, those in neither side band. When the running
        // count reaches that total, the current object is the last free one in array order and is
        // placed; each earlier free one is placed on an even coin flip. With no free objects,
        // nothing moves and false is returned.
        int intFreeObject = 0;
        if (intFreeObjectsNo > 0)
        {
            foreach (clsTerrainObjects TerrainObjectsTemp in SelectedTerrainObjects)
            {
                fltTerrainObjectLimitLeft = TerrainObjectsTemp.TerrainObject.transform.position.x + TerrainObjectsTemp.TerrainObject.renderer.bounds.size.x / 2;
                fltTerrainObjectLimitRight = TerrainObjectsTemp.TerrainObject.transform.position.x - TerrainObjectsTemp.TerrainObject.renderer.bounds.size.x / 2;
                if (((fltTerrainObjectLimitLeft >= -10) && (fltTerrainObjectLimitLeft <= -7)) || ((fltTerrainObjectLimitRight >= 7) && (fltTerrainObjectLimitRight <= 10)))
                {
                    continue;
                }
                else
                {
                    intFreeObject++;
                    // The running count reaching the total means this is the last free object in
                    // array order.
                    if (intFreeObject >= intFreeObjectsNo)
                    {
                        int intTerrainObjectBoundary = UnityEngine.Random.Range(1, 30);
                        if (blnIsLeftLaneOrViceVersa == true)
                        {
                            // Same x rule as the first fill: the inner edge lands at -10, -9 or -8
                            // on the left, or at 10, 9 or 8 on the right.
                            fltTerrainObjectX = -10 + intTerrainObjectBoundary / 10 - TerrainObjectsTemp.TerrainObject.renderer.bounds.size.x / 2;
                        }
                        else
                        {
                            fltTerrainObjectX = 10 - intTerrainObjectBoundary / 10 + TerrainObjectsTemp.TerrainObject.renderer.bounds.size.x / 2;
                        }
                        fltTerrainObjectY = TerrainObjectsTemp.TerrainObject.transform.position.y;
                        fltTerrainObjectGap = TerrainObjectsTemp.TerrainObject.renderer.bounds.size.z + fltTerrainObjectsGap;
                        // The centre goes half of (depth + gap) above the top edge, so the new
                        // object starts just beyond the road's upper end.
                        fltTerrainObjectTopZ = fltRoadTopEdge + fltTerrainObjectGap / 2;
                        TerrainObjectsTemp.TerrainObject.transform.position = new Vector3(fltTerrainObjectX, fltTerrainObjectY, fltTerrainObjectTopZ);
                        blnIsFilled = true;
                        return blnIsFilled;
                    }
                    else
                    {
                        // Range(0, 2) returns 0 or 1, so each earlier free object is taken on an
                        // even chance.
                        if (UnityEngine.Random.Range(0, 2) == 1)
                        {
                            int intTerrainObjectBoundary = UnityEngine.Random.Range(1, 30);
                            if (blnIsLeftLaneOrViceVersa == true)
                            {
                                fltTerrainObjectX = -10 + intTerrainObjectBoundary / 10 - TerrainObjectsTemp.TerrainObject.renderer.bounds.size.x / 2;
                            }
                            else
                            {
                                fltTerrainObjectX = 10 - intTerrainObjectBoundary / 10 + TerrainObjectsTemp.TerrainObject.renderer.bounds.size.x / 2;
                            }
                            fltTerrainObjectY = TerrainObjectsTemp.TerrainObject.transform.position.y;
                            fltTerrainObjectGap = TerrainObjectsTemp.TerrainObject.renderer.bounds.size.z + fltTerrainObjectsGap;
                            fltTerrainObjectTopZ = fltRoadTopEdge + fltTerrainObjectGap / 2;
                            TerrainObjectsTemp.TerrainObject.transform.position = new Vector3(fltTerrainObjectX, fltTerrainObjectY, fltTerrainObjectTopZ);
                            blnIsFilled = true;
                            return blnIsFilled;
                        }
                    }
                }
            }
        }
        return blnIsFilled;
    }

    /// <summary>
    /// Both segments move by the same amount, so the distance between them stays fixed while they
    /// scroll.
    /// </summary>
    private void MoveRoadObjects(float fltTransform) //gets transform parameter and move the roads to the top and bottom of screen accordingly.
    {
        //move roads to from up to down
        gobtrc1.rigidbody.position = gobtrc1.rigidbody.position - new Vector3(0, 0, fltTransform);
        gobtrc2.rigidbody.position = gobtrc2.rigidbody.position - new Vector3(0, 0, fltTransform);
    }

    /// <summary>
    /// Checks whether a road segment has scrolled to z -36 or below and, if so, sends a segment
    /// back to the top through SetTrack. It also rolls whether that segment gets a nitro or a
    /// friend pickup.
    /// </summary>
    private void RemoveOldRoadObjects()
    {
        // When track 1 is the segment with the larger z and has reached -36, track 2 is the one
        // reset.
        if (gobtrc2.transform.position.z < gobtrc1.transform.position.z)
        {
            if (gobtrc1.transform.position.z <= -36)
            {
                // Range(1, 8 + difficulty) returns 1 to 7 + difficulty, so nitro is set 1 time in
                // 7 + difficulty (1 in 8 at difficulty 1). It is only set while the nitro timer is
                // at zero.
                if (UnityEngine.Random.Range(1, 8 + intRaceDifficultyLevel) == 1 && fltNitroTimer == 0)
                {
                    blnSetNitroOnTrack = true;
                }

                // A friend is offered with the same odds, and only while no friend is active.
                if (UnityEngine.Random.Range(1, 8 + intRaceDifficultyLevel) == 1 && !blnFriendIsActive)
                {
                    blnSetFriendOnTrack = true;
                }

                SetTrack(2, true, true, blnSetNitroOnTrack, blnSetFriendOnTrack);
                // The flags are fields passed into SetTrack by value, so they are cleared after
                // the call. Without this, the next reset would start with them already set.
                if (blnSetNitroOnTrack)
                {
                    blnSetNitroOnTrack = false;
                }
                if (blnSetFriendOnTrack)
                {
                    blnSetFriendOnTrack = false;
                }
            }
        }

        // When track 2 is the segment with the larger z and has reached -36, track 1 is reset.
        // Here the odds are a fixed 1 in 9 (Range(1, 10)), not tied to difficulty.
        if (gobtrc1.transform.position.z < gobtrc2.transform.position.z)
        {
            if (gobtrc2.transform.position.z <= -36)
            {
                if (UnityEngine.Random.Range(1, 10) == 1 && fltNitroTimer == 0)
                {
                    blnSetNitroOnTrack = true;
                }

                if (UnityEngine.Random.Range(1, 10) == 1 && !blnFriendIsActive)
                {
                    blnSetFriendOnTrack = true;
                }

                SetTrack(1, true, true, blnSetNitroOnTrack, blnSetFriendOnTrack);
                if (blnSetNitroOnTrack)
                {
                    blnSetNitroOnTrack = false;
                }
                if (blnSetFriendOnTrack)
                {
                    blnSetFriendOnTrack = false;
                }
                // Only this branch counts distance and burns fuel, so each full cycle of both
                // segments costs one fuel and adds one distance.
                intDistance++;
                intFuel--;
                // Running out of fuel ends the race through LetRaceEnd. The warning sound plays
                // whenever fuel is at or below intSuperDangerLevel, including on that same step.
                if (intFuel <= 0)
                {
                    LetRaceEnd(false, 2);
                }
                if (intFuel <= intSuperDangerLevel) //play the ringed sound
                {
                    PlayWarningSound(true);
                }
            }
        }
    }

    /// <summary>
    /// Moves the given segment to z 36 and re-rolls its contents. Every lookup uses GameObject.Find
    /// with names built as Track{n}Lane{lane}{kind}{index}, so those scene objects must exist under
    /// exactly these names.
    /// </summary>
    private void SetTrack(int intTrackNo, bool blnSetHazards, bool blnSetVehicles, bool blnSetNitro, bool blnSetFriend)
    {
        string strTrackNo = "Track" + intTrackNo.ToString();
        //Move the new track specific track to its new position
        if (intTrackNo == 1)
        {
            // The segment is placed at z 36 while keeping its x and y. Track 1 is handled here and
            // any other number moves track 2.
            gobtrc1.transform.position = new Vector3(gobtrc1.transform.position.x, gobtrc1.transform.position.y, 36);
        }
        else
        {
            gobtrc2.transform.position = new Vector3(gobtrc2.transform.position.x, gobtrc2.transform.position.y, 36);
        }

        string strLaneObjectNameTemp;
        string strLaneHazardNameTemp;

        strLaneObjectNameTemp = string.Empty;
        strLaneHazardNameTemp = string.Empty;
        //Show or hide coins that belong to the new track
        for (int i = 2; i < 4; i++)
        {
            // Only lanes 2 and 3 carry coins, with eight per lane. Range(1, 5) gives 1 to 4, so
            // each coin shows 1 time in 4.
            strLaneObjectNameTemp = strTrackNo + "Lane" + i.ToString() + "Coin";
            for (int j = 1; j < 9; j++)
            {
                if (UnityEngine.Random.Range(1, 5) == 1)
                {
                    GameObject.Find(strLaneObjectNameTemp + j.ToString()).transform.renderer.enabled = true;
                }
                else
                {
                    GameObject.Find(strLaneObjectNameTemp + j.ToString()).transform.renderer.enabled = false;
                }
            }
        }

        // The ammo pickups are put back at their stored local positions each time, whichever
        // segment is being reset.
        gobtrc1lne1amo1.transform.localPosition = vc3Track1Lane1Ammo1;
        gobtrc1lne4amo1.transform.localPosition = vc3Track1Lane4Ammo1;
        gobtrc2lne1amo1.transform.localPosition = vc3Track2Lane1Ammo1;
        gobtrc2lne4amo1.transform.localPosition = vc3Track2Lane4Ammo1;
        //Show or hide Ammo that belong to the new track
        if (intAmmo <= intRechargeOfAmmo)
        {
            // The index 1 + i*3 gives lanes 1 and 4, the outer lanes. Ammo can appear only while
            // intAmmo is at or below intRechargeOfAmmo, and then 1 time in 7 + difficulty
            // (Range(1, 8 + d) == 3).
            for (int i = 0; i < 2; i++)
            {
                if (UnityEngine.Random.Range(1, 8 + intRaceDifficultyLevel) == 3)
                {
                    GameObject.Find(strTrackNo + "Lane" + (1 + (i * 3)).ToString() + "Ammo1").transform.renderer.enabled = true;
                }
                else
                {
                    GameObject.Find(strTrackNo + "Lane" + (1 + (i * 3)).ToString() + "Ammo1").transform.renderer.enabled = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject.Find(strTrackNo + "Lane" + (1 + (i * 3)).ToString() + "Ammo1").transform.renderer.enabled = false;
            }
        }

        //Show or hide Fuel that belong to the new track 
        if (intFuel <= intDangerLevelOfFuel)
        {
            // Fuel can appear in lanes 1 and 4 only once fuel is at or below intDangerLevelOfFuel,
            // and then 1 time in 2 (Range(1, 3) gives 1 or 2).
            for (int i = 0; i < 2; i++)
            {
                if (UnityEngine.Random.Range(1, 3) == 1)
                {
                    GameObject.Find(strTrackNo + "Lane" + (1 + (i * 3)).ToString() + "Fuel1").transform.renderer.enabled = true;
                }
                else
                {
                    GameObject.Find(strTrackNo + "Lane" + (1 + (i * 3)).ToString() + "Fuel1").transform.renderer.enabled = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject.Find(strTrackNo + "Lane" + (1 + (i * 3)).ToString() + "Fuel1").transform.renderer.enabled = false;
            }
        }

        //Show or hide Shield that belong to the new track 
        if (intShield <= intRechargeOfShield)
        {
            // A shield shows 1 time in 9 + 2 × difficulty (Range(1, 10 + 2d) == 8), and only while
            // intShield is at or below intRechargeOfShield. At difficulty 1, that is 1 in 11.
            for (int i = 0; i < 2; i++)
            {
                if (UnityEngine.Random.Range(1, 10 + (intRaceDifficultyLevel * 2)) == 8)
                {
                    GameObject.Find(strTrackNo + "Lane" + (1 + (i * 3)).ToString() + "Shield1").transform.renderer.enabled = true;
                }
                else
                {
                    GameObject.Find(strTrackNo + "Lane" + (1 + (i * 3)).ToString() + "Shield1").transform.renderer.enabled = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject.Find(strTrackNo + "Lane" + (1 + (i * 3)).ToString() + "Shield1").transform.renderer.enabled = false;
            }
        }

        // Raised while this segment's hazards, vehicles and speeds are being rebuilt, and lowered
        // right after SetVehiclesSpeedForTrack.
        if (intTrackNo == 1)
        {
            blnTrack1InSetting = true;
        }
        else if (intTrackNo == 2)
        {
            blnTrack2InSetting = true;
        }

        // For each of the four lanes, this shows or hides four hazards and then sets up the one
        // traffic vehicle.
        for (int i = 1; i < 5; i++)
        {
            strLaneHazardNameTemp = strTrackNo + "Lane" + i.ToString() + "Hazard";
            //Show or hide Hazard cars 
            for (int j = 1; j < 5; j++)
            {
                // Each hazard shows 1 time in 7 - difficulty. At difficulty 2, Range(1, 6) gives 1
                // to 5, so 1 in 5. A higher difficulty shows more hazards.
                if (blnSetHazards)
                {

                    if (UnityEngine.Random.Range(1, 8 - intRaceDifficultyLevel) == 1)
                    {
                        GameObject.Find(strLaneHazardNameTemp + j.ToString()).transform.renderer.enabled = true;
                    }
                    else
                    {
                        GameObject.Find(strLaneHazardNameTemp + j.ToString()).transform.renderer.enabled = false;
                    }
                }
                else
                {
                    GameObject.Find(strLaneHazardNameTemp + j.ToString()).transform.renderer.enabled = false;
                }
            }
            //Show or hide Vehicles 
            strLaneObjectNameTemp = strTrackNo + "Lane" + i.ToString() + "Vehicle1";
            // The lane vehicle is kept in gobVehicleTemp, a field that SetVehiclesSpeedForTrack
            // also overwrites.
            gobVehicleTemp = GameObject.Find(strLaneObjectNameTemp);

            // Local z 69 or 33 is chosen at even odds. GetVehicleSpeed later uses exactly these
            // two values to tell which speed table applies.
            if (UnityEngine.Random.Range(1, 3) == 1)  //Direction of Vehicle 
            {
                gobVehicleTemp.transform.localPosition = new Vector3(gobVehicleTemp.transform.localPosition.x, gobVehicleTemp.transform.localPosition.y, 69);
            }
            else
            {
                gobVehicleTemp.transform.localPosition = new Vector3(gobVehicleTemp.transform.localPosition.x, gobVehicleTemp.transform.localPosition.y, 33);
            }

            if (blnSetVehicles)
            {

                // Visibility is set on the vehicle's child renderers, with the same 1 in 7 -
                // difficulty odds as hazards. Children without a renderer are skipped.
                if (UnityEngine.Random.Range(1, 8 - intRaceDifficultyLevel) == 1) // Set random vehicles with difficulty level
                {
                    foreach (Transform child in gobVehicleTemp.transform)
                    {
                        if (child.gameObject.renderer && !(child.gameObject.renderer.enabled))
                        {
                            child.gameObject.renderer.enabled = true;
                        }
                    }
                }
                else
                {
                    foreach (Transform child in gobVehicleTemp.transform)
                    {
                        if (child.gameObject.renderer && child.gameObject.renderer.enabled)
                        {
                            child.gameObject.renderer.enabled = false;
                        }
                    }
                }
            }
            else
            {
                foreach (Transform child in gobVehicleTemp.transform)
                {
                    if (child.gameObject.renderer && (child.gameObject.renderer.enabled))
                    {
                        child.gameObject.renderer.enabled = false;
                    }
                }
            }
        }

        // Must run after the hazard renderers and vehicle positions above, because the speeds are
        // read from them.
        SetVehiclesSpeedForTrack(intTrackNo);

        if (intTrackNo == 1)
        {
            blnTrack1InSetting = false;
        }
        else if (intTrackNo == 2)
        {
            blnTrack2InSetting = false;
        }

        // Nitro belongs to lane 4 on track 1 and lane 1 on track 2. The friend uses the opposite
        // outer lane on each segment.
        if (!blnSetNitro)
        {
            if (intTrackNo == 1)
            {
                gobtrc1lne4ntr1.renderer.enabled = false;
            }
            else
            {
                gobtrc2lne1ntr1.renderer.enabled = false;
            }
        }
        else
        {
            if (intTrackNo == 1)
            {
                gobtrc1lne4ntr1.renderer.enabled = true;
            }
            else
            {
                gobtrc2lne1ntr1.renderer.enabled = true;
            }
        }
        if (!blnSetFriend)
        {
            if (intTrackNo == 1)
            {
                gobtrc1lne1frn1.renderer.enabled = false;
            }
            else
            {
                gobtrc2lne4frn1.renderer.enabled = false;
            }
        }
        else
        {
            if (intTrackNo == 1)
            {
                gobtrc1lne1frn1.renderer.enabled = true;
            }
            else
            {
                gobtrc2lne4frn1.renderer.enabled = true;
            }
        }
    }

    /// <summary>
    /// Reads each lane vehicle's local z and stores a speed for it. The exact float comparisons
    /// hold because SetTrack assigns exactly 69 or 33. Any other z gives speed 0.
    /// </summary>
    private void SetVehiclesSpeedForTrack(int intTrackNo)
    {
        string strLaneNameTemp = "Track" + intTrackNo.ToString() + "Lane";
        for (int i = 1; i < 5; i++)
        {
            gobVehicleTemp = GameObject.Find(strLaneNameTemp + i.ToString() + "Vehicle1");
            if (gobVehicleTemp.transform.localPosition.z == 69)
            {
                SetVehicleSpeed(intTrackNo, i, GetVehicleSpeed(intTrackNo, i, 69));
            }
            else if (gobVehicleTemp.transform.localPosition.z == 33)
            {
                SetVehicleSpeed(intTrackNo, i, GetVehicleSpeed(intTrackNo, i, 33));
            }
            else
            {
                SetVehicleSpeed(intTrackNo, i, GetVehicleSpeed(intTrackNo, i, 0));
            }
        }
    }

    /// <summary>
    /// Returns 0 for a vehicle that IsVehicleVisible reports hidden. Otherwise the speed comes from
    /// a step chosen by which of the lane's hazards are showing.
    /// </summary>
    private float GetVehicleSpeed(int intTrackNo, int intLaneNo, float fltVehiclePositionz) //Gets Speed value according to position of vehecle
    {
        float fltSpeed = 0;
        float fltStep = 0;
        string strHazardsName = "Track" + intTrackNo.ToString() + "Lane" + intLaneNo.ToString() + "Hazard";
        if (IsVehicleVisible(intTrackNo, intLaneNo) == false)
        {
            fltSpeed = 0;
        }
        else if (fltVehiclePositionz == 69)
        {
            // The step starts at 5, and each visible hazard i sets it to 5 - i. The
            // highest-numbered visible hazard wins. With hazards 2 and 3 visible the step is 2,
            // giving 50/210 ≈ 0.238. With none visible it gives 140/120 ≈ 1.167.
            fltStep = 5;
            for (int i = 1; i < 5; i++)
            {
                if (GameObject.Find(strHazardsName + i.ToString()).renderer.enabled == true)
                {
                    fltStep = 5 - i;
                }
            }
            if (fltStep == 1)
            {
                fltSpeed = 20f / 240f;
            }
            else if (fltStep == 2)
            {
                fltSpeed = 50f / 210f;
            }
            else if (fltStep == 3)
            {
                fltSpeed = 80f / 180f;
            }
            else if (fltStep == 4)
            {
                fltSpeed = 110f / 150f;
            }
            else if (fltStep == 5)
            {
                fltSpeed = 140f / 120f;
            }
        }
        else if (fltVehiclePositionz == 33)
        {
            // At z 33, only hazards 1 and 2 are checked. Hazard 2 visible gives step 1 (10/90 ≈
            // 0.111), only hazard 1 gives 30/90, and neither gives 60/90.
            fltStep = 3;
            for (int i = 1; i < 3; i++)
            {
                if (GameObject.Find(strHazardsName + i.ToString()).renderer.enabled == true)
                {
                    fltStep = 3 - i;
                }
            }
            if (fltStep == 1)
            {
                fltSpeed = 10f / 90f;
            }
            else if (fltStep == 2)
            {
                fltSpeed = 30f / 90f;
            }
            else if (fltStep == 3)
            {
                fltSpeed = 60f / 90f;
            }
        }
        else
        {
            fltSpeed = 0;
        }
        return fltSpeed;
    }

    /// <summary>
    /// Stores the speed in the field for that segment and lane. Track numbers other than 1 or 2,
    /// and lanes outside 1..4, are ignored.
    /// </summary>
    private void SetVehicleSpeed(int intTrackNo, int intLaneNo, float fltSpeed)
    {
        if (intTrackNo == 1)
        {
            switch (intLaneNo)
            {
                case 1:
                    fltTrack1Lane1Vehicle1Speed = fltSpeed;
                    break;
                case 2:
                    fltTrack1Lane2Vehicle1Speed = fltSpeed;
                    break;
                case 3:
                    fltTrack1Lane3Vehicle1Speed = fltSpeed;
                    break;
                case 4:
                    fltTrack1Lane4Vehicle1Speed = fltSpeed;
                    break;
                default:
                    break;
            }
        }
        else if (intTrackNo == 2)
        {
            switch (intLaneNo)
            {
                case 1:
                    fltTrack2Lane1Vehicle1Speed = fltSpeed;
                    break;
                case 2:
                    fltTrack2Lane2Vehicle1Speed = fltSpeed;
                    break;
                case 3:
                    fltTrack2Lane3Vehicle1Speed = fltSpeed;
                    break;
                case 4:
                    fltTrack2Lane4Vehicle1Speed = fltSpeed;
                    break;
                default:
                    break;
            }
        }
    }


}
