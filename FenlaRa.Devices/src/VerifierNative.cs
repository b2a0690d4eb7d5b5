/*
 * Declares the managed side of a native USB fingerprint-scanner library. It provides delegate
 * types the library calls back into, enums that mirror the library's integer codes, sequential
 * structs the library fills, and static extern entry points into USB4XX.dll. All but one entry
 * point return a USBStatus, which USBFailed and USBSucceeded reduce to a bool. The enum values
 * must match the native numbering exactly, because the marshaller passes them through as raw
 * integers.
 */
namespace FenlaRa.Devices
{
    using System;
    using System.Runtime.InteropServices;

    public class VerifierNative
    {
        /// <summary>
        /// Signature of the handler passed to USB_RegisterAutoCaptureCallback; the native side
        /// supplies the bool argument when it invokes it.
        /// </summary>
        public delegate void AutoCaptureCallback(bool reason);

        /// <summary>
        /// USB_RegisterCallbacks uses this one signature for both the connect and the disconnect
        /// handler, so a single method can serve as either.
        /// </summary>
        public delegate void CallBack_Connect(IntPtr nullFunction);

        public delegate void FingerDetectionCallback(bool detected);

        /// <summary>
        /// Implicit values run from 0 for LiveImage to 3 for CroppedStillImage, so reordering the
        /// members changes every number.
        /// </summary>
        public enum ImageType
        {
            LiveImage,
            StillImage,
            CroppedLiveImage,
            CroppedStillImage
        }

        public delegate void LiveImageReadyCallback(IntPtr nullFunction);

        /// <summary>
        /// With Pack = 4, the int follows the pointer without padding. On a 64-bit process that
        /// puts the int at offset 8 and makes the struct 12 bytes instead of 16; on a 32-bit
        /// process it is 8 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct USBBarCode
        {
            /// <summary>
            /// Both fields are private, so managed code only passes this struct by ref to
            /// USB_MV5_GetBarcodeData and cannot read the fields directly.
            /// </summary>
            private IntPtr lpBCData;
            private int nBCDataLength;
        }

        /// <summary>
        /// Filled by USB_GetFingerDetectStatus: Up is 0, Down is 1 and StatusNotAvailable is 2.
        /// </summary>
        public enum USBFingerDetect
        {
            Up,
            Down,
            StatusNotAvailable
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct USBImage
        {
            public IntPtr lpBMI;
        }

        /// <summary>
        /// Filled by USB_MV5_GetPollID, with IsIdle 0, IsBusy 1, HasData 2 and BCFail 3.
        /// </summary>
        public enum USBPollID
        {
            IsIdle,
            IsBusy,
            HasData,
            BCFail,
            /// <summary>
            /// Shares the value 3 with BCFail, so a switch cannot have separate cases for both, and
            /// converting 3 to a string may print either name.
            /// </summary>
            PollLast = 3
        }

        /// <summary>
        /// The numbering is not contiguous. Members up to MV5X count up implicitly, with one jump
        /// that leaves 5 unnamed. A second jump restarts the count at 0x30.
        /// </summary>
        public enum USBProductId
        {
            Dummy0,
            Dummy1,
            Dummy2,
            Verifier500,
            Verifier200,
            /// <summary>
            /// The explicit 6 leaves 5 unnamed, and the following members continue from here: MV5
            /// is 7, and so on up to MV5X at 17.
            /// </summary>
            Verifier300 = 6,
            MV5,
            Verifier501,
            Verifier200F,
            Verifier250,
            MV52X,
            Verifier250A,
            Verifier300A,
            MV52XA,
            MV5BCS,
            Verifier300LC,
            MV5X,
            /// <summary>
            /// Restarts the count at 48, so Verifier310 is 49, VerifierMC 50 and IScan2 51.
            /// </summary>
            Verifier300LC2 = 0x30,
            Verifier310,
            VerifierMC,
            IScan2,
            Verifier310LC = 0x34
        }

        /// <summary>
        /// OK must stay 0 and every error must stay positive, because USBFailed treats any value
        /// above OK as failure. Codes run implicitly from 0 to 35 (NotSupported).
        /// </summary>
        public enum USBStatus
        {
            OK,
            Fail,
            NotReady,
            OutOfRange,
            RotOutOfRange,
            LenOutOfRange,
            InvalidData,
            IOFailed,
            SettingsErr,
            MV5NoCapturedImage,
            MV5CapturedImage,
            MV5ForcedCapture,
            LiveMode,
            InvalidSerialNum,
            OldEEVersion,
            ThreadTailed,
            MV5Only,
            V500Only,
            MV5InvalidImageNum,
            MV52XOnly,
            MV5CaptureBarcode,
            MV5BCOnly,
            AllocateMemoryFailed,
            IncorrectImageWidth,
            NoInverseImage,
            AutoCaptureOnly,
            ACBlackLargerWhite,
            ACWhiteLarger255,
            ACBlackSmaller0,
            V300LCInitFailed,
            InitFailFingerPresent,
            DeviceParseFailed,
            USB2HubRequired,
            MinimumOSNotMet,
            USB2ScannerOnly,
            NotSupported,
            /// <summary>
            /// The explicit 37 leaves 36 without a name; a native return of 36 still converts to
            /// this enum type and counts as a failure.
            /// </summary>
            OwnedByAnotherProcess = 37
        }

        /// <summary>
        /// In decimal: MaxWidth is 1280, MaxHeight 1024 and BARCODE_MAX_DATA_SIZE 1920. All of them
        /// fit in the short parameters the imports take.
        /// </summary>
        public struct VerifierConstants
        {
            public const int MaxWidth = 0x500;
            public const int MaxHeight = 0x400;
            public const int MaxSerialNum = 11;
            public const int BARCODE_MAX_DATA_SIZE = 0x780;
        }

        /// <summary>
        /// The marshaller turns each delegate into a function pointer but keeps it alive only for
        /// the duration of this call. The caller must hold references to every registered delegate
        /// for as long as native code may invoke it, or the garbage collector can reclaim it.
        /// </summary>
        [DllImport("Usb4xx.dll")]
        public static extern USBStatus USB_RegisterCallbacks(CallBack_Connect pConnect, CallBack_Connect pDisconnect);

        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_RegisterAutoCaptureCallback(AutoCaptureCallback cbAutoCapture);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_RegisterLiveImageReadyCallback(LiveImageReadyCallback pImageReady);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_MV5_GetPollID(ref USBPollID pollId);
        /// <summary>
        /// Width and height are 16-bit, so values above 32767 cannot be passed; the
        /// VerifierConstants maxima are well inside that range.
        /// </summary>
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_Initialize(short nWidth, short nHeight, IntPtr hWnd);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_Reset();
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_Uninitialize();
        /// <summary>
        /// Each Get entry point of this form writes its result through the ref argument, so the
        /// variable is only meaningful when the returned status is OK.
        /// </summary>
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetProductCode(ref byte pcProductCode);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetBrightness(ref byte pcBrightness);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetBrightness(byte cBrightness);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetContrast(ref byte pcContrast);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetContrast(byte cContrast);
        /// <summary>
        /// A bool parameter without a MarshalAs attribute is marshalled as a 4-byte Win32 BOOL,
        /// which is what the native side must expect.
        /// </summary>
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetFlipHorizontal(ref bool pbFlipHorizontal);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetFlipHorizontal(bool bFlipHorizontal);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetFlipVertical(ref bool pbFlipVertical);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetFlipVertical(bool bFlipVertical);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetGain(ref byte pcGain);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetGain(byte cGain);
        /// <summary>
        /// On success the native call stores a pointer in pImage. Managed code has to read the
        /// image through that pointer, for example with Marshal.Copy.
        /// </summary>
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetStillImage(ref IntPtr pImage);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetLiveImage(ref IntPtr pImage);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_AutoDraw(IntPtr hWnd);
        /// <summary>
        /// The DllImport sets no CharSet, so the path is marshalled as an ANSI string; characters
        /// outside the current code page may not survive.
        /// </summary>
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SaveImage(string pszPathName);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetImageSize(ref short pnWidth, ref short pnHeight);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetImageSize(short nWidth, short nHeight);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetIntegrationTime(ref byte pcIntegrationTime);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetIntegrationTime(byte cIntegrationTime);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetInverse(ref bool pbInverse);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetInverse(bool bInverse);
        /// <summary>
        /// This is the only import here that returns void, so its outcome cannot be checked with
        /// USBFailed or USBSucceeded.
        /// </summary>
        [DllImport("USB4XX.dll")]
        public static extern void USB_SetImageUniqueFrameMode(bool bUniqueFrame);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetLiveMode(ref bool pbLiveMode);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetLiveMode(bool bLiveMode);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetRotation(ref USBRotation pRotation);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetRotation(USBRotation rotation);
        /// <summary>
        /// The crop rectangle is given as left, top, width and height, all 16-bit. The cropped live
        /// variant below takes the same arguments.
        /// </summary>
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetCroppedStillImage(ref IntPtr pImage, short nLeft, short nTop, short nWidth, short nHeight);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetCroppedLiveImage(ref IntPtr pImage, short nLeft, short nTop, short nWidth, short nHeight);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SaveCroppedImage(string pszPathName);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_LoadSettings();
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SaveSettings();
        /// <summary>
        /// The native side fills the private pointer and length of the struct passed by ref.
        /// </summary>
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_MV5_GetBarcodeData(ref USBBarCode pBarcodeInfo);

        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_MV5_GetCapturedImage(ref USBImage pImage);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_MV5_GetImageCapacity(ref int pnNumImages);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_MV5_IsBarcodeData(ref bool pBool);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_MV5_IsImageCaptured();
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_MV5_SetImageCapacity(int nNumImages);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_MV5_VBGetCapturedImage(IntPtr hWnd);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetAutoCleanup(byte cEdgeThreshold);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetAutoCleanup(ref byte pcEdgeThreshold);

        /// <summary>
        /// Receives only a raw pointer with no length, so the caller owns the buffer, must make it
        /// large enough, and must free it.
        /// </summary>
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetScannerSerialNumber(IntPtr buf);
        /// <summary>
        /// Takes the status to report, so the value returned from any other call can be passed
        /// straight in.
        /// </summary>
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_DisplayErrorMessage(USBStatus usbs);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetAutoShutdown(byte cTimeout);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetAutoShutdown(ref byte pcTimeout);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetAutoShutdownImageCaptured(byte cTimeout);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetAutoShutdownImageCaptured(ref byte pcTimeout);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_GetScannerEnabled(ref bool bAutoCaptureEnabled);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_Dispose();
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_SetAutoCapture(bool bAutoCapture);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_GetAutoCapture(ref bool bAutoCapture);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_GetHistogramThresh(ref short nHistogramThresh);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_SetHistogramThresh(short nHistogramThresh);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_SetMinRidgeCount(short nHorRidgeCnt, short nVerRidgeCnt);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_GetMinRidgeCount(ref short nHorRidgeCnt, ref short nVerRidgeCnt);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_SetImageSizeThresholds(short nMinWidth, short nMinHeight);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_GetImageSizeThresholds(ref short nMinWidth, ref short nMinHeight);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_SetGrayscaleThresholds(short nWhiteThresh, short nBlackThresh);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_GetGrayscaleThresholds(ref short nWhiteThresh, ref short nBlackThresh);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_SetAutoCaptureTimeout(uint nTimeout);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_GetAutoCaptureTimeout(ref uint nTimeout);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_CancelAutoCapture();
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_HasTimeoutExpired(ref bool bAutoCaptureTimeoutExpired);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_IAC_SetAutoCaptureDebugFlag(bool bAutoCaptureDebugFlag);

        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetDetectFirstFinger(bool bEnable);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetSlopesCompensation(bool bEnable);
        /// <summary>
        /// Same lifetime rule as the other Register calls: the FingerDetectionCallback delegate
        /// must stay referenced while registered.
        /// </summary>
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_RegisterFingerDetectCallback(FingerDetectionCallback cbFingerDetected);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_SetFingerSensorMode(bool bEnableUp, bool bEnableDown);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_GetFingerDetectStatus(ref USBFingerDetect pFingerStatus);
        [DllImport("USB4XX.dll")]
        public static extern USBStatus USB_Enable_V300LC_First_Init_Detect();

        /// <summary>
        /// Any value above 0 counts as failure, including non-error-sounding codes such as
        /// MV5CapturedImage (10). A raw value below 0, which no member defines, makes both this and
        /// USBSucceeded return false.
        /// </summary>
        public static bool USBFailed(USBStatus status)
        {
            return (status > USBStatus.OK);
        }

        /// <summary>
        /// Only exactly OK (0) counts as success; this is not simply the negation of USBFailed.
        /// </summary>
        public static bool USBSucceeded(USBStatus status)
        {
            return (status == USBStatus.OK);
        }
    }
}
