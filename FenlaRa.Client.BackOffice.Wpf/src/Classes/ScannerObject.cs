/*
 * Holds one shared Scanner and a loop that keeps reading identifiers from it and passes each
 * result to the most recently registered ScannerViewModel. InitializeScanner clears the stop flag
 * and creates a new Scanner when none exists or the current one did not initialize. It then starts
 * ActivateScanner, which awaits a read, waits half a second, notifies the view model and calls
 * itself again. CloseScanner ends the loop by clearing the view model list, setting CancelRequest
 * and raising the stop flag. The customer edit and scan collections are only added to and removed
 * from in this class.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    #region Using Directives

    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using CODE.Framework.Wpf.Mvvm;
    using Helpers;
    using Models.Customer;
    using ScannerUtility;

    #endregion

    public static class ScannerObject
    {
        /// <summary>
        /// Set by CloseScanner and cleared by InitializeScanner. ActivateScanner checks it before
        /// each read, which is how the loop stops.
        /// </summary>
        private static bool _stopScanning;
        public static readonly ObservableCollection<CustomerEditViewModel> CEditViewModelCollection;
        public static readonly ObservableCollection<CustomerScanViewModel> CScanViewModelCollection;
        public static readonly ObservableCollection<ScannerViewModel> ViewModelCollection;

        /// <summary>
        /// ScannerInitialized, NotyifyCurrentViewModel, CloseScanner and ActivateScanner all read
        /// members of it, so InitializeScanner must run first.
        /// </summary>
        public static Scanner Scan;

        static ScannerObject()
        {
            CEditViewModelCollection = new ObservableCollection<CustomerEditViewModel>();
            CScanViewModelCollection = new ObservableCollection<CustomerScanViewModel>();
            ViewModelCollection = new ObservableCollection<ScannerViewModel>();
        }

        public static bool ScannerInitialized
        {
            get { return Scan.Initialized.Success; }
        }

        public static Scanner InitializeScanner()
        {
            _stopScanning = false;
            // A scanner that initialized is reused, and one that failed is replaced with a fresh
            // attempt.
            if (Scan == null || !ScannerInitialized)
            {
                Scan = new Scanner(new ScannerInitializationRequest());
            }

            // ActivateScanner is async void, so this returns once the first read is pending or the
            // loop has exited, without waiting for a scan.
            ActivateScanner();

            return Scan;
        }

        #region Scan Customer AddEdit View Model

        public static void AddViewModel(CustomerEditViewModel viewModel)
        {
            CEditViewModelCollection.Add(viewModel);
        }

        public static void RemoveViewModel(CustomerEditViewModel viewModel)
        {
            CEditViewModelCollection.Remove(viewModel);
        }

        #endregion

        #region Customer AddEdit View API Methods

        public static void AddViewModel(CustomerScanViewModel viewModel)
        {
            CScanViewModelCollection.Add(viewModel);
        }

        public static void RemoveViewModel(CustomerScanViewModel viewModel)
        {
            CScanViewModelCollection.Remove(viewModel);
        }

        #endregion

        #region Scan General Methods

        /// <param name="viewModel"></param>
        public static void AddViewModel(ScannerViewModel viewModel)
        {
            ViewModelCollection.Add(viewModel);
        }

        /// <param name="viewModel"></param>
        public static void RemoveViewModel(ScannerViewModel viewModel)
        {
            ViewModelCollection.Remove(viewModel);
        }

        /// <summary>
        /// Only the last-added ScannerViewModel receives results, so the most recently registered
        /// view gets the input. When the failure text contains "busy" in any letter case, the
        /// result is not passed on and CancelRequest is cleared instead.
        /// </summary>
        public static void NotyifyCurrentViewModel(GetIdentifierInformationResponse response)
        {
            if (!ViewModelCollection.Any())
            {
                return;
            }

            var model = ViewModelCollection.Last();

            var isMachineBusy = response.FailureInformation.ToLowerInvariant().Contains("busy");

            if (model != null && !isMachineBusy)
            {
                model.GetScanInput(response);
            }
            else if (isMachineBusy)
            {
                Scan.CancelRequest = false;
            }
        }

        /// <summary>
        /// Clears only the ScannerViewModel registrations and leaves the customer collections
        /// untouched. Returns false only if one of the steps throws.
        /// </summary>
        public static bool CloseScanner()
        {
            try
            {
                ViewModelCollection.Clear();
                Scan.CancelRequest = true;
                _stopScanning = true;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Each pass awaits one read and then starts the next pass itself, so only one read is
        /// pending at a time. Success and most failures notify the view model after a 500 ms pause.
        /// A failure reported as "CancelRequest" ends the loop without notifying anyone.
        /// </summary>
        public static async void ActivateScanner()
        {
            if (_stopScanning)
            {
                return;
            }

            //if the scanner failed to initialize, get out of here
            if (!Scan.Initialized.Success)
            {
                StatusMessageHelper.Show(Scan.Initialized.FailureInformation);
                return;
            }

            // Cleared before every read so that a cancel left over from an earlier pass does not
            // abort this one.
            Scan.CancelRequest = false;
            // Auto-detects the document. The state setting is sent only when it is non-empty and
            // is null otherwise.
            var response = await Scan.GetIdentifierInformation(new GetIdentifierInformationRequest { AutoDetect = true, StateId = 0, RegionId = 0, AutoState = string.IsNullOrEmpty(ComputerSettings.OcrScannerState) ? null : ComputerSettings.OcrScannerState });

            if (response.Success)
            {
                await Task.Delay(500);
                NotyifyCurrentViewModel(response);

                // Not awaited, so this pass ends while the next pass starts its read.
                ActivateScanner();
            }
            else
            {
                if (response.FailureInformation != "CancelRequest")
                {
                    await Task.Delay(500);
                    NotyifyCurrentViewModel(response);

                    ActivateScanner();
                    return;
                }

                // Runs only when the read was cancelled, so no newly started read is affected.
                if (Scan != null) Scan.CancelRequest = true;

            }
        }

        #endregion
    }
}
