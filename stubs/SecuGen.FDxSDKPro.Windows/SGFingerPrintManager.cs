// Stand-in for the SecuGen FDx SDK Pro (SecuGen.FDxSDKPro.Windows.dll): answers as a machine with no SecuGen (Hamster) reader attached.
namespace SecuGen.FDxSDKPro.Windows
{
    public enum SGFPMDeviceName
    {
        DEV_AUTO = 0xFF
    }

    public enum SGFPMPortAddr
    {
        USB_AUTO_DETECT = 0x255
    }

    public enum SGFPMTemplateFormat
    {
        ANSI378 = 0x0100
    }

    public class SGFPMDeviceInfoParam
    {
        public int ImageWidth;
        public int ImageHeight;
        public int ImageDPI;
    }

    public class SGFingerPrintManager
    {
        // The SDK's "device not found" result code.
        private const int ErrorDeviceNotFound = 55;

        public int Init(SGFPMDeviceName deviceName) => ErrorDeviceNotFound;

        public int OpenDevice(int portAddress) => ErrorDeviceNotFound;

        public int SetTemplateFormat(SGFPMTemplateFormat format) => ErrorDeviceNotFound;

        public int GetDeviceInfo(SGFPMDeviceInfoParam info) => ErrorDeviceNotFound;

        public int GetImage(byte[] buffer) => ErrorDeviceNotFound;
    }
}
