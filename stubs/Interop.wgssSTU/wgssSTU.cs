// Stand-in for the Wacom STU SDK COM interop (Interop.wgssSTU.dll): answers as a machine with no Wacom STU pad attached.
namespace wgssSTU
{
    public interface IUsbDevice { }

    public interface IInformation { }

    public interface ICapability
    {
        ushort screenWidth { get; }
        ushort screenHeight { get; }
        ushort tabletMaxX { get; }
        ushort tabletMaxY { get; }
    }

    public interface IErrorCode
    {
        int value { get; }
        string message { get; }
        string category { get; }
    }

    public interface IPenData
    {
        byte sw { get; }
        ushort x { get; }
        ushort y { get; }
    }

    public enum encodingMode
    {
        EncodingMode_1bit = 0
    }

    public enum Scale
    {
        Scale_Fit = 1
    }

    public delegate void ITabletEvents2_onPenDataEventHandler(IPenData penData);

    // The USB pads found on this machine: none.
    public class UsbDevices
    {
        public int Count => 0;

        public IUsbDevice this[int index] => throw new System.ArgumentOutOfRangeException(nameof(index));
    }

    public class Tablet
    {
        private class ErrorCode : IErrorCode
        {
            public int value { get; set; }
            public string message { get; set; }
            public string category { get; set; }
        }

        /// <summary>
        /// Never raised in this stub, while the SDK raises it for each pen report from a connected
        /// pad.
        /// </summary>
        public event ITabletEvents2_onPenDataEventHandler onPenData;

        /// <summary>
        /// Ignores both arguments and always answers with error value 1, where the SDK reports the
        /// real result of connecting to the given pad.
        /// </summary>
        public IErrorCode usbConnect(IUsbDevice usbDevice, bool exclusiveLock) =>
            new ErrorCode { value = 1, message = "No device found.", category = "wgssSTU" };

        public bool isConnected() => false;

        public void disconnect() { }

        public ICapability getCapability() => null;

        public IInformation getInformation() => null;

        public void writeImage(byte encodingMode, byte[] imageData) { }

        public void setInkingMode(byte inkingMode) { }
    }

    public interface IProtocolHelper
    {
        byte[] resizeAndFlatten(byte[] bitmapData, uint offsetX, uint offsetY, uint bitmapWidth, uint bitmapHeight,
            ushort screenWidth, ushort screenHeight, bool colorMode, Scale scale, byte backgroundColor, uint reserved);
    }

    public class ProtocolHelper : IProtocolHelper
    {
        // No pad to format the image for: the data passes through unchanged.
        public byte[] resizeAndFlatten(byte[] bitmapData, uint offsetX, uint offsetY, uint bitmapWidth, uint bitmapHeight,
            ushort screenWidth, ushort screenHeight, bool colorMode, Scale scale, byte backgroundColor, uint reserved) => bitmapData;
    }
}
