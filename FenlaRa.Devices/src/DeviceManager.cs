/*
 * Keeps one shared list of detected signature pads and fingerprint readers and hands them out to
 * callers. For each kind, detection tries a preferred device first and tries a second one only
 * when the first did not become active. A device that reports itself connected is marked Active
 * and added to the list, and probes that did not become active are closed. Initialize clears the
 * list and then runs detection for each enabled flag, either inline on a pool task or on dedicated
 * threads that stop at their next cancellation check once ten seconds have passed. Lookups filter
 * the list by interface type, name or connection state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CODE.Framework.Core.Utilities;
using System.Threading;
using System;
using System.Linq;

namespace FenlaRa.Devices
{
    /// <summary>
    /// Usually reached through Instance, but the public constructor also allows separate managers,
    /// each with its own list and flags.
    /// </summary>
    public class DeviceManager
    {
        /// <summary>
        /// Detection threads and callers read and change this one list, each under a lock on it.
        /// </summary>
        private List<IDevice> Devices;
        /// <summary>
        /// Holds the manager that Instance creates on first read and returns on every later read.
        /// </summary>
        private static DeviceManager instance;
        /// <summary>
        /// Read when Initialize or ResetDevices runs, so it must be set before those calls; false
        /// by default, which means no pad detection runs.
        /// </summary>
        public bool UsbSignatureEnabled { get; set; }
        /// <summary>
        /// Read when Initialize or ResetDevices runs; false by default, which means no reader
        /// detection runs.
        /// </summary>
        public bool UsbFingerPrintEnabled { get; set; }
        /// <summary>
        /// The bytes DisplaySignaturePadImage sends to the pad, passed on as they are, with no
        /// check for null or empty.
        /// </summary>
        public byte[] SignaturePadImage { get; set; }

        /// <summary>
        /// Creates the manager on the first read and returns that same object on every read after
        /// it.
        /// </summary>
        public static DeviceManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DeviceManager();
                }
                return instance;
            }
        }

        public DeviceManager()
        {
            Devices = new List<IDevice>();
        }

        /// <summary>
        /// When threaded is false, the returned task completes only after both detection runs
        /// finish, with pads probed before readers. When threaded is true, it completes as soon as
        /// the threads have started, so the list may still be filling after an await. With both
        /// flags false, the task only empties the list.
        /// </summary>
        public Task Initialize(bool threaded = false)
        {
            return Task.Run(() =>
            {
                // Clearing drops every entry, including devices of a kind whose flag is now off.
                lock (Devices) Devices.Clear();

                if (UsbSignatureEnabled)
                {
                    if (threaded)
                    {
                        this.InitializeSignaturePadsThreaded();
                    }
                    else
                    {
                        this.InitializeSignaturePads();
                    }
                }
                if (UsbFingerPrintEnabled)
                {
                    if (threaded)
                    {
                        this.InitializeFingerPrintReadersThreaded();
                    }
                    else
                    {
                        this.InitializeFingerPrintReaders();
                    }
                }
            });
        }

        /// <summary>
        /// Returns at once and leaves detection to a dedicated thread. The token source cancels
        /// after ten seconds, but cancellation is only noticed at the worker's checks, so a driver
        /// call that blocks runs to its end before the timeout takes effect.
        /// </summary>
        public void InitializeSignaturePadsThreaded()
        {
            // Old pad entries are removed before the thread starts, so until the worker adds a
            // pad, lookups find none.
            lock (Devices) this.Devices.RemoveAll(d => d.Type == DeviceType.SignaturePad);
            CancellationTokenSource sigPadCTS = new CancellationTokenSource();
            sigPadCTS.CancelAfter(TimeSpan.FromSeconds(10));
            CancellationToken sigPadToken = sigPadCTS.Token;
            Thread sigPadThread = new Thread(() =>
            {
                try
                {
                    // Only OperationCanceledException is caught here; the worker catches other
                    // exceptions from device calls itself.
                    this.InitializeSignaturePadsThreaded(sigPadToken);
                }
                catch (OperationCanceledException)
                {
                    LoggingMediator.Log("Initializing signature pads timed out (took longer than 10s).", LogEventType.Information);
                    sigPadCTS.Dispose();
                }
            });
            sigPadThread.Start();
        }

        /// <summary>
        /// Each check throws once the ten seconds are up. Inside a try, that throw is caught by the
        /// general catch and logged as an error, and the check in that catch throws it again so it
        /// reaches the thread's handler.
        /// </summary>
        private void InitializeSignaturePadsThreaded(CancellationToken token)
        {
            LoggingMediator.Log("Initializing signature pads.", LogEventType.Information);
            // Created before the first check so that wacom is never null in the steps below.
            WacomSignaturePad wacom = new WacomSignaturePad();
            token.ThrowIfCancellationRequested();
            try
            {
                LoggingMediator.Log("Attempting to initialize the Wacom tablet.", LogEventType.Information);
                wacom.InitializeDevice();
                token.ThrowIfCancellationRequested();
                if (wacom.IsConnected())
                {
                    token.ThrowIfCancellationRequested();
                    token.ThrowIfCancellationRequested();
                    wacom.Active = true;
                    // The pad is added under the lock because other threads may be reading or
                    // changing the list at the same time.
                    lock (Devices) this.Devices.Add(wacom);
                }
                else
                {
                    LoggingMediator.Log("Determined that the Wacom tablet is not connected.", LogEventType.Information);
                    token.ThrowIfCancellationRequested();
                }
            }
            catch (Exception ex)
            {
                LoggingMediator.Log("Exception occurred when trying to intialize Wacom tablet", ex, LogEventType.Error);
                // Throws again here when the failure came from cancellation, so a timeout is not
                // taken as an ordinary device error.
                token.ThrowIfCancellationRequested();
            }
            // Created even when the first pad is active, so the Active checks and the close step
            // below always have an object to test.
            TopazSignaturePad topaz = new TopazSignaturePad();
            token.ThrowIfCancellationRequested();
            // The second pad is only tried when the first did not become active, so at most one
            // pad is added per run.
            if (!wacom.Active)
            {
                try
                {
                    LoggingMediator.Log("Attempting to initialize the Topaz tablet.", LogEventType.Information);
                    topaz.InitializeDevice();
                    token.ThrowIfCancellationRequested();
                    if (topaz.IsConnected())
                    {
                        token.ThrowIfCancellationRequested();
                        token.ThrowIfCancellationRequested();
                        topaz.Active = true;
                        lock (Devices) this.Devices.Add(topaz);
                    }
                    else
                    {
                        LoggingMediator.Log("Determined that the Topaz tablet is not connected.", LogEventType.Information);
                        token.ThrowIfCancellationRequested();
                    }
                }
                catch (Exception ex)
                {
                    LoggingMediator.Log("Exception occurred when trying to intialize Topaz tablet", ex, LogEventType.Error);
                    token.ThrowIfCancellationRequested();
                }
            }

            if (!wacom.Active && !topaz.Active)
            {
                token.ThrowIfCancellationRequested();
                LoggingMediator.Log("Unable to connect to and initialize either of our supported signature pads.", LogEventType.Information);
            }

            // A pad that was added to the list stays open for later use; a probe that never became
            // active is closed here.
            if (!wacom.Active && !Devices.Contains(wacom))
            {
                wacom.CloseDevice();
                wacom = null;
            }

            if (!topaz.Active && !Devices.Contains(topaz))
            {
                topaz.CloseDevice();
                topaz = null;
            }
        }

        /// <summary>
        /// Uses a connected pad when one is listed; otherwise detection runs again on the caller's
        /// thread, which blocks while the drivers respond. Example: on a first call with an empty
        /// list, detection adds the connected pad, the image is shown, and then the pad is
        /// disconnected. Every call leaves the pad disconnected, and if no pad is found nothing
        /// happens.
        /// </summary>
        public void DisplaySignaturePadImage()
        {
            var signaturePad = this.GetConnectedDeviceByType<ISignaturePad>();
            if(signaturePad == null)
            {
                // Runs detection synchronously on the calling thread, in place of the old entries.
                this.InitializeSignaturePads();
                signaturePad = this.GetConnectedDeviceByType<ISignaturePad>();
            }
            if (signaturePad != null)
            {
                // Connects only when the pad is not already connected; the Disconnect after the
                // display runs either way.
                if(!signaturePad.IsConnected())
                {
                    signaturePad.Connect();
                }
                signaturePad.DisplayImage(this.SignaturePadImage);
                signaturePad.Disconnect();
            }
        }

        /// <summary>
        /// This is the same detection as the threaded variant, without the cancellation checks.
        /// </summary>
        private void InitializeSignaturePads()
        {
            // Old pad entries are dropped first, so the lookup finds the pad detected now.
            lock (Devices) this.Devices.RemoveAll(d => d.Type == DeviceType.SignaturePad);
            LoggingMediator.Log("Initializing signature pads.", LogEventType.Information);
            // Only the Active flag decides whether this pad stays listed and open, or is closed at
            // the end of the method.
            WacomSignaturePad wacom = new WacomSignaturePad();
            try
            {
                LoggingMediator.Log("Attempting to initialize the Wacom tablet.", LogEventType.Information);
                wacom.InitializeDevice();
                if (wacom.IsConnected())
                {
                    wacom.Active = true;
                    lock (Devices) this.Devices.Add(wacom);
                }
                else
                {
                    LoggingMediator.Log("Determined that the Wacom tablet is not connected.", LogEventType.Information);
                }
            }
            catch (Exception ex)
            {
                LoggingMediator.Log("Exception occurred when trying to intialize Wacom tablet", ex, LogEventType.Error);
            }
            var topaz = new TopazSignaturePad();
            // The fallback pad is tried only when the first one is not active, the same as in the
            // threaded variant.
            if (!wacom.Active)
            {
                try
                {
                    LoggingMediator.Log("Attempting to initialize the Topaz tablet.", LogEventType.Information);
                    topaz.InitializeDevice();
                    if (topaz.IsConnected())
                    {
                        topaz.Active = true;
                        lock (Devices) this.Devices.Add(topaz);
                    }
                    else
                    {
                        LoggingMediator.Log("Determined that the Topaz tablet is not connected.", LogEventType.Information);
                    }
                }
                catch (Exception ex)
                {
                    LoggingMediator.Log("Exception occurred when trying to intialize Topaz tablet", ex, LogEventType.Error);
                }
            }

            if (!wacom.Active && !topaz.Active)
            {
                LoggingMediator.Log("Unable to connect to and initialize either of our supported signature pads.", LogEventType.Information);
            }

            // Only a probe that is neither active nor listed is closed; an active pad stays open
            // and in the list.
            if (!wacom.Active && !Devices.Contains(wacom))
            {
                wacom.CloseDevice();
                wacom = null;
            }

            if (!topaz.Active && !Devices.Contains(topaz))
            {
                topaz.CloseDevice();
                topaz = null;
            }
        }

        /// <summary>
        /// Sends the image straight to the first listed pad, whether or not it is connected. It
        /// runs no detection, does no connect or disconnect, and does not store the image in
        /// SignaturePadImage. With no pad listed, nothing happens.
        /// </summary>
        public void SetSignaturePadImage(byte[] image)
        {
            var signaturePad = this.GetDeviceByType<ISignaturePad>();
            if (signaturePad != null)
            {
                signaturePad.DisplayImage(image);
            }
        }

        /// <summary>
        /// Works like the pad starter, with its own thread and its own ten-second timer, so a slow
        /// pad and a slow reader do not delay each other.
        /// </summary>
        public void InitializeFingerPrintReadersThreaded()
        {
            // Until the worker adds a reader, lookups for a reader return none.
            lock (Devices) this.Devices.RemoveAll(d => d.Type == DeviceType.FingerPrintReader);
            CancellationTokenSource fingerprintCTS = new CancellationTokenSource();
            fingerprintCTS.CancelAfter(TimeSpan.FromSeconds(10));
            CancellationToken fingerprintToken = fingerprintCTS.Token;
            Thread fingerprintThread = new Thread(() =>
            {
                try
                {
                    this.InitializeFingerPrintReadersThreaded(fingerprintToken);
                }
                catch (OperationCanceledException)
                {
                    LoggingMediator.Log("Initializing fingerprint readers timed out (took longer than 10s).", LogEventType.Information);
                    fingerprintCTS.Dispose();
                }
            });
            fingerprintThread.Start();
        }

        /// <summary>
        /// Same order as the pad worker: the preferred reader first, then the fallback only if the
        /// first did not become Active, then the summary log and closing of unused probes.
        /// </summary>
        private void InitializeFingerPrintReadersThreaded(CancellationToken token)
        {
            LoggingMediator.Log("Initializing finger print readers.", LogEventType.Information);
            CrossmatchFingerPrintReader crossmatch = new CrossmatchFingerPrintReader();
            token.ThrowIfCancellationRequested();
            try
            {
                LoggingMediator.Log("Attempting to initialize Crossmatch fingerprint reader.", LogEventType.Information);
                crossmatch.InitializeDevice();
                LoggingMediator.Log("Crossmatch fingerprint reader is initialized.", LogEventType.Information);
                token.ThrowIfCancellationRequested();
                if (crossmatch.IsConnected())
                {
                    token.ThrowIfCancellationRequested();
                    LoggingMediator.Log("Crossmatch fingerprint reader is connected.  Setting to active and adding to Devices list.", LogEventType.Information);
                    // Active is set before the reader is added because the fallback check and the
                    // close steps read it.
                    crossmatch.Active = true;
                    lock (Devices) this.Devices.Add(crossmatch);
                    // If time runs out at this check, the reader stays listed and open, and the
                    // cleanup below is skipped because the exception leaves the method.
                    token.ThrowIfCancellationRequested();
                }
                else
                {
                    LoggingMediator.Log("Determined that the Crossmatch fingerprint reader is not connected.", LogEventType.Information);
                    token.ThrowIfCancellationRequested();
                }
            }
            catch (Exception ex)
            {
                LoggingMediator.Log("Exception occurred when trying to intialize Crossmatch Fingerprint Reader", ex, LogEventType.Error);
                token.ThrowIfCancellationRequested();
            }
            // Created even when the first reader is active, so that hamster is never null in the
            // checks below.
            HamsterFingerPrintReader hamster = new HamsterFingerPrintReader();
            if (!crossmatch.Active)
            {
                try
                {
                    token.ThrowIfCancellationRequested();
                    LoggingMediator.Log("Attempting to initialize Hamster fingerprint reader.", LogEventType.Information);
                    hamster.InitializeDevice();
                    LoggingMediator.Log("Hamster fingerprint reader initialized.", LogEventType.Information);
                    token.ThrowIfCancellationRequested();
                    // Unlike the first reader, a fallback that is not connected gets no log line
                    // of its own; only the summary below reports it.
                    if (hamster.IsConnected())
                    {
                        token.ThrowIfCancellationRequested();
                        LoggingMediator.Log("Hamster fingerprint reader is connected.  Setting to active and adding to Devices list.", LogEventType.Information);
                        hamster.Active = true;
                        lock (Devices) this.Devices.Add(hamster);
                        token.ThrowIfCancellationRequested();
                    }
                }
                catch (Exception ex)
                {
                    LoggingMediator.Log("Exception occurred when trying to intialize Hamster Finger Print Reader", ex, LogEventType.Error);
                    token.ThrowIfCancellationRequested();
                }
            }
            // A cancellation here skips the summary log and both close steps.
            token.ThrowIfCancellationRequested();
            if (!crossmatch.Active && !hamster.Active)
            {
                LoggingMediator.Log("Unable to connect to and initialize either of our supported finger print readers.", LogEventType.Information);
            }

            if (!crossmatch.Active && !Devices.Contains(crossmatch))
            {
                crossmatch.CloseDevice();
                crossmatch = null;
            }

            if (!hamster.Active && !Devices.Contains(hamster))
            {
                hamster.CloseDevice();
                hamster = null;
            }
        }

        /// <summary>
        /// Unlike InitializeSignaturePads, this does not remove earlier reader entries. Initialize
        /// clears the whole list first, so when called from there the list holds at most one
        /// reader.
        /// </summary>
        public void InitializeFingerPrintReaders()
        {
            LoggingMediator.Log("Initializing finger print readers.", LogEventType.Information);
            CrossmatchFingerPrintReader crossmatch = new CrossmatchFingerPrintReader();
            try
            {
                LoggingMediator.Log("Attempting to initialize Crossmatch fingerprint reader.", LogEventType.Information);
                crossmatch.InitializeDevice();
                LoggingMediator.Log("Crossmatch fingerprint reader is initialized.", LogEventType.Information);
                if (crossmatch.IsConnected())
                {
                    LoggingMediator.Log("Crossmatch fingerprint reader is connected.  Setting to active and adding to Devices list.", LogEventType.Information);
                    crossmatch.Active = true;
                    lock (Devices) this.Devices.Add(crossmatch);
                }
                else
                {
                    LoggingMediator.Log("Determined that the Crossmatch fingerprint reader is not connected.", LogEventType.Information);
                }
            }
            catch (Exception ex)
            {
                LoggingMediator.Log("Exception occurred when trying to intialize Crossmatch Fingerprint Reader", ex, LogEventType.Error);
            }
            var hamster = new HamsterFingerPrintReader();
            if (!crossmatch.Active)
            {
                try
                {
                    LoggingMediator.Log("Attempting to initialize Hamster fingerprint reader.", LogEventType.Information);
                    hamster.InitializeDevice();
                    LoggingMediator.Log("Hamster fingerprint reader initialized.", LogEventType.Information);
                    if (hamster.IsConnected())
                    {
                        LoggingMediator.Log("Hamster fingerprint reader is connected.  Setting to active and adding to Devices list.", LogEventType.Information);
                        hamster.Active = true;
                        lock (Devices) this.Devices.Add(hamster);
                    }
                }
                catch (Exception ex)
                {
                    LoggingMediator.Log("Exception occurred when trying to intialize Hamster Finger Print Reader", ex, LogEventType.Error);
                }
            }

            if (!crossmatch.Active && !hamster.Active)
            {
                LoggingMediator.Log("Unable to connect to and initialize either of our supported finger print readers.", LogEventType.Information);
            }

            // Closes the first reader when it did not become active, including when an exception
            // happened during its setup.
            if (!crossmatch.Active && !Devices.Contains(crossmatch))
            {
                crossmatch.CloseDevice();
                crossmatch = null;
            }

            if (!hamster.Active && !Devices.Contains(hamster))
            {
                hamster.CloseDevice();
                hamster = null;
            }
        }

        /// <summary>
        /// Closes each listed device but leaves it in the list with its Active flag unchanged, so
        /// lookups can still return closed devices. The emptiness check is made before the lock is
        /// taken.
        /// </summary>
        public void CloseDevices()
        {
            if (Devices != null && Devices.Any())
            {
                lock (Devices)
                foreach (var device in Devices)
                {
                    device.CloseDevice();
                }
            }
        }

        /// <summary>
        /// Closes every listed device and then starts threaded detection for each enabled kind,
        /// returning before detection finishes. Each starter removes only entries of its own kind,
        /// so closed devices of a disabled kind stay in the list.
        /// </summary>
        public void ResetDevices()
        {
            if (Devices.Any())
            {
                lock (Devices)
                foreach (var device in this.Devices)
                {
                    device.CloseDevice();
                }
            }
            if (this.UsbSignatureEnabled)
            {
                this.InitializeSignaturePadsThreaded();
            }
            if (this.UsbFingerPrintEnabled)
            {
                this.InitializeFingerPrintReadersThreaded();
            }
        }

        /// <summary>
        /// Returns the shared list itself, so additions by detection threads show through it, and
        /// changes the caller makes affect the manager.
        /// </summary>
        public IList<IDevice> GetAllDevices()
        {
            return this.Devices;
        }

        /// <summary>
        /// Returns the first entry, in list order, that is a T, or default(T) if there is none.
        /// Example: after an unthreaded Initialize with both flags on,
        /// GetDeviceByType&lt;IDevice&gt;() returns the pad, because pads are added before readers.
        /// </summary>
        public T GetDeviceByType<T>()
        {
            lock (Devices) return this.Devices.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Tests only the first T in the list: if that one is not connected, the result is
        /// default(T) even when a later T entry is connected. The cast to IDevice works because
        /// every entry comes from a List&lt;IDevice&gt;.
        /// </summary>
        public T GetConnectedDeviceByType<T>()
        {
            T device = GetDeviceByType<T>();
            if (device != null && ((IDevice)device).IsConnected())
            {
                return device;
            }
            return default(T);
        }

        /// <summary>
        /// The mirror of GetConnectedDeviceByType: it returns the first T only if that device
        /// reports itself not connected.
        /// </summary>
        public T GetUnconnectedDeviceByType<T>()
        {
            T device = GetDeviceByType<T>();
            if (device != null && !((IDevice)device).IsConnected())
            {
                return device;
            }
            return default(T);
        }

        /// <summary>
        /// Deferred: IsConnected runs for each device only when the caller enumerates the result,
        /// against what the list holds at that moment.
        /// </summary>
        public IEnumerable<IDevice> GetConnectedDevices()
        {
            return this.Devices.Where(d => d.IsConnected());
        }

        public IEnumerable<IDevice> GetUnconnectedDevices()
        {
            // Also deferred, so the result reflects the list and connection states at the time it
            // is enumerated.
            return this.Devices.Where(d => !d.IsConnected());
        }

        public IDevice GetDeviceByName(string name)
        {
            // Matches names by exact, case-sensitive string equality and returns the first match,
            // or null when no name matches.
            lock (Devices) return this.Devices.Where(d => d.Name == name).FirstOrDefault();
        }
    }
}
