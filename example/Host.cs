// The example host: plays the Unity engine's part for the game. It builds the scene, sets the
// manager's scene fields as the inspector would, runs the frames and feeds typed input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    public const float FrameTime = 0.02f;
    /// <summary>
    /// Set by Build and read by SetField, Message, Execute and Status, so Build must run before any
    /// of them.
    /// </summary>
    public static ApplicationManager manager;

    /// <summary>
    /// ScreenNames, ButtonNames and ButtonCounts are read side by side by screen index; index 7,
    /// Race, becomes the parent of every race object built below.
    /// </summary>
    private static readonly string[] ScreenNames = { "Splash", "PlayTeam", "Menu", "Player", "Track", "Vehicle", "Weapon", "Race" };
    private static readonly string[] ButtonNames = { "", "", "ButtonPlay", "ButtonPlayer", "ButtonTrack", "ButtonVehicle", "ButtonWeapon", "" };
    /// <summary>
    /// A screen with a count above 1 numbers its buttons from 1, as ButtonTrack1 to ButtonTrack4; a
    /// count of 1 keeps the bare name, as ButtonPlay; a count of 0 makes none.
    /// </summary>
    private static readonly int[] ButtonCounts = { 0, 0, 1, 2, 4, 4, 3, 0 };
    /// <summary>
    /// Each name becomes a field name, TerrainObjects followed by the name, filled near the end of
    /// Build.
    /// </summary>
    private static readonly string[] TerrainSets = { "Highway", "Desert", "Jungle", "City" };

    /// <summary>
    /// The screen point of button i (from 0) of n: a row across the middle of the screen.
    /// </summary>
    public static Vector3 ButtonPoint(int i, int n)
    {
        // Integer arithmetic on the 480 by 800 screen: for n 4 and i 0 this is 480 * 1 / 5 = 96
        // and y 400; n 2 gives x 160 and 320, n 3 gives 120, 240 and 360, and n 1 gives 240.
        return new Vector3(Screen.width * (i + 1) / (n + 1), Screen.height / 2, 0);
    }

    /// <summary>
    /// The parent is set first, so the position and scale are local to it; transform.position adds
    /// only the parents' positions. Objects made without a renderer, such as the camera, the
    /// segments and the traffic roots, have no bounds and are skipped by Physics.Raycast.
    /// </summary>
    private static GameObject Make(string strName, Transform trnParent, Vector3 vc3Position, Vector3 vc3Scale, bool blnRenderer = true)
    {
        GameObject gob = new GameObject(strName);
        gob.transform.parent = trnParent;
        gob.transform.localPosition = vc3Position;
        gob.transform.localScale = vc3Scale;
        if (blnRenderer)
        {
            gob.AddComponent<Renderer>();
        }
        return gob;
    }

    private static void SetField(string strField, object objValue)
    {
        // Only public fields are found; an unknown name gives null from GetField, and the SetValue
        // call then throws NullReferenceException.
        typeof(ApplicationManager).GetField(strField).SetValue(manager, objValue);
    }

    private static void Message(string strName)
    {
        // NonPublic is needed so that private engine messages such as Start or Update are found; a
        // name with no such method throws NullReferenceException at Invoke, and the method is
        // called with no arguments.
        MethodInfo objMethod = typeof(ApplicationManager).GetMethod(strName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        objMethod.Invoke(manager, null);
    }

    /// <summary>
    /// Loads the scene afresh, as the app's start does, and calls Start.
    /// </summary>
    public static ApplicationManager Build()
    {
        // All engine state is static, so a second Build, as each test does, must clear the
        // previous scene, input, clock and quit flag before the new objects register themselves in
        // sceneObjects.
        GameObject.sceneObjects.Clear();
        Input.keys.Clear();
        Input.keysDown.Clear();
        Input.keysUp.Clear();
        Input.mouseButtonsDown.Clear();
        Input.touches = new Touch[0];
        Input.acceleration = new Vector3();
        Time.time = 0;
        Time.deltaTime = FrameTime;
        Application.quitCalled = false;

        manager = new GameObject("ApplicationManager").AddComponent<ApplicationManager>();
        // The camera stands at z -40 with no renderer; ScreenPointToRay starts each ray at the
        // camera's z and casts along +z, so the objects built here lie in front of it.
        GameObject gobCamera = Make("Main Camera", null, new Vector3(0, 12, -40), new Vector3(1, 1, 1), false);
        Camera.main = gobCamera.AddComponent<Camera>();
        manager.gobmc = gobCamera;
        // Every public Texture field gets a new Texture named after the field, so no texture field
        // is null and each texture can be told apart by its name.
        foreach (FieldInfo objField in typeof(ApplicationManager).GetFields().Where(f => f.FieldType == typeof(Texture)))
        {
            objField.SetValue(manager, new Texture { name = objField.Name });
        }
        // Any public field whose name starts with gobaudio gets its own object with an AudioSource
        // and a one-second clip, which Frame stops about 50 frames after Play unless it loops.
        foreach (FieldInfo objField in typeof(ApplicationManager).GetFields().Where(f => f.Name.StartsWith("gobaudio")))
        {
            GameObject gobSound = new GameObject(objField.Name);
            gobSound.AddComponent<AudioSource>().clip = new AudioClip { name = objField.Name, length = 1 };
            objField.SetValue(manager, gobSound);
        }

        #region Screens and Buttons
        manager.gobScreens = new GameObject[ScreenNames.Length];
        for (int s = 0; s < ScreenNames.Length; s++)
        {
            manager.gobScreens[s] = new GameObject(ScreenNames[s]);
            for (int i = 0; i < ButtonCounts[s]; i++)
            {
                string strButton = ButtonNames[s] + (ButtonCounts[s] > 1 ? (i + 1).ToString() : "");
                // Buttons are 80 by 60 boxes centred on their ButtonPoint under a screen at the
                // origin, so a ray hits one when x is within 40 and y within 30 of that point;
                // click 96 400 falls on the first button of a four-button screen.
                Make(strButton, manager.gobScreens[s].transform, ButtonPoint(i, ButtonCounts[s]), new Vector3(80, 60, 1));
            }
        }
        // Everything in the race hangs under this screen, so through activeInHierarchy its
        // presence in Find and Raycast follows the screen's.
        Transform trnRace = manager.gobScreens[7].transform;
        #endregion

        #region Road, Vehicles, Helicopter and Bullet
        manager.gobrd = Make("Road", trnRace, new Vector3(0, 0, 0), new Vector3(12, 72, 72));
        for (int v = 1; v <= 4; v++)
        {
            // The player vehicles start parked at z 1000, far beyond the road.
            GameObject gobVehicle = Make("Vehicle" + v, trnRace, new Vector3(0, 0, 1000), new Vector3(2, 1, 4));
            // Tagged Exhaust so that FindGameObjectsWithTag can collect the exhausts, as long as
            // their vehicle is active.
            Make("Vehicle" + v + "Exhaust", gobVehicle.transform, new Vector3(0, 0.3f, -2), new Vector3(0.3f, 0.3f, 0.3f)).tag = "Exhaust";
            // Fills the fields gobvhc1 to gobvhc4.
            SetField("gobvhc" + v, gobVehicle);
        }
        manager.gobhlcp = Make("Helicopter", trnRace, new Vector3(0, 10, -20), new Vector3(3, 2, 5));
        manager.gobrotor = Make("Rotor", manager.gobhlcp.transform, new Vector3(0, 1, 0), new Vector3(6, 0.1f, 0.5f));
        manager.gobwpblt = Make("Bullet", trnRace, new Vector3(0, 0, 1000), new Vector3(0.2f, 0.2f, 0.5f));
        manager.gobwpblt.AddComponent<Rigidbody>();
        // The texture fields were filled above, so RaceBullet is already set here; the Rigidbody
        // keeps its default useGravity of true.
        manager.gobwpblt.renderer.material.mainTexture = manager.RaceBullet;
        #endregion

        #region Road Segments
        // Each segment is 72 long from its pivot; its lanes stand at x -4.5, -1.5, 1.5 and 4.5.
        for (int t = 1; t <= 2; t++)
        {
            // Segment 1 spans z -36 to 36 and segment 2 spans z 36 to 108, so the two abut; their
            // Rigidbodies have gravity turned off.
            GameObject gobSegment = Make("Track" + t, trnRace, new Vector3(0, 0, t == 1 ? -36 : 36), new Vector3(1, 1, 1), false);
            gobSegment.AddComponent<Rigidbody>().useGravity = false;
            SetField("gobtrc" + t, gobSegment);
            for (int l = 1; l <= 4; l++)
            {
                string strLane = "Track" + t + "Lane" + l;
                // For l 1 this is -6 + 3 - 1.5 = -4.5; each following lane is 3 further right.
                float fltX = -6 + 3 * l - 1.5f;
                // The traffic root has no renderer and stands at z 69, near the far end of its
                // segment; its body child, raised by 0.5, is the box that can be hit.
                GameObject gobTraffic = Make(strLane + "Vehicle1", gobSegment.transform, new Vector3(fltX, 0, 69), new Vector3(1, 1, 1), false);
                Make(strLane + "Vehicle1Body", gobTraffic.transform, new Vector3(0, 0.5f, 0), new Vector3(2, 1, 4));
                // The field names run from gobtrc1lne1vhc1 to gobtrc2lne4vhc1.
                SetField("gobtrc" + t + "lne" + l + "vhc1", gobTraffic);
                for (int j = 1; j <= 4; j++)
                {
                    // Hazards sit at z 8, 24, 40 and 56 in every lane.
                    Make(strLane + "Hazard" + j, gobSegment.transform, new Vector3(fltX, 0, 16 * j - 8), new Vector3(2, 1, 1));
                }
                if (l == 2 || l == 3)
                {
                    // The middle lanes get eight coins at z 8 to 64 in steps of 8 and skip the
                    // pickups below, so only lanes 1 and 4 carry ammo, fuel, shield and a nitro or
                    // friend.
                    for (int j = 1; j <= 8; j++)
                    {
                        Make(strLane + "Coin" + j, gobSegment.transform, new Vector3(fltX, 0.5f, 8 * j), new Vector3(0.5f, 0.5f, 0.1f));
                    }
                    continue;
                }
                // The ammo at z 20 gets a field; the fuel at z 30 and the shield at z 40 get none
                // and exist only as named objects.
                SetField("gobtrc" + t + "lne" + l + "amo1", Make(strLane + "Ammo1", gobSegment.transform, new Vector3(fltX, 0.5f, 20), new Vector3(1, 1, 1)));
                Make(strLane + "Fuel1", gobSegment.transform, new Vector3(fltX, 0.5f, 30), new Vector3(1, 1, 1));
                Make(strLane + "Shield1", gobSegment.transform, new Vector3(fltX, 0.5f, 40), new Vector3(1, 1, 1));
                // Track 1 has its nitro in lane 4 and its friend in lane 1; track 2 the other way.
                bool blnNitro = (t == 1) == (l == 4);
                // Placed at z 50; on track 1 the fields are gobtrc1lne4ntr1 for the nitro and
                // gobtrc1lne1frn1 for the friend.
                GameObject gobPickup = Make(strLane + (blnNitro ? "Nitro1" : "Friend1"), gobSegment.transform, new Vector3(fltX, 0.5f, 50), new Vector3(1, 1, 1));
                SetField("gobtrc" + t + "lne" + l + (blnNitro ? "ntr1" : "frn1"), gobPickup);
            }
        }
        #endregion

        #region Terrain Sets
        // 32 objects of depth 8 to 11 a set, parked out of both side bands.
        foreach (string strSet in TerrainSets)
        {
            ApplicationManager.clsTerrainObjects[] objSet = new ApplicationManager.clsTerrainObjects[32];
            for (int k = 0; k < objSet.Length; k++)
            {
                objSet[k] = new ApplicationManager.clsTerrainObjects();
                // All are parked at x -1000; for k 5 the box is 2 + 2 = 4 wide and 8 + 1 = 9 deep,
                // with widths cycling from 2 to 4.
                objSet[k].TerrainObject = Make(strSet + (k + 1), trnRace, new Vector3(-1000, 0, 0), new Vector3(2 + k % 3, 3, 8 + k % 4));
            }
            // Sets TerrainObjectsHighway, TerrainObjectsDesert, TerrainObjectsJungle and
            // TerrainObjectsCity.
            SetField("TerrainObjects" + strSet, objSet);
        }
        #endregion

        // Start runs last, after every field is filled, as the engine calls it only after the
        // inspector's values are in place.
        Message("Start");
        return manager;
    }

    /// <summary>
    /// One frame: audio clocks, FixedUpdate, Update, coroutines, LateUpdate, OnGUI, then the input
    /// of this frame rolls over.
    /// </summary>
    public static void Frame()
    {
        // Time.time is a running float sum, so after many frames it drifts slightly from the frame
        // count times 0.02.
        Time.deltaTime = FrameTime;
        Time.time += FrameTime;
        foreach (GameObject gob in GameObject.sceneObjects)
        {
            AudioSource objAudio = gob.audio;
            // The implicit bool skips objects without an AudioSource, and time advances only for a
            // playing source, because the += is reached only after isPlaying is true; a playing
            // source must have a clip.
            if (objAudio && objAudio.isPlaying && (objAudio.time += FrameTime) >= objAudio.clip.length)
            {
                if (objAudio.loop)
                {
                    // Subtracting the length keeps the overshoot, so a looping clip stays in step
                    // instead of restarting at 0.
                    objAudio.time -= objAudio.clip.length;
                }
                else
                {
                    objAudio.Stop();
                }
            }
        }
        // Audio advances before the scripts run, so a sound started in Update first advances on
        // the next frame.
        Message("FixedUpdate");
        Message("Update");
        // Resumes the routines whose due time is strictly below the new Time.time, after Update as
        // in the engine.
        manager.RunCoroutines();
        Message("LateUpdate");
        // Cleared just before OnGUI, so Status shows only the labels of the last frame.
        GUI.labels.Clear();
        Message("OnGUI");
        // These are cleared last, so a key down, key up or click added before a Frame counts in
        // exactly that one frame, while held keys stay in Input.keys.
        Input.keysDown.Clear();
        Input.keysUp.Clear();
        Input.mouseButtonsDown.Clear();
    }

    public static void Run(float fltSeconds)
    {
        // Rounding keeps a float ratio that falls a hair under a whole number from losing a frame:
        // 2.2 seconds gives 110 frames and 0.1 gives 5. Zero or a negative time gives none, and
        // the loop stops after the frame in which Quit was called.
        for (int i = (int)Math.Round(fltSeconds / FrameTime); i > 0 && !Application.quitCalled; i--)
        {
            Frame();
        }
    }

    private static Touch Finger(int intId, float fltX, float fltY, TouchPhase objPhase, int intTaps)
    {
        return new Touch { fingerId = intId, position = new Vector2(fltX, fltY), phase = objPhase, tapCount = intTaps };
    }

    /// <summary>
    /// Runs one typed command; see the README for the commands.
    /// </summary>
    public static void Execute(string strLine)
    {
        // A blank line leaves no words, and strWords[0] then throws, so the command loop skips
        // blank lines before calling this. A missing argument throws IndexOutOfRangeException and
        // a bad number throws FormatException; numbers are read in the invariant culture, so 0.5
        // reads the same in any locale.
        string[] strWords = strLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Func<int, float> Argument = i => float.Parse(strWords[i], CultureInfo.InvariantCulture);
        switch (strWords[0])
        {
            case "wait":
                Run(Argument(1));
                break;
            case "key":
                // For key NAME SECONDS, the key is down in the first frame, held through Run, then
                // released with one more frame that reports it up; key Space 0.1 gives 5 held
                // frames and 1 release frame.
                Input.keys.Add(strWords[1]);
                Input.keysDown.Add(strWords[1]);
                Run(Argument(2));
                Input.keys.Remove(strWords[1]);
                Input.keysUp.Add(strWords[1]);
                Frame();
                break;
            case "tilt":
                // Only the x tilt is set, and it returns to zero after the run.
                Input.acceleration = new Vector3(Argument(1), 0, 0);
                Run(Argument(2));
                Input.acceleration = new Vector3();
                break;
            case "click":
                // One frame with mouse button 0 down at that screen point; the mouse position
                // stays where it is afterwards.
                Input.mousePosition = new Vector3(Argument(1), Argument(2), 0);
                Input.mouseButtonsDown.Add(0);
                Frame();
                break;
            case "swipe":
                // For swipe X1 Y1 X2 Y2 [SECONDS], there is a Began frame at the start point, then
                // Stationary frames there for SECONDS or 0.1, then an Ended frame at the end
                // point; with the default that is 1 + 5 + 1 = 7 frames, with no Moved phase
                // between.
                Input.touches = new[] { Finger(0, Argument(1), Argument(2), TouchPhase.Began, 1) };
                Frame();
                Input.touches = new[] { Finger(0, Argument(1), Argument(2), TouchPhase.Stationary, 1) };
                Run(strWords.Length > 5 ? Argument(5) : 0.1f);
                Input.touches = new[] { Finger(0, Argument(3), Argument(4), TouchPhase.Ended, 1) };
                Frame();
                Input.touches = new Touch[0];
                break;
            case "touches":
                // N fingers held for one frame; the third at height Y with TAPS taps.
                Input.touches = Enumerable.Range(0, int.Parse(strWords[1])).Select(i => Finger(i, 40 + 80 * i, i == 2 ? Argument(2) : 100, TouchPhase.Stationary, i == 2 ? int.Parse(strWords[3]) : 1)).ToArray();
                Frame();
                Input.touches = new Touch[0];
                break;
            case "set":
                // Public instance fields only, so static fields and properties can't be set this
                // way.
                FieldInfo objField = typeof(ApplicationManager).GetField(strWords[1], BindingFlags.Instance | BindingFlags.Public);
                if (objField == null)
                {
                    Console.WriteLine("no public setting " + strWords[1]);
                    break;
                }
                // The text is converted to the field's type in the invariant culture; this works
                // for numbers, bools and strings, while bad text throws FormatException and a type
                // such as GameObject throws InvalidCastException.
                objField.SetValue(manager, Convert.ChangeType(strWords[2], objField.FieldType, CultureInfo.InvariantCulture));
                break;
            default:
                Console.WriteLine("unknown command " + strWords[0]);
                break;
        }
    }

    public static string Status()
    {
        // With no vehicle chosen, the implicit bool gives false and the position shows as -.
        string strVehicle = manager.gobVehicle ? FormattableString.Invariant($"{manager.gobVehicle.transform.position.x:0.00},{manager.gobVehicle.transform.position.y:0.00}") : "-";
        // Invariant formatting keeps the decimal point a dot; the labels joined at the end come
        // from the last OnGUI, and reading gobhlcp needs a built scene.
        return FormattableString.Invariant($"game {manager.intGameState} race {ApplicationManager.intRaceState} speed {manager.fltSpeed:0.0} vehicle {strVehicle} distance {manager.intDistance} time {manager.fltTime:0.0} fuel {manager.intFuel} ammo {manager.intAmmo} shield {manager.intShield} nitro {manager.fltNitroTimer:0.0} friend {ApplicationManager.blnFriendIsActive} heli {manager.gobhlcp.transform.position.y:0.00} | {string.Join(" | ", GUI.labels)}");
    }
}
