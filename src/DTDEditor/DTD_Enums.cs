/*
 * Serializable enums that choose an editor window section and a target platform, each numbered
 * from zero.
 */
using UnityEditor;
using UnityEngine;

namespace DTDEditor
{
    [System.Serializable]
    public enum DTDEditorWindow
    {
        Choise = 0,
        Analytics,
        Notifications
    }

    [System.Serializable]
    public enum DTDPlatform
    {
        Android = 0,
        iOS,
        MacOS,
        Windows,
        WebGL,
        WinStore
    }
}
