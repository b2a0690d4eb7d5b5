/*
 * Fetches the customer lookup lists and the identification face image from the back-office service
 * and pushes them into this view model's bindable lists and image properties. Each service call
 * goes through ServiceHelper.Call, and a missing or wrongly typed reply is replaced by
 * PopulateNullResponse, so callers can read Success without a null check and show an error box
 * when it is false. LoadComboLists and LoadFaceImage run the blocking call inside Task.Run and
 * await it, while LoadListForScannerViewModel calls on the current thread. The tab flags re-run
 * InvalidateAllActions, and adding a certificate first forces a save, then wires callbacks that
 * refresh certificates and detach or reattach the OCR scanner.
 */
using System;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public partial class CustomerEditViewModel : Classes.ScannerViewModel, Classes.Abstract.IVisitable<Classes.Abstract.IGovernmentReportValidationVisitor>
    {
        /// <summary>
        /// Declared async void, so callers cannot await it or observe its completion. Code after
        /// the await resumes on the caller's context, which lets the image properties be set from
        /// the UI thread when it is started there.
        /// </summary>
        private async void LoadFaceImage(Guid customerId)
        {
            var response = await GetIdentificationFaceImage(new GetIdentificationFaceImageRequest {CustomerId = customerId});
            if (response.Success)
            {
                // A successful reply with no image information only collapses the image area.
                // CustomerFaceImage keeps whatever value it had before.
                if (response.ImageInformation != null)
                {
                    // The raw image bytes from the reply are turned into a bitmap by the shared
                    // helper before the image area is made visible.
                    CustomerFaceImage = Classes.Helper.GetBitmapImageFromByteArray(response.ImageInformation.Image);
                    FaceImageVisible = System.Windows.Visibility.Visible;
                }
                else
                    FaceImageVisible = System.Windows.Visibility.Collapsed;
            }
            else
            {
                // On failure only the message is shown. FaceImageVisible and CustomerFaceImage
                // stay as they were.
                Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation, "Error Loading Face Image");
            }
        }

        /// <summary>
        /// Wraps the synchronous service call in Task.Run so the awaiting caller is not blocked
        /// while the request runs.
        /// </summary>
        private System.Threading.Tasks.Task<GetIdentificationFaceImageResponse> GetIdentificationFaceImage(GetIdentificationFaceImageRequest request)
        {
            // The false argument is passed through to ServiceHelper.Call unchanged. The as cast
            // turns a null reply, or a reply of another type, into null, and the ?? then
            // substitutes PopulateNullResponse's object.
            return System.Threading.Tasks.Task.Run(() => new Classes.ServiceHelper().Call<IBackOfficeService>(service => service.GetIdentificationFaceImage(request), false) as GetIdentificationFaceImageResponse ?? Classes.ServiceHelper.PopulateNullResponse<GetIdentificationFaceImageResponse>());
        }

        /// <summary>
        /// Unlike the other fetch helpers this one is static and synchronous, so the calling thread
        /// waits for the service reply.
        /// </summary>
        private static GetCustomerComboListsForScannerResponse GetCustomerComboListsForScanner(GetCustomerComboListsForScannerRequest request)
        {
            return new Classes.ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerComboListsForScanner(request), false) as GetCustomerComboListsForScannerResponse ?? Classes.ServiceHelper.PopulateNullResponse<GetCustomerComboListsForScannerResponse>();
        }
        /// <summary>
        /// Reloads only the gender, race, hair color and eye color lists for scanner use. Entries
        /// keep the service's order and are not sorted, unlike LoadComboLists.
        /// </summary>
        public void LoadListForScannerViewModel()
        {
            var ds = GetCustomerComboListsForScanner(new GetCustomerComboListsForScannerRequest());
            if (ds.Success)
            {
                // Clearing happens only after a successful reply, so repeated calls replace the
                // entries instead of appending to them. On failure the old entries remain.
                GenderList.Clear();
                RaceList.Clear();
                HairColorList.Clear();
                EyeColorList.Clear();


                // Each lookup item is copied into a new UserDefinedComboListViewModel carrying
                // just its Id and CodeValue. The same pattern is used for the other three lists.
                foreach (var lengthType in ds.Genders)
                {
                    GenderList.Add(new UserDefinedComboListViewModel
                    {
                        Id = lengthType.Id,
                        CodeValue = lengthType.CodeValue
                    });
                }
                foreach (var lengthType in ds.Races)
                {
                    RaceList.Add(new UserDefinedComboListViewModel
                    {
                        Id = lengthType.Id,
                        CodeValue = lengthType.CodeValue
                    });
                }
                foreach (var lengthType in ds.HairColors)
                {
                    HairColorList.Add(new UserDefinedComboListViewModel
                    {
                        Id = lengthType.Id,
                        CodeValue = lengthType.CodeValue
                    });
                }
                foreach (var lengthType in ds.EyeColors)
                {
                    EyeColorList.Add(new UserDefinedComboListViewModel
                    {
                        Id = lengthType.Id,
                        CodeValue = lengthType.CodeValue
                    });
                }
            }
            else
            {
                // On failure no list is touched, and the error box is shown without a caption.
                Classes.Helpers.MessageBoxHelper.ShowError(ds.FailureInformation);
            }
        }

        private System.Threading.Tasks.Task<GetCustomerComboListsResponse> GetCustomerComboLists(GetCustomerComboListsRequest request)
        {
            return System.Threading.Tasks.Task.Run(() => new Classes.ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerComboLists(request), false) as GetCustomerComboListsResponse ?? Classes.ServiceHelper.PopulateNullResponse<GetCustomerComboListsResponse>());
        }
        /// <summary>
        /// Fills every customer lookup list in one service round trip. None of the lists is cleared
        /// first, so a second call adds each entry again after the existing ones.
        /// </summary>
        public async void LoadComboLists()
        {
            // The request is scoped to the current yard through YardOptions.YardId.
            var ds = await GetCustomerComboLists(new GetCustomerComboListsRequest { YardId = Classes.YardOptions.YardId});
            if (ds.Success)
            {
                // Most lists are sorted by CodeValue with the default string comparer before they
                // are added. For example, "Passport" and "Driver License" end up with "Driver
                // License" first.
                foreach (var emailType in ds.IdTypes.OrderBy(o => o.CodeValue))
                {
                    IdTypeList.Add(new UserDefinedComboListViewModel
                    {
                        Id = emailType.Id,
                        CodeValue = emailType.CodeValue
                    });
                }
          
                foreach (var emailType in ds.Genders.OrderBy(o => o.CodeValue))
                {
                    GenderList.Add(new UserDefinedComboListViewModel
                    {
                        Id = emailType.Id,
                        CodeValue = emailType.CodeValue
                    });
                }
                foreach (var emailType in ds.Races.OrderBy(o => o.CodeValue))
                {
                    RaceList.Add(new UserDefinedComboListViewModel
                    {
                        Id = emailType.Id,
                        CodeValue = emailType.CodeValue
                    });
                }
                foreach (var emailType in ds.HairColors.OrderBy(o => o.CodeValue))
                {
                    HairColorList.Add(new UserDefinedComboListViewModel
                    {
                        Id = emailType.Id,
                        CodeValue = emailType.CodeValue
                    });
                }
                foreach (var emailType in ds.EyeColors.OrderBy(o => o.CodeValue))
                {
                    EyeColorList.Add(new UserDefinedComboListViewModel
                    {
                        Id = emailType.Id,
                        CodeValue = emailType.CodeValue
                    });
                }
                foreach (var vehicleBody in ds.CustomerIndustry.OrderBy(o => o.CodeValue))
                {
                    CustomerIndustryList.Add(new UserDefinedComboListViewModel
                        {
                            Id = vehicleBody.Id,
                            CodeValue = vehicleBody.CodeValue
                        });
                }
                foreach (var vehicleBody in ds.Accounts.OrderBy(o => o.CodeValue))
                {
                    AccountList.Add(new UserDefinedComboListViewModel
                        {
                            Id = vehicleBody.Id,
                            CodeValue = vehicleBody.CodeValue
                        });
                }
                foreach (var vehicleBody in ds.AccountManagers.OrderBy(o => o.CodeValue))
                {
                    AccountManagerList.Add(new UserDefinedComboListViewModel
                        {
                            Id = vehicleBody.Id,
                            CodeValue = vehicleBody.CodeValue
                        });
                }
                foreach (var vehicleBody in ds.PaymentTerms.OrderBy(o => o.CodeValue))
                {
                    PayTermList.Add(new UserDefinedComboListViewModel
                    {
                        Id = vehicleBody.Id,
                        CodeValue = vehicleBody.CodeValue
                    });
                }
                // Reward levels are added as the service objects themselves, in the service's
                // order, with no wrapping or sorting.
                foreach (var emailType in ds.RewardLevelList)
                {
                    RewardLevelList.Add(emailType);
                }
                // Special prices sort by Name, and Name is copied into CodeValue so they fit the
                // same combo item type as the other lookups. The sell list below follows the same
                // rule.
                foreach (var emailType in ds.BuySpecialPrices.OrderBy(o => o.Name))
                {
                    BuySpecialPriceList.Add(new UserDefinedComboListViewModel
                        {
                            Id = emailType.Id,
                            CodeValue = emailType.Name
                        });
                }
                foreach (var vehicleBody in ds.BillingTerms.OrderBy(o => o.CodeValue))
                {
                    BillingTermsList.Add(new UserDefinedComboListViewModel
                    {
                        Id = vehicleBody.Id,
                        CodeValue = vehicleBody.CodeValue
                    });
                }
                foreach (var vehicleBody in ds.Brokers.OrderBy(o => o.CodeValue))
                {
                    BrokerList.Add(new UserDefinedComboListViewModel
                    {
                        Id = vehicleBody.Id,
                        CodeValue = vehicleBody.CodeValue
                    });
                }
                foreach (var emailType in ds.SellSpecialPrices.OrderBy(o => o.Name))
                {
                    SellSpecialPriceList.Add(new UserDefinedComboListViewModel
                    {
                        Id = emailType.Id,
                        CodeValue = emailType.Name
                    });
                }
                foreach (var emailType in ds.AddressTypes.OrderBy(o => o.CodeValue))
                {
                    AddressTypeList.Add(new UserDefinedComboListViewModel
                    {
                        Id = emailType.Id,
                        CodeValue = emailType.CodeValue
                    });
                }
                foreach (var vehicleBody in ds.ContactRoles.OrderBy(o => o.CodeValue))
                {
                    ContactRoleList.Add(new UserDefinedComboListViewModel
                    {
                        Id = vehicleBody.Id,
                        CodeValue = vehicleBody.CodeValue
                    });
                }
                foreach (var emailType in ds.ContactTypes.OrderBy(o => o.CodeValue))
                {
                    ContactTypeList.Add(new UserDefinedComboListViewModel
                    {
                        Id = emailType.Id,
                        CodeValue = emailType.CodeValue
                    });
                }
                foreach (var vehicleBody in ds.VehicleColors.OrderBy(o => o.CodeValue))
                {
                    VehicleColorList.Add(new UserDefinedComboListViewModel
                    {
                        Id = vehicleBody.Id,
                        CodeValue = vehicleBody.CodeValue
                    });
                }
                // Makes and models use their own item types, sorted by Make and Model rather than
                // by CodeValue.
                foreach (var vehicleMake in ds.VehicleMakes.OrderBy(o => o.Make))
                {
                    VehicleMakeList.Add(new VehicleMakeComboListViewModel
                    {
                        Id = vehicleMake.Id,
                        Make = vehicleMake.Make
                    });
                }
                foreach (var vehicleModel in ds.VehicleModels.OrderBy(o => o.Model))
                {
                    // Each model keeps VehicleMakeId, which links it to its make in
                    // VehicleMakeList.
                    VehicleModelList.Add(new VehicleModelComboListViewModel
                    {
                        Id = vehicleModel.Id,
                        Model = vehicleModel.Model,
                        VehicleMakeId = vehicleModel.VehicleMakeId
                    });
                }
                foreach (var vehicleBody in ds.VehicleBodyStyles.OrderBy(o => o.CodeValue))
                {
                    VehicleBodyList.Add(new UserDefinedComboListViewModel
                    {
                        Id = vehicleBody.Id,
                        CodeValue = vehicleBody.CodeValue
                    });
                }
                // Receivable accounts from the reply are what fill GeneralLedgerList.
                foreach (var generalLedger in ds.ReceivableAccounts.OrderBy(o => o.CodeValue))
                {
                    GeneralLedgerList.Add(new UserDefinedComboListViewModel
                    {
                        Id = generalLedger.Id,
                        CodeValue = generalLedger.CodeValue
                    });
                }
                // Sales taxes and tax types are added as the service objects, sorted by TaxName
                // and Name respectively.
                foreach (var salesTax in ds.SalesTaxList.OrderBy(o => o.TaxName))
                {
                    AvailableTaxList.Add(salesTax);
                }
                foreach (var salesTaxType in ds.SalesTaxTypeList.OrderBy(o => o.Name))
                {
                    SalesTaxTypesList.Add(salesTaxType);
                }

                // A first entry with a null Id and an empty ReportDescription gives the tax code
                // combo a "no tax code" choice. Its CodeValue is left unset.
                TaxCodeList.Add(new UserDefinedNullableComboListViewModel {Id = null, ReportDescription = ""});
                // Tax codes keep the service's order, after the blank entry, and also carry
                // ReportDescription.
                foreach (var emailType in ds.TaxCodeList)
                {
                    TaxCodeList.Add(new UserDefinedNullableComboListViewModel
                    {
                        Id = emailType.Id,
                        CodeValue = emailType.CodeValue,
                        ReportDescription = emailType.ReportDescription
                    });
                }
                // Yards are sorted by Name and become the choices for the home yard.
                foreach (var yardList in ds.YardList.OrderBy(o => o.Name))
                {
                    HomeYardList.Add(new Shared.YardListDataViewModel
                        {
                            Id = yardList.Id,
                            Name = yardList.Name
                        });
                }

            }
            else
            {
                // On failure nothing is added to any list.
                Classes.Helpers.MessageBoxHelper.ShowError(ds.FailureInformation, "Error Loading Combo Lists");
            }
        }

        /// <summary>
        /// Every assignment calls InvalidateAllActions, even when the value does not change. No
        /// property-change notification is raised from this setter.
        /// </summary>
        public bool OnOtherTab
        {
            get { return _onOtherTab; }
            set
            {
                _onOtherTab = value;
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Same pattern as OnOtherTab: every assignment stores the flag and calls
        /// InvalidateAllActions.
        /// </summary>
        public bool OnApprovalTab
        {
            get { return _onApprovalTab; }
            set
            {
                _onApprovalTab = value;
                InvalidateAllActions();
            }
        }


        /// <summary>
        /// A certificate can only be added for a saved customer. Otherwise this method hands itself
        /// to InitiateSaveProcess as the action to run and returns without adding anything.
        /// </summary>
        private void AddCertificate()
        {
            if (!IsSaved)
            {
                InitiateSaveProcess(AddCertificate);
                return;
            }
            // The new certificate gets this customer's Id and three callbacks. Through them it can
            // refresh the certificate lists and release or reclaim the OCR scanner.
            var cert = new Certificate.CertificateListDataViewModel(CertificateTypeCollection, true)
                           {
                               CustomerId = Id,
                               Refresh = RefreshCertificates,
                               ClearScanner = ClearScanner,
                               ReloadScanner = ReloadScanner
                           };
            // LoadType is called once the properties from the initializer are set, before the item
            // is added to the collection.
            cert.LoadType();
            
            // Inserting at index 0 puts the new certificate at the top of the list. NotifyChanged
            // then raises a change for the collection property.
            CertificateCollection.Insert(0, cert);
            NotifyChanged("CertificateCollection");
        }
        /// <summary>
        /// Re-registers this view model with the shared scanner object. It does nothing when the
        /// OCR scanner is disabled on this computer.
        /// </summary>
        private void ReloadScanner()
        {
            if (!Classes.ComputerSettings.OcrScannerEnabled)
                return;
            Classes.ScannerObject.AddViewModel(this);
            // This passes the same object again, typed as ScannerViewModel. That gives a different
            // outcome from the line above only if AddViewModel has overloads chosen by static
            // type.
            Classes.ScannerObject.AddViewModel((Classes.ScannerViewModel)this);
        }
        /// <summary>
        /// Closes the shared scanner before unregistering this view model. Both steps are skipped
        /// when the OCR scanner is disabled.
        /// </summary>
        private void ClearScanner()
        {
            if (!Classes.ComputerSettings.OcrScannerEnabled)
                return;
            Classes.ScannerObject.CloseScanner();
            Classes.ScannerObject.RemoveViewModel(this);
        }

        /// <summary>
        /// Reloads the certificate lists for the current customer. It then copies the customer
        /// update info returned by the helper onto this view model's properties through the Mapper,
        /// and finally raises NotifyChanged.
        /// </summary>
        private void RefreshCertificates()
        {
            LoadCertificateLists(CustomerId == Id ? CustomerId : Id);
            CODE.Framework.Core.Utilities.Mapper.Map(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetCustomerUpdateListInfo(CustomerId == Id ? CustomerId : Id), this);
            NotifyChanged("");
        }
    }
}
