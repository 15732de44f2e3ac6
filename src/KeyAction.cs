using System;

namespace GenericHid
{
    /// <summary>
    /// The advanced actions a button set to Media_Center runs; slot 20 + n of the settings holds
    /// the one for button n.
    /// </summary>
    public enum KeyAction
    {
        Media_Copy,
        Media_Cut,
        Media_Paste,
        Media_Delete,
        Media_UnDo,
        Media_SelectAll,
        Media_FolderOption,
        Media_Find,
        Media_Print,
        Media_Save,
        Window_SwitchWindows,
        Window_Explorer,
        Window_OpenExplorer,
        Window_CommandLine,
        Window_ShowDesktop,
        Window_ZoomIn,
        Window_ZoomOut,
        Window_Undo,
        Window_Enter,
        Window_HideAll,
        Media_Playback,
        Media_Stop,
        Media_Next,
        Media_Prior,
        Media_Mute,
        Media_VolDown,
        Media_VolUp,
        User_Macro
    }

    /// <summary>
    /// One key event of a button's macro: the virtual key, and true for down, false for up.
    /// </summary>
    [Serializable]
    public class KeyRecord
    {
        public int vCode;
        public bool downUp;
    }
}
