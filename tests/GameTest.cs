// Each test loads the example's scene afresh and drives it through the example's frames and typed
// commands. The engine's state is static, so the tests run one at a time.
using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly ApplicationManager manager;
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Dispose();
        Console.SetOut(log);
        UnityEngine.Random.seed = 7;
        manager = Host.Build();
    }

    /// <summary>
    /// Puts back the static state a test may have set.
    /// </summary>
    public void Dispose()
    {
        ApplicationManager.IsPaidVersion = false;
        ApplicationManager.blnFriendIsActive = false;
        ApplicationManager.fltFriendTimer = 0;
        ApplicationManager.intRaceState = 0;
    }

    protected static void Do(params string[] strCommands)
    {
        foreach (string strCommand in strCommands)
        {
            Host.Execute(strCommand);
        }
    }

    /// <summary>
    /// From the splash through the menus (player 1, the given track, vehicle and weapon) and the
    /// countdown into the race.
    /// </summary>
    protected static void StartRace(string strTrackX = "96", string strVehicleX = "96", string strWeaponX = "120")
    {
        Do("wait 2.2", "click 240 400", "click 160 400", "click " + strTrackX + " 400", "click " + strVehicleX + " 400", "click " + strWeaponX + " 400", "wait 3.2");
    }

    protected object Call(string strMethod, params object[] objArgs)
    {
        return typeof(ApplicationManager).GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, objArgs);
    }
}
