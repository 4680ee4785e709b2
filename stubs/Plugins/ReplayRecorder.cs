// Stand-in for the gameplay replay recorder: start/pause/resume/stop a recording, attach metadata, show the last replay; records nothing, logs each step.
using System.Collections.Generic;
using UnityEngine;

public static class ReplayRecorder
{
    public static bool IsRecording;
    public static bool IsPaused;
    /// <summary>A finished recording can be shown.</summary>
    public static bool HasReplay;
    /// <summary>Metadata of the current (or last) recording.</summary>
    public static readonly Dictionary<string, string> Metadata = new Dictionary<string, string>();
    /// <summary>How many times a replay was shown, for tests.</summary>
    public static int ShowCount;

    public static void StartRecording()
    {
        IsRecording = true;
        IsPaused = false;
        Metadata.Clear();
        Debug.Log("[replay] start");
    }

    public static void Pause()
    {
        if (!IsRecording || IsPaused)
        {
            return;
        }
        IsPaused = true;
        Debug.Log("[replay] pause");
    }

    public static void Resume()
    {
        if (!IsRecording || !IsPaused)
        {
            return;
        }
        IsPaused = false;
        Debug.Log("[replay] resume");
    }

    public static void StopRecording()
    {
        if (!IsRecording)
        {
            return;
        }
        IsRecording = false;
        IsPaused = false;
        HasReplay = true;
        Debug.Log("[replay] stop");
    }

    public static void SetMetadata(string sKey, string sValue)
    {
        Metadata[sKey] = sValue;
        Debug.Log("[replay] metadata " + sKey + " = " + sValue);
    }

    public static bool PlayLastRecording()
    {
        if (!HasReplay)
        {
            Debug.Log("[replay] show: no replay");
            return false;
        }
        ShowCount++;
        Debug.Log("[replay] show last replay");
        return true;
    }
}
