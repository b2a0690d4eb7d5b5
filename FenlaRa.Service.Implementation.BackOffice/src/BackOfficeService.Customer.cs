/*
 * Serves customer records: searching and listing, reading a customer with its addresses, contacts,
 * vehicles, price lists and taxes, saving, deleting and merging, identification images and
 * fingerprints, reward points, templates with required fields, and a receipt report. Each public
 * operation passes its request and a lambda to Run and builds its response from the context inside
 * it; a customer that is not found gives a response with only FailureInformation. Reads share
 * builders such as CustomerListInformationOf, CustomerInformationOf and CustomerAddressesOf, which
 * map entities with Mapper.Map and fill in the names of related rows. Writes edit tracked entities
 * and call SaveChanges unless BypassSave is set. MergeCustomer is the exception: it always saves,
 * and it rewrites the references listed in CustomerReferences with SQL inside a transaction.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Customer
        public GetCustomerFingerprintImageResponse GetCustomerFingerprintImage(GetCustomerFingerprintImageRequest request)
        {
            return Run(request, context =>
            {
                // The Id is first taken as a customer Id. When no fingerprint belongs to such a
                // customer, it is taken as the fingerprint's own Id.
                var fingerprint = context.Fingerprints.FirstOrDefault(f => f.CustomerId == request.Id) ?? context.Fingerprints.FirstOrDefault(f => f.Id == request.Id);
                if (fingerprint == null) return new GetCustomerFingerprintImageResponse { FailureInformation = "Fingerprint not found" };
                return new GetCustomerFingerprintImageResponse { Image = fingerprint.Image, Success = true };
            });
        }

        public SaveCustomerFingerprintImageResponse SaveCustomerFingerprintImage(SaveCustomerFingerprintImageRequest request)
        {
            return Run(request, context =>
            {
                // Fingerprints are looked up by customer, so saving again replaces the image of
                // the customer's first fingerprint instead of adding another one.
                var fingerprint = context.Fingerprints.FirstOrDefault(f => f.CustomerId == request.Id);
                if (fingerprint == null)
                {
                    fingerprint = new Fingerprint { Id = Guid.NewGuid(), CustomerId = request.Id };
                    context.Fingerprints.Add(fingerprint);
                }
                fingerprint.Image = request.Image;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCustomerFingerprintImageResponse { Success = true };
            });
        }

        public SearchCustomersResponse SearchCustomers(SearchCustomersRequest request)
        {
            return Run(request, context =>
            {
                // Deleted customers are left out of every search; disabled ones are not.
                var customers = context.Customers.Where(c => !c.IsDeleted);
                // The text is trimmed, and null becomes empty. Empty text adds no text filter, so
                // only the flag filters below apply.
                var text = (request.SearchText ?? string.Empty).Trim();
                if (text.Length > 0)
                {
                    // Each filter picks one column: barcodes, company, first and last names,
                    // customer numbers and plates match by prefix, and phone numbers by substring.
                    // Filters with no case here, such as Sell_To, Dispatch or Pay_To_Only, fall to
                    // default and search all columns.
                    switch (request.SearchFilter)
                    {
                        case CustomerSearchFilter.Barcode: customers = customers.Where(c => c.BarCode.StartsWith(text)); break;
                        case CustomerSearchFilter.Company: customers = customers.Where(c => c.Company.StartsWith(text)); break;
                        case CustomerSearchFilter.First_Name: customers = customers.Where(c => c.FirstName.StartsWith(text)); break;
                        case CustomerSearchFilter.Last_Name: customers = customers.Where(c => c.LastName.StartsWith(text)); break;
                        case CustomerSearchFilter.Customer_Nbr: customers = customers.Where(c => c.CustomerNumber.StartsWith(text)); break;
                        case CustomerSearchFilter.License_Plate: customers = customers.Where(c => c.Vehicles.Any(v => v.Plate.StartsWith(text))); break;
                        case CustomerSearchFilter.PhoneNumber: customers = customers.Where(c => c.Phone.Contains(text)); break;
                        case CustomerSearchFilter.ByNameOrBusinessName:
                        case CustomerSearchFilter.DisplayName:
                            // First and last name joined by one space also match, so a full name
                            // typed as first and last name is found.
                            customers = customers.Where(c => c.Company.Contains(text) || c.FirstName.Contains(text) || c.LastName.Contains(text) || (c.FirstName + " " + c.LastName).Contains(text));
                            break;
                        default:
                            // The default search adds prefix matches on customer number, barcode
                            // and id number, and a substring match on phone, to the name columns.
                            customers = customers.Where(c => c.Company.Contains(text) || c.FirstName.Contains(text) || c.LastName.Contains(text) || (c.FirstName + " " + c.LastName).Contains(text) ||
                                                             c.CustomerNumber.StartsWith(text) || c.BarCode.StartsWith(text) || c.Phone.Contains(text) || c.IdNumber.StartsWith(text));
                            break;
                    }
                }
                // Flag filters stack with the text filter, and the enum value and the request's
                // boolean for the same flag have the same effect.
                if (request.SearchFilter == CustomerSearchFilter.Sell_To || request.SellTo || request.YardSellToOnly) customers = customers.Where(c => c.SellTo);
                if (request.SearchFilter == CustomerSearchFilter.Dispatch || request.Dispatch) customers = customers.Where(c => c.IsDispatch);
                if (request.SearchFilter == CustomerSearchFilter.Pay_To_Only || request.PayTo) customers = customers.Where(c => c.PayTo);
                if (request.FreightCarrier) customers = customers.Where(c => c.FreightCarrier);
                // Guid.Empty as RelatedPayToId means no pay-to filter.
                if (request.RelatedPayToId != Guid.Empty) customers = customers.Where(c => c.PayToId == request.RelatedPayToId);
                if (request.IsByGroup && request.GroupId != null) customers = customers.Where(c => c.AccountUdlvId == request.GroupId);
                // YardIds and YardId are merged. Customers without a home yard pass the yard
                // filter whatever yards were asked for.
                var yardIds = (request.YardIds ?? new List<Guid>()).ToList();
                if (request.YardId != Guid.Empty) yardIds.Add(request.YardId);
                if (yardIds.Count > 0) customers = customers.Where(c => c.HomeYardId == null || yardIds.Contains(c.HomeYardId.Value));

                // Take defaults to 50 and Page to 1 when they are not positive. TotalPages rounds
                // up: 101 matches at 50 per page give (101 + 49) / 50 = 3, and no match gives 0.
                var take = request.Take > 0 ? request.Take : 50;
                var page = request.Page > 0 ? request.Page : 1;
                // The count runs on the filtered query before paging, so it covers all matches.
                var count = customers.Count();
                var response = new SearchCustomersResponse { Success = true, Page = page, TotalPages = (count + take - 1) / take, PaginatedId = request.PaginatedId };
                // Sorting by last name, first name and company before Skip keeps the pages
                // consistent. Page 3 at 50 per page skips 100 rows, and a page past the end
                // returns an empty list.
                foreach (var customer in CustomerListInformationOf(context, customers.OrderBy(c => c.LastName).ThenBy(c => c.FirstName).ThenBy(c => c.Company).Skip((page - 1) * take).Take(take).ToList()))
                    response.Collection.Add(customer);
                return response;
            });
        }

        public SearchApiCustomersResponse SearchApiCustomers(SearchApiCustomersRequest request)
        {
            // The contract carries no search terms and no result list: nothing to look up.
            return Run(request, context => new SearchApiCustomersResponse { Success = true });
        }

        public AutoCompleteSuggestionsResponse GetCustomerAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var response = new AutoCompleteSuggestionsResponse { Success = true };
                var text = request.SearchText ?? string.Empty;
                // Text of zero or one character returns an empty list without querying.
                if (text.Length <= 1) return response;
                var max = request.MaxReturn > 0 ? request.MaxReturn : 10;
                // Last names, first names and company names that start with the text are combined,
                // made distinct, sorted and cut to MaxReturn (10 when not positive). One
                // suggestion can therefore stand for several customers.
                var names = context.Customers.Where(c => !c.IsDeleted && c.LastName.StartsWith(text)).Select(c => c.LastName)
                    .Concat(context.Customers.Where(c => !c.IsDeleted && c.FirstName.StartsWith(text)).Select(c => c.FirstName))
                    .Concat(context.Customers.Where(c => !c.IsDeleted && c.Company.StartsWith(text)).Select(c => c.Company))
                    .Distinct().OrderBy(n => n).Take(max).ToList();
                response.AutoCompleteSuggestionsList.AddRange(names.Select(n => new AutoCompleteSuggestionsInformation { Suggestion = n }));
                return response;
            });
        }

        public GetCustomerListInformationResponse GetCustomerListInformation(GetCustomerListInformationRequest request)
        {
            return Run(request, context =>
            {
                // With IsActiveOnly, a disabled customer counts as not found.
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.Id && (!request.IsActiveOnly || !c.IsDisabled));
                if (customer == null) return new GetCustomerListInformationResponse { FailureInformation = "Customer not found" };
                var response = new GetCustomerListInformationResponse { Success = true, Customer = CustomerListInformationOf(context, customer) };
                if (request.IncludeBillToInformation)
                {
                    // The bill-to customer is looked up by BillToId, which SaveCustomer sets to
                    // the customer itself when it is empty, so the bill-to can be the same
                    // customer.
                    var billTo = context.Customers.FirstOrDefault(c => c.Id == customer.BillToId);
                    if (billTo != null) response.BillToCustomer = CustomerListInformationOf(context, billTo);
                }
                return response;
            });
        }

        public GetCustomerUpdateListInformationResponse GetCustomerUpdateListInformation(GetCustomerUpdateListInformationRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.Id);
                if (customer == null) return new GetCustomerUpdateListInformationResponse { FailureInformation = "Customer not found" };
                var response = new GetCustomerUpdateListInformationResponse { Success = true };
                // Mapper.Map fills the response's existing Customer object from the entity.
                Mapper.Map(customer, response.Customer);
                return response;
            });
        }

        public GetCustomerResponse GetCustomer(GetCustomerRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.Id);
                if (customer == null) return new GetCustomerResponse { FailureInformation = "Customer not found" };
                var response = new GetCustomerResponse { Success = true, Customer = CustomerInformationOf(context, customer) };
                // Without the default entry, only rows from CustomerAddresses are returned.
                response.Addresses.AddRange(CustomerAddressesOf(context, customer, false));
                // Contacts and contact numbers are materialized with ToList before mapping, so the
                // mapping runs in memory.
                response.Contacts.AddRange(context.Contacts.Where(c => c.CustomerId == customer.Id).ToList().Select(c => { var i = new ContactInformation(); Mapper.Map(c, i); return i; }));
                response.ContactNumbers.AddRange(context.ContactNumbers.Where(c => c.CustomerId == customer.Id).ToList().Select(c => { var i = new ContactNumberInformation(); Mapper.Map(c, i); return i; }));
                response.Vehicles.AddRange(CustomerVehiclesOf(context, customer.Id));
                // Price lists are taken in Ranking order. Each goes into the sell list when its
                // type is Sell, and into the buy list otherwise.
                foreach (var priceList in context.CustomerPriceLists.Where(p => p.CustomerId == customer.Id).OrderBy(p => p.Ranking).ToList())
                {
                    var item = new CustomerSpecialPriceListInformation();
                    Mapper.Map(priceList, item);
                    (priceList.SpecialPriceTypeId == (int)SpecialPriceType.Sell ? response.SellSpecialPrices : response.BuySpecialPrices).Add(item);
                }
                // A null yard and a null side return all of the customer's taxes.
                response.CustomerTaxList.AddRange(CustomerTaxesOf(context, customer.Id, null, null));
                // Approval lists carry only their Id; nothing else of the list is loaded.
                foreach (var link in context.ApprovalListCustomerXLinks.Where(l => l.CustomerId == customer.Id).ToList())
                {
                    var list = new ApprovalListInformation();
                    list.Info.Id = link.ListId;
                    response.AssignedApprovalLists.Add(list);
                }
                return response;
            });
        }

        public GetDefaultCustomerResponse GetDefaultCustomer(GetDefaultCustomerRequest request)
        {
            return Run(request, context =>
            {
                // An explicit Id wins even when that customer is deleted or not marked default.
                // Guid.Empty or an unknown Id falls back to the first non-deleted customer marked
                // IsDefault.
                var customer = (request.Id != Guid.Empty ? context.Customers.FirstOrDefault(c => c.Id == request.Id) : null)
                               ?? context.Customers.FirstOrDefault(c => c.IsDefault && !c.IsDeleted);
                if (customer == null) return new GetDefaultCustomerResponse { FailureInformation = "No default customer" };
                return new GetDefaultCustomerResponse { Success = true, Customer = CustomerInformationOf(context, customer) };
            });
        }

        public GetCustomerListWithImagesResponse GetCustomerListWithImages(GetCustomerListWithImagesRequest request)
        {
            // The contract carries no filter and no result list: nothing to look up.
            return Run(request, context => new GetCustomerListWithImagesResponse { Success = true });
        }

        public GetCustomerComboListsResponse GetCustomerComboLists(GetCustomerComboListsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetCustomerComboListsResponse { Success = true };
                response.IdTypes.AddRange(UserDefinedListQuickValues(context, UserDefinedType.IdType));
                response.Genders.AddRange(UserDefinedListQuickValues(context, UserDefinedType.Gender));
                response.Races.AddRange(UserDefinedListQuickValues(context, UserDefinedType.Race));
                response.HairColors.AddRange(UserDefinedListQuickValues(context, UserDefinedType.HairColor));
                response.EyeColors.AddRange(UserDefinedListQuickValues(context, UserDefinedType.EyeColors));
                response.CustomerIndustry.AddRange(UserDefinedListQuickValues(context, UserDefinedType.CustomerIndustry));
                response.Accounts.AddRange(UserDefinedListQuickValues(context, UserDefinedType.AccountType));
                response.AccountManagers.AddRange(UserDefinedListQuickValues(context, UserDefinedType.AccountManager));
                // Payment terms come from their own table, sorted by name, with Name as code and
                // Abbreviation as report description. The other lists are user-defined values.
                response.PaymentTerms.AddRange(context.PaymentTerms.OrderBy(t => t.Name).ToList().Select(t => new UserDefinedListValueQuickInformation { Id = t.Id, CodeValue = t.Name, ReportDescription = t.Abbreviation }));
                response.BillingTerms.AddRange(UserDefinedListQuickValues(context, UserDefinedType.PayTerm));
                response.Brokers.AddRange(UserDefinedListQuickValues(context, UserDefinedType.Broker));
                response.AddressTypes.AddRange(UserDefinedListQuickValues(context, UserDefinedType.AddressType));
                response.ContactRoles.AddRange(UserDefinedListQuickValues(context, UserDefinedType.ContactRole));
                response.ContactTypes.AddRange(UserDefinedListQuickValues(context, UserDefinedType.ContactType));
                response.VehicleColors.AddRange(UserDefinedListQuickValues(context, UserDefinedType.Colors));
                response.VehicleBodyStyles.AddRange(UserDefinedListQuickValues(context, UserDefinedType.VehicleBody));
                response.ReceivableAccounts.AddRange(UserDefinedListQuickValues(context, UserDefinedType.GeneralLedger));
                response.TaxCodeList.AddRange(UserDefinedListQuickValues(context, UserDefinedType.TaxCode));
                // Reward levels are the distinct levels used in commodity rewards, in ascending
                // order.
                response.RewardLevelList.AddRange(context.CommodityRewards.Select(r => r.RewardLevel).Distinct().OrderBy(l => l).ToList());
                // Guid.Empty as YardId takes the price lists of all yards. Each list is mapped
                // twice into separate objects, so the buy and sell lists never share an instance.
                foreach (var priceList in context.PriceLists.Where(p => request.YardId == Guid.Empty || p.YardId == request.YardId).OrderBy(p => p.Name).ToList())
                {
                    var item = new SpecialPriceListInformation();
                    Mapper.Map(priceList, item);
                    response.BuySpecialPrices.Add(item);
                    var sell = new SpecialPriceListInformation();
                    Mapper.Map(priceList, sell);
                    response.SellSpecialPrices.Add(sell);
                }
                foreach (var make in context.VehicleMakes.OrderBy(m => m.Make).ToList())
                {
                    var item = new VehicleMakeInformation();
                    Mapper.Map(make, item);
                    response.VehicleMakes.Add(item);
                }
                foreach (var model in context.VehicleModels.OrderBy(m => m.Model).ToList())
                {
                    var item = new VehicleModelInformation();
                    Mapper.Map(model, item);
                    response.VehicleModels.Add(item);
                }
                // Sales taxes follow the same yard rule. Each tax type below collects its related
                // taxes from this already filtered list, so a type lists only the requested yard's
                // taxes.
                foreach (var tax in context.SalesTaxes.Where(t => request.YardId == Guid.Empty || t.YardId == request.YardId).ToList())
                {
                    var item = new SalesTaxInformation();
                    Mapper.Map(tax, item);
                    response.SalesTaxList.Add(item);
                }
                foreach (var type in context.SalesTaxTypes.ToList())
                {
                    var item = new SalesTaxTypeInformation();
                    Mapper.Map(type, item);
                    item.RelatedTaxes = response.SalesTaxList.Where(t => t.SalesTaxTypeId == type.Id).ToList();
                    response.SalesTaxTypeList.Add(item);
                }
                // Only enabled yards are listed, ordered by name.
                foreach (var yard in context.Yards.Where(y => !y.IsDisabled).OrderBy(y => y.Name).ToList())
                {
                    var item = new YardListInformation();
                    Mapper.Map(yard, item);
                    response.YardList.Add(item);
                }
                return response;
            });
        }

        public GetCustomerComboListsForScannerResponse GetCustomerComboListsForScanner(GetCustomerComboListsForScannerRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetCustomerComboListsForScannerResponse { Success = true };
                response.EyeColors.AddRange(UserDefinedListQuickValues(context, UserDefinedType.EyeColors));
                response.Genders.AddRange(UserDefinedListQuickValues(context, UserDefinedType.Gender));
                response.HairColors.AddRange(UserDefinedListQuickValues(context, UserDefinedType.HairColor));
                response.Races.AddRange(UserDefinedListQuickValues(context, UserDefinedType.Race));
                return response;
            });
        }

        public GetCustomerMergeInformationResponse GetCustomerMergeInformation(GetCustomerMergeInformationRequest request)
        {
            // The contract carries no customer and no result: nothing to look up.
            return Run(request, context => new GetCustomerMergeInformationResponse { Success = true });
        }

        public GetCustomerDefaultPaymentResponse GetCustomerDefaultPayment(GetCustomerDefaultPaymentRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                if (customer == null) return new GetCustomerDefaultPaymentResponse { FailureInformation = "Customer not found" };
                // PaymentMethodId is cast straight to the enum, so an id with no matching enum
                // member passes through as that number.
                return new GetCustomerDefaultPaymentResponse { Success = true, DefaultPaymentMethod = (PaymentMethod)customer.PaymentMethodId };
            });
        }

        public SaveCustomerResponse SaveCustomer(SaveCustomerRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Customer;
                // An empty Id gets a new one, written into the request's own object before the
                // lookup, so the mapping below works from that Id.
                if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                var customer = context.Customers.FirstOrDefault(c => c.Id == info.Id);
                var isNew = customer == null;
                if (isNew)
                {
                    customer = new Customer();
                    context.Customers.Add(customer);
                }
                // The created date and creator are set aside before mapping, so an existing
                // customer keeps them whatever the request carried.
                var createdDate = customer.CreatedDate;
                var createdBy = customer.CreatedByUserId;
                Mapper.Map(info, customer);
                if (isNew)
                {
                    customer.CreatedDate = DateTime.Now;
                    // The creator falls back from the request's CreatedByUserId to CurrentUserId
                    // and then to UserId, skipping Guid.Empty at each step.
                    customer.CreatedByUserId = info.CreatedByUserId != Guid.Empty ? info.CreatedByUserId : request.CurrentUserId != Guid.Empty ? request.CurrentUserId : request.UserId;
                }
                else
                {
                    customer.CreatedDate = createdDate;
                    customer.CreatedByUserId = createdBy;
                }
                customer.LastModifiedDate = DateTime.Now;
                // An empty pay-to or bill-to points at the customer itself.
                // CustomerListInformationOf, for one, treats a PayToId equal to Id as the
                // customer's own pay-to.
                if (customer.PayToId == Guid.Empty) customer.PayToId = customer.Id;
                if (customer.BillToId == Guid.Empty) customer.BillToId = customer.Id;
                // A blank number is generated from the prefix of the created-in yard, or of the
                // home yard when that is null.
                if (string.IsNullOrWhiteSpace(customer.CustomerNumber)) customer.CustomerNumber = CustomerNextNumber(context, customer.CreatedInYardId ?? customer.HomeYardId);
                // Numbers must be unique among non-deleted customers. This failure returns before
                // this method's SaveChanges, with a new customer already added to the context.
                if (context.Customers.Any(c => c.Id != customer.Id && !c.IsDeleted && c.CustomerNumber == customer.CustomerNumber))
                    return new SaveCustomerResponse { FailureInformation = "Customer number " + customer.CustomerNumber + " is already used" };

                // Each child set is made to match the request exactly. Rows not sent are removed,
                // so a request with an empty list clears that set.
                CustomerReplaceRows(context, context.CustomerAddresses, customer.Id, request.Addresses, a => a.Id, a => a.CustomerId, () => new CustomerAddress());
                CustomerReplaceRows(context, context.Contacts, customer.Id, request.Contacts, c => c.Id, c => c.CustomerId, () => new Contact());
                CustomerReplaceRows(context, context.ContactNumbers, customer.Id, request.ContactNumbers, c => c.Id, c => c.CustomerId, () => new ContactNumber());
                CustomerReplaceRows(context, context.Vehicles, customer.Id, request.Vehicles, v => v.Id, v => v.CustomerId, () => new Vehicle { LastUpdate = DateTime.Now });
                // Buy and sell price lists share the CustomerPriceLists table, so they are passed
                // together. If they were passed separately, each call would remove the other's
                // rows.
                CustomerReplaceRows(context, context.CustomerPriceLists, customer.Id, request.BuySpecialPrices.Concat(request.SellSpecialPrices).ToList(), p => p.Id, p => p.CustomerId, () => new CustomerPriceList());
                CustomerReplaceRows(context, context.CustomerSalesTaxes, customer.Id, request.CustomerSalesTaxList, t => t.Id, t => t.CustomerId, () => new CustomerSalesTax());
                // Certificates are only added or updated; certificates that are not sent stay as
                // they are.
                foreach (var certificateInfo in request.Certificates)
                {
                    var certificate = certificateInfo.Id == Guid.Empty ? null : context.CustomerCertificates.FirstOrDefault(c => c.Id == certificateInfo.Id);
                    if (certificate == null)
                    {
                        // A new certificate records the customer's creator as its user. Its
                        // issuing yard is the created-in yard, else the home yard, else
                        // Guid.Empty.
                        certificate = new CustomerCertificate { Id = certificateInfo.Id == Guid.Empty ? Guid.NewGuid() : certificateInfo.Id, DateCreated = DateTime.Now, UserId = customer.CreatedByUserId, IssuingYardId = customer.CreatedInYardId ?? customer.HomeYardId ?? Guid.Empty };
                        context.CustomerCertificates.Add(certificate);
                    }
                    certificate.CustomerId = customer.Id;
                    certificate.CertificateTypeId = certificateInfo.CertificateTypeId;
                    certificate.CertificateNumber = certificateInfo.CertificateNumber;
                    certificate.ExpirationDate = certificateInfo.ExpirationDate;
                    certificate.BatchPrint = certificateInfo.BatchPrint;
                    certificate.Status = certificateInfo.Status;
                    certificate.IsApplication = certificateInfo.IsApplication;
                    certificate.LastModifiedDate = DateTime.Now;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCustomerResponse { Success = true };
            });
        }

        public SaveCustomerVehicleResponse SaveCustomerVehicle(SaveCustomerVehicleRequest request)
        {
            return Run(request, context =>
            {
                // The customer must already exist. Vehicles are only added or updated here, never
                // removed.
                if (!context.Customers.Any(c => c.Id == request.CustomerId)) return new SaveCustomerVehicleResponse { FailureInformation = "Customer not found" };
                foreach (var info in request.Vehicles)
                {
                    var vehicle = info.Id == Guid.Empty ? null : context.Vehicles.FirstOrDefault(v => v.Id == info.Id);
                    if (vehicle == null)
                    {
                        vehicle = new Vehicle();
                        context.Vehicles.Add(vehicle);
                        // The new Id is written into the request item before mapping, so the
                        // mapped vehicle receives it.
                        if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                    }
                    Mapper.Map(info, vehicle);
                    // CustomerId and LastUpdate are set after mapping, so they override whatever
                    // the request item held.
                    vehicle.CustomerId = request.CustomerId;
                    vehicle.LastUpdate = DateTime.Now;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCustomerVehicleResponse { Success = true };
            });
        }

        public DeleteCustomerResponse DeleteCustomer(DeleteCustomerRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.Id);
                if (customer == null) return new DeleteCustomerResponse { FailureInformation = "Customer not found" };
                // A pseudo delete keeps the row and every reference to it and only flags it as
                // deleted and disabled. Searches and lookups that skip IsDeleted no longer show
                // it.
                if (request.PseudoDelete)
                {
                    customer.IsDeleted = true;
                    customer.IsDisabled = true;
                    customer.LastModifiedDate = DateTime.Now;
                }
                else
                {
                    // A hard delete is refused when any ticket names the customer as customer or
                    // pay-to, or any payable line item names it as pay-to.
                    if (context.TicketHeads.Any(t => t.CustomerId == customer.Id || t.PayToId == customer.Id) || context.AccountPayableLineItems.Any(a => a.PayToId == customer.Id))
                        return new DeleteCustomerResponse { FailureInformation = "The customer has tickets and cannot be deleted" };
                    // The dependent rows of nine sets are removed before the customer itself.
                    context.CustomerAddresses.RemoveRange(context.CustomerAddresses.Where(a => a.CustomerId == customer.Id));
                    context.ContactNumbers.RemoveRange(context.ContactNumbers.Where(a => a.CustomerId == customer.Id));
                    context.Contacts.RemoveRange(context.Contacts.Where(a => a.CustomerId == customer.Id));
                    context.Vehicles.RemoveRange(context.Vehicles.Where(a => a.CustomerId == customer.Id));
                    context.CustomerPriceLists.RemoveRange(context.CustomerPriceLists.Where(a => a.CustomerId == customer.Id));
                    context.CustomerSalesTaxes.RemoveRange(context.CustomerSalesTaxes.Where(a => a.CustomerId == customer.Id));
                    context.CustomerCertificates.RemoveRange(context.CustomerCertificates.Where(a => a.CustomerId == customer.Id));
                    context.IdentificationImages.RemoveRange(context.IdentificationImages.Where(a => a.CustomerId == customer.Id));
                    context.Fingerprints.RemoveRange(context.Fingerprints.Where(a => a.CustomerId == customer.Id));
                    context.Customers.Remove(customer);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteCustomerResponse { Success = true };
            });
        }

        public MergeCustomerResponse MergeCustomer(MergeCustomerRequest request)
        {
            return Run(request, context =>
            {
                // Merging a customer into itself is refused before any lookup.
                if (request.CustomerId == request.MergeCustomerId) return new MergeCustomerResponse { FailureInformation = "A customer cannot be merged with itself" };
                var keep = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                var merged = context.Customers.FirstOrDefault(c => c.Id == request.MergeCustomerId);
                if (keep == null || merged == null) return new MergeCustomerResponse { FailureInformation = "Customer not found" };
                // A transaction is started only when none is open; otherwise the statements join
                // the transaction already open, and committing it is left outside this method.
                // Disposing a transaction that was not committed rolls it back, so a failure
                // before Commit undoes the SQL updates.
                using (var transaction = context.Database.CurrentTransaction == null ? context.Database.BeginTransaction() : null)
                {
                    // Every row that refers to the merged customer (the model's associations to Customer) now refers to the kept one.
                    foreach (var reference in CustomerReferences)
                    {
                        // Each entry has the form Table.Column. The statement sets that column to
                        // the kept Id wherever it holds the merged Id, with both Ids passed as the
                        // parameters @p0 and @p1.
                        var parts = reference.Split('.');
                        context.Database.ExecuteSqlCommand("UPDATE " + parts[0] + " SET " + parts[1] + " = @p0 WHERE " + parts[1] + " = @p1", keep.Id, merged.Id);
                    }
                    // Other customers whose pay-to or bill-to was the merged customer now point at
                    // the kept one. Id <> @p1 leaves out the merged row itself, whose pay-to and
                    // bill-to are reset to itself below.
                    context.Database.ExecuteSqlCommand("UPDATE Customers SET PayToId = @p0 WHERE PayToId = @p1 AND Id <> @p1", keep.Id, merged.Id);
                    context.Database.ExecuteSqlCommand("UPDATE Customers SET BillToId = @p0 WHERE BillToId = @p1 AND Id <> @p1", keep.Id, merged.Id);
                    // The reward balances add up: 30 on the kept customer plus 20 on the merged
                    // one give 50, and the merged customer drops to 0.
                    keep.AwardBalance += merged.AwardBalance;
                    merged.AwardBalance = 0;
                    // The merged customer stays as a deleted and disabled row rather than being
                    // removed.
                    merged.IsDeleted = true;
                    merged.IsDisabled = true;
                    merged.PayToId = merged.BillToId = merged.Id;
                    keep.LastModifiedDate = merged.LastModifiedDate = DateTime.Now;
                    // SaveChanges runs regardless of BypassSave, because the SQL updates above
                    // have already been executed.
                    context.SaveChanges();
                    if (transaction != null) transaction.Commit();
                }
                return new MergeCustomerResponse { Success = true };
            });
        }

        public CheckForDuplicateCustomerResponse CheckForDuplicateCustomer(CheckForDuplicateCustomerRequest request)
        {
            return Run(request, context =>
            {
                var response = new CheckForDuplicateCustomerResponse { Success = true };
                // A blank IdNumber returns no duplicates without querying.
                if (string.IsNullOrWhiteSpace(request.IdNumber)) return response;
                var idNumber = request.IdNumber.Trim();
                // An empty IdState matches any state. Otherwise the trimmed id number and state
                // must both match exactly.
                var idState = (request.IdState ?? string.Empty).Trim();
                // All non-deleted matches are returned, which includes the customer being edited
                // if it is already saved.
                response.CustomerIdList.AddRange(context.Customers.Where(c => !c.IsDeleted && c.IdNumber == idNumber && (idState == string.Empty || c.IdState == idState)).Select(c => c.Id).ToList());
                response.IsDuplicate = response.CustomerIdList.Count > 0;
                return response;
            });
        }

        public GetDuplicateCustomerListResponse GetDuplicateCustomerList(GetDuplicateCustomerListRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetDuplicateCustomerListResponse { Success = true };
                // Ids that are not found are skipped, and the order is whatever the database
                // returns.
                response.Customers.AddRange(CustomerListInformationOf(context, context.Customers.Where(c => request.CustomerIdList.Contains(c.Id)).ToList()));
                return response;
            });
        }

        public DeleteOrphanScanImageResponse DeleteOrphanScanImage(DeleteOrphanScanImageRequest request)
        {
            return Run(request, context =>
            {
                // Images scanned for a customer that was never saved.
                if (!context.Customers.Any(c => c.Id == request.CustomerId))
                {
                    // When the customer does exist, nothing is removed and Success is still
                    // returned.
                    context.IdentificationImages.RemoveRange(context.IdentificationImages.Where(i => i.CustomerId == request.CustomerId));
                    context.Fingerprints.RemoveRange(context.Fingerprints.Where(i => i.CustomerId == request.CustomerId));
                    if (!request.BypassSave) context.SaveChanges();
                }
                return new DeleteOrphanScanImageResponse { Success = true };
            });
        }

        public SaveIdentificationImagesResponse SaveIdentificationImages(SaveIdentificationImagesRequest request)
        {
            return Run(request, context =>
            {
                var images = request.Images;
                // An empty or unknown Id creates a new image row. An empty Id gets a fresh key,
                // while a sent Id that is not found is kept as the new row's key.
                var image = images.Id == Guid.Empty ? null : context.IdentificationImages.FirstOrDefault(i => i.Id == images.Id);
                if (image == null)
                {
                    image = new IdentificationImage { Id = images.Id == Guid.Empty ? Guid.NewGuid() : images.Id };
                    context.IdentificationImages.Add(image);
                }
                image.CustomerId = images.CustomerId;
                // DateTime.MinValue, the default of an unset date, becomes the current time.
                image.DateCreated = images.DateCreated == DateTime.MinValue ? DateTime.Now : images.DateCreated;
                image.FullImage = images.FullImage;
                image.FaceImage = images.FaceImage;
                image.SignatureImage = images.SignatureImage;
                var customer = context.Customers.FirstOrDefault(c => c.Id == images.CustomerId);
                // The home yard is filled only when the customer has none, so an existing home
                // yard is never replaced here.
                if (customer != null && customer.HomeYardId == null && request.HomeYardNameId != null) customer.HomeYardId = request.HomeYardNameId;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveIdentificationImagesResponse { Success = true };
            });
        }

        public GetIdentificationFullImageResponse GetIdentificationFullImage(GetIdentificationFullImageRequest request)
        {
            return Run(request, context =>
            {
                // The newest image that has a full image is taken; newer rows that hold only a
                // face or a signature are skipped.
                var image = context.IdentificationImages.Where(i => i.CustomerId == request.CustomerId && i.FullImage != null).OrderByDescending(i => i.DateCreated).FirstOrDefault();
                if (image == null) return new GetIdentificationFullImageResponse { FailureInformation = "No identification image" };
                var expires = context.Customers.Where(c => c.Id == request.CustomerId).Select(c => c.IdExpires).FirstOrDefault();
                // Expired means the expiry date lies before today. An id that expires today is
                // still valid, and an id with no expiry date never counts as expired.
                var response = new GetIdentificationFullImageResponse { Success = true, ExpiredIdentification = expires != null && expires.Value.Date < DateTime.Today };
                response.ImageInformation = new IdentificationImageInformation { Id = image.Id, CustomerId = image.CustomerId, DateCreated = image.DateCreated, Image = image.FullImage, ExpirationDate = expires };
                return response;
            });
        }

        public GetIdentificationFaceImageResponse GetIdentificationFaceImage(GetIdentificationFaceImageRequest request)
        {
            return Run(request, context =>
            {
                // The image is chosen as for the full image, but by face image; only the expiry
                // date is passed along here.
                var image = context.IdentificationImages.Where(i => i.CustomerId == request.CustomerId && i.FaceImage != null).OrderByDescending(i => i.DateCreated).FirstOrDefault();
                if (image == null) return new GetIdentificationFaceImageResponse { FailureInformation = "No face image" };
                var expires = context.Customers.Where(c => c.Id == request.CustomerId).Select(c => c.IdExpires).FirstOrDefault();
                var response = new GetIdentificationFaceImageResponse { Success = true };
                response.ImageInformation = new IdentificationImageInformation { Id = image.Id, CustomerId = image.CustomerId, DateCreated = image.DateCreated, Image = image.FaceImage, ExpirationDate = expires };
                return response;
            });
        }

        public UpdateIdentificationImageCustomerIdResponse UpdateIdentificationImageCustomerId(UpdateIdentificationImageCustomerIdRequest request)
        {
            return Run(request, context =>
            {
                // All images and fingerprints of the old id move to the new one, and the old id
                // need not exist as a customer.
                foreach (var image in context.IdentificationImages.Where(i => i.CustomerId == request.OldCustomerId).ToList())
                    image.CustomerId = request.NewCustomerId;
                foreach (var fingerprint in context.Fingerprints.Where(i => i.CustomerId == request.OldCustomerId).ToList())
                    fingerprint.CustomerId = request.NewCustomerId;
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateIdentificationImageCustomerIdResponse { Success = true };
            });
        }

        public VerifyIdentificationImageResponse VerifyIdentificationImage(VerifyIdentificationImageRequest request)
        {
            return Run(request, context =>
            {
                // Exists is true for any image row of the customer, and Expired uses the same
                // before-today rule as the full-image read.
                var expires = context.Customers.Where(c => c.Id == request.CustomerId).Select(c => c.IdExpires).FirstOrDefault();
                return new VerifyIdentificationImageResponse
                {
                    Success = true,
                    Exists = context.IdentificationImages.Any(i => i.CustomerId == request.CustomerId),
                    Expired = expires != null && expires.Value.Date < DateTime.Today
                };
            });
        }

        public GetCustomerAgeResponse GetCustomerAge(GetCustomerAgeRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                if (customer == null) return new GetCustomerAgeResponse { FailureInformation = "Customer not found" };
                var response = new GetCustomerAgeResponse { Success = true, BirthDate = customer.BirthDate };
                if (customer.BirthDate != null)
                {
                    var birth = customer.BirthDate.Value.Date;
                    // Age is the year difference, minus one while this year's birthday is still
                    // ahead: a difference of 24 with the birthday tomorrow gives 23. AddYears maps
                    // a leap-day birthday to the last day of February in other years, so it counts
                    // as reached on that day.
                    response.Age = DateTime.Today.Year - birth.Year - (DateTime.Today < birth.AddYears(DateTime.Today.Year - birth.Year) ? 1 : 0);
                }
                return response;
            });
        }

        public CheckCustomerCertificatesResponse CheckCustomerCertificates(CheckCustomerCertificatesRequest request)
        {
            return Run(request, context =>
            {
                var response = new CheckCustomerCertificatesResponse { Success = true };
                // All certificates of the requested types are read in one query and then chosen
                // per type in memory.
                var certificates = context.CustomerCertificates.Where(c => c.CustomerId == request.CustomerId && request.CertificateTypes.Contains(c.CertificateTypeId)).ToList();
                foreach (var typeId in request.CertificateTypes)
                {
                    // For each type, the certificate with the latest expiry wins, and one without
                    // an expiry date ranks above all others as DateTime.MaxValue. A type listed
                    // twice gets two results.
                    var certificate = certificates.Where(c => c.CertificateTypeId == typeId).OrderByDescending(c => c.ExpirationDate ?? DateTime.MaxValue).FirstOrDefault();
                    // IsExpired is false when no certificate exists or when the chosen one has no
                    // expiry date; otherwise the before-today rule applies.
                    response.Results.Add(new CheckCustomerCertificatesInformation
                    {
                        CertificateTypeId = typeId,
                        CertificateExist = certificate != null,
                        ExpirationDate = certificate == null ? null : certificate.ExpirationDate,
                        IsExpired = certificate != null && certificate.ExpirationDate != null && certificate.ExpirationDate.Value.Date < DateTime.Today
                    });
                }
                return response;
            });
        }

        public OverrideRewardsResponse OverrideRewards(OverrideRewardsRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                if (customer == null) return new OverrideRewardsResponse { FailureInformation = "Customer not found" };
                // The balance starts over at the given amount plus the points of the customer's tickets (all, or those from the date on).
                var voided = (int)TicketHeaderStatus.Void;
                // Voided tickets add no points, and only items on tickets where the customer is
                // the ticket's customer count.
                var items = context.TicketItems.Where(i => i.TicketHead.CustomerId == customer.Id && i.TicketHead.TicketStatus != voided);
                // Without OverrideAllTickets, only tickets created on or after DateFrom count.
                if (!request.OverrideAllTickets) items = items.Where(i => i.TicketHead.DateCreated >= request.DateFrom);
                // The nullable cast makes an empty set sum to null and then 0 instead of failing.
                // Example: a starting balance of 100 and 40 points from tickets give 140.
                var points = items.Select(i => (decimal?)i.PointsAwarded).Sum() ?? 0;
                customer.AwardBalance = request.StartingAwardBalance + points;
                customer.LastModifiedDate = DateTime.Now;
                // The log records the points counted and the new balance, not the change from the
                // old balance.
                context.RewardPointsLogs.Add(new RewardPointsLog { Id = Guid.NewGuid(), CustomerId = customer.Id, ActionDateTime = DateTime.Now, PointsAwarded = points, PointsBalance = customer.AwardBalance, PointsUnitOfMeasure = string.Empty });
                if (!request.BypassSave) context.SaveChanges();
                return new OverrideRewardsResponse { Success = true, AwardBalance = customer.AwardBalance };
            });
        }

        public ResetRewardsResponse ResetRewards(ResetRewardsRequest request)
        {
            return Run(request, context =>
            {
                // Only customers with a nonzero balance are touched. Each gets a log entry that
                // takes the whole balance away: 75 is logged as -75 with balance 0, and a negative
                // balance is logged as a positive amount.
                foreach (var customer in context.Customers.Where(c => c.AwardBalance != 0).ToList())
                {
                    context.RewardPointsLogs.Add(new RewardPointsLog { Id = Guid.NewGuid(), CustomerId = customer.Id, ActionDateTime = DateTime.Now, PointsAwarded = -customer.AwardBalance, PointsBalance = 0, PointsUnitOfMeasure = string.Empty });
                    customer.AwardBalance = 0;
                    customer.LastModifiedDate = DateTime.Now;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new ResetRewardsResponse { Success = true };
            });
        }

        public GetCustomerTemplatesResponse GetCustomerTemplates(GetCustomerTemplatesRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetCustomerTemplatesResponse { Success = true };
                // All default fields are read once so the settings can be named in memory.
                var fields = context.CustomerDefaultFields.ToList();
                foreach (var template in context.CustomerTemplates.ToList())
                {
                    var item = new CustomerTemplateInformation();
                    Mapper.Map(template, item);
                    // The template's type code and each setting's field name are looked up per
                    // template; an unknown value or field gives an empty string.
                    item.CustomerType = context.UserDefinedListValues.Where(v => v.Id == template.CustomerTypeUdlvId).Select(v => v.CodeValue).FirstOrDefault() ?? string.Empty;
                    foreach (var setting in context.CustomerDefaultFieldSettings.Where(s => s.CustomerTemplateId == template.Id).ToList())
                    {
                        var settingInfo = new CustomerDefaultFieldSettingInformation();
                        Mapper.Map(setting, settingInfo);
                        settingInfo.FieldName = fields.Where(f => f.Id == setting.CustomerDefaultFieldId).Select(f => f.Name).FirstOrDefault() ?? string.Empty;
                        item.FieldSettings.Add(settingInfo);
                    }
                    response.Templates.Add(item);
                }
                return response;
            });
        }

        public SaveCustomerTemplatesResponse SaveCustomerTemplates(SaveCustomerTemplatesRequest request)
        {
            return Run(request, context =>
            {
                foreach (var info in request.Templates)
                {
                    // A new template gets its Id written into the request object itself.
                    if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                    var template = context.CustomerTemplates.FirstOrDefault(t => t.Id == info.Id);
                    if (template == null)
                    {
                        template = new CustomerTemplate { Id = info.Id };
                        context.CustomerTemplates.Add(template);
                    }
                    template.CustomerTypeUdlvId = info.CustomerTypeUdlvId;
                    template.DateModified = DateTime.Now;
                    // The modifying user is the request's value, else the current user, else null
                    // when the current user is Guid.Empty.
                    template.ModifiedByUser = info.ModifiedByUser ?? (request.CurrentUserId == Guid.Empty ? null : request.CurrentUserId);
                    foreach (var settingInfo in info.FieldSettings)
                    {
                        // Settings are matched by template and field rather than by their own Id,
                        // so each field keeps one setting. Settings that are not sent are left as
                        // they are.
                        var setting = context.CustomerDefaultFieldSettings.FirstOrDefault(s => s.CustomerTemplateId == template.Id && s.CustomerDefaultFieldId == settingInfo.CustomerDefaultFieldId);
                        if (setting == null)
                        {
                            setting = new CustomerDefaultFieldSetting { Id = settingInfo.Id == Guid.Empty ? Guid.NewGuid() : settingInfo.Id, CustomerTemplateId = template.Id, CustomerDefaultFieldId = settingInfo.CustomerDefaultFieldId };
                            context.CustomerDefaultFieldSettings.Add(setting);
                        }
                        setting.DefaultValue = settingInfo.DefaultValue;
                        setting.IsRequired = settingInfo.IsRequired;
                    }
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCustomerTemplatesResponse { Success = true };
            });
        }

        public CheckCustomerRequirementsResponse CheckCustomerRequirements(CheckCustomerRequirementsRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                if (customer == null) return new CheckCustomerRequirementsResponse { FailureInformation = "Customer not found" };
                // The required fields are those of the template of the customer's account type.
                var required = (from template in context.CustomerTemplates
                                join setting in context.CustomerDefaultFieldSettings on template.Id equals setting.CustomerTemplateId
                                join field in context.CustomerDefaultFields on setting.CustomerDefaultFieldId equals field.Id
                                where template.CustomerTypeUdlvId == customer.AccountUdlvId && setting.IsRequired
                                select field.Name).ToList();
                // With no required field, which includes a customer whose account type has no
                // template, the requirements count as met.
                var met = true;
                foreach (var name in required)
                {
                    // Each field name must equal a Customer property name. A name with no such
                    // property is skipped and never fails the check.
                    var property = typeof(Customer).GetProperty(name ?? string.Empty);
                    if (property == null) continue;
                    var value = property.GetValue(customer, null);
                    // Missing means null, a blank string or Guid.Empty, so other value types such
                    // as 0 or false count as filled. Every field is checked, with no early exit.
                    if (value == null || (value is string && string.IsNullOrWhiteSpace((string)value)) || (value is Guid && (Guid)value == Guid.Empty)) met = false;
                }
                return new CheckCustomerRequirementsResponse { Success = true, RequirementsMet = met };
            });
        }

        public GetTypeCustomerResponse GetTypeCustomer(GetTypeCustomerRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetTypeCustomerResponse { Success = true };
                // Only enabled, non-deleted customers whose FreightCarrier flag equals the
                // request's are listed, sorted by company and then last name.
                response.Customers.AddRange(CustomerListInformationOf(context, context.Customers.Where(c => !c.IsDeleted && !c.IsDisabled && c.FreightCarrier == request.FreightCarrier).OrderBy(c => c.Company).ThenBy(c => c.LastName).ToList()));
                return response;
            });
        }

        public GetCustomerAddressesResponse GetCustomerAddresses(GetCustomerAddressesRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                if (customer == null) return new GetCustomerAddressesResponse { FailureInformation = "Customer not found" };
                var response = new GetCustomerAddressesResponse { Success = true };
                response.Addresses.AddRange(CustomerAddressesOf(context, customer, request.IncludeDefault));
                return response;
            });
        }

        public GetAllCustomerAddressesResponse GetAllCustomerAddresses(GetAllCustomerAddressesRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetAllCustomerAddressesResponse { Success = true };
                // Non-deleted customers and all user-defined values are loaded into dictionaries
                // once. Addresses of deleted or unknown customers are skipped in the loop.
                var customers = context.Customers.Where(c => !c.IsDeleted).ToDictionary(c => c.Id);
                var types = context.UserDefinedListValues.ToDictionary(v => v.Id, v => v.CodeValue);
                foreach (var address in context.CustomerAddresses.ToList())
                {
                    Customer customer;
                    if (!customers.TryGetValue(address.CustomerId, out customer)) continue;
                    var item = CustomerAddressInformationOf(address, types);
                    item.CustomerNumber = customer.CustomerNumber;
                    item.CustomerName = CustomerDisplayName(customer);
                    response.Addresses.Add(item);
                }
                return response;
            });
        }

        public GetCustomerAddressResponse GetCustomerAddress(GetCustomerAddressRequest request)
        {
            return Run(request, context =>
            {
                // The request Id is first tried as an address Id.
                var types = context.UserDefinedListValues.ToDictionary(v => v.Id, v => v.CodeValue);
                var address = context.CustomerAddresses.FirstOrDefault(a => a.Id == request.Id);
                if (address != null) return new GetCustomerAddressResponse { Success = true, Address = CustomerAddressInformationOf(address, types) };
                // Otherwise, and only with IncludeDefault, it is taken as a customer Id. The
                // customer's own default address, the first entry of CustomerAddressesOf, is then
                // returned.
                var customer = request.IncludeDefault ? context.Customers.FirstOrDefault(c => c.Id == request.Id) : null;
                if (customer == null) return new GetCustomerAddressResponse { FailureInformation = "Address not found" };
                return new GetCustomerAddressResponse { Success = true, Address = CustomerAddressesOf(context, customer, true).First() };
            });
        }

        public GetCustomerListByIdsResponse GetCustomerListByIds(GetCustomerListByIdsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetCustomerListByIdsResponse { Success = true };
                // Ids that are not found are skipped.
                response.CustomersInformation.AddRange(CustomerListInformationOf(context, context.Customers.Where(c => request.CustomerIds.Contains(c.Id)).ToList()));
                return response;
            });
        }

        public GetReceiptReportWithCustomerDetailsResponse GetReceiptReportWithCustomerDetails(GetReceiptReportWithCustomerDetailsRequest request)
        {
            return Run(request, context =>
            {
                // The dates and the customer come from typed report parameters. A missing start
                // becomes DateTime.MinValue, a missing end DateTime.MaxValue, and a missing
                // customer Guid.Empty, which means all customers.
                var start = request.Parameters.Where(p => p.ParameterType == ReportParameterControlTypes.StartDate).Select(p => (DateTime?)p.DateValue).FirstOrDefault() ?? DateTime.MinValue;
                var end = request.Parameters.Where(p => p.ParameterType == ReportParameterControlTypes.EndDate).Select(p => (DateTime?)p.DateValue).FirstOrDefault() ?? DateTime.MaxValue;
                var customerId = request.Parameters.Where(p => p.ParameterType == ReportParameterControlTypes.PickCustomer).Select(p => p.GuidValue).FirstOrDefault();
                // The end day is inclusive: an end at any time of a day becomes midnight of the
                // next day, which is compared with <. MaxValue is kept as it is because adding a
                // day to it would overflow.
                var endDay = end == DateTime.MaxValue ? end : end.Date.AddDays(1);
                var voided = (int)TicketHeaderStatus.Void;
                // Inner joins drop items whose ticket has no matching customer, and voided tickets
                // are excluded. Rows come ordered by ticket number and then by item sequence.
                var rows = (from item in context.TicketItems
                            join head in context.TicketHeads on item.TicketHeadId equals head.Id
                            join customer in context.Customers on head.CustomerId equals customer.Id
                            where head.TicketStatus != voided && head.DateClosed >= start && head.DateClosed < endDay && (customerId == Guid.Empty || head.CustomerId == customerId)
                            orderby head.TicketNumber, item.Sequence
                            select new { item, head, customer }).ToList();
                var response = new GetReceiptReportWithCustomerDetailsResponse { Success = true };
                foreach (var row in rows)
                {
                    var data = new ReportPrintedReceiptInformation
                    {
                        CustomerId = row.customer.Id, CustomerNumber = row.customer.CustomerNumber, CustomerFirstName = row.customer.FirstName, CustomerMiddleName = row.customer.MiddleName,
                        CustomerLastName = row.customer.LastName, CustomerCompany = row.customer.Company, CustomerName = CustomerDisplayName(row.customer), CustomerAddress1 = row.customer.Address1,
                        CustomerAddress2 = row.customer.Address2, CustomerCity = row.customer.City, CustomerState = row.customer.State, CustomerZip = row.customer.Zip,
                        CustomerDateOfBirth = row.customer.BirthDate, CustomerHeight = row.customer.Height, CustomerWeight = row.customer.Weight, CustomerHomePhone = row.customer.Phone,
                        CustomerIdentifyingMarks = row.customer.IdMarks, CustomerPhotoIdNumber = row.customer.IdNumber, CustomerPhotoIdState = row.customer.IdState, CustomerEmployer = row.customer.EmployerName,
                        AwardBalance = row.customer.AwardBalance, TicketHeadId = row.head.Id, TicketNumber = row.head.TicketNumber, DateCreated = row.head.DateCreated, DateClosed = row.head.DateClosed,
                        YardId = row.head.YardId, TicketItemId = row.item.Id, CommodityId = row.item.CommodityId, Sequence = row.item.Sequence, PrintDescription = row.item.PrintDescription,
                        Price = row.item.Price, GrossWeight = row.item.GrossWeight, TareWeight = row.item.TareWeight, NetWeight = row.item.NetWeight, Quantity = row.item.Quantity,
                        UnitOfMeasure = row.item.UnitOfMeasure, ExtendedAmount = row.item.ExtendedAmount, PointsAwarded = row.item.PointsAwarded, ScaleUnit = row.item.ScaleUnit
                    };
                    response.Data.Add(data);
                }
                // TicketTotal is the sum of ExtendedAmount over the ticket's rows in this report
                // and is set on each of them: items of 10 and 15 give 25 on both rows.
                foreach (var ticket in response.Data.GroupBy(d => d.TicketHeadId))
                {
                    var total = ticket.Sum(d => d.ExtendedAmount);
                    foreach (var data in ticket) data.TicketTotal = total;
                }
                return response;
            });
        }

        public GetCustomerTaxesResponse GetCustomerTaxes(GetCustomerTaxesRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetCustomerTaxesResponse { Success = true };
                // Guid.Empty as YardId means all yards, and IsBuy is passed on as the side filter.
                response.Taxes.AddRange(CustomerTaxesOf(context, request.CustomerId, request.YardId == Guid.Empty ? null : request.YardId, request.IsBuy));
                return response;
            });
        }

        public GetCustomerShortListReportResponse GetCustomerShortList(GetCustomerShortListReportRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetCustomerShortListReportResponse { Success = true };
                // The request's parameters are copied into the report.
                response.CustomerShortReport.ReportParameterCollection.AddRange(request.Parameters);
                // All non-deleted customers are listed, ordered by customer number.
                foreach (var customer in context.Customers.Where(c => !c.IsDeleted).OrderBy(c => c.CustomerNumber).ToList())
                {
                    var item = new CustomerReportInformation();
                    Mapper.Map(customer, item);
                    response.CustomerShortReport.Collection.Add(item);
                }
                return response;
            });
        }

        public GetCustomerCheckInformationResponse GetCustomerCheckInformation(GetCustomerCheckInformationRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                if (customer == null) return new GetCustomerCheckInformationResponse { FailureInformation = "Customer not found" };
                var response = new GetCustomerCheckInformationResponse { Success = true };
                Mapper.Map(customer, response.CustomerCheckInfo);
                return response;
            });
        }

        public GetCustomerByGroupResponse GetCustomerByGroup(GetCustomerByGroupRequest request)
        {
            // The contract carries no group and no result list: nothing to look up.
            return Run(request, context => new GetCustomerByGroupResponse { Success = true });
        }

        public GetCustomerForTicketItemResponse GetCustomerForTicketItem(GetCustomerForTicketItemRequest request)
        {
            return Run(request, context =>
            {
                // This is the customer of the ticket the item belongs to. An unknown item, or a
                // ticket without a matching customer, yields the failure.
                var customer = (from item in context.TicketItems
                                join head in context.TicketHeads on item.TicketHeadId equals head.Id
                                join c in context.Customers on head.CustomerId equals c.Id
                                where item.Id == request.TicketItemId
                                select c).FirstOrDefault();
                if (customer == null) return new GetCustomerForTicketItemResponse { FailureInformation = "Customer not found" };
                return new GetCustomerForTicketItemResponse { Success = true, CustomerInformation = CustomerBasicInformationOf(context, customer) };
            });
        }

        public GetBasicCustomerInformationResponse GetBasicCustomerInformation(GetBasicCustomerInformationRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                if (customer == null) return new GetBasicCustomerInformationResponse { FailureInformation = "Customer not found" };
                return new GetBasicCustomerInformationResponse { Success = true, BasicCustomerInformation = CustomerBasicInformationOf(context, customer) };
            });
        }

        public UpdateCustomerListInformationResponse UpdateCustomerListInformation(UpdateCustomerListInformationRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.Customer.Id);
                if (customer == null) return new UpdateCustomerListInformationResponse { FailureInformation = "Customer not found" };
                // The whole list information is mapped over the entity, and then LastModifiedDate
                // is stamped.
                Mapper.Map(request.Customer, customer);
                customer.LastModifiedDate = DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateCustomerListInformationResponse { Success = true };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer.GetCustomerScaleTicketPrintCopiesResponse GetCustomerScaleTicketPrintCopies(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer.GetCustomerScaleTicketPrintCopiesRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                if (customer == null) return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer.GetCustomerScaleTicketPrintCopiesResponse { FailureInformation = "Customer not found" };
                // IsWithPrices chooses between the customer's priced and unpriced counts of extra
                // copies.
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer.GetCustomerScaleTicketPrintCopiesResponse
                {
                    Success = true, Copies = request.IsWithPrices ? customer.ExtraTicketPriced : customer.ExtraTicketUnpriced
                };
            });
        }

        public GetApiCustomerResponse GetApiCustomer(GetApiCustomerRequest request)
        {
            // The contract carries no customer and no result: nothing to look up.
            return Run(request, context => new GetApiCustomerResponse { Success = true });
        }

        public GetCustomerPriceListsResponse GetCustomerPriceLists(GetCustomerPriceListsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetCustomerPriceListsResponse { Success = true };
                // Only price lists linked to the customer are listed, ordered by link type and
                // then ranking. The yard name is read with one query per list and is empty when
                // the yard is unknown.
                var lists = (from link in context.CustomerPriceLists
                             join list in context.PriceLists on link.PriceListId equals list.Id
                             where link.CustomerId == request.CustomerId
                             orderby link.SpecialPriceTypeId, link.Ranking
                             select list).ToList();
                foreach (var list in lists)
                {
                    var item = new SpecialPriceListInformation();
                    Mapper.Map(list, item);
                    item.YardName = context.Yards.Where(y => y.Id == list.YardId).Select(y => y.Name).FirstOrDefault() ?? string.Empty;
                    response.PriceLists.Add(item);
                }
                return response;
            });
        }

        /// <summary>The rows that refer to a customer (from the model's associations to Customer), as Table.Column.</summary>
        private static readonly string[] CustomerReferences =
        {
            "AccountPayableLineItems.PayToId", "AccountsPayableCashiers.PayToId", "ApprovalListCustomerXLinks.CustomerId", "Bookings.ShipToId", "CommodityPriceLogs.CustomerId",
            "Contacts.CustomerId", "ContactNumbers.CustomerId", "Containers.CustomerId", "ContractHeads.BillToId", "ContractHeads.ShipToId", "ContractHeads.CarrierId", "CustomerAddresses.CustomerId",
            "CustomerCertificates.CustomerId", "CustomerPriceLists.CustomerId", "CustomerSalesTaxes.CustomerId", "DispatchAgreements.CustomerId", "DispatchContainerMovementLogs.RelatedCustomerId",
            "DispatchWorkOrders.CustomerId", "Fingerprints.CustomerId", "FreightRates.CarrierId", "FreightRateCustomerXLinks.CustomerId", "IdentificationImages.CustomerId", "InvoiceHeads.CustomerId",
            "MessageAssignments.CustomerId", "Packs.CustomerId", "PurchaseOrderHeads.CustomerId", "PurchaseOrderHeads.CarrierId", "PurchaseOrderHeads.SellToId", "Quotes.CustomerId",
            "SettlementHeads.CustomerId", "ShipmentHeads.ShipFromId", "ShipmentHeads.BillToId", "ShipmentHeads.ShipToId", "ShipmentHeads.CarrierId", "TicketHeads.CustomerId", "TicketHeads.PayToId",
            "TicketHeads.CarrierId", "TransferSentHeads.CarrierId", "Vehicles.CustomerId", "RewardPointsLogs.CustomerId"
        };

        private static string CustomerDisplayName(Customer customer)
        {
            // Examples: company C with first name F and last name L gives "C (F L)", no company
            // gives "F L", and a company alone gives "C". Missing names are treated as empty.
            var name = ((customer.FirstName ?? string.Empty) + " " + (customer.LastName ?? string.Empty)).Trim();
            return string.IsNullOrWhiteSpace(customer.Company) ? name : name.Length == 0 ? customer.Company : customer.Company + " (" + name + ")";
        }

        private static string CustomerNextNumber(FenlaRaEntities context, Guid? yardId)
        {
            // The prefix comes from the yard; no yard, an unknown yard or a null prefix means an
            // empty prefix.
            var prefix = yardId == null ? null : context.Yards.Where(y => y.Id == yardId).Select(y => y.CustomerNumberPrefix).FirstOrDefault();
            prefix = prefix ?? string.Empty;
            long highest = 0;
            // With a prefix, only numbers starting with it are read; without one, every non-null
            // number is read.
            var customers = prefix.Length == 0 ? context.Customers.Where(c => c.CustomerNumber != null) : context.Customers.Where(c => c.CustomerNumber.StartsWith(prefix));
            foreach (var number in customers.Select(c => c.CustomerNumber).ToList())
            {
                long value;
                // The part after the prefix must parse as a whole long, so numbers with other text
                // are ignored. Example: prefix Y with Y7, Y12 and Y12A gives Y13. With no
                // parseable number the result is the prefix followed by 1.
                if (long.TryParse(number.Substring(prefix.Length), out value) && value > highest) highest = value;
            }
            return prefix + (highest + 1);
        }

        private static CustomerListInformation CustomerListInformationOf(FenlaRaEntities context, Customer customer)
        {
            // The single customer goes through the list version, so both paths map customers the
            // same way.
            return CustomerListInformationOf(context, new List<Customer> { customer }).Single();
        }

        /// <summary>The customers as listed, their pay-to customers and tax codes read once for all of them.</summary>
        private static List<CustomerListInformation> CustomerListInformationOf(FenlaRaEntities context, List<Customer> customers)
        {
            // Pay-to customers other than the customer itself are read in one query for the whole
            // list.
            var payToIds = customers.Where(c => c.PayToId != c.Id).Select(c => c.PayToId).Distinct().ToList();
            var payTos = context.Customers.Where(c => payToIds.Contains(c.Id)).ToList();
            // Buy and sell tax code ids are merged and read in one query, so a customer adds no
            // extra query.
            var codeIds = customers.Select(c => c.BuyTaxCodeUdlvId).Concat(customers.Select(c => c.SellTaxCodeUdlvId)).Where(id => id != null).Select(id => id.Value).Distinct().ToList();
            var codes = context.UserDefinedListValues.Where(v => codeIds.Contains(v.Id)).Select(v => new { v.Id, v.CodeValue }).ToList();
            return customers.Select(customer =>
            {
                var item = new CustomerListInformation();
                Mapper.Map(customer, item);
                item.AccountUdlv = customer.AccountUdlvId;
                item.PaymentTermsId = customer.PayTermsId;
                // PayToOnly holds only for a pay-to customer that neither buys nor sells.
                item.PayToOnly = customer.PayTo && !customer.BuyFrom && !customer.SellTo;
                // A customer that is its own pay-to uses itself; a pay-to that is not found leaves
                // the pay-to names unset.
                var payTo = customer.PayToId == customer.Id ? customer : payTos.FirstOrDefault(c => c.Id == customer.PayToId);
                if (payTo != null)
                {
                    item.PayToCompany = payTo.Company;
                    item.PayToFirstName = payTo.FirstName;
                    item.PayToLastName = payTo.LastName;
                }
                // Codes that are not found give empty strings.
                item.BuyTaxCode = codes.Where(v => v.Id == customer.BuyTaxCodeUdlvId).Select(v => v.CodeValue).FirstOrDefault() ?? string.Empty;
                item.SellTaxCode = codes.Where(v => v.Id == customer.SellTaxCodeUdlvId).Select(v => v.CodeValue).FirstOrDefault() ?? string.Empty;
                return item;
            }).ToList();
        }

        private static CustomerInformation CustomerInformationOf(FenlaRaEntities context, Customer customer)
        {
            var item = new CustomerInformation();
            Mapper.Map(customer, item);
            // Pay-to and bill-to are read with separate queries, and either one can be the
            // customer itself.
            var payTo = context.Customers.FirstOrDefault(c => c.Id == customer.PayToId);
            if (payTo != null)
            {
                item.PayToDisplay = CustomerDisplayName(payTo);
                item.PayToCompany = payTo.Company;
                item.PayToFirstName = payTo.FirstName;
                item.PayToLastName = payTo.LastName;
            }
            var billTo = context.Customers.FirstOrDefault(c => c.Id == customer.BillToId);
            if (billTo != null) item.BillToDisplay = CustomerDisplayName(billTo);
            item.CreatedYardName = context.Yards.Where(y => y.Id == customer.CreatedInYardId).Select(y => y.Name).FirstOrDefault() ?? string.Empty;
            item.HomeYardName = context.Yards.Where(y => y.Id == customer.HomeYardId).Select(y => y.Name).FirstOrDefault() ?? string.Empty;
            item.CreatedByUserName = context.Users.Where(u => u.Id == customer.CreatedByUserId).Select(u => u.UserName).FirstOrDefault() ?? string.Empty;
            // NumberOfUsages counts tickets where the customer is the ticket's customer, not the
            // pay-to or carrier.
            item.NumberOfUsages = context.TicketHeads.Count(t => t.CustomerId == customer.Id);
            return item;
        }

        private static BasicCustomerInformation CustomerBasicInformationOf(FenlaRaEntities context, Customer customer)
        {
            var item = new BasicCustomerInformation();
            Mapper.Map(customer, item);
            // Pay-to names and tax codes come from the list information, so they follow the same
            // rules.
            var list = CustomerListInformationOf(context, customer);
            item.PayToCompany = list.PayToCompany;
            item.PayToFirstName = list.PayToFirstName;
            item.PayToLastName = list.PayToLastName;
            item.BuyTaxCode = list.BuyTaxCode;
            item.SellTaxCode = list.SellTaxCode;
            // The newest image row of any kind is taken, so its face image or full image may be
            // null.
            var image = context.IdentificationImages.Where(i => i.CustomerId == customer.Id).OrderByDescending(i => i.DateCreated).FirstOrDefault();
            if (image != null)
            {
                item.FaceImage = image.FaceImage;
                item.IdImage = image.FullImage;
            }
            return item;
        }

        private static CustomerAddressInformation CustomerAddressInformationOf(CustomerAddress address, Dictionary<Guid, string> types)
        {
            var item = new CustomerAddressInformation();
            Mapper.Map(address, item);
            // Missing coordinates become 0.
            item.Latitude = address.Latitude ?? 0;
            item.Longitude = address.Longitude ?? 0;
            string type;
            // An address type id not found in the dictionary gives an empty string.
            item.AddressType = types.TryGetValue(address.AddressTypeUdlvId, out type) ? type : string.Empty;
            return item;
        }

        /// <summary>The customer's addresses; with the default, its own address comes first (under the customer's Id).</summary>
        private static List<CustomerAddressInformation> CustomerAddressesOf(FenlaRaEntities context, Customer customer, bool includeDefault)
        {
            // All user-defined values are loaded so that address types can be named in memory.
            var types = context.UserDefinedListValues.ToDictionary(v => v.Id, v => v.CodeValue);
            var addresses = new List<CustomerAddressInformation>();
            if (includeDefault)
                addresses.Add(new CustomerAddressInformation
                {
                    Id = customer.Id, CustomerId = customer.Id, Company = customer.Company ?? string.Empty, Address1 = customer.Address1 ?? string.Empty, Address2 = customer.Address2 ?? string.Empty,
                    City = customer.City ?? string.Empty, State = customer.State ?? string.Empty, Zip = customer.Zip ?? string.Empty, Country = customer.Country ?? string.Empty,
                    AddressType = "Default", CustomerNumber = customer.CustomerNumber ?? string.Empty, CustomerName = CustomerDisplayName(customer)
                });
            foreach (var address in context.CustomerAddresses.Where(a => a.CustomerId == customer.Id).ToList())
            {
                var item = CustomerAddressInformationOf(address, types);
                item.CustomerNumber = customer.CustomerNumber;
                item.CustomerName = CustomerDisplayName(customer);
                addresses.Add(item);
            }
            return addresses;
        }

        private static List<VehicleInformation> CustomerVehiclesOf(FenlaRaEntities context, Guid customerId)
        {
            // Left joins keep vehicles whose make, model, color or body is unset or unknown; those
            // names become empty strings below. The vehicle with the newest LastUpdate comes
            // first.
            var rows = (from vehicle in context.Vehicles
                        where vehicle.CustomerId == customerId
                        join make in context.VehicleMakes on vehicle.VehicleMakeId equals make.Id into makes
                        from make in makes.DefaultIfEmpty()
                        join model in context.VehicleModels on vehicle.VehicleModelId equals model.Id into models
                        from model in models.DefaultIfEmpty()
                        join color in context.UserDefinedListValues on vehicle.ColorUdlvId equals color.Id into colors
                        from color in colors.DefaultIfEmpty()
                        join body in context.UserDefinedListValues on vehicle.BodyUdlvId equals body.Id into bodies
                        from body in bodies.DefaultIfEmpty()
                        orderby vehicle.LastUpdate descending
                        select new { vehicle, Make = make.Make, Model = model.Model, Color = color.CodeValue, Body = body.CodeValue }).ToList();
            return rows.Select(r =>
            {
                var item = new VehicleInformation();
                Mapper.Map(r.vehicle, item);
                item.Make = r.Make ?? string.Empty;
                item.Model = r.Model ?? string.Empty;
                item.Color = r.Color ?? string.Empty;
                item.Body = r.Body ?? string.Empty;
                return item;
            }).ToList();
        }

        private static List<CustomerSalesTaxInformation> CustomerTaxesOf(FenlaRaEntities context, Guid customerId, Guid? yardId, bool? isBuy)
        {
            // The inner join on SalesTaxes drops customer taxes without a matching tax, while the
            // yard is a left join. A null yardId or isBuy applies no filter.
            var rows = (from customerTax in context.CustomerSalesTaxes
                        join tax in context.SalesTaxes on customerTax.SalesTaxId equals tax.Id
                        join yard in context.Yards on tax.YardId equals yard.Id into yards
                        from yard in yards.DefaultIfEmpty()
                        where customerTax.CustomerId == customerId && (yardId == null || tax.YardId == yardId) && (isBuy == null || customerTax.IsBuySide == isBuy)
                        select new { customerTax, tax, YardName = yard.Name }).ToList();
            return rows.Select(r =>
            {
                var item = new CustomerSalesTaxInformation();
                Mapper.Map(r.customerTax, item);
                // A nonzero override rate replaces the tax's own percent: an override of 0 with a
                // tax of 6 gives 6, and an override of 7.5 gives 7.5.
                item.TaxPercent = r.customerTax.OverrideTaxRate != 0 ? r.customerTax.OverrideTaxRate : r.tax.TaxPercent;
                item.TaxName = r.tax.TaxName;
                item.YardId = r.tax.YardId;
                item.Yard = r.YardName ?? string.Empty;
                // A tax without a type reports Guid.Empty.
                item.SalesTaxTypeId = r.tax.SalesTaxTypeId ?? Guid.Empty;
                return item;
            }).ToList();
        }

        /// <summary>
        /// Makes the customer's rows of one set those the request lists: listed rows are added or updated (a new one takes
        /// a new Id), the others of the customer removed.
        /// </summary>
        private static void CustomerReplaceRows<TEntity, TInfo>(FenlaRaEntities context, System.Data.Entity.DbSet<TEntity> set, Guid customerId, List<TInfo> infos,
            Func<TEntity, Guid> entityId, System.Linq.Expressions.Expression<Func<TEntity, Guid>> entityCustomerId, Func<TEntity> create)
            where TEntity : class
        {
            // The customer filter is built as an expression tree, the CustomerId selector compared
            // with customerId, so the Where runs as a database query on the set instead of loading
            // every row.
            var parameter = entityCustomerId.Parameters[0];
            var ofCustomer = System.Linq.Expressions.Expression.Lambda<Func<TEntity, bool>>(
                System.Linq.Expressions.Expression.Equal(entityCustomerId.Body, System.Linq.Expressions.Expression.Constant(customerId)), parameter);
            // Only the customer's current rows are loaded; they are the candidates for removal.
            var existing = set.Where(ofCustomer).ToList();
            // Both types are read by reflection: TInfo needs a Guid Id property, and TEntity needs
            // Id and CustomerId properties, or the calls below throw.
            var idProperty = typeof(TInfo).GetProperty("Id");
            var keptIds = new List<Guid>();
            foreach (var info in infos)
            {
                var id = (Guid)idProperty.GetValue(info, null);
                // An empty Id always means a new row. Otherwise the customer's loaded rows are
                // searched first, then Find, which can return another customer's row; that row is
                // then moved to this customer.
                var row = id == Guid.Empty ? null : existing.FirstOrDefault(e => entityId(e) == id) ?? set.Find(id);
                if (row == null)
                {
                    row = create();
                    set.Add(row);
                }
                Mapper.Map(info, row);
                // The new key is assigned after mapping, so it replaces whatever the mapping wrote
                // to Id.
                if (id == Guid.Empty) typeof(TEntity).GetProperty("Id").SetValue(row, id = Guid.NewGuid(), null);
                // CustomerId is also forced after mapping.
                typeof(TEntity).GetProperty("CustomerId").SetValue(row, customerId, null);
                keptIds.Add(id);
            }
            // Rows of the customer whose Id was not sent are removed. Newly created rows are never
            // among the existing ones, so they stay.
            foreach (var row in existing.Where(e => !keptIds.Contains(entityId(e))))
                set.Remove(row);
        }
        #endregion
    }
}
