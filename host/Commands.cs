// The start's typed commands: menu callbacks as menu.swf would call them, game time, input and
// the app going to the background.
using System;
using System.Globalization;
using Scaleform;
using UnityEngine;

public static class Commands
{
    /// <summary>Runs one command line; false when the program should end.</summary>
    public static bool Run(string sLine)
    {
        string[] sWords = sLine.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (sWords.Length == 0 || sWords[0].StartsWith("#"))
        {
            return true;
        }
        string[] sArgs = new string[sWords.Length - 1];
        Array.Copy(sWords, 1, sArgs, 0, sArgs.Length);
        try
        {
            switch (sWords[0])
            {
                case "quit":
                    return false;
                case "wait":
                    Wait(float.Parse(sArgs[0], CultureInfo.InvariantCulture));
                    break;
                case "key":
                    Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), sArgs[0]), !(sArgs.Length > 1 && sArgs[1] == "up"));
                    break;
                case "tilt":
                    Input.acceleration = new Vector3(Number(sArgs[0]), Number(sArgs[1]), sArgs.Length > 2 ? Number(sArgs[2]) : -1f);
                    break;
                case "touch":
                    Touch(sArgs);
                    break;
                case "pause":
                    m_bInBackground = true;
                    EngineLoop.SendApplicationPause(true);
                    break;
                case "resume" when m_bInBackground:
                    // Back from the background; in the foreground "resume" is the menu's callback.
                    m_bInBackground = false;
                    EngineLoop.SendApplicationPause(false);
                    break;
                case "joysticks":
                    // The gamepads the engine reports, by name: "joysticks OUYA Game Controller,XBOX 360 Wireless Receiver".
                    Input.SetJoystickNames(sLine.Trim().Substring(9).Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                    break;
                case "axis":
                    // A gamepad stick or trigger, by the engine's axis name: "axis j21 0.8".
                    Input.SetAxis(sArgs[0], Number(sArgs[1]));
                    break;
                case "ouyapause":
                    // The Ouya console's pause button.
                    GameObject.Find("OuyaEvent").GetComponent<OuyaEvent>().m_bPause = true;
                    break;
                case "followpage":
                    // The player follows the game's page on a network (facebook, twitter, sina), outside the game.
                    SocialServices.Following.Add(sArgs[0]);
                    break;
                case "name":
                    AndroidWarper.AnswerNameDialog(sArgs[0], sArgs.Length > 1 ? sArgs[1] : "");
                    break;
                default:
                    Callback(sWords[0], sArgs);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException)
        {
            Console.WriteLine("error: bad arguments for " + sWords[0]);
        }
        catch (Exception e)
        {
            // As the engine does with a script's exception: logged, and the game goes on.
            Console.Error.WriteLine(e);
        }
        return !Application.isQuitRequested;
    }

    /// <summary>Runs the given seconds of game time, one fixed frame after another.</summary>
    public static void Wait(float fSeconds)
    {
        int iFrames = (int)Math.Ceiling(fSeconds / Time.frameStep);
        for (int i = 0; i < iFrames && !Application.isQuitRequested; i++)
        {
            EngineLoop.Step();
        }
    }

    /// <summary>Leaves the app as a phone does: it goes to the background (the game saves there), then PlayerPrefs are written.</summary>
    public static void Quit()
    {
        if (!m_bInBackground)
        {
            m_bInBackground = true;
            EngineLoop.SendApplicationPause(true);
        }
        PlayerPrefs.Save();
    }

    private static float Number(string sValue)
    {
        return float.Parse(sValue, CultureInfo.InvariantCulture);
    }

    private static bool m_bInBackground;

    // A finger held at one place: down on the first command, then stationary, until "touch up".
    // A move glides there as a finger would, at most m_fTouchStep pixels a frame.
    private static bool m_bTouching;
    private static Vector2 m_v2TouchPos;
    private const float m_fTouchStep = 40f;

    /// <summary>Forgets the finger and the background state (a new scene starts).</summary>
    public static void Reset()
    {
        m_bInBackground = false;
        m_bTouching = false;
    }

    private static void Touch(string[] sArgs)
    {
        if (sArgs[0] == "up")
        {
            if (!m_bTouching)
            {
                Console.WriteLine("error: no finger is down");
                return;
            }
            m_bTouching = false;
            TouchFrame(TouchPhase.Ended, m_v2TouchPos, new Vector2(0f, 0f));
            Input.SetTouches();
            return;
        }
        Vector2 v2Pos = new Vector2(Number(sArgs[0]), Number(sArgs[1]));
        if (!m_bTouching)
        {
            m_bTouching = true;
            m_v2TouchPos = v2Pos;
            TouchFrame(TouchPhase.Began, v2Pos, new Vector2(0f, 0f));
        }
        else
        {
            Vector2 v2From = m_v2TouchPos;
            int iSteps = Math.Max(1, (int)Math.Ceiling((v2Pos - v2From).magnitude / m_fTouchStep));
            for (int i = 1; i <= iSteps; i++)
            {
                Vector2 v2Step = v2From + (v2Pos - v2From) * ((float)i / iSteps);
                TouchFrame(TouchPhase.Moved, v2Step, v2Step - m_v2TouchPos);
                m_v2TouchPos = v2Step;
            }
        }
        Input.SetTouches(NewTouch(TouchPhase.Stationary, m_v2TouchPos, new Vector2(0f, 0f)));
    }

    private static void TouchFrame(TouchPhase ePhase, Vector2 v2Pos, Vector2 v2Delta)
    {
        Input.SetTouches(NewTouch(ePhase, v2Pos, v2Delta));
        EngineLoop.Step();
    }

    private static Touch NewTouch(TouchPhase ePhase, Vector2 v2Pos, Vector2 v2Delta)
    {
        Touch pTouch = new Touch();
        pTouch.fingerId = 0;
        pTouch.phase = ePhase;
        pTouch.position = v2Pos;
        pTouch.deltaPosition = v2Delta;
        return pTouch;
    }

    private static void Callback(string sName, string[] sArgs)
    {
        ScaleFormMainMenu pMenu = ScaleFormMainMenu.GetMenu();
        if (pMenu == null)
        {
            Console.WriteLine("error: the menu movie is not loaded yet");
            return;
        }
        string sError = SFCamera.SFMgr.CallMovieMethod(pMenu, sName, sArgs);
        if (sError != null)
        {
            Console.WriteLine("error: " + sError);
        }
    }
}
