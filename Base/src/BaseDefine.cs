using System;
using Программатор_DALDARA;

namespace Base
{
    /// <summary>
    /// What BaseWinForm.Interface.DialogForm does with a dialog.
    /// </summary>
    public enum StatusDialog
    {
        CLOSE_FORM,
        SHOW_FORM,
        ENABLED_BUTTON,
        INVISIBLE_BUTTON,
        INVISIBLE_PROGRESSBAR,
        TEXT_WINDOW
    }//StatusDialog

    /// <summary>
    /// The state of the window for BaseWinForm.Interface.SetActionControlButton; only Port acts.
    /// </summary>
    public enum TypWindows
    {
        Normal,
        Port,
        Waiting
    }//TypWindows

    /// <summary>
    /// What SetActionControlButton does with the port combo box or button.
    /// </summary>
    public enum TypeActionForControl
    {
        ADD,
        CLEAR,
        ENABLED,
        START_INDEX,
        CHECKED
    }//TypeActionForControl

    /// <summary>
    /// The colour LightListComPort gives the port combo box.
    /// </summary>
    public enum LightComPort
    {
        SEARCH,
        CLEARED,
        WRONG
    }//LightComPort

    /// <summary>
    /// The one-byte command ReadData.SetDefaultReset builds.
    /// </summary>
    public enum TypeOperationGMUpdate
    {
        eResetDeviceAndNotReinitSoft,
        eClearCrc,
        eResetDevice
    }//TypeOperationGMUpdate

    /// <summary>
    /// The program's settings, plus whether the list of adapters is shown.
    /// </summary>
    class CSettingProgramm : Программатор_DALDARA.CSettingProgramm
    {
        private static Boolean _bShowListAdapter = true;

        public static Boolean bShowListAdapter
        {
            get
            {
                return _bShowListAdapter;
            }
            set
            {
                _bShowListAdapter = value;
            }
        }
    }//class CSettingProgramm
}
