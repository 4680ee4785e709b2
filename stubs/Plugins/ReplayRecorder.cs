// Stand-in for the gameplay replay recorder: start/resume/stop a recording, attach metadata, show the last replay; records nothing, logs each step.
using UnityEngine;

public static class ReplayRecorder
{
    public static bool IsRecording;
    /// <summary>A finished recording can be shown.</summary>
    public static bool HasReplay;
    /// <summary>How many times a replay was shown, for tests.</summary>
    public static int ShowCount;

    public static void StartRecording()
    {
        IsRecording = true;
        Debug.Log("[replay] start");
    }

    public static void Resume()
    {
        if (!IsRecording)
        {
            return;
        }
        Debug.Log("[replay] resume");
    }

    public static void StopRecording()
    {
        if (!IsRecording)
        {
            return;
        }
        IsRecording = false;
        HasReplay = true;
        Debug.Log("[replay] stop");
    }

    public static void SetMetadata(string sKey, string sValue)
    {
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
