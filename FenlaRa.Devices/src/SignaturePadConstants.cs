/*
 * Named integer codes for signature pad power, capture, compression, background, color, window,
 * hot spot, button and inking modes. The numbers are what the pad SDKs expect, so no value may be
 * renumbered.
 */
namespace FenlaRa.Devices
{
    /// <summary>
    /// Mode numbers the pad SDKs take as plain integers.
    /// </summary>
    public enum TabletState
    {
        TABLET_OFF = 0,
        TABLET_ON = 1
    }

    public enum CaptureMode
    {
        LCD_CAPTURE_NONE = 0,
        LCD_CAPTURE_KEY_MODE_HW = 2,
        LCD_CAPTURE_CANCEL_MODE = 3
    }

    public enum CompressionMode
    {
        TOPAZ_COMPRESSION = 1
    }

    public enum BgMode
    {
        BACKGROUND_SET_FILL_CLEAR = 0,
        BACKGROUND_SET_FILL_ERASE = 1
    }

    public enum RawColor
    {
        COLOR_BLACK = 0,
        COLOR_WHITE = 1
    }

    public enum PreDefinedWindow
    {
        SIG_ONE = 1
    }

    public enum HotSpotTypes
    {
        HOTSPOT_RECTANGLE = 1
    }

    public enum ButtonStates
    {
        /// <summary>
        /// Button states start at 0, so an unset ButtonStates value reads as the next button being
        /// pressed.
        /// </summary>
        BUTTON_NEXT_PRESSED = 0,
        BUTTON_CLEAR_PRESSED = 1,
        BUTTON_OK_PRESSED = 2
    }

    public enum WacomInkingMode
    {
        OFF = 0,
        ON = 1
    }
}
