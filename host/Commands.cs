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
                    EngineLoop.SendApplicationPause(true);
                    break;
                case "resume":
                    EngineLoop.SendApplicationPause(false);
                    break;
                case "joysticks":
                    // The gamepads the engine reports, by name: "joysticks OUYA Game Controller,XBOX 360 Wireless Receiver".
                    Input.SetJoystickNames(sLine.Trim().Substring(9).Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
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

    public static void Quit()
    {
        PlayerPrefs.Save();
    }

    private static float Number(string sValue)
    {
        return float.Parse(sValue, CultureInfo.InvariantCulture);
    }

    // A finger held at one place: down on the first command, then stationary, until "touch up".
    private static bool m_bTouching;
    private static Vector2 m_v2TouchPos;

    private static void Touch(string[] sArgs)
    {
        Touch pTouch = new Touch();
        pTouch.fingerId = 0;
        if (sArgs[0] == "up")
        {
            if (!m_bTouching)
            {
                Console.WriteLine("error: no finger is down");
                return;
            }
            m_bTouching = false;
            pTouch.position = m_v2TouchPos;
            pTouch.phase = TouchPhase.Ended;
        }
        else
        {
            Vector2 v2Pos = new Vector2(Number(sArgs[0]), Number(sArgs[1]));
            pTouch.phase = !m_bTouching ? TouchPhase.Began : TouchPhase.Moved;
            pTouch.deltaPosition = m_bTouching ? v2Pos - m_v2TouchPos : new Vector2(0f, 0f);
            pTouch.position = v2Pos;
            m_v2TouchPos = v2Pos;
            m_bTouching = true;
        }
        Input.SetTouches(pTouch);
        EngineLoop.Step();
        if (m_bTouching)
        {
            pTouch.phase = TouchPhase.Stationary;
            pTouch.deltaPosition = new Vector2(0f, 0f);
            Input.SetTouches(pTouch);
        }
        else
        {
            Input.SetTouches();
        }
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
