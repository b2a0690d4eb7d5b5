/* Stand-in for USB4XX.dll, the Crossmatch Verifier scanner driver P/Invoked by FenlaRa.Devices: answers as a machine with no scanner attached. */
typedef void (*callback)(void *);

/* USBStatus NotReady: no scanner to answer. */
#define NOT_READY 2

int USB_RegisterCallbacks(callback connect, callback disconnect) { return NOT_READY; }
int USB_RegisterLiveImageReadyCallback(callback imageReady) { return NOT_READY; }
int USB_SetDetectFirstFinger(int enable) { return NOT_READY; }
int USB_Initialize(short width, short height, void *window) { return NOT_READY; }
int USB_Uninitialize(void) { return NOT_READY; }
int USB_SetLiveMode(int liveMode) { return NOT_READY; }
int USB_GetLiveImage(void **image) { return NOT_READY; }
int USB_GetStillImage(void **image) { return NOT_READY; }
int USB_GetScannerSerialNumber(char *buffer) { return NOT_READY; }
int USB_DisplayErrorMessage(int status) { return NOT_READY; }
