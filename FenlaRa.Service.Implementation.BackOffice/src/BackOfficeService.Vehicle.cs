/*
 * Handles back office vehicle data: the VINs kept on a ticket item, decoding a VIN into make,
 * model, body style and years, the make, model, color and body style lists behind vehicle forms,
 * and plate autocomplete. Reads map entities onto contract types through Mapper or the
 * VehicleModelsOf helper. Make and model writes go through VehicleSaveMake and VehicleSaveModel,
 * which only add or change rows in the context. The public method then calls SaveChanges once at
 * the end, and skips it when the request sets BypassSave. Decoding first checks the VIN's check
 * digit, and it may itself add missing makes, models and body style values.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Vehicle
        /// <summary>
        /// Makes the ticket item's VIN rows match the sent list. Rows matched by id are updated,
        /// unknown ones are added, and the item's rows missing from the list are removed, so an
        /// empty list removes them all.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.SaveVehicleIdentificationNumbersResponse SaveVehicleIdentificationNumber(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.SaveVehicleIdentificationNumbersRequest request)
        {
            return Run(request, context =>
            {
                var existing = context.VehicleIdentificationNumbers.Where(v => v.TicketItemsId == request.TicketItemsId).ToList();
                var keptIds = new List<Guid>();
                foreach (var info in request.VehicleIdentificationNumbers)
                {
                    // The item's own rows are searched first, then Find looks under any ticket
                    // item. An empty id always means a new row.
                    var vin = info.Id == Guid.Empty ? null : existing.FirstOrDefault(v => v.Id == info.Id) ?? context.VehicleIdentificationNumbers.Find(info.Id);
                    if (vin == null)
                    {
                        // A sent id that matched no row becomes the new row's key.
                        vin = new VehicleIdentificationNumber { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id };
                        context.VehicleIdentificationNumbers.Add(vin);
                    }
                    // The key is saved before Mapper.Map and put back after it, so the mapping
                    // cannot change the key of a tracked row.
                    var id = vin.Id;
                    Mapper.Map(info, vin);
                    vin.Id = id;
                    // The ticket item is set after mapping, so a row found under another ticket
                    // item is moved to this one.
                    vin.TicketItemsId = request.TicketItemsId;
                    keptIds.Add(id);
                }
                // Removal only considers the rows loaded at the start, so rows added in this call
                // are never among them.
                context.VehicleIdentificationNumbers.RemoveRange(existing.Where(v => !keptIds.Contains(v.Id)));
                if (!request.BypassSave) context.SaveChanges();
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.SaveVehicleIdentificationNumbersResponse { Success = true };
            });
        }

        /// <summary>
        /// Lists the VINs of one ticket item, each mapped onto the contract type.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleIdentificationNumberListResponse GetVehicleIdentificationNumber(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleIdentificationNumberListRequest request)
        {
            return Run(request, context =>
            {
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleIdentificationNumberListResponse { Success = true };
                foreach (var vin in context.VehicleIdentificationNumbers.Where(v => v.TicketItemsId == request.TicketItemsId).ToList())
                {
                    var item = new VehicleIdentificationNumberInformation();
                    Mapper.Map(vin, item);
                    response.VehicleIdentificationNumbers.Add(item);
                }
                return response;
            });
        }

        /// <summary>
        /// Turns a VIN into decoded text and ids. The VIN is trimmed and upper-cased first, so case
        /// and surrounding spaces do not matter.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleIdentificationDecodeResponse GetVehicleIdentificationDecode(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleIdentificationDecodeRequest request)
        {
            return Run(request, context =>
            {
                var vinText = (request.VehicleIdentificationNumber ?? string.Empty).Trim().ToUpperInvariant();
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleIdentificationDecodeResponse { Success = true };
                var decoded = response.DecodedVehicleIdentificationNumber;
                // An invalid VIN returns at once with IsValid false and nothing else filled. A
                // valid one is exactly 17 characters long, so the substrings below stay in range.
                decoded.IsValid = VehicleVinCheckDigitValid(vinText);
                if (!decoded.IsValid) return response;
                // The decode table holds VIN patterns: the row of the VIN itself, else the longest stored prefix of it.
                var pattern = vinText.Substring(0, 8) + vinText.Substring(9, 2);
                var shortPattern = vinText.Substring(0, 8);
                var candidates = context.VehicleIdentificationNumberDecodes.Where(d => d.VIN == vinText || d.VIN == pattern || d.VIN == shortPattern).ToList();
                // The longest match wins: the full 17 characters, then the 10-character pattern,
                // then the 8-character prefix.
                var row = candidates.OrderByDescending(d => d.VIN.Length).FirstOrDefault();
                if (row == null)
                {
                    // A VIN whose check digit passes but which has no table row is reported as not
                    // valid too.
                    decoded.IsValid = false;
                    return response;
                }
                decoded.DecodedText.Make = row.MAKE ?? string.Empty;
                decoded.DecodedText.Model = row.MODEL ?? string.Empty;
                decoded.DecodedText.Style = row.STYLE ?? string.Empty;
                int year;
                // The year text is split on dash, comma or space, and the first part becomes
                // Year1. '2001-2004' gives 2001, '2003' gives 2003, and a first part that is not a
                // number leaves Year1 unset.
                if (int.TryParse((row.YEAR ?? string.Empty).Split('-', ',', ' ')[0], out year)) decoded.Year1 = year;
                var years = (row.YEAR ?? string.Empty).Split('-', ',', ' ');
                // Year2 is set only when there is more than one part, and comes from the last
                // part. '2001-2004' gives 2004; '2003' gives none.
                if (years.Length > 1 && int.TryParse(years[years.Length - 1], out year)) decoded.Year2 = year;
                if (decoded.DecodedText.Make.Length > 0)
                {
                    // The make is matched on its exact name. A missing one is added with its name
                    // as its code, and AddedMake tells the caller a row was created.
                    var make = context.VehicleMakes.FirstOrDefault(m => m.Make == decoded.DecodedText.Make);
                    if (make == null)
                    {
                        make = new VehicleMake { Id = Guid.NewGuid(), Make = decoded.DecodedText.Make, MakeCode = decoded.DecodedText.Make, IsDisabled = false };
                        context.VehicleMakes.Add(make);
                        decoded.AddedMake = true;
                    }
                    decoded.VehicleMakeId = make.Id;
                    // A model is only looked up or added under a make, because its row needs the
                    // make id. Model text without make text leaves VehicleModelId unset.
                    if (decoded.DecodedText.Model.Length > 0)
                    {
                        var model = context.VehicleModels.FirstOrDefault(m => m.VehicleMakeId == make.Id && m.Model == decoded.DecodedText.Model);
                        if (model == null)
                        {
                            model = new VehicleModel { Id = Guid.NewGuid(), VehicleMakeId = make.Id, Model = decoded.DecodedText.Model, ModelCode = decoded.DecodedText.Model, ModelType = string.Empty, IsDisabled = false };
                            context.VehicleModels.Add(model);
                            decoded.AddedModel = true;
                        }
                        decoded.VehicleModelId = model.Id;
                    }
                }
                if (decoded.DecodedText.Style.Length > 0)
                {
                    var styleName = decoded.DecodedText.Style;
                    var bodyListName = UserDefinedType.VehicleBody.ToString();
                    // Body styles are values of the user defined list whose CodeMastEnum or
                    // CodeMast holds the enum's name. Without such a list, the style stays text
                    // only and BodyStyleId is unset.
                    var list = context.UserDefinedLists.FirstOrDefault(l => l.CodeMastEnum == bodyListName || l.CodeMast == bodyListName);
                    if (list != null)
                    {
                        // Values are matched on CodeValue. A new value uses the style text as both
                        // its code and its report description.
                        var style = context.UserDefinedListValues.FirstOrDefault(v => v.ListId == list.Id && v.CodeValue == styleName);
                        if (style == null)
                        {
                            style = new UserDefinedListValue { Id = Guid.NewGuid(), ListId = list.Id, CodeValue = styleName, ReportDescription = styleName, LastUpdate = DateTime.Now };
                            context.UserDefinedListValues.Add(style);
                            decoded.AddedStyle = true;
                        }
                        decoded.BodyStyleId = style.Id;
                    }
                }
                // With BypassSave, any added make, model and style rows stay unsaved in the
                // context, even though their ids are already in the response.
                if (!request.BypassSave) context.SaveChanges();
                return response;
            });
        }

        /// <summary>
        /// Lists makes that are not disabled, by name. Because the test is != true, a null
        /// IsDisabled counts as enabled.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleListResponse GetVehicleList(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleListRequest request)
        {
            return Run(request, context =>
            {
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleListResponse { Success = true };
                response.Vehicle.AddRange(context.VehicleMakes.Where(m => m.IsDisabled != true).OrderBy(m => m.Make).ToList().Select(m => new VehicleMakeListInformation { Id = m.Id, Make = m.Make }));
                return response;
            });
        }

        /// <summary>
        /// Lists one make's models by model name, taking the request's VehicleId as the make id.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleMakeModelListResponse GetVehicleMakeModelList(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleMakeModeListRequest request)
        {
            return Run(request, context =>
            {
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleMakeModelListResponse { Success = true };
                response.Vehicle.AddRange(VehicleModelsOf(context.VehicleModels.Where(m => m.VehicleMakeId == request.VehicleId).OrderBy(m => m.Model).ToList()));
                return response;
            });
        }

        /// <summary>
        /// Returns the customer's vehicles as CustomerVehiclesOf gives them.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetCustomerVehicleListResponse GetCustomerVehicleList(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetCustomerVehicleListRequest request)
        {
            return Run(request, context =>
            {
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetCustomerVehicleListResponse { Success = true };
                response.Vehicles.AddRange(CustomerVehiclesOf(context, request.Id));
                return response;
            });
        }

        /// <summary>
        /// Returns the same vehicles reduced to quick fields. Each null make, model, color or body
        /// id becomes Guid.Empty.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetQuickCustomerVechicleListResponse GetQuickCustomerVechicleList(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetQuickCustomerVechicleListRequest request)
        {
            return Run(request, context =>
            {
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetQuickCustomerVechicleListResponse { Success = true };
                foreach (var vehicle in CustomerVehiclesOf(context, request.Id))
                    response.Vehicle.Add(new QuickCustomerVehicleInformation
                    {
                        VehicleId = vehicle.Id, Make = vehicle.Make, MakeId = vehicle.VehicleMakeId ?? Guid.Empty, Model = vehicle.Model, ModelId = vehicle.VehicleModelId ?? Guid.Empty,
                        Year = vehicle.Year, Color = vehicle.Color, ColorId = vehicle.ColorUdlvId ?? Guid.Empty, Plate = vehicle.Plate, State = vehicle.State, Body = vehicle.Body,
                        BodyId = vehicle.BodyUdlvId ?? Guid.Empty, IsTrailer = vehicle.IsTrailer
                    });
                return response;
            });
        }

        /// <summary>
        /// Loads every list a vehicle form needs in one call: body styles, colors and DPS types
        /// from user defined lists, then makes and models.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleComboListsResponse GetVehicleComboLists(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleComboListsRequest request)
        {
            return Run(request, context =>
            {
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleComboListsResponse { Success = true };
                response.VehicleBodyStyles.AddRange(UserDefinedListQuickValues(context, UserDefinedType.VehicleBody));
                response.VehicleColors.AddRange(UserDefinedListQuickValues(context, UserDefinedType.Colors));
                response.VehicleDpsTypes.AddRange(UserDefinedListQuickValues(context, UserDefinedType.VehicleDpsType));
                // With OnlyEnabled false, disabled makes and models are returned too. With it
                // true, a null IsDisabled still counts as enabled.
                var makes = context.VehicleMakes.Where(m => !request.OnlyEnabled || m.IsDisabled != true).OrderBy(m => m.Make).ToList();
                var models = context.VehicleModels.Where(m => !request.OnlyEnabled || m.IsDisabled != true).OrderBy(m => m.Model).ToList();
                foreach (var make in makes)
                {
                    var item = new VehicleMakeInformation();
                    Mapper.Map(make, item);
                    response.VehicleMakes.Add(item);
                }
                // Models of all makes come as one list sorted by model name, not grouped by make.
                response.VehicleModels.AddRange(VehicleModelsOf(models));
                return response;
            });
        }

        /// <summary>
        /// Adds or updates a make together with the models sent inside it.
        /// </summary>
        public SaveVehicleMakeResponse SaveVehicleMake(SaveVehicleMakeRequest request)
        {
            return Run(request, context =>
            {
                var info = request.VehicleMake;
                // The id comes from the request, else from the information, else is newly
                // generated.
                var id = request.Id != Guid.Empty ? request.Id : info.Id != Guid.Empty ? info.Id : Guid.NewGuid();
                // A make name already used by any other row is refused, and the check runs before
                // anything is written.
                if (context.VehicleMakes.Any(m => m.Id != id && m.Make == info.Make)) return new SaveVehicleMakeResponse { FailureInformation = "The make " + info.Make + " already exists" };
                VehicleSaveMake(context, id, info);
                // Every sent model is attached to this make, whatever make it belonged to before.
                foreach (var modelInfo in info.Models)
                    VehicleSaveModel(context, id, modelInfo);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveVehicleMakeResponse { Success = true };
            });
        }

        /// <summary>
        /// Saves models under a make that must already exist. A model that sat under another make
        /// is moved to this one.
        /// </summary>
        public SaveVehicleModelListResponse SaveVehicleModelList(SaveVehicleModelListRequest request)
        {
            return Run(request, context =>
            {
                if (!context.VehicleMakes.Any(m => m.Id == request.MakeId)) return new SaveVehicleModelListResponse { FailureInformation = "Vehicle make not found" };
                foreach (var modelInfo in request.VehicleModelList)
                    VehicleSaveModel(context, request.MakeId, modelInfo);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveVehicleModelListResponse { Success = true };
            });
        }

        /// <summary>
        /// Saves a batch of makes first and then models. Each model names its own make through
        /// VehicleMakeId.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.SaveVehicleComboListsResponse SaveVehicleComboLists(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.SaveVehicleComboListsRequest request)
        {
            return Run(request, context =>
            {
                foreach (var info in request.VehicleMakes)
                {
                    // A new make gets its id written into the sent information, so the caller sees
                    // it.
                    if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                    VehicleSaveMake(context, info.Id, info);
                }
                foreach (var modelInfo in request.VehicleModels)
                    VehicleSaveModel(context, modelInfo.VehicleMakeId, modelInfo);
                if (!request.BypassSave) context.SaveChanges();
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.SaveVehicleComboListsResponse { Success = true };
            });
        }

        /// <summary>
        /// Suggests stored plates that start with the typed text.
        /// </summary>
        public AutoCompleteSuggestionsResponse GetLicenseAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var response = new AutoCompleteSuggestionsResponse { Success = true };
                var text = request.SearchText ?? string.Empty;
                // Text of one character or none gives an empty list without a query.
                if (text.Length <= 1) return response;
                // A MaxReturn of zero or less means 10 suggestions.
                var max = request.MaxReturn > 0 ? request.MaxReturn : 10;
                // Distinct runs before ordering and Take, so a plate on several vehicles is
                // suggested once and counts once against the limit.
                var plates = context.Vehicles.Where(v => v.Plate.StartsWith(text)).Select(v => v.Plate).Distinct().OrderBy(p => p).Take(max).ToList();
                response.AutoCompleteSuggestionsList.AddRange(plates.Select(p => new AutoCompleteSuggestionsInformation { Suggestion = p }));
                return response;
            });
        }

        /// <summary>
        /// Searches makes by name or code and returns each with its models.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleMakesResponse GetVehicleMakes(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleMakesRequest request)
        {
            return Run(request, context =>
            {
                var term = request.SearchTerm ?? string.Empty;
                // An empty or null term matches every make, disabled ones included.
                var makes = context.VehicleMakes.Where(m => term == string.Empty || m.Make.Contains(term) || m.MakeCode.Contains(term)).OrderBy(m => m.Make).AsQueryable();
                // Page is 1-based and Take is the page size, and a page of 0 or below reads as
                // page 1. For example, Page 3 with Take 20 skips 40 rows. A Take of zero or less
                // returns all matches.
                if (request.Take > 0) makes = makes.Skip(Math.Max(request.Page - 1, 0) * request.Take).Take(request.Take);
                var list = makes.ToList();
                var makeIds = list.Select(m => m.Id).ToList();
                // All models of the page's makes come in one query and are split per make in
                // memory below.
                var models = context.VehicleModels.Where(m => makeIds.Contains(m.VehicleMakeId)).OrderBy(m => m.Model).ToList();
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleMakesResponse { Success = true };
                foreach (var make in list)
                {
                    var item = new VehicleMakeInformation();
                    Mapper.Map(make, item);
                    item.Models.AddRange(VehicleModelsOf(models.Where(m => m.VehicleMakeId == make.Id)));
                    response.VehicleMakeList.Add(item);
                }
                return response;
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleModelsByMakeResponse GetVehicleModelsByMake(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleModelsByMakeRequest request)
        {
            return Run(request, context =>
            {
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleModelsByMakeResponse { Success = true };
                response.VehicleModelList.AddRange(VehicleModelsOf(context.VehicleModels.Where(m => m.VehicleMakeId == request.MakeId).OrderBy(m => m.Model).ToList()));
                return response;
            });
        }

        /// <summary>
        /// True when the make has a model of exactly this name.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetDoesVehicleModelExistResponse GetDoesVehicleModelExist(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetDoesVehicleModelExistRequest request)
        {
            return Run(request, context => new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetDoesVehicleModelExistResponse
            {
                Success = true, Exists = context.VehicleModels.Any(m => m.VehicleMakeId == request.MakeId && m.Model == request.Model)
            });
        }

        /// <summary>
        /// True when a make of exactly this name exists, disabled or not.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetDoesVehicleMakeExistResponse GetDoesVehicleMakeExist(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetDoesVehicleMakeExistRequest request)
        {
            return Run(request, context => new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetDoesVehicleMakeExistResponse
            {
                Success = true, Exists = context.VehicleMakes.Any(m => m.Make == request.Make)
            });
        }

        /// <summary>
        /// Tells whether any stored VIN equals the trimmed text. Empty or whitespace text gives
        /// false without a query, and unlike decoding, the text is not upper-cased.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.CheckVinExistsResponse CheckVinExists(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.CheckVinExistsRequest request)
        {
            return Run(request, context =>
            {
                var vin = (request.Vin ?? string.Empty).Trim();
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.CheckVinExistsResponse { Success = true, VinExists = vin.Length > 0 && context.VehicleIdentificationNumbers.Any(v => v.VehicleIdNumber == vin) };
            });
        }

        /// <summary>
        /// Maps models lazily: the Select runs only when the caller enumerates the result, here
        /// inside each caller's AddRange.
        /// </summary>
        private static IEnumerable<VehicleModelInformation> VehicleModelsOf(IEnumerable<VehicleModel> models)
        {
            return models.Select(m =>
            {
                var item = new VehicleModelInformation();
                Mapper.Map(m, item);
                return item;
            });
        }

        /// <summary>
        /// Finds a make by id or adds one with that id, then copies name, code and disabled flag.
        /// Nothing is saved here.
        /// </summary>
        private static void VehicleSaveMake(FenlaRaEntities context, Guid id, VehicleMakeInformation info)
        {
            var make = context.VehicleMakes.FirstOrDefault(m => m.Id == id);
            if (make == null)
            {
                make = new VehicleMake { Id = id };
                context.VehicleMakes.Add(make);
            }
            make.Make = info.Make;
            // An empty code falls back to the make name, and a null IsDisabled becomes false.
            make.MakeCode = string.IsNullOrEmpty(info.MakeCode) ? info.Make : info.MakeCode;
            make.IsDisabled = info.IsDisabled ?? false;
        }

        /// <summary>
        /// Finds or adds a model by id and sets its make. An empty id is replaced in the sent
        /// information, so the caller sees the new id.
        /// </summary>
        private static void VehicleSaveModel(FenlaRaEntities context, Guid makeId, VehicleModelInformation info)
        {
            if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
            // Local is searched first, so a model added earlier in the same unsaved batch is found
            // and reused. The database query alone would not see it, and a second row with the
            // same id would be added.
            var model = context.VehicleModels.Local.FirstOrDefault(m => m.Id == info.Id) ?? context.VehicleModels.FirstOrDefault(m => m.Id == info.Id);
            if (model == null)
            {
                model = new VehicleModel { Id = info.Id };
                context.VehicleModels.Add(model);
            }
            model.VehicleMakeId = makeId;
            model.Model = info.Model;
            // The code falls back to the model name, a null type to an empty string, and a null
            // disabled flag to false.
            model.ModelCode = string.IsNullOrEmpty(info.ModelCode) ? info.Model : info.ModelCode;
            model.ModelType = info.ModelType ?? string.Empty;
            model.IsDisabled = info.IsDisabled ?? false;
        }

        /// <summary>A VIN of 17 characters (no I, O or Q) whose 9th character is the check digit of the others.</summary>
        private static bool VehicleVinCheckDigitValid(string vin)
        {
            // Any length other than 17 fails at once.
            if (vin.Length != 17) return false;
            // A letter takes the value at its own index in the table below. I, O and Q are not
            // listed, so they fail, as does any character that is neither a digit nor a listed
            // letter. Lowercase letters fail too, which is why decoding upper-cases first.
            const string letters = "ABCDEFGHJKLMNPRSTUVWXYZ";
            int[] letterValues = { 1, 2, 3, 4, 5, 6, 7, 8, 1, 2, 3, 4, 5, 7, 9, 2, 3, 4, 5, 6, 7, 8, 9 };
            // Each position has a weight. Index 8, the check digit itself, has weight 0 and so
            // adds nothing to the sum.
            int[] weights = { 8, 7, 6, 5, 4, 3, 2, 10, 0, 9, 8, 7, 6, 5, 4, 3, 2 };
            var sum = 0;
            for (var i = 0; i < 17; i++)
            {
                var c = vin[i];
                int value;
                if (char.IsDigit(c)) value = c - '0';
                else
                {
                    var index = letters.IndexOf(c);
                    if (index < 0) return false;
                    value = letterValues[index];
                }
                sum += value * weights[i];
            }
            // A remainder of 0 to 9 must equal the character at index 8, and a remainder of 10
            // must be X. For 11111111111111111 the weights add up to 89, 89 mod 11 is 1, and index
            // 8 holds 1, so it is valid.
            var check = sum % 11;
            return vin[8] == (check == 10 ? 'X' : (char)('0' + check));
        }
        #endregion
    }
}
