/*
 * Holds the save and delete flow of the customer edit view model, plus the reset of every field
 * when a new customer is started. A save begins at InitiateSaveProcess and passes through a chain
 * of steps: an expired-ID prompt, a duplicate check for new customers, validation of address types
 * and template-required fields, reconciling check (payment) data with contact data, and finally
 * SaveImplementation, which sends the request through AsyncWorker. Each step that shows a Yes/No
 * question returns at once and carries the chain on inside the answer callback, so answering No
 * simply ends the save. The callback given to InitiateSaveProcess is kept in _callback until
 * SaveComplete runs it or closes the view. Delete requests go through the same AsyncWorker and
 * service-call pattern.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Certificate;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security.Information;
using FenlaRa.MiddleTier;
using ValueType = FenlaRa.Service.Contracts.BackOffice.SpecialPriceType;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public partial class CustomerEditViewModel : ScannerViewModel, IVisitable<IGovernmentReportValidationVisitor>
    {

        /// <summary>
        /// Resets every bound property to its blank or default state for a brand-new customer.
        /// Yard-specific defaults come from YardOptions, and the current user is recorded as
        /// creator.
        /// </summary>
        private void LoadDefaults()
        {

            NumberOfUsages = 0;

            // Id must be assigned before BillToId and PayToId further down, because both copy it
            // so a new customer bills and pays itself.
            Id = Guid.NewGuid();
            CustomerNumber = string.Empty;
            Company = string.Empty;
            Attention = string.Empty;

            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            County = string.Empty;
            Country = string.Empty;


            BarCode = string.Empty;
            FirstName = string.Empty;
            MiddleName = string.Empty;
            LastName = string.Empty;
            Suffix = string.Empty;
            Phone = string.Empty;
            Extension = string.Empty;
            Fax = string.Empty;



            IdTypeUdlvId = null;
            IdNumber = string.Empty;
            IdState = string.Empty;
            IdExpires = null;
            IdMarks = string.Empty;

            // Loads a placeholder image from the application's resources through a WPF pack URI,
            // so the ID image is never empty for a new customer.
            IdImage = new BitmapImage(new Uri("pack://application:,,,/Images/NoIdImage.png"));

            BuyFrom = true;
            SellTo = false;
            FreightCarrier = false;
            PayTo = false;
            Height = string.Empty;
            Weight = string.Empty;
            BirthDate = null;
            GenderUdlvId = null;
            RaceUdlvId = null;
            HairColorUdlvId = null;
            EyeColorUdlvId = null;

            IsRelated = false;
            CertificateNumber = string.Empty;
            CertificateExpiration = null;

            AcctCustomerNumber = string.Empty;
            ApUdlvId = null;
            ArUdlvId = null;
            BillingTermsId = null;
            BillToId = Id;
            BrokerUdlvId = null;
            SellSalesTaxGst = false;
            SellSalesTaxPst = false;
            CurrencyId = YardOptions.CurrencyId;
            FederalIdNumber = string.Empty;
            SellSalesTaxGstAmount = 0;
            SellSalesTaxPstAmount = 0;
            AccountUdlvId = null;
            AccountManagerUdlvId = null;
            PayTermsId = null;
            PayToId = Id;

            CheckPayTo = string.Empty;
            CheckName = string.Empty;
            CheckAddress1 = string.Empty;
            CheckAddress2 = string.Empty;
            CheckCity = string.Empty;
            CheckState = string.Empty;
            CheckZip = string.Empty;
            CheckAccountNumber = string.Empty;
            CheckRoutingNumber = string.Empty;
            // The yard's default payment method is stored as a number and is cast to the
            // PaymentMethod enum here.
            PaymentMethodId = (PaymentMethod)YardOptions.DefaultPayMethodType;
            EmployerName = string.Empty;
            EmployerAddress1 = string.Empty;
            EmployerAddress2 = string.Empty;
            EmployerCity = string.Empty;
            EmployerState = string.Empty;
            EmployerZip = string.Empty;
            EmployerPhone = string.Empty;

            ExemptCity = false;
            ExemptPayLimit = false;
            ExemptState = false;
            ExtraTicketPriced = 0;
            ExtraTicketUnpriced = 0;
            AwardLevel = 0;
            AwardBalance = 0;

            BuySalesTaxGst = false;
            BuySalesTaxPst = false;
            ShowPriceOnTicket = true;
            SpecialPricingBased = string.Empty;
            Note = string.Empty;
            LastActive = null;
            // Both timestamps use local time from DateTime.Now.
            LastModifiedDate = DateTime.Now;
            CreatedByUserName = FenlaRaPrincipal.CurrentUserName;
            CreatedByUserId = FenlaRaPrincipal.CurrentUserId;
            CreatedDate = DateTime.Now;

            IsNewCustomer = true;
            HomeYardId = YardOptions.YardId;
            CreatedInYardId = YardOptions.YardId;

            IsDisabled = false;
            IsActive = true;
            AccountingTransferCustomer = false;

            // Picks the first account type whose CodeValue contains "retail" in any casing, e.g.
            // "Retail Walk-in". If none matches, AccountUdlvId stays null as set above.
            var retailAccountType = AccountList.FirstOrDefault(x => x.CodeValue.ToLower().Contains("retail"));
            if (retailAccountType != null)
            {
                AccountUdlvId = retailAccountType.Id;
                // Raises the change notification for AccountUdlvId by name so bindings show the
                // retail account type.
                NotifyChanged("AccountUdlvId");
            }


        }

        /// <summary>
        /// Wraps the service call. An "as" cast yields null when the reply is missing or of another
        /// type, and that case is replaced by PopulateNullResponse so callers can read Success
        /// without a null check.
        /// </summary>
        private static CheckForDuplicateCustomerResponse CheckForDuplicateCustomer(CheckForDuplicateCustomerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.CheckForDuplicateCustomer(request)) as CheckForDuplicateCustomerResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<CheckForDuplicateCustomerResponse>();

            return response;
        }

        /// <summary>
        /// Entry point of a save. The callback is stored in _callback and run later by
        /// SaveComplete; when it is null, SaveComplete closes the view instead. If the user answers
        /// No to the expired-ID question, nothing is saved and _callback stays stored.
        /// </summary>
        void InitiateSaveProcess(Action savecallback = null)
        {
            _callback = savecallback;
            if (IdHasExpired())
            {
                MessageBoxHelper.ShowQuestion("Id is expired. Proceed with save anyway?", "Id Expired", MessageBoxButtons.YesNo, result =>
                {
                    if (result.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        CheckForDuplicateCustomer();
                    }
                });
            }
            else
            {
                CheckForDuplicateCustomer();
            }
        }

        /// <summary>
        /// Compares dates only, so an ID expiring today is not expired. Example: IdExpires
        /// yesterday at 15:00 gives a date before DateTime.Today and returns true; today at 00:00
        /// returns false; null returns false.
        /// </summary>
        private bool IdHasExpired()
        {
            if (IdExpires != null)
            {
                if (IdExpires.Value.Date < DateTime.Today)
                {
                    return true;
                }
            }
            return false;
        }

        void CheckForDuplicateCustomer()
        {
            // Existing customers skip the duplicate check and go straight to validation and
            // saving.
            if (IsNewCustomer == false)
            {
                Save();
                return;
            }
            // The duplicate query needs both IdNumber and IdState and runs only while
            // DuplicatesChecked is false; otherwise the save proceeds without checking.
            if (string.IsNullOrEmpty(IdNumber) == false && string.IsNullOrEmpty(IdState) == false && DuplicatesChecked == false)
            {
                var request = new CheckForDuplicateCustomerRequest { IdNumber = IdNumber, IdState = IdState };
                var response = CheckForDuplicateCustomer(request);
                if (response.Success)
                {
                    if (response.IsDuplicate == false)
                    {
                        Save();
                    }
                    else
                    {
                        // A snapshot of the customer being edited, passed to the duplicate list so
                        // the user can compare it with the matching records.
                        var customerInfo = new CustomerListDataViewModel
                        {
                            Id = Id,
                            Company = Company,
                            FirstName = FirstName,
                            MiddleName = MiddleName,
                            LastName = LastName,
                            Address1 = Address1,
                            Address2 = Address2,
                            City = City,
                            State = State,
                            Zip = Zip,
                            Phone = Phone,
                            Extension = Extension,
                            CustomerNumber = CustomerNumber
                        };
                        GetDuplicateInput(response, customerInfo);
                    }
                }
                else
                {
                    // A failed duplicate query shows the error and stops the save; nothing is
                    // written.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }
            else
            {
                Save();
            }

        }

        /// <summary>
        /// Gets duplicate input from user as to whether to save as duplicate of existing customer or not.
        /// </summary>
        private void GetDuplicateInput(CheckForDuplicateCustomerResponse response, CustomerListDataViewModel cust)
        {

            // Opens the Customer/ListDuplicates view with the matching customer ids and the
            // snapshot. The save does not continue here but in GetDuplicateInputClosed once that
            // view closes.
            ViewResultEventSinks sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetDuplicateInputClosed;
            Controller.Action("Customer", "ListDuplicates",
                              new { param1 = response.CustomerIdList, param2 = cust }, sinks);
        }

        void GetDuplicateInputClosed(object sender, ViewResultEventArgs args)
        {
            // If the closed view's model is not a CustomerDuplicateListViewModel, the method
            // returns: nothing is saved and this view stays open.
            var model = args.ViewResult.Model as CustomerDuplicateListViewModel;

            if (model == null) return;

            if (model.ContinueSave)
            {
                Save();
            }
            else
            {
                // Choosing not to continue closes this edit view without saving.
                Controller.CloseViewForModel(this);
            }

        }

        /// <summary>
        /// Runs the validation step of the save chain before the check-data step. Every path that
        /// passes ends in ValidateCheckData; a missing address type stops the save outright.
        /// </summary>
        private void Save()
        {
            #region Validation

            if (AddressCollection.ToList().Any(itm => itm.AddressTypeUdlvId == Guid.Empty))
            {
                MessageBoxHelper.Show("Some of your addresses do not contain an address type. " +
                    "Please ensure all addresses have a type.");
                return;
            }

            // The requirements template is chosen by the customer's account type. Without a
            // template, no required-field checks apply.
            var template = Templates.FirstOrDefault(t => t.CustomerTypeUdlvId == AccountUdlvId);
            if (template == null)
            {
                ValidateCheckData();
            }
            else
            {
                if (template.Fields.Any(f => f.IsRequired))
                {
                    foreach (var field in template.Fields.Where(f => f.IsRequired))
                    {
                        // Each required field is looked up by name as a public property of the
                        // runtime type; a name with no matching property is skipped rather than
                        // treated as missing.
                        var propInfo = GetType().GetProperty(field.FieldName);
                        if (propInfo != null)
                        {
                            var fieldValue = propInfo.GetValue(this, null);
                            // A value counts as missing when it is null or its text form is empty.
                            // An empty string or a null date fails, while Guid.Empty prints as a
                            // string of zeros and so passes.
                            if (fieldValue == null || string.IsNullOrEmpty(fieldValue.ToStringSafe()))
                            {
                                MessageBoxHelper.ShowQuestion("You are missing some customer requirements (highlighted in yellow). " +
                                    "Proceed with save anyway?", "Customer Requirements", MessageBoxButtons.YesNo, r =>
                                    {
                                        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                        {
                                            ValidateCheckData();
                                        }
                                    });
                                // Returning here means only one prompt is shown, for the first
                                // missing field; the remaining fields are not checked, and the
                                // save continues only through a Yes answer.
                                return;
                            }
                        }
                    }
                    ValidateCheckData();
                }
                else
                {
                    ValidateCheckData();
                }
            }

            #endregion

        }

        private void ValidateCheckData()
        {
            //If there is no check info, copy contact data to check data info
            if (UpdateBlankCheckInfo() == false)
            {
                //if check data exists but was not update, copy over any changes
                UpdateExistingCheckInfo();
            }
            else
            {
                //no need to update, proceed with save
                SaveImplementation();
            }
        }

        /// <summary>
        /// Fills blank check fields from contact fields, in groups: pay-to and name only when both
        /// are empty, the two address lines only when both are empty, and city, state and zip each
        /// on its own. Fields are compared with "" exactly, so a null value counts as filled.
        /// Returns true when any group was filled. Example: Company "", FirstName "Ann", MiddleName
        /// "", LastName "Lee" gives CheckPayTo "Ann  Lee" with two spaces.
        /// </summary>
        private bool UpdateBlankCheckInfo()
        {
            var anyEmpty = false;
            if (CheckPayTo == "" && CheckName == "")
            {
                CheckPayTo = string.IsNullOrEmpty(Company)
                                 ? FirstName + " " + MiddleName + " " + LastName
                                 : Company;
                CheckName = FirstName + " " + MiddleName + " " + LastName;
                anyEmpty = true;
            }

            if (CheckAddress1 == "" && CheckAddress2 == "")
            {
                CheckAddress1 = Address1;
                CheckAddress2 = Address2;
                anyEmpty = true;
            }
            if (CheckCity == "")
            {
                CheckCity = City;
                anyEmpty = true;
            }
            if (CheckState == "")
            {
                CheckState = State;
                anyEmpty = true;
            }
            if (CheckZip == "")
            {
                CheckZip = Zip;
                anyEmpty = true;
            }
            return anyEmpty;
        }

        /// <summary>
        /// Used when no check field was blank. Maps the current state into _newCustomerContactData
        /// and compares it with _oldCustomerContactData. When they differ and an old snapshot
        /// exists, it also compares the contact data with the current check address and asks
        /// whether to copy the contact data over; either answer then saves.
        /// </summary>
        private void UpdateExistingCheckInfo()
        {
            _newCustomerContactData = new CustomerListDataViewModel();
            // Mapper copies the view model's matching properties into the fresh snapshot, so the
            // comparer sees the values as they are now.
            Mapper.Map(this, _newCustomerContactData);

            var comparer = new CustomerCheckInfoEditComparer();

            if (comparer.Equals(_newCustomerContactData, _oldCustomerContactData) == false && _oldCustomerContactData != null)
            {

                // Holds only Id and the check address fields in the same type as the contact
                // snapshot, so the same comparer can set check data against contact data.
                var newCustomerCheckData = new CustomerListDataViewModel
                    {
                        Id = Id,
                        Address1 = CheckAddress1,
                        Address2 = CheckAddress2,
                        City = CheckCity,
                        State = CheckState,
                        Zip = CheckZip
                    };


                //Setting certain elements blank so that we can compare old check data with new contact data
                _oldCustomerContactData.FirstName = "";
                _oldCustomerContactData.MiddleName = "";
                _oldCustomerContactData.LastName = "";
                _oldCustomerContactData.Company = "";

                if (comparer.Equals(_newCustomerContactData, newCustomerCheckData) == false)
                {
                    MessageBoxHelper.ShowQuestion("Customer contact data has been edited. Would you like to update check information to match?",
                        "Update Check Info", MessageBoxButtons.YesNo, r =>
                        {
                            if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                            {
                                CopyAddressToCheckImplementation();
                                SaveImplementation();
                            }
                            else
                            {
                                SaveImplementation();
                            }
                        });
                    // Returning keeps the SaveImplementation call below from running; the save
                    // continues once, inside the prompt callback.
                    return;
                }
            }
            SaveImplementation();
        }

        /// <summary>
        /// Overwrites check data from contact data only after the user confirms. It does not save.
        /// </summary>
        private void CopyAddressToCheck()
        {
            MessageBoxHelper.ShowQuestion("You are about to overwrite any existing Check information. Proceed?", "Update Check Info", MessageBoxButtons.YesNo, r =>
                {
                    if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        CopyAddressToCheckImplementation();
                    }
                });
        }

        /// <summary>
        /// Copies unconditionally, using the same name formula as UpdateBlankCheckInfo: Company
        /// when present, otherwise the three name parts joined by spaces.
        /// </summary>
        private void CopyAddressToCheckImplementation()
        {
            CheckPayTo = string.IsNullOrEmpty(Company)
                ? FirstName + " " + MiddleName + " " + LastName
                : Company;
            CheckName = FirstName + " " + MiddleName + " " + LastName;
            CheckAddress1 = Address1;
            CheckAddress2 = Address2;
            CheckCity = City;
            CheckState = State;
            CheckZip = Zip;
        }

        /// <summary>
        /// The first delegate given to AsyncWorker builds and sends the SaveCustomerRequest; the
        /// second receives the response. Header data is copied by Mapper, and each child collection
        /// is copied into its service contract type.
        /// </summary>
        public void SaveImplementation()
        {


            AsyncWorker.Execute(() =>
            {
                var request = new SaveCustomerRequest
                {
                    CurrentSession =
                        SessionHelper.ProcessSession(CurrentSession, Id, this, 0)
                };

                // Copies the matching view model properties into the request's customer object.
                Mapper.Map(this, request.Customer);

                foreach (var address in AddressCollection)
                {
                    request.Addresses.Add(new CustomerAddressInformation
                    {
                        Id = address.Id,
                        CustomerId = address.CustomerId,
                        AddressTypeUdlvId = address.AddressTypeUdlvId,
                        Company = address.Company,
                        Address1 = address.Address1,
                        Address2 = address.Address2,
                        City = address.City,
                        State = address.State,
                        Zip = address.Zip,
                        Country = address.Country
                    });
                }

                foreach (var contact in ContactCollection)
                {
                    request.Contacts.Add(new ContactInformation
                        {
                            Id = contact.Id,
                            CustomerId = contact.CustomerId,
                            RoleUdlvId = contact.RoleId,
                            FirstName = contact.FirstName,
                            LastName = contact.LastName,
                            Position = contact.Position
                        });
                }

                foreach (var contactnumber in ContactNumberCollection)
                {
                    request.ContactNumbers.Add(new ContactNumberInformation
                        {
                            Id = contactnumber.Id,
                            CustomerId = contactnumber.CustomerId,
                            ContactId = contactnumber.ContactId,
                            ContactTypeUdlvId = contactnumber.ContactTypeId,
                            Value = contactnumber.Value
                        });
                }

                foreach (var vehicle in VehicleCollection)
                {
                    request.Vehicles.Add(new VehicleInformation
                        {
                            BodyUdlvId = vehicle.BodyId,
                            ColorUdlvId = vehicle.ColorId,
                            CustomerId = vehicle.CustomerId,
                            Id = vehicle.Id,
                            VehicleMakeId = vehicle.MakeId,
                            VehicleModelId = vehicle.ModelId,
                            Plate = vehicle.Plate,
                            State = vehicle.State,
                            Year = vehicle.Year,
                            IsTrailer = vehicle.IsTrailer
                        });
                }

                // Ranking follows the order of the collection, starting at 1. Three buy lists get
                // 1, 2, 3. The counter is reset before the sell lists, so both sides rank on their
                // own.
                var ranking = 1;
                foreach (var specialBuy in BuySpecialPriceCollection)
                {
                    request.BuySpecialPrices.Add(new CustomerSpecialPriceListInformation
                    {
                        Id = specialBuy.Id,
                        CustomerId = specialBuy.CustomerId,
                        PriceListId = specialBuy.PriceListId,
                        Ranking = ranking,
                        SpecialPriceTypeId = (int)ValueType.Buy
                    });
                    ranking++;
                }

                ranking = 1;
                foreach (var specialSell in SellSpecialPriceCollection)
                {
                    request.SellSpecialPrices.Add(new CustomerSpecialPriceListInformation
                    {
                        Id = specialSell.Id,
                        CustomerId = specialSell.CustomerId,
                        PriceListId = specialSell.PriceListId,
                        Ranking = ranking,
                        SpecialPriceTypeId = (int)ValueType.Sell
                    });
                    ranking++;
                }

                // Buy-side and sell-side taxes are flattened into one list, and IsBuySide tells
                // them apart.
                foreach (var tax in BuyCustomerTaxList)
                {
                    foreach (var custTax in tax.CustomerSalesTaxes)
                    {
                        request.CustomerSalesTaxList.Add(new CustomerSalesTaxInformation
                        {
                            SalesTaxId = custTax.SalesTaxId,
                            IsTaxEligible = custTax.IsTaxEligible,
                            IsBuySide = true,
                            OverrideTaxRate = custTax.OverrideTaxRate
                        });
                    }
                }

                foreach (var tax in SellCustomerTaxList)
                {
                    foreach (var custTax in tax.CustomerSalesTaxes)
                    {
                        request.CustomerSalesTaxList.Add(new CustomerSalesTaxInformation
                        {
                            SalesTaxId = custTax.SalesTaxId,
                            IsTaxEligible = custTax.IsTaxEligible,
                            IsBuySide = false,
                            OverrideTaxRate = custTax.OverrideTaxRate
                        });
                    }
                }

                // Only certificates with IsLoaded set are sent. CustomerId comes from the view
                // model, not from each certificate.
                var loadedCertificateList = CertificateCollection.Where(cert => cert.IsLoaded);
                foreach (var cert in loadedCertificateList)
                {
                    request.Certificates.Add(new CertificateShortListInformation
                        {
                            Id = cert.Id,
                            CustomerId = CustomerId,
                            CertificateTypeId = cert.CertificateTypeId,
                            CertificateNumber = cert.CertificateNumber,
                            LastModifiedDate = cert.LastModifiedDate,
                            ExpirationDate = cert.ExpirationDate,
                            BatchPrint = cert.BatchPrint,
                            Status = (int)cert.Status,
                            IsApplication = cert.IsApplication
                        });
                }


                return SaveCustomer(request);
            }, (response) =>
                {
                    // On success IsSaved is set. When government report validation is used,
                    // Validate(true) is called instead of SaveComplete. On failure the error is
                    // shown unless the response suppresses it, the view stays open and _callback
                    // stays stored.
                    if (response.Success)
                    {
                        IsSaved = true;

                        if (IsGovernmentReportValidationUsed)
                        {
                            Validate(true);
                        }
                        else SaveComplete();

                    }
                    else
                    {
                        if (response.SuppressMessage == false)
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }
                }, this);



        }

        /// <summary>
        /// Ends a successful save. A pending DeleteUpdate removes OldCustomerId without closing the
        /// view and clears the flag; otherwise a prepaid registration is run when flagged. The
        /// stored callback is then run once and cleared, or the view is closed when there is none.
        /// </summary>
        private void SaveComplete()
        {
            if (DeleteUpdate)
            {
                // If OldCustomerId is Guid.Empty, Delete falls back to this customer's own Id.
                Delete(OldCustomerId, true, false);
                DeleteUpdate = false;
            }
            else if (IsPrepaidRegistration)
            {
                PrepaidRegistrationImplementation();                
            }

            if (_callback != null)
            {
                _callback.Invoke();
                _callback = null;
            }
            else
            {
                Controller.CloseViewForModel(this);
            }
        }

        /// <summary>
        /// Same pattern as the duplicate check: a missing or wrongly typed reply is replaced by
        /// PopulateNullResponse.
        /// </summary>
        static SaveCustomerResponse SaveCustomer(SaveCustomerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveCustomer(request)) as SaveCustomerResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<SaveCustomerResponse>();

            return response;
        }

        /// <summary>
        /// Deleting is allowed only while NumberOfUsages is 0; LoadDefaults sets it to 0 for new
        /// customers.
        /// </summary>
        private bool CanDelete()
        {
            return NumberOfUsages == 0;
        }

        /// <summary>
        /// Title and text of the confirmation come from configurable text options. Yes deletes this
        /// customer with errors shown, the view closed and PseudoDelete set.
        /// </summary>
        private void DeletePrompt()
        {
            MessageBoxHelper.ShowQuestion(
            Helper.GetTextOptionsText(TextBindingName.UiDeleteConfirmation),
            Helper.GetTextOptionsText(TextBindingName.UiDeleteConfirmationTitle), MessageBoxButtons.YesNo,
            r =>
            {
                if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                {
                    Delete(Id, false, true, true);
                }
            });
        }

        /// <summary>
        /// A missing or wrongly typed reply is replaced by PopulateNullResponse, the same as the
        /// other service wrappers.
        /// </summary>
        static DeleteCustomerResponse DeleteCustomer(DeleteCustomerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.DeleteCustomer(request)) as DeleteCustomerResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<DeleteCustomerResponse>();

            return response;
        }

        /// <summary>
        /// Deletes the given customer, or this customer when custId is Guid.Empty; fakeDelete is
        /// passed on as PseudoDelete. An error is shown, and the view left open, only when
        /// suppressError is false, the response does not suppress messages and Success is false. In
        /// every other case, failures included, the view closes when closeViewModel is true.
        /// </summary>
        public void Delete(Guid custId, bool suppressError = true, bool closeViewModel = true, bool fakeDelete = false)
        {
            var id = Guid.Empty;

            // Example: Delete(Guid.Empty) deletes the customer with this view model's Id.
            id = custId != Guid.Empty ? custId : Id;

            AsyncWorker.Execute(() =>
            {
                var request = new DeleteCustomerRequest
                {
                    Id = id,
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this, 0),
                    PseudoDelete = fakeDelete
                };
                return DeleteCustomer(request);
            },
                (response) =>
                {
                    if (suppressError == false)
                        if (response.SuppressMessage == false)
                            if (response.Success == false)
                            {
                                MessageBoxHelper.ShowError(response.FailureInformation);
                                return;
                            }

                    if (closeViewModel)
                    {
                        Controller.CloseViewForModel(this);
                    }
                }, this);
        }
    }
}
