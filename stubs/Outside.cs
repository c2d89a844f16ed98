/*
 * Stand-ins of the outside code that the scripts use (not that code itself): the joystick asset's
 * CnInputManager (here the engine's Input axes), the MiniJSON namespace, the ad types of
 * GoogleMobileAds.Api, and GoogleMobileAdsDemoScript, a plain stand-in of the ad script that shows
 * no ad.
 */
using System;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName)
        {
            return Input.GetAxis(axisName);
        }
    }
}

namespace MiniJSON
{
    static class Namespace
    {
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdSize
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}

public static class GoogleMobileAdsDemoScript
{
    /// <summary>
    /// Called on every scene load, where the ad script would show an ad; no ad is shown.
    /// </summary>
    public static void onClick()
    {
    }
}
