/*
 * Fills the customer edit view model, either from a service call for an existing customer or from
 * defaults and scanner data for a new one. For an existing customer, LoadData awaits the customer
 * record, maps it onto the view model, and rebuilds each child collection as child view models
 * that take this instance as their parent. It also builds one buy-side and one sell-side tax model
 * per sales tax type, then notifies change and validates. LoadCustomerDefaults fetches the
 * customer templates first and calls LoadData only if that call succeeds. LoadTemplateDefaults
 * applies the template matching a customer type: it sets the Required flags and, for new
 * customers, the default values, with known field names handled case by case and any other name
 * mapped onto the same-named property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Services.Client;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    /// <summary>
    ///   Allows the creation and maintenance of customers
    /// </summary>
    public partial class CustomerEditViewModel : ScannerViewModel, IVisitable<IGovernmentReportValidationVisitor>
    {
        /// <summary>
        ///   Loads the data for the customer
        /// </summary>
        /// <param name = "id">Id of the customer to load</param>
        public async void LoadData(Guid id)
        {
            // IsAdd picks the branch; the id argument is read only in the fetch branch, while the
            // add branch takes its Id from the scanner view model.
            if (!IsAdd)
            {
                var request = new GetCustomerRequest {Id = id};
                request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this);
                // LoadData is async void, so callers cannot await it; control returns to the
                // caller here, and everything below runs once the response arrives.
                var response = await GetCustomer(request);
                if (response.Success)
                {
                    // The mapping runs first, so the explicit assignments that follow override or
                    // complete what it copied onto this view model.
                    Mapper.Map(response.Customer, this);
                    // The check reads the response rather than the mapped property, and fills a
                    // missing creating yard from the current yard options.
                    if (response.Customer.CreatedInYardId == null)
                    {
                        CreatedInYardId = YardOptions.YardId;
                    }
                    if (HomeYardId == null)
                    {
                        HomeYardId = YardOptions.YardId;
                    }
                    // The loaded contact data is mapped into a new instance of its own, separate
                    // from this view model.
                    _oldCustomerContactData = new CustomerListDataViewModel();
                    Mapper.Map(response.Customer, _oldCustomerContactData);
                    // LoadTemplateDefaults writes template default values only while IsNewCustomer
                    // is true, so from here on it mostly sets Required flags for this customer.
                    IsNewCustomer = false;
                    CreatedByUserName = response.Customer.CreatedByUserName;

                    if (CurrencyId == null)
                    {
                        CurrencyId = YardOptions.CurrencyId;
                    }

                    IsDisabled = response.Customer.IsDisabled;
                    // IsActive is always the inverse of the loaded IsDisabled.
                    IsActive = !response.Customer.IsDisabled;
                    IndustryUdlvId = response.Customer.IndustryUdlvId;

                    // Items are added to the existing collections, and this method does not clear
                    // them first; each child view model gets this instance as its parent.
                    foreach (var address in response.Addresses)
                    {
                        AddressCollection.Add(new CustomerAddressDataViewModel(this)
                                                  {
                                                      Id = address.Id,
                                                      AddressTypeUdlvId = address.AddressTypeUdlvId,
                                                      Company = address.Company,
                                                      Address1 = address.Address1,
                                                      Address2 = address.Address2,
                                                      City = address.City,
                                                      State = address.State,
                                                      Zip = address.Zip,
                                                      Country = address.Country,
                                                  });
                    }

                    foreach (var contact in response.Contacts)
                    {
                        // The service's RoleUdlvId goes into RoleId, since the names differ
                        // between the contract and the child view model.
                        ContactCollection.Add(new ContactDataViewModel(this)
                                                  {
                                                      Id = contact.Id,
                                                      CustomerId = contact.CustomerId,
                                                      FirstName = contact.FirstName,
                                                      LastName = contact.LastName,
                                                      Position = contact.Position,
                                                      RoleId = contact.RoleUdlvId,
                                                  });
                    }

                    foreach (var contactNumber in response.ContactNumbers)
                    {
                        ContactNumberCollection.Add(new ContactNumberDataViewModel(this)
                                                        {
                                                            Id = contactNumber.Id,
                                                            CustomerId = contactNumber.CustomerId,
                                                            ContactId = contactNumber.ContactId,
                                                            ContactTypeId = contactNumber.ContactTypeUdlvId,
                                                            Value = contactNumber.Value,
                                                        });
                    }

                    foreach (var vehicle in response.Vehicles)
                    {
                        // Color, body, make and model ids are renamed into the vehicle view
                        // model's shorter property names.
                        VehicleCollection.Add(new VehiclesDataViewModel(this)
                                                  {
                                                      Id = vehicle.Id,
                                                      CustomerId = vehicle.CustomerId,
                                                      ColorId = vehicle.ColorUdlvId,
                                                      Year = vehicle.Year,
                                                      ModelId = vehicle.VehicleModelId,
                                                      MakeId = vehicle.VehicleMakeId,
                                                      BodyId = vehicle.BodyUdlvId,
                                                      Plate = vehicle.Plate,
                                                      State = vehicle.State,
                                                      Weight = vehicle.Weight,
                                                      LastUpdate = vehicle.LastUpdate,
                                                      IsTrailer = vehicle.IsTrailer
                                                  });
                    }

                    foreach (var price in response.BuySpecialPrices)
                    {
                        // The numeric type from the service is cast to the SpecialPriceType enum;
                        // the cast succeeds even for a number with no named member.
                        BuySpecialPriceCollection.Add(new SpecialPriceDataViewModel(this)
                        {
                            Id = price.Id,
                            CustomerId = price.CustomerId,
                            PriceListId = price.PriceListId,
                            Ranking = price.Ranking,
                            SpecialPriceTypeId = (SpecialPriceType)price.SpecialPriceTypeId
                        });
                    }
                    
                    foreach (var price in response.SellSpecialPrices)
                    {
                        // The sell-side prices have the same shape as the buy-side ones but go
                        // into their own collection.
                        SellSpecialPriceCollection.Add(new SpecialPriceDataViewModel(this)
                        {
                            Id = price.Id,
                            CustomerId = price.CustomerId,
                            PriceListId = price.PriceListId,
                            Ranking = price.Ranking,
                            SpecialPriceTypeId = (SpecialPriceType)price.SpecialPriceTypeId
                        });
                    }
                    
                    // customerData holds the tax rows flagged eligible, from both the buy side and
                    // the sell side; the loops below filter it by side.
                    var customerData = response.CustomerTaxList.Where(i => i.IsTaxEligible).ToList();
                    // Rows whose override rate equals zero are left out, so a zero override and a
                    // missing row both end up as 0 below.
                    var overrideRateData = response.CustomerTaxList.Where(i => !i.OverrideTaxRate.Equals(0)).Select(i => new {i, i.OverrideTaxRate}).ToList();

                    // One buy-side model is made per sales tax type, whether or not the customer
                    // has a row for it. For example, with types A and B and only an eligible buy
                    // row for A with override 2.5, the list gets A (eligible, 2.5) and B (not
                    // eligible, 0).
                    foreach (var taxType in SalesTaxTypesList)
                    {
                        // Every buy-side row of the customer, not just the rows for taxType, is
                        // handed to the model as CustomerSalesTaxes.
                        var customerDataFilteredForType = response.CustomerTaxList.Where(i => i.IsBuySide).ToList();
                        var customerTaxType = customerData.FirstOrDefault(i => i.SalesTaxTypeId == taxType.Id && i.IsBuySide);
                        var customerTaxTypeRate = overrideRateData.FirstOrDefault(i => i.i.SalesTaxTypeId == taxType.Id && i.i.IsBuySide);

                        // The model gets its own list built from AvailableTaxList, and the flag
                        // true, which the sell loop passes as false.
                        var customerTaxTypeDm = new SalesTaxTypeForCustomerDataModel(AvailableTaxList.ToList(), true)
                                                    {SalesTaxType = taxType, CustomerSalesTaxes = customerDataFilteredForType};
                        // SetCustomerSalesTax is called only after the initializer has assigned
                        // SalesTaxType and CustomerSalesTaxes.
                        customerTaxTypeDm.SetCustomerSalesTax();
                        // Eligibility is just the presence of an eligible row for this type and
                        // side; if there are duplicates, FirstOrDefault uses the first one.
                        customerTaxTypeDm.IsTaxEligible = customerTaxType != null;
                        customerTaxTypeDm.OverrideTaxRate = customerTaxTypeRate == null ? 0 : customerTaxTypeRate.OverrideTaxRate;
                        BuyCustomerTaxList.Add(customerTaxTypeDm);
                    }

                    // This mirrors the buy loop using rows whose IsBuySide is false, filling
                    // SellCustomerTaxList.
                    foreach (var taxType in SalesTaxTypesList)
                    {
                        var customerDataFilteredForType = response.CustomerTaxList.Where(i => !i.IsBuySide).ToList();
                        var customerTaxType = customerData.FirstOrDefault(i => i.SalesTaxTypeId == taxType.Id && !i.IsBuySide);
                        var customerTaxTypeRate = overrideRateData.FirstOrDefault(i => i.i.SalesTaxTypeId == taxType.Id && !i.i.IsBuySide);

                        var customerTaxTypeDm = new SalesTaxTypeForCustomerDataModel(AvailableTaxList.ToList(), false)
                                                    {SalesTaxType = taxType, CustomerSalesTaxes = customerDataFilteredForType};
                        customerTaxTypeDm.SetCustomerSalesTax();
                        customerTaxTypeDm.IsTaxEligible = customerTaxType != null;
                        customerTaxTypeDm.OverrideTaxRate = customerTaxTypeRate == null ? 0 : customerTaxTypeRate.OverrideTaxRate;
                        SellCustomerTaxList.Add(customerTaxTypeDm);
                    }

                    foreach (var approvalList in response.AssignedApprovalLists)
                    {
                        // Only the Info part of each assigned approval list is mapped, with null
                        // passed as the mapper's second argument.
                        var approvalListDM = FenlaRaMapper.Map<ApprovalListDataViewModel>(approvalList.Info, null);
                        Approvals.Add(approvalListDM);
                    }

                    // Scanner data is applied only after all the loaded data is in place, and only
                    // when a scanner view model is attached.
                    if (ScanViewModel != null)
                    {
                        UpdateCustomerInfo(ScanViewModel);
                        UpdateImage();
                    }

                    // The face image is looked up by the id carried in the response.
                    LoadFaceImage(response.Customer.Id);

                    // PayToDisplay is set only when the pay-to customer differs from this one. The
                    // company name wins if present; otherwise first and last names are joined with
                    // a space, e.g. empty company, first "A", last "B" gives "A B".
                    if (PayToId != Id)
                    {
                        PayToDisplay = String.IsNullOrEmpty(response.Customer.PayToCompany)
                                        ? response.Customer.PayToFirstName + " " + response.Customer.PayToLastName
                                        : response.Customer.PayToCompany;
                    }
                    // Change notification and validation run once, after every property and
                    // collection has been filled.
                    NotifyChanged();
                    Validate(false);
                }
                else if (!response.SuppressMessage)
                {
                    // Shown only when the response does not ask to suppress messages; on failure,
                    // neither NotifyChanged nor Validate runs.
                    MessageBoxHelper.ShowError(response.FailureInformation, "Error Loading Customer Data");
                }
            }
            else
            {
                // For a new customer, defaults are loaded first so that scanner data can replace
                // them.
                LoadDefaults();
                if (ScanViewModel != null)
                {
                    UpdateCustomerInfo(ScanViewModel);
                    // The scanned customer's id becomes Id, and the same value is used as pay-to
                    // and bill-to, so the new customer pays and is billed as itself.
                    Id = ScanViewModel.CustomerId;
                    PayToId = Id;
                    BillToId = Id;
                }
                NotifyChanged();
                Validate(false);
            }
            // This runs on every path, including a failed or suppressed load, so CustomerId always
            // ends equal to whatever Id holds at this point and the view model is registered with
            // ScannerObject either way.
            CustomerId = Id;
            ScannerObject.AddViewModel(this);
        }

        /// <summary>
        /// Loads the customer templates and, if that succeeds, the data of the customer.
        /// </summary>
        /// <param name="custid">customer id</param>
        public async void LoadCustomerDefaults(Guid custid)
        {
            // The template request carries no parameters.
            var request = new GetCustomerTemplatesRequest();
            var response = await GetCustomerTemplates(request);
            if (response.Success)
            {
                // LoadData is not awaited, so this method finishes as soon as LoadData reaches its
                // own first await.
                LoadData(custid);
            }
            else
            {
                // Unlike LoadData, a failure here always shows a message, since there is no
                // suppression check.
                MessageBoxHelper.ShowError(response.FailureInformation, "Error Loading Customer Template");
            }
        }
        
        /// <summary>
        ///   Loads the data for customer template pertaining to the customer type
        /// </summary>
        /// <param name = "custTypeId">Identifier for the "Type" of the customer</param>
        private void LoadTemplateDefaults(Guid custTypeId)
        {
            // Only the first template for the customer type is used; with none, nothing changes
            // and NotifyChanged is not called.
            var template = Templates.FirstOrDefault(t => t.CustomerTypeUdlvId == custTypeId);
            if (template == null)
            {
                return;
            }

            // resetId records whether the generic mapping branch ran. Id is saved once before the
            // first such mapping and restored at the end, so Id ends as it was before any of them.
            var resetId = false;
            foreach (var field in template.Fields)
            {
                // For list-backed fields, DefaultValue is matched against each entry's CodeValue
                // and the entry's Id is stored; no match leaves the property unchanged. The
                // Required flag is set for existing customers too.
                if (field.FieldName == "GenderUdlvId")
                {
                    //Required
                    GenderRequired = field.IsRequired;
                    if (IsNewCustomer)
                    {
                        //get userdefined combo list info from gender list
                        var gender = (from g in GenderList where g.CodeValue == field.DefaultValue select g).FirstOrDefault();
                        if (gender != null)
                        {
                            GenderUdlvId = gender.Id;
                        }
                    }
                }
                else if (field.FieldName == "IdTypeUdlvId")
                {
                    IdTypeRequired = field.IsRequired;
                    if (IsNewCustomer)
                    {
                        //get userdefined combo list info from id type list
                        var id = (from i in IdTypeList where i.CodeValue == field.DefaultValue select i).FirstOrDefault();
                        if (id != null)
                        {
                            IdTypeUdlvId = id.Id;
                        }
                    }
                }                
                else if (field.FieldName == "RaceUdlvId")
                {
                    RaceRequired = field.IsRequired;
                    if (IsNewCustomer)
                    {
                        //get userdefined combo list info from race list
                        var race = (from g in RaceList where g.CodeValue == field.DefaultValue select g).FirstOrDefault();
                        if (race != null)
                        {
                            RaceUdlvId = race.Id;
                        }
                    }
                }
                else if (field.FieldName == "HairColorUdlvId")
                {
                    HairColorRequired = field.IsRequired;
                    if (IsNewCustomer)
                    {
                        //get userdefined combo list info from hair color list
                        var hairColor = (from g in HairColorList where g.CodeValue == field.DefaultValue select g).FirstOrDefault();
                        if (hairColor != null)
                        {
                            HairColorUdlvId = hairColor.Id;
                        }
                    }
                }
                else if (field.FieldName == "EyeColorUdlvId")
                {
                    EyeColorRequired = field.IsRequired;
                    if (IsNewCustomer)
                    {
                        //get userdefined combo list info from eye color list
                        var eyeColor = (from g in EyeColorList where g.CodeValue == field.DefaultValue select g).FirstOrDefault();
                        if (eyeColor != null)
                        {
                            EyeColorUdlvId = eyeColor.Id;
                        }
                    }
                }
                else if (field.FieldName == "AccountManagerUdlvId")
                {
                    AccountManagerRequired = field.IsRequired;
                    if (IsNewCustomer)
                    {
                        //get userdefined combo list info from acc. manager list
                        var accountManager = (from g in AccountManagerList where g.CodeValue == field.DefaultValue select g).FirstOrDefault();
                        if (accountManager != null)
                        {
                            AccountManagerUdlvId = accountManager.Id;
                        }
                    }
                }
                else if (field.FieldName == "AwardLevel")
                {
                    AwardLevelRequired = field.IsRequired;
                    if (IsNewCustomer)
                    {
                        //get the award level from the reward level list
                        var awardPoint = (from g in RewardLevelList where g == Convert.ToInt32(DataHelper.ToIntegerSafe(field.DefaultValue)) select g).FirstOrDefault();
                        AwardLevel = awardPoint;
                    }
                }
                else if (field.FieldName == "PayTermsId")
                {
                    PayTermsIdRequired = field.IsRequired;
                    if (IsNewCustomer)
                    {
                        //get userdefined combo list info from pay terms list
                        var payTerm = (from g in PayTermList where g.CodeValue == field.DefaultValue select g).FirstOrDefault();
                        if (payTerm != null)
                        {
                            PayTermsId = payTerm.Id;
                        }
                    }
                }
                else if (field.FieldName == "AwardBalance")
                {
                    AwardBalanceRequired = field.IsRequired;
                    // Required is set before the empty check, so the flag still applies when
                    // continue skips the default value; a non-numeric default makes
                    // Convert.ToInt32 throw a FormatException.
                    if (String.IsNullOrEmpty(field.DefaultValue))
                        continue;
                    if (IsNewCustomer)
                        AwardBalance = Convert.ToInt32(field.DefaultValue);
                }
                else if (field.FieldName == "BuyingOptions")
                {
                    BuyingOptionsRequired = field.IsRequired;
                    if (String.IsNullOrEmpty(field.DefaultValue))
                        continue;
                    if (IsNewCustomer)
                    {
                        // The default is a comma-separated list, and each piece is checked with
                        // Contains, so flags are only ever set to true. For example,
                        // "ExemptCity,ShowPriceOnTicket" sets ExemptCity and ShowPriceOnTicket and
                        // leaves the rest untouched.
                        var options = field.DefaultValue.Split(new char[] {','});
                        foreach (string option in options)
                        {
                            if (option.Contains("ExemptCity"))
                            {
                                ExemptCity = true;
                            }
                            if (option.Contains("ExemptPayLimit"))
                            {
                                ExemptPayLimit = true;
                            }
                            if (option.Contains("ExemptState"))
                            {
                                ExemptState = true;
                            }
                            if (option.Contains("ShowPriceOnTicket"))
                            {
                                ShowPriceOnTicket = true;
                            }
                        }
                    }
                }
                else if (field.FieldName == "SpecialPricingBased")
                {
                    SpecialPricingBasedRequired = field.IsRequired;
                    // This branch applies for existing customers too, and only an exact match sets
                    // a flag; any other value leaves both flags as they were.
                    if (field.DefaultValue == "SpecialPricingBasedOnPayTo")
                    {
                        SpecialPricingBasedOnPayTo = true;
                    }
                    if (field.DefaultValue == "SpecialPricingBasedOnCustomer")
                    {
                        SpecialPricingBasedOnCustomer = true;
                    }
                }
                else if (field.FieldName == "ExtraTicketPriced")
                {
                    // The extra-ticket fields set no Required flag; an empty default skips the
                    // field.
                    if (String.IsNullOrEmpty(field.DefaultValue))
                        continue;
                    if (IsNewCustomer)
                        ExtraTicketPriced = Convert.ToInt32(field.DefaultValue);
                }
                else if (field.FieldName == "ExtraTicketUnpriced")
                {
                    if (String.IsNullOrEmpty(field.DefaultValue))
                        continue;
                    if (IsNewCustomer)
                        ExtraTicketUnpriced = Convert.ToInt32(field.DefaultValue);
                }
                else if (field.FieldName == "IdExpires")
                {
                    if (String.IsNullOrEmpty(field.DefaultValue))
                        continue;
                    // Convert.ToDateTime parses the text with the current culture and throws a
                    // FormatException on text it cannot read.
                    if (IsNewCustomer)
                        IdExpires = (DateTime?) Convert.ToDateTime(field.DefaultValue);
                }
                else if (field.FieldName == "BirthDate")
                {
                    // BirthDate and CertificateExpiration follow the same rule as IdExpires,
                    // written as one combined condition, and also set no Required flag.
                    if (IsNewCustomer && !String.IsNullOrEmpty(field.DefaultValue))
                    {
                        BirthDate = Convert.ToDateTime(field.DefaultValue);
                    }
                }
                else if (field.FieldName == "CertificateExpiration")
                {
                    if (IsNewCustomer && !String.IsNullOrEmpty(field.DefaultValue))
                    {
                        CertificateExpiration = Convert.ToDateTime(field.DefaultValue);
                    }
                }
                else
                {
                    // Any other field name falls through to reflection-style mapping by name; Id
                    // is saved only the first time this branch runs.
                    if (!resetId)
                    {
                        OriginalId = Id;
                        resetId = true;
                    }
                    // Value to update
                    if (IsNewCustomer)
                    {
                        // For a new customer, the field's DefaultValue is mapped onto the view
                        // model property named by FieldName, and the mapping is skipped when
                        // FieldName is empty.
                        var options = new MappingOptions();
                        options.Maps.Add(new Map("DefaultValue", field.FieldName));
                        if (!String.IsNullOrEmpty(field.FieldName))
                        {
                            Mapper.Map(field, this, options);
                        }
                    }
                    // Required bool or not
                    var requiredOptions = new MappingOptions();
                    // The Required flag goes to the property named FieldName plus "Required", e.g.
                    // a field "Email" sets EmailRequired; this runs for existing customers too.
                    requiredOptions.Maps.Add(new Map("IsRequired", field.FieldName + "Required"));
                    if (!String.IsNullOrEmpty(field.FieldName))
                    {
                        Mapper.Map(field, this, requiredOptions);
                    }
                }
            }
            //Keep the Id the same
            if (resetId)
            {
                // This restores the Id saved before the first generic mapping.
                Id = OriginalId;
            }
            // Change notification runs once after every template field has been applied.
            NotifyChanged();
        }
    }
}
