/*
 * Runs a Unity racing game from one MonoBehaviour. intGameState picks which of gobScreens is
 * shown: two splash sounds, then a menu, then player, track, vehicle and weapon choices, then the
 * race. Within the race, intRaceState steps through three countdown sounds, the running race, and
 * a win or lose result. GamePlay is the entry for every state change: it swaps screens and starts
 * that state's sound or setup, and Update, ExecuteMouseClick and the race end call it again after
 * changing a state field. While racing, Update advances speed, nitro, the friend helicopter,
 * steering, touch gestures and the scrolling road each frame, while FixedUpdate runs the jump arc.
 */
using UnityEngine;

public partial class ApplicationManager : MonoBehaviour
{
    /// <summary>
    /// Race sub-state, read only while intGameState is 7. Values 0, 1 and 2 wait on the three
    /// countdown sounds, 3 is the running race including the slowdown after LetRaceEnd, 5 is a loss
    /// and 6 a win. Being static, one value is shared by every instance.
    /// </summary>
    public static int intRaceState;

    #region Scene References
    /// <summary>
    /// One screen object per game state, indexed by intGameState. GamePlay activates only the
    /// matching entry, so the array needs an entry for every state used, up to index 7.
    /// </summary>
    public GameObject[] gobScreens;
    public GameObject gobvhc1;
    public GameObject gobvhc2;
    public GameObject gobvhc3;
    public GameObject gobvhc4;
    public GameObject gobhlcp;
    public GameObject gobrotor;
    public GameObject gobwpblt;
    public GameObject gobmc;
    public GameObject gobrd;
    public GameObject gobtrc1;
    public GameObject gobtrc2;
    public GameObject gobtrc1lne1vhc1;
    public GameObject gobtrc1lne2vhc1;
    public GameObject gobtrc1lne3vhc1;
    public GameObject gobtrc1lne4vhc1;
    public GameObject gobtrc2lne1vhc1;
    public GameObject gobtrc2lne2vhc1;
    public GameObject gobtrc2lne3vhc1;
    public GameObject gobtrc2lne4vhc1;
    public GameObject gobtrc1lne1amo1;
    public GameObject gobtrc1lne4amo1;
    public GameObject gobtrc2lne1amo1;
    public GameObject gobtrc2lne4amo1;
    public GameObject gobtrc1lne4ntr1;
    public GameObject gobtrc2lne1ntr1;
    public GameObject gobtrc1lne1frn1;
    public GameObject gobtrc2lne4frn1;
    #endregion

    #region Sounds
    public GameObject gobaudiosplashbt;
    public GameObject gobaudiosplashpt;
    public GameObject gobaudioracecountdown1;
    public GameObject gobaudioracecountdown2;
    public GameObject gobaudioracecountdown3;
    public GameObject gobaudioracevhcl1snd;
    public GameObject gobaudioracevhcl2snd;
    public GameObject gobaudioracevhcl3snd;
    public GameObject gobaudioracevhcl4snd;
    public GameObject gobaudioracevhclhlcsnd;
    public GameObject gobaudioracevhcljdwnsnd;
    public GameObject gobaudioraceweaponf;
    public GameObject gobaudioracedlevlwarn;
    public GameObject gobaudioroadobjntro;
    public GameObject gobaudiocheaterf;
    public GameObject gobaudiocheatern;
    public GameObject gobaudiocheaterr;
    #endregion

    #region Textures and Terrain Sets
    public Texture RaceExhaust;
    public Texture RaceExhaustNitro;
    public Texture RaceBullet;
    public Texture RaceBulletFriend;

    /// <summary>
    /// Serializable wrapper so the terrain sets below can be filled as arrays in the Inspector;
    /// each entry holds one GameObject.
    /// </summary>
    [System.Serializable]
    public class clsTerrainObjects
    {
        public GameObject TerrainObject;
    }

    public clsTerrainObjects[] TerrainObjectsHighway;
    public clsTerrainObjects[] TerrainObjectsDesert;
    public clsTerrainObjects[] TerrainObjectsJungle;
    public clsTerrainObjects[] TerrainObjectsCity;
    /// <summary>
    /// Set at race setup from GetSelectedTerrainObjects, just before FillTerrainObjectsForFirstTime
    /// is called.
    /// </summary>
    public clsTerrainObjects[] SelectedTerrainObjects;
    #endregion

    #region Settings
    public float fltVehicle1Speed = 100;
    public float fltVehicle2Speed = 110;
    public float fltVehicle3Speed = 120;
    public float fltVehicle4Speed = 130;
    public float fltVehicle1TurnSpeed = 8;
    public float fltVehicle2TurnSpeed = 8;
    public float fltVehicle3TurnSpeed = 8;
    public float fltVehicle4TurnSpeed = 8;
    public float fltVehicle1TurnAngle = 10;
    public float fltVehicle2TurnAngle = 10;
    public float fltVehicle3TurnAngle = 10;
    public float fltVehicle4TurnAngle = 10;
    public float fltVehicle1TiltAngle = 5;
    public float fltVehicle2TiltAngle = 5;
    public float fltVehicle3TiltAngle = 5;
    public float fltVehicle4TiltAngle = 5;
    public float fltVehicle1JumpHeight = 0.5f;
    public float fltVehicle2JumpHeight = 0.5f;
    public float fltVehicle3JumpHeight = 0.5f;
    public float fltVehicle4JumpHeight = 0.5f;
    /// <summary>
    /// Under nitro this both multiplies the speed cap and sets the acceleration. With top speed 100
    /// and the default 2, the cap is 200 and speed changes by 100 * (2 / 10) = 20 per second.
    /// </summary>
    public float fltNitroPowerBoostX = 2;
    /// <summary>
    /// Update accelerates while more than 8 seconds of nitro remain and eases back to top speed
    /// after that, so with the default 12 the boost phase is the first 4 seconds.
    /// </summary>
    public float fltNitroDuration = 12;
    /// <summary>
    /// A race whose fltTime passes this many seconds ends as a loss; reaching intTrackLength of
    /// intDistance first ends it as a win.
    /// </summary>
    public float fltTrackLengthTime = 90;
    public int intTrackLength = 5;
    public float fltTerrainObjectsGap = 1;
    public float fltRoadUpperEdge = 36;
    public float fltRoadLowerEdge = -36;
    public int intRechargeOfAmmo = 10;
    public int intRechargeOfFuel = 10;
    public int intRechargeOfShield = 3;
    public int intDangerLevelOfFuel = 4;
    public int intSuperDangerLevel = 2;
    public int intRaceDifficultyLevel = 1;
    /// <summary>
    /// The friend helicopter descends during the first fltFriendInOutTime seconds and climbs during
    /// the last fltFriendInOutTime seconds of fltFriendTime. With 10 and 1.5, it is fully down from
    /// 1.5 s to 8.5 s.
    /// </summary>
    public static float fltFriendTime = 10;
    public static float fltFriendInOutTime = 1.5f;

    /// <summary>
    /// The paid build's flag: false in this build.
    /// </summary>
    public static bool IsPaidVersion;
    #endregion

    #region Runtime State
    /// <summary>
    /// Seconds since the friend became active. Update advances it only while blnFriendIsActive and
    /// resets it to 0 when the friend ends or the race stops.
    /// </summary>
    public static float fltFriendTimer;
    public static bool blnFriendIsActive;
    /// <summary>
    /// States 0 and 1 are the splash screens, each left when its sound finishes. State 2 follows
    /// them and every race result, 3 to 6 follow the Play, player, track and vehicle buttons, and 7
    /// is the race.
    /// </summary>
    public int intGameState;
    public int intPlayer = 1;
    public int intTrack = 1;
    public int intVehicle = 1;
    public int intWeapon = 1;
    public float fltSpeed;
    public float fltTime;
    public int intDistance;
    public int intFuel;
    public int intAmmo;
    public int intShield;
    /// <summary>
    /// Seconds of nitro left. Any value above 0 puts Update on the nitro branch, which counts it
    /// down and clamps it to 0.
    /// </summary>
    public float fltNitroTimer;
    public float fltHelicopterY;
    /// <summary>
    /// Zero while the race runs. LetRaceEnd sets it to the slowdown length, and any non-zero value
    /// sends Update to the slowdown branch, which divides by it.
    /// </summary>
    public float fltLetRaceEndInXSeconds;
    public float fltSpeedAtRaceEnd;
    public bool blnRaceEndWithWin;
    public bool blnConfirmationDialogBoxIsActive;
    /// <summary>
    /// Starts at 3 so nothing is drawn until a message resets it to 0; LateUpdate counts it up and
    /// OnGUI draws both lines while it stays below 3.
    /// </summary>
    public float fltMessageLineTimer = 3;
    public string strMessageLine1 = string.Empty;
    public string strMessageLine2 = string.Empty;
    /// <summary>
    /// Set by FixedUpdate when a jump lands and cleared by Update as it starts ShakeCam, so one
    /// landing starts one shake.
    /// </summary>
    public bool blnShakeCam;
    public Vector3 vc3CamNeutralPosition;
    /// <summary>
    /// Holds the screen y where finger 0 touched down, while fltFingerID0Duration holds that
    /// moment's Time.time. Update compares both when that finger lifts to detect a quick upward
    /// swipe.
    /// </summary>
    public float fltFingerID0Movement;
    public float fltFingerID0Duration;
    /// <summary>
    /// Jump phase: 0 on the ground and ready, 1 rising, 2 falling. A new jump is accepted only at
    /// 0.
    /// </summary>
    public int intVehicleJump;
    public float fltVehicleJumpPower;
    /// <summary>
    /// Resting height that the jump rises from and lands back on; FixedUpdate snaps the vehicle to
    /// it on landing.
    /// </summary>
    public float fltVehicleY;
    public float fltVehicleTopSpeed;
    public float fltVehicleTurnSpeed;
    public float fltVehicleTurnAngle;
    public float fltVehicleTiltAngle;
    public float fltVehicleJumpHeight;
    /// <summary>
    /// Base rotation of the steered vehicle. Every steering frame builds the rotation from this
    /// value rather than the current one, so turns do not accumulate across frames.
    /// </summary>
    public Quaternion quaVehicleQuaternion;
    public Quaternion quaVehicle1Quaternion;
    public Quaternion quaVehicle2Quaternion;
    public Quaternion quaVehicle3Quaternion;
    public Quaternion quaVehicle4Quaternion;
    /// <summary>
    /// Texture offset of the road; only y changes, and it wraps in the range 0 to 1.
    /// </summary>
    public Vector2 RoadOffset;
    /// <summary>
    /// While one of these is true, Update does not move the traffic of that track block.
    /// </summary>
    public bool blnTrack1InSetting;
    public bool blnTrack2InSetting;
    public bool blnSetNitroOnTrack;
    public bool blnSetFriendOnTrack;
    /// <summary>
    /// Per-lane factors that multiply the road's movement each frame for that lane's car: a factor
    /// of 1 moves the car the same distance as the road surface, and 0 leaves it where it is.
    /// </summary>
    public float fltTrack1Lane1Vehicle1Speed;
    public float fltTrack1Lane2Vehicle1Speed;
    public float fltTrack1Lane3Vehicle1Speed;
    public float fltTrack1Lane4Vehicle1Speed;
    public float fltTrack2Lane1Vehicle1Speed;
    public float fltTrack2Lane2Vehicle1Speed;
    public float fltTrack2Lane3Vehicle1Speed;
    public float fltTrack2Lane4Vehicle1Speed;
    public Vector3 vc3Track1Lane1Ammo1;
    public Vector3 vc3Track1Lane4Ammo1;
    public Vector3 vc3Track2Lane1Ammo1;
    public Vector3 vc3Track2Lane4Ammo1;
    /// <summary>
    /// gobVehicle is steered and jumped and gobVehicleSound is its engine sound; Update and
    /// FixedUpdate use both from race state 3 on, so they must refer to objects by then.
    /// </summary>
    public GameObject gobVehicle;
    public GameObject gobVehicleSound;
    public GameObject gobVehicleTemp;
    #endregion

    void Start()
    {
        // The ammo pickups are moved back to these local positions each time a track is set.
        vc3Track1Lane1Ammo1 = gobtrc1lne1amo1.transform.localPosition;
        vc3Track1Lane4Ammo1 = gobtrc1lne4amo1.transform.localPosition;
        vc3Track2Lane1Ammo1 = gobtrc2lne1amo1.transform.localPosition;
        vc3Track2Lane4Ammo1 = gobtrc2lne4amo1.transform.localPosition;
        // The friend helicopter is put back at this height whenever the friend ends or the race
        // stops.
        fltHelicopterY = gobhlcp.transform.position.y;
        // Captured once, before anything in the race moves or steers the vehicles.
        quaVehicle1Quaternion = gobvhc1.transform.rotation;
        quaVehicle2Quaternion = gobvhc2.transform.rotation;
        quaVehicle3Quaternion = gobvhc3.transform.rotation;
        quaVehicle4Quaternion = gobvhc4.transform.rotation;

        // Begin at the first splash screen; GamePlay plays its sound and Update moves on when the
        // sound ends.
        intGameState = 0;
        GamePlay();
    }

    /// <summary>
    /// Message lines are drawn for 3 seconds after fltMessageLineTimer is reset to 0.
    /// </summary>
    void LateUpdate()
    {
        fltMessageLineTimer += Time.deltaTime;
    }

    void OnGUI()
    {
        if (fltMessageLineTimer < 3)
        {
            GUI.Label(new Rect(10, 10, Screen.width - 20, 30), strMessageLine1);
            GUI.Label(new Rect(10, 40, Screen.width - 20, 30), strMessageLine2);
        }
    }

    /// <summary>
    /// Shows only the screen of intGameState and plays or starts what that state and, in the race,
    /// intRaceState begin with.
    /// </summary>
    private void GamePlay()
    {
        // Activates the screen whose index equals intGameState and deactivates all others. An
        // intGameState outside the array makes the name lookup below throw.
        for (int i = 0; i < gobScreens.Length; i++)
        {
            gobScreens[i].SetActive(i == intGameState);
        }
        ReportScreen("Screen " + gobScreens[intGameState].name);

        // States 2 to 6 only swap screens here; their buttons are handled by ExecuteMouseClick.
        if (intGameState == 0)
        {
            gobaudiosplashbt.audio.Play();
        }
        else if (intGameState == 1)
        {
            gobaudiosplashpt.audio.Play();
        }
        else if (intGameState == 7)
        {
            // Race states 0 to 2 each start one countdown sound, and Update advances to the next
            // state once that sound stops playing.
            if (intRaceState == 0)
            {
                #region Race Set Up
                // The counters are set first, because SetTrack offers pickups by them.
                fltSpeed = 0;
                fltTime = 0;
                intDistance = 0;
                fltNitroTimer = 0;
                fltLetRaceEndInXSeconds = 0;
                intAmmo = intRechargeOfAmmo;
                intFuel = intRechargeOfFuel;
                intShield = intRechargeOfShield;

                // The vehicle, terrain and both track blocks are prepared before the first
                // countdown sound starts, so they are already in place while it plays.
                MakeVehicleAndPlayerVisible();
                GetVehicleInfo();
                SelectedTerrainObjects = GetSelectedTerrainObjects();
                FillTerrainObjectsForFirstTime();
                SetTrack(1, false, false, false, false);
                SetTrack(2, true, true, false, false);
                // Track 1 starts under the vehicle, track 2 right after it.
                gobtrc1.transform.position = new Vector3(gobtrc1.transform.position.x, gobtrc1.transform.position.y, -36);
                // Resets the exhaust to the plain texture, since an earlier race can end while the
                // nitro texture is still on.
                ApplyTextureByTag("Exhaust", RaceExhaust);
                #endregion

                gobaudioracecountdown1.audio.Play();
            }
            else if (intRaceState == 1)
            {
                gobaudioracecountdown2.audio.Play();
            }
            else if (intRaceState == 2)
            {
                gobaudioracecountdown3.audio.Play();
            }
            else if (intRaceState == 3)
            {
                // The engine sound loops through the race; Update raises its pitch with speed and
                // the result path stops it.
                gobVehicleSound.audio.loop = true;
                gobVehicleSound.audio.Play();
            }
            else if (intRaceState == 5 || intRaceState == 6)
            {
                #region Race Result
                // The message lines stay on screen for 3 seconds through OnGUI, and the recursive
                // GamePlay call with state 2 shows the menu beneath them. For example, a win with
                // player 1, track 2, vehicle 3 and weapon 1 logs "WIN With P 1 T 2 V 3 W 1".
                gobVehicleSound.audio.Stop();
                fltMessageLineTimer = 0;
                strMessageLine1 = "Race over...";
                strMessageLine2 = (intRaceState == 6) ? "You WIN!" : "You LOSE!";
                ReportScreen(((intRaceState == 6) ? "WIN" : "LOSE") + " With P " + intPlayer + " T " + intTrack + " V " + intVehicle + " W " + intWeapon);

                // intRaceState keeps 5 or 6 here; the next weapon choice sets it back to 0.
                intGameState = 2;
                GamePlay();
                #endregion
            }
        }
    }

    /// <summary>
    /// Each button is named for its choice: ButtonPlay, then ButtonPlayerN, ButtonTrackN,
    /// ButtonVehicleN and ButtonWeaponN. The weapon choice starts the race.
    /// </summary>
    private void ExecuteMouseClick(string strButtonName)
    {
        if (strButtonName == "ButtonPlay")
        {
            intGameState = 3;
        }
        else if (strButtonName.StartsWith("ButtonPlayer"))
        {
            // The number is whatever follows the prefix: ButtonPlayer2 sets intPlayer to 2.
            // int.Parse throws on a name with no suffix or a non-numeric one, such as ButtonPlayer
            // alone, and the same holds for the branches below.
            intPlayer = int.Parse(strButtonName.Substring("ButtonPlayer".Length));
            intGameState = 4;
        }
        else if (strButtonName.StartsWith("ButtonTrack"))
        {
            intTrack = int.Parse(strButtonName.Substring("ButtonTrack".Length));
            intGameState = 5;
        }
        else if (strButtonName.StartsWith("ButtonVehicle"))
        {
            intVehicle = int.Parse(strButtonName.Substring("ButtonVehicle".Length));
            intGameState = 6;
        }
        else if (strButtonName.StartsWith("ButtonWeapon"))
        {
            // Choosing a weapon is the last step: it enters the race with intRaceState 0, which
            // makes GamePlay run the race setup.
            intWeapon = int.Parse(strButtonName.Substring("ButtonWeapon".Length));
            intGameState = 7;
            intRaceState = 0;
        }
        else
        {
            // A hit on any other object leaves the state unchanged and skips GamePlay, so the
            // current screen is not redrawn and no sound restarts.
            return;
        }
        GamePlay();
    }

    /// <summary>
    /// Starts the end of the race: speed falls to zero over fltInXSeconds, then Update ends it.
    /// </summary>
    private void LetRaceEnd(bool blnWin, float fltInXSeconds)
    {
        blnRaceEndWithWin = blnWin;
        // Keeps the speed at this moment so Update can remove an equal share each second: speed
        // 120 with 3 seconds loses 40 per second and reaches 0 after 3 seconds.
        fltSpeedAtRaceEnd = fltSpeed;
        fltLetRaceEndInXSeconds = fltInXSeconds;
    }

    private void PlayWarningSound(bool blnPlay)
    {
        if (blnPlay)
        {
            // Play is called only when the sound is not already playing, so calling this every
            // frame keeps one continuous warning rather than restarting it.
            gobaudioracedlevlwarn.audio.loop = true;

            if (!gobaudioracedlevlwarn.audio.isPlaying)
            {
                gobaudioracedlevlwarn.audio.Play();
            }
        }
        else
        {
            gobaudioracedlevlwarn.audio.Stop();
        }
    }

    private void ApplyTextureByTag(string strTag, Texture txrTexture)
    {
        // Sets the main texture of every object carrying the tag; Unity throws if the tag is not
        // defined in the project.
        foreach (GameObject gobTagged in GameObject.FindGameObjectsWithTag(strTag))
        {
            gobTagged.renderer.material.mainTexture = txrTexture;
        }
    }

    /// <summary>
    /// SetTrack shows and hides a lane's vehicle by the renderers of its children.
    /// </summary>
    private bool IsVehicleVisible(int intTrackNo, int intLaneNo)
    {
        // GameObject.Find returns only active objects, so the named lane vehicle must exist and be
        // active. Only direct children are checked; a child without a renderer is skipped, and the
        // first enabled renderer makes the result true.
        foreach (Transform child in GameObject.Find("Track" + intTrackNo.ToString() + "Lane" + intLaneNo.ToString() + "Vehicle1").transform)
        {
            if (child.gameObject.renderer && child.gameObject.renderer.enabled)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The device's haptic feedback; the effect number names the touch that caused it.
    /// </summary>
    private void PlayTouchEffect(int intEffect)
    {
        Handheld.Vibrate();
    }

    private void ReportScreen(string strScreen)
    {
        // Writes the screen name or result text to the Unity console and player log.
        Debug.Log(strScreen);
    }

    void Update()
    {
        #region Input.GetKey

        // Escape is checked in every game state; Application.Quit does nothing in the editor.
        if (Input.GetKey("escape"))
        {
            Application.Quit();
        }

        #endregion

        if (intGameState == 7)
        {
            if (intRaceState == 3)
            {
                #region In Race End
                // The driving block, including steering, touches and cheats, runs only until
                // LetRaceEnd is called. During the slowdown only the else branch and the road
                // movement below run.
                if (fltLetRaceEndInXSeconds == 0)
                {
                    #region if Time > CarTimeSet
                    // Both checks can fire in the same frame. The later LetRaceEnd call overwrites
                    // the earlier one, so reaching the distance counts as a win even past the time
                    // limit.
                    if (fltTime > fltTrackLengthTime)
                    {
                        LetRaceEnd(false, 3);
                    }
                    #endregion

                    #region if Distance >= CarDistanceSet
                    if (intDistance >= intTrackLength)
                    {
                        LetRaceEnd(true, 1);
                    }
                    #endregion

                    #region Speed Calculations
                    // With top speed 100, boost 2 and a 12 second nitro, speed gains 20 per second
                    // during the 4 seconds above 8, reaching 180 from 100. It then sheds 20 per
                    // second back to 100.
                    if (fltNitroTimer > 0)
                    {
                        // Applied every frame while nitro lasts; the plain exhaust texture is
                        // restored below once the timer runs out.
                        ApplyTextureByTag("Exhaust", RaceExhaustNitro);

                        if (fltNitroTimer > 8f)
                        {
                            if (fltSpeed < (fltVehicleTopSpeed * fltNitroPowerBoostX))
                            {
                                fltSpeed += fltVehicleTopSpeed * (fltNitroPowerBoostX / 10f) * Time.deltaTime;
                            }
                            else
                            {
                                // A single step can carry speed slightly past the cap; the next
                                // frame clamps it here.
                                fltSpeed = fltVehicleTopSpeed * fltNitroPowerBoostX;
                            }
                        }
                        else
                        {
                            if (fltSpeed > fltVehicleTopSpeed)
                            {
                                fltSpeed -= fltVehicleTopSpeed * (fltNitroPowerBoostX / 10f) * Time.deltaTime;
                            }
                            else
                            {
                                fltSpeed = fltVehicleTopSpeed;
                            }
                        }

                        fltNitroTimer -= Time.deltaTime;

                        if (fltNitroTimer <= 0)
                        {
                            fltNitroTimer = 0;
                            ApplyTextureByTag("Exhaust", RaceExhaust);
                        }
                    }
                    else
                    {
                        if (fltSpeed < fltVehicleTopSpeed)
                        {
                            // Normal driving climbs by fltVehicleTopSpeed * fltNitroPowerBoostX /
                            // 10 per second, so with the defaults speed goes from 0 to 100 in 5
                            // seconds and is then held at top speed.
                            fltSpeed += fltVehicleTopSpeed * (fltNitroPowerBoostX / 10) * Time.deltaTime;
                        }
                        else
                        {
                            fltSpeed = fltVehicleTopSpeed;
                        }
                    }
                    #endregion

                    #region fltTime += Time.deltaTime;
                    // fltTime counts only while the race runs, so the slowdown is not timed
                    // against fltTrackLengthTime.
                    fltTime += Time.deltaTime;
                    #endregion

                    #region if (blnFriendIsActive)
                    if (blnFriendIsActive)
                    {
                        #region Frinend calulations

                        fltFriendTimer += Time.deltaTime;

                        #region if (fltFriendTimer <= fltFriendInOutTime)
                        // Each frame moves the helicopter deltaTime * 9 / fltFriendInOutTime, a
                        // total of 9 units over the in or out time. The climb near the end uses
                        // the same rate, so the helicopter returns close to fltHelicopterY before
                        // being snapped there exactly.
                        if (fltFriendTimer <= fltFriendInOutTime)
                        {
                            // The texture is assigned and the rotor sound started only when
                            // needed, so the sound does not restart on every descent frame.
                            if (gobwpblt.renderer.material.mainTexture != RaceBulletFriend)
                            {
                                gobwpblt.renderer.material.mainTexture = RaceBulletFriend;
                            }

                            if (!gobaudioracevhclhlcsnd.audio.isPlaying) {
                                gobaudioracevhclhlcsnd.audio.Play();
                            }

                            gobhlcp.transform.position = gobhlcp.transform.position - new Vector3(0, (Time.deltaTime * 9f / fltFriendInOutTime), 0);
                        }
                        #endregion

                        #region if (fltFriendTimer >= fltFriendTime - fltFriendInOutTime && fltFriendTimer < fltFriendTime)
                        else if (fltFriendTimer >= fltFriendTime - fltFriendInOutTime && fltFriendTimer < fltFriendTime)
                        {
                            gobhlcp.transform.position = gobhlcp.transform.position + new Vector3(0, Time.deltaTime * 9f / fltFriendInOutTime, 0);
                        }
                        #endregion

                        #region if (fltFriendTimer >= fltFriendTime)
                        else if (fltFriendTimer >= fltFriendTime)
                        {
                            // Friend over: the timer, bullet texture, rotor sound and helicopter
                            // height all go back to their race values.
                            blnFriendIsActive = false;
                            fltFriendTimer = 0;

                            if (gobwpblt.renderer.material.mainTexture != RaceBullet) {
                                gobwpblt.renderer.material.mainTexture = RaceBullet;
                            }

                            gobaudioracevhclhlcsnd.audio.Stop();

                            if (gobhlcp.transform.position.y != fltHelicopterY)
                            {
                                gobhlcp.transform.position = new Vector3(gobhlcp.transform.position.x, fltHelicopterY, gobhlcp.transform.position.z);       
                            }
                        }
                        #endregion

                        #region Match Friend & Vehicle
                        // Keeps the helicopter on the x mirrored from the first vehicle whose z is
                        // not exactly 1000; a vehicle at x 3 puts it at x -3. If all four sit at z
                        // 1000, x is left as it is.
                        if (gobvhc1.transform.position.z != 1000)
                        {
                            gobhlcp.transform.position = new Vector3(gobvhc1.transform.position.x * -1, gobhlcp.transform.position.y, gobhlcp.transform.position.z);
                        }
                        else if (gobvhc2.transform.position.z != 1000)
                        {
                            gobhlcp.transform.position = new Vector3(gobvhc2.transform.position.x * -1, gobhlcp.transform.position.y, gobhlcp.transform.position.z);
                        }
                        else if (gobvhc3.transform.position.z != 1000)
                        {
                            gobhlcp.transform.position = new Vector3(gobvhc3.transform.position.x * -1, gobhlcp.transform.position.y, gobhlcp.transform.position.z);
                        }
                        else if (gobvhc4.transform.position.z != 1000)
                        {
                            gobhlcp.transform.position = new Vector3(gobvhc4.transform.position.x * -1, gobhlcp.transform.position.y, gobhlcp.transform.position.z);
                        }
                        #endregion

                        // Turns the rotor 45 degrees about z once per frame, without scaling by
                        // deltaTime.
                        gobrotor.transform.Rotate(0, 0, 45.0f);

                        #endregion
                    }

                    #endregion

                    #region InputVehicleMoveByAccelerometer

                    #region Accelerometer to move Right
                    // Right movement runs only while x is under 5.5, and left only while x is over
                    // -5.5. The test comes before the step, so one step can carry the vehicle
                    // slightly past the bound. Device tilt is read first, and the arrow key only
                    // when there is no tilt that way.
                    if (gobVehicle.transform.position.x < 5.5)
                    {
                        //if accelerate to right
                        if (Input.acceleration.x > 0)
                        {
                            // An acceleration x of 0.2 with turn speed 8 moves 1.6 units per
                            // second. With turn angle 10 and tilt angle 5 it yaws +10 and rolls +5
                            // degrees from quaVehicleQuaternion. Slerp with t of 1 returns the
                            // target rotation directly.
                            gobVehicle.transform.position = gobVehicle.transform.position + new Vector3(Input.acceleration.x * Time.deltaTime * fltVehicleTurnSpeed, 0, 0);
                            gobVehicle.transform.rotation = Quaternion.Slerp(quaVehicleQuaternion, Quaternion.Euler(quaVehicleQuaternion.eulerAngles.x, quaVehicleQuaternion.eulerAngles.y + (Input.acceleration.x * fltVehicleTurnAngle * 5), quaVehicleQuaternion.eulerAngles.z + (Input.acceleration.x * fltVehicleTiltAngle * 5)), 1f);
                        }
                        else if (Input.GetKey("right"))
                        {
                            // Arrow keys move at half the turn speed, 4 units per second with the
                            // default 8, and apply the full turn and tilt angles.
                            gobVehicle.transform.position = new Vector3(gobVehicle.transform.position.x + (fltVehicleTurnSpeed / 2) * Time.deltaTime, gobVehicle.transform.position.y, gobVehicle.transform.position.z);
                            gobVehicle.transform.rotation = Quaternion.Slerp(quaVehicleQuaternion, Quaternion.Euler(quaVehicleQuaternion.eulerAngles.x, quaVehicleQuaternion.eulerAngles.y + fltVehicleTurnAngle, quaVehicleQuaternion.eulerAngles.z - fltVehicleTiltAngle), 1f);
                        }
                    }
                    #endregion
                    #region Accelerometer to move Left
                    if (gobVehicle.transform.position.x > -5.5)
                    {
                        if (Input.acceleration.x < 0)
                        {
                            gobVehicle.transform.position = gobVehicle.transform.position + new Vector3(Input.acceleration.x * Time.deltaTime * fltVehicleTurnSpeed, 0, 0);
                            gobVehicle.transform.rotation = Quaternion.Slerp(quaVehicleQuaternion, Quaternion.Euler(quaVehicleQuaternion.eulerAngles.x, quaVehicleQuaternion.eulerAngles.y + (Input.acceleration.x * fltVehicleTurnAngle * 5), quaVehicleQuaternion.eulerAngles.z + (Input.acceleration.x * fltVehicleTiltAngle * 5)), 1f);
                        }
                        else if (Input.GetKey("left"))
                        {
                            gobVehicle.transform.position = new Vector3(gobVehicle.transform.position.x - (fltVehicleTurnSpeed / 2) * Time.deltaTime, gobVehicle.transform.position.y, gobVehicle.transform.position.z);
                            gobVehicle.transform.rotation = Quaternion.Slerp(quaVehicleQuaternion, Quaternion.Euler(quaVehicleQuaternion.eulerAngles.x, quaVehicleQuaternion.eulerAngles.y - fltVehicleTurnAngle, quaVehicleQuaternion.eulerAngles.z + fltVehicleTiltAngle), 1f);
                        }
                    }
                    #endregion

                    #region Handle of turn vehicle back to normal
                    if (Input.GetKeyUp("right") || Input.GetKeyUp("left"))
                    {
                        // Releasing an arrow restores the base rotation; after device steering,
                        // the last rotation stays until the next steering frame.
                        gobVehicle.transform.rotation = Quaternion.Slerp(quaVehicleQuaternion, Quaternion.Euler(quaVehicleQuaternion.eulerAngles.x, quaVehicleQuaternion.eulerAngles.y, quaVehicleQuaternion.eulerAngles.z), 1f);
                    }
                    #endregion

                    #region Up for jump
                    // Up starts a jump only from the ground; FixedUpdate carries out the rise and
                    // fall.
                    if (Input.GetKeyDown("up"))
                    {
                        if (intVehicleJump == 0)
                        {
                            fltVehicleJumpPower = 0.2f;
                            intVehicleJump = 1;
                        }
                    }
                    #endregion

                    #region Down for fire bullet
                    if (Input.GetKeyDown("down"))
                    {
                        FireBullet();
                    }
                    #endregion

                    #region Bump and Shake the camera
                    if (blnShakeCam)
                    {
                        // Clearing the flag before starting the coroutine means each landing
                        // starts exactly one ShakeCam.
                        blnShakeCam = false;
                        StartCoroutine(ShakeCam(2, 0.02f));
                    }
                    #endregion

                    #endregion

                    #region Input.Touch Controll

                    #region Input.touchCount > 0
                    // Only fingerId 0 is tracked. On Began its y and time are stored; on Ended or
                    // Canceled, an upward move finished within 1 second and ending high enough
                    // counts as a swipe. Any upward distance qualifies, however small.
                    if (Input.touchCount > 0)
                    {
                        #region for (int intTouchCounter = 0; intTouchCounter < Input.touchCount; intTouchCounter++)
                        for (int intTouchCounter = 0; intTouchCounter < Input.touchCount; intTouchCounter++)
                        {
                            //if Finger is down
                            if (Input.touches[intTouchCounter].phase == TouchPhase.Began)
                            {
                                //Record the down position
                                if (Input.touches[intTouchCounter].fingerId == 0)
                                {
                                    fltFingerID0Movement = Input.touches[intTouchCounter].position.y;
                                    fltFingerID0Duration = Time.time;
                                }
                            }

                            //if Finger is up
                            if (Input.touches[intTouchCounter].phase == TouchPhase.Ended || Input.touches[intTouchCounter].phase == TouchPhase.Canceled)
                            {
                                if (Input.touches[intTouchCounter].fingerId == 0)
                                {
                                    // Detect swipe up, calc for below 1 seconds touch and over 3/16 of the screen
                                    if (Input.touches[intTouchCounter].position.y > fltFingerID0Movement && (Time.time - fltFingerID0Duration) < 1)
                                    {
                                        #region if above line is activated
                                        // Integer division: a height of 1080 gives 1080 / 16 = 67,
                                        // times 3 is 201 pixels, so the swipe must end above 201.
                                        if (Input.touches[intTouchCounter].position.y > (Screen.height / 16) * 3)
                                        {
                                            #region if up on right
                                            // A swipe ending on the right half starts a jump with
                                            // a vibration; one on the left half fires. With width
                                            // 1920, the split is at 960.
                                            if (Input.touches[intTouchCounter].position.x > (Screen.width / 2))
                                            {
                                                if (intVehicleJump == 0)
                                                {
                                                    fltVehicleJumpPower = 0.2f;
                                                    intVehicleJump = 1;
                                                    PlayTouchEffect(53);
                                                }
                                            }
                                            #endregion
                                            else
                                            {
                                                FireBullet();
                                            }
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    #endregion

                    #region Cheat
                    // These touch counts are read every frame while the fingers stay down, so the
                    // message and log repeat each frame; each sound plays only when not already
                    // playing. When IsPaidVersion is set, three touches pick friend or nitro, and
                    // five refill ammo, fuel and shield. Otherwise five touches refill only ammo.
                    if (IsPaidVersion)
                    {
                        //if three touches
                        #region if (Input.touchCount == 3)
                        if (Input.touchCount == 3)
                        {
                            #region if met -> if (Input.touches[2].position.y > (Screen.height / 16) * 6 && Input.touches[2].position.y < (Screen.height / 16) * 11 && Input.touches[2].tapCount == 5)
                            // With height 1600 the bands are 100 * 6 = 600 and 100 * 11 = 1100. A
                            // third touch tapped five times between them gives the friend, and
                            // above 1100 gives nitro. Index 2 exists because exactly three touches
                            // are down.
                            if (Input.touches[2].position.y > (Screen.height / 16) * 6 && Input.touches[2].position.y < (Screen.height / 16) * 11 && Input.touches[2].tapCount == 5)
                            {
                                gobaudiocheaterf.audio.loop = false;

                                if (!gobaudiocheaterf.audio.isPlaying)
                                {
                                    gobaudiocheaterf.audio.Play();
                                }

                                if (fltLetRaceEndInXSeconds == 0)
                                {
                                    SetFriendActiveNow();
                                }

                                fltMessageLineTimer = 0;
                                strMessageLine1 = "Hey cheater...";
                                strMessageLine2 = "You got FRIEND!";
                                ReportScreen("FRIEND Cheat With P " + intPlayer + " T " + intTrack + " V " + intVehicle + " W " + intWeapon);
                            }
                            #endregion
                            #region if met -> if (Input.touches[2].position.y > (Screen.height / 16) * 11 && Input.touches[2].tapCount == 5)
                            else if (Input.touches[2].position.y > (Screen.height / 16) * 11 && Input.touches[2].tapCount == 5)
                            {
                                gobaudiocheatern.audio.loop = false;

                                if (!gobaudiocheatern.audio.isPlaying)
                                {
                                    gobaudiocheatern.audio.Play();
                                }

                                if (fltLetRaceEndInXSeconds == 0)
                                {
                                    // Sets the full fltNitroDuration, restarting the boost phase
                                    // even if nitro was already running.
                                    fltNitroTimer = fltNitroDuration;
                                }

                                fltMessageLineTimer = 0;
                                strMessageLine1 = "Hey cheater...";
                                strMessageLine2 = "You got NITRO!";
                                ReportScreen("NITRO Cheat With P " + intPlayer + " T " + intTrack + " V " + intVehicle + " W " + intWeapon);
                            }
                            #endregion
                        }
                        #endregion
                        //if five touches
                        #region if (Input.touchCount == 5)
                        else if (Input.touchCount == 5)
                        {
                            gobaudiocheaterr.audio.loop = false;

                            if (!gobaudiocheaterr.audio.isPlaying)
                            {
                                gobaudiocheaterr.audio.Play();
                            }

                            // Refills to the recharge amounts rather than adding to the current
                            // values, then stops the looping warning sound.
                            intAmmo = intRechargeOfAmmo;
                            intFuel = intRechargeOfFuel;
                            intShield = intRechargeOfShield;

                            PlayWarningSound(false);
                            fltMessageLineTimer = 0;
                            strMessageLine1 = "Hey cheater...";
                            strMessageLine2 = "You got STUFF!";
                            ReportScreen("STUFF Cheat With P " + intPlayer + " T " + intTrack + " V " + intVehicle + " W " + intWeapon);
                        }
                        #endregion
                    }
                    else
                    {
                        if (Input.touchCount == 5)
                        {
                            gobaudiocheaterr.audio.loop = false;

                            if (!gobaudiocheaterr.audio.isPlaying)
                            {
                                gobaudiocheaterr.audio.Play();
                            }

                            intAmmo = intRechargeOfAmmo;

                            fltMessageLineTimer = 0;
                            strMessageLine1 = "Hey cheater...";
                            strMessageLine2 = "You got AMMO!";
                            ReportScreen("AMMO Cheat With P " + intPlayer + " T " + intTrack + " V " + intVehicle + " W " + intWeapon);
                        }
                    }
                    #endregion

                    #endregion
                }
                else
                {
                    #region if (fltSpeed - (fltSpeedAtRaceEnd * Time.deltaTime/fltLetRaceEndInXSeconds) <= 0)
                    // If this frame's decrement would reach or pass zero, the race stops now and
                    // speed is set to exactly 0 rather than going negative. Friend, rotor sound,
                    // warning and road sound are reset, then intRaceState becomes 6 for a win or 5
                    // for a loss before GamePlay shows the result.
                    if ((fltSpeed - (fltSpeedAtRaceEnd * Time.deltaTime / fltLetRaceEndInXSeconds)) <= 0)
                    {
                        blnFriendIsActive = false;
                        fltFriendTimer = 0;

                        if (gobwpblt.renderer.material.mainTexture != RaceBullet) {
                            gobwpblt.renderer.material.mainTexture = RaceBullet;
                        }

                        if (gobhlcp.transform.position.y != fltHelicopterY)
                        {
                            gobhlcp.transform.position = new Vector3(gobhlcp.transform.position.x, fltHelicopterY, gobhlcp.transform.position.z);       
                        }

                        // Each sound is stopped only if it is currently playing.
                        gobaudioracevhclhlcsnd.audio.loop = true;

                        if (gobaudioracevhclhlcsnd.audio.isPlaying) {
                            gobaudioracevhclhlcsnd.audio.Stop();
                        }

                        gobaudioracedlevlwarn.audio.loop = true;

                        if (gobaudioracedlevlwarn.audio.isPlaying)
                        {
                            gobaudioracedlevlwarn.audio.Stop();
                        }

                        gobaudioroadobjntro.audio.loop = false;

                        if (gobaudioroadobjntro.audio.isPlaying)
                        {
                            gobaudioroadobjntro.audio.Stop();
                        }

                        fltSpeed = 0;

                        if (blnRaceEndWithWin)
                        {
                            intRaceState = 6;
                        }
                        else
                        {
                            intRaceState = 5;
                        }

                        // Cleared before the result screen is shown.
                        blnConfirmationDialogBoxIsActive = false;
                        GamePlay();
                    }
                    #endregion
                    else
                    {
                        //Speed slow progressive process
                        fltSpeed -= (fltSpeedAtRaceEnd * Time.deltaTime / fltLetRaceEndInXSeconds);

                        // A friend still present climbs at twice its usual rate while the vehicle
                        // slows.
                        if (blnFriendIsActive)
                        {
                            gobhlcp.transform.position = gobhlcp.transform.position + new Vector3(0, Time.deltaTime * 9f / (fltFriendInOutTime/2), 0);
                        }
                    }
                }

                #region Road and Objects Move & Remove

                // Road movement runs both while racing and during the slowdown, and stops once
                // speed is 0.
                if (fltSpeed != 0)
                {
                    float fltOldRoadOffsetY = gobrd.renderer.material.mainTextureOffset.y;

                    // Speed 100 at 50 frames per second adds 100 / 1000 * 0.02 = 0.002 per frame;
                    // the remainder keeps the offset below 1.
                    RoadOffset.y = (RoadOffset.y + fltSpeed / 1000 * Time.deltaTime) % 1.0f;
                    gobrd.renderer.material.mainTextureOffset = RoadOffset;

                    float fltNewRoadOffsetY = gobrd.renderer.material.mainTextureOffset.y;

                    float fltRoadMoveY = 0;

                    // When the offset wraps, say from 0.999 to 0.001, the difference is negative,
                    // so only the part after the wrap, 0.001, is used. Multiplying by the road's y
                    // scale turns the offset change into world distance.
                    if (fltNewRoadOffsetY - fltOldRoadOffsetY > 0)
                    {
                        fltRoadMoveY = (fltNewRoadOffsetY - fltOldRoadOffsetY) * gobrd.transform.localScale.y;
                    }
                    else
                    {
                        fltRoadMoveY = fltNewRoadOffsetY * gobrd.transform.localScale.y;
                    }

                    // Terrain and road objects are moved by the same world distance as the road
                    // surface, before traffic and removal.
                    MoveTerrainObjects(fltRoadMoveY);

                    MoveRoadObjects(fltRoadMoveY);

                    // Each traffic car moves toward negative z by the road distance times its lane
                    // factor: a road move of 0.1 with factor 0.5 moves it 0.05.
                    if (!blnTrack1InSetting)
                    {
                        #region move traffic in track block 1
                        //move track
                        gobtrc1lne1vhc1.transform.position = gobtrc1lne1vhc1.transform.position + new Vector3(0, 0, -(fltRoadMoveY * fltTrack1Lane1Vehicle1Speed));
                        gobtrc1lne2vhc1.transform.position = gobtrc1lne2vhc1.transform.position + new Vector3(0, 0, -(fltRoadMoveY * fltTrack1Lane2Vehicle1Speed));
                        gobtrc1lne3vhc1.transform.position = gobtrc1lne3vhc1.transform.position + new Vector3(0, 0, -(fltRoadMoveY * fltTrack1Lane3Vehicle1Speed));
                        gobtrc1lne4vhc1.transform.position = gobtrc1lne4vhc1.transform.position + new Vector3(0, 0, -(fltRoadMoveY * fltTrack1Lane4Vehicle1Speed));
                        #endregion
                    }

                    if (!blnTrack2InSetting)
                    {
                        #region move traffic in track block 2
                        //move track block 2 lane 1
                        gobtrc2lne1vhc1.transform.position = gobtrc2lne1vhc1.transform.position + new Vector3(0, 0, -(fltRoadMoveY * fltTrack2Lane1Vehicle1Speed));
                        gobtrc2lne2vhc1.transform.position = gobtrc2lne2vhc1.transform.position + new Vector3(0, 0, -(fltRoadMoveY * fltTrack2Lane2Vehicle1Speed));
                        gobtrc2lne3vhc1.transform.position = gobtrc2lne3vhc1.transform.position + new Vector3(0, 0, -(fltRoadMoveY * fltTrack2Lane3Vehicle1Speed));
                        gobtrc2lne4vhc1.transform.position = gobtrc2lne4vhc1.transform.position + new Vector3(0, 0, -(fltRoadMoveY * fltTrack2Lane4Vehicle1Speed));
                        #endregion
                    }

                    // Runs after every object has moved for this frame.
                    RemoveOldRoadObjects();

                    // Engine pitch is 1 at rest and 2 at top speed; with the defaults, 200 under
                    // nitro gives a pitch of 3.
                    gobVehicleSound.audio.pitch = 1 + (fltSpeed / fltVehicleTopSpeed);
                }

                #endregion
                #endregion
            }
            else if (intRaceState == 0)
            {
                #region if Race Countdown 1 Sound is Finished Play
                // Each countdown state waits for its sound to finish, then advances and lets
                // GamePlay start the next sound.
                if (!gobaudioracecountdown1.audio.isPlaying)
                {
                    intRaceState = 1;
                    GamePlay();
                }
                #endregion
            }
            else if (intRaceState == 1)
            {
                #region if Race Countdown 2 Sound is Finished Play
                if (!gobaudioracecountdown2.audio.isPlaying)
                {
                    intRaceState = 2;
                    GamePlay();
                }
                #endregion
            }
            else if (intRaceState == 2)
            {
                #region if Race Countdown 3 Sound is Finished Play
                if (!gobaudioracecountdown3.audio.isPlaying)
                {
                    intRaceState = 3;
                    GamePlay();
                }
                #endregion
            }
        }
        else if (intGameState == 0)
        {
            #region if State 0 Button Press Sound Done
            // The first splash ends when its sound stops; GamePlay then plays the second splash
            // sound.
            if (!gobaudiosplashbt.audio.isPlaying)
            {
                intGameState = 1;
                GamePlay();
            }
            #endregion
        }
        else if (intGameState == 1)
        {
            #region if State 1 PlayTeam Sound Done
            if (!gobaudiosplashpt.audio.isPlaying)
            {
                intGameState = 2;
                GamePlay();
            }
            #endregion
        }

        #region Button Clicker
        // Clicks are read in every game state but only with at most one touch, so multi-finger
        // cheat gestures are not taken as button presses.
        if (Input.touchCount <= 1)
        {
            #region if Input.GetMouseButtonDown(0)
            if (Input.GetMouseButtonDown(0))
            {
                #region if Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out objRaycastHit)
                RaycastHit objRaycastHit;

                // Casts a ray from the camera tagged MainCamera through the pointer. Only objects
                // with colliders can be hit, and the hit object's name decides the action.
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out objRaycastHit))
                {
                    #region Execute the Mouse Down Process
                    ExecuteMouseClick(objRaycastHit.transform.gameObject.name);
                    #endregion
                }
                #endregion
            }
            #endregion
        }
        #endregion
    }

    void FixedUpdate()
    {
        if (intGameState == 7)
        {
            if (intRaceState == 3)
            {
                #region Vehicle Up Down
                // Time.deltaTime here equals the fixed time step, so the jump advances at the
                // physics rate regardless of frame rate.
                if (intVehicleJump == 1)
                {
                    // Rise: the step per second is fltVehicleJumpHeight / 10 times a factor of 1
                    // plus 48 times the height still to climb. With height 0.5, the factor starts
                    // at 25 (1.25 units per second) and falls toward 1 near the peak (0.05 units
                    // per second), so the rise slows as it nears the top.
                    if (gobVehicle.transform.position.y >= fltVehicleY + fltVehicleJumpHeight)
                    {
                        intVehicleJump = 2;
                    }
                    else
                    {
                        float fltVehicleJumpPowerFactorUp = 1.0f + ((fltVehicleJumpHeight - (gobVehicle.transform.position.y - fltVehicleY)) * 48f);

                        gobVehicle.transform.position = new Vector3(gobVehicle.transform.position.x, gobVehicle.transform.position.y + (fltVehicleJumpHeight * Time.deltaTime / 10) * fltVehicleJumpPowerFactorUp, gobVehicle.transform.position.z);
                    }
                }
                else if (intVehicleJump == 2)
                {
                    // Fall: the factor is 10 plus the distance fallen from the peak, so with
                    // height 0.5 the vehicle drops at 5 to 5.25 units per second. On landing it
                    // snaps to fltVehicleY, plays the landing sound and sets blnShakeCam for
                    // Update.
                    if (gobVehicle.transform.position.y <= fltVehicleY)
                    {
                        intVehicleJump = 0;
                        gobaudioracevhcljdwnsnd.audio.Play();

                        gobVehicle.transform.position = new Vector3(gobVehicle.transform.position.x, fltVehicleY, gobVehicle.transform.position.z);
                        blnShakeCam = true;
                    }
                    else
                    {
                        float fltVehicleJumpPowerFactorDown = 10.0f + (fltVehicleJumpHeight - (gobVehicle.transform.position.y - fltVehicleY));

                        gobVehicle.transform.position = new Vector3(gobVehicle.transform.position.x, gobVehicle.transform.position.y - (fltVehicleJumpHeight * Time.deltaTime) * fltVehicleJumpPowerFactorDown, gobVehicle.transform.position.z);
                    }
                }
                #endregion
            }
        }
    }
}
