/*
 * Builds the Scaleform main menu movie on first use, and each frame either runs the base camera
 * update or, while the game waits to resume, drives gamepad input, queued commands and movie
 * advance itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScaleFormCamera : SFCamera
{
    public ScaleFormMainMenu m_pMovie;

    public void Awake()
    {
    }

    public IEnumerator Start()
    {
        SFCamera.SF_SetKey("Q30IS-31KJE-VE02V-4TL48");
        base.Start();
        if (WhenToRender == RenderTime.EndOfFrame)
        {
            yield return StartCoroutine("CallPluginAtEndOfFrame");
        }
    }

    public void Update()
    {
        CreateGameHud();

        if( null != StaticInfo.m_pGame && StaticInfo.m_pGame.m_fWaitForResume > 0.0f )
        {
            if (SFMgr != null)
            {
                if (GamepadConnected)
                {
                    GamePad.Update();
                }
                SFMgr.ProcessCommands();
                SFMgr.Update();
                // Dividing by timeScale undoes Unity's scaling: at timeScale 0.5, a 0.008 s
                // deltaTime advances the movie 0.016 s.
                SFMgr.Advance(Time.deltaTime / Time.timeScale);
            }
        }
        else
            base.Update();
    }

    private void CreateGameHud()
    {
        // Update calls this every frame, and this check makes the movie get created only once.
        if (m_pMovie == null)
        {
            Scaleform.SFMovieCreationParams spec = SFCamera.CreateMovieCreationParams("menu.swf");
            spec.TheScaleModeType = Scaleform.ScaleModeType.SM_NoScale;
            spec.IsInitFirstFrame = false;
            m_pMovie = new ScaleFormMainMenu(SFMgr, spec);
        }
    }
}
