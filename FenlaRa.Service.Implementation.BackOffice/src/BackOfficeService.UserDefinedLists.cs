/*
 * Maintains user defined lists and their coded values: reading lists with their values, saving
 * edited lists, adding single values and returning short value summaries. Every public call goes
 * through Run with the context it supplies, and the writing ones call SaveChanges themselves
 * unless the request sets BypassSave. UserDefinedListValueAdd adds one value and creates the list
 * for its type when missing. SaveUserDefinedLists removes a left-out value only when
 * UserDefinedListValueInUse finds no row referring to it. UserDefinedListQuickValues finds a
 * type's list by CodeMastEnum or CodeMast, UserDefinedListValueAdd by CodeMastEnum alone.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedList;
using FenlaRa.Service.Contracts.BackOffice.Information.UserDefinedList;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region UserDefinedLists
        public GetUserDefinedListsResponse GetUserDefinedLists(GetUserDefinedListsRequest request)
        {
            return Run(request, context =>
            {
                // Two queries load all lists and all values, and the values are then split per
                // list in memory. Because the whole set is sorted by code first, each list's
                // values stay in code order.
                var lists = context.UserDefinedLists.OrderBy(l => l.CodeMast).ToList();
                var values = context.UserDefinedListValues.OrderBy(v => v.CodeValue).ToList();
                var response = new GetUserDefinedListsResponse { Success = true };
                foreach (var list in lists)
                {
                    var information = new UserDefinedListInformation { Id = list.Id, CodeMast = list.CodeMast, IsDisabled = list.IsDisabled, LastUpdate = list.LastUpdate };
                    information.UserDefinedListValues.AddRange(values.Where(v => v.ListId == list.Id).Select(v => UserDefinedListValueToInformation(v, list.CodeMast)));
                    response.UserDefinedLists.Add(information);
                }
                return response;
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedList.GetBasicUserDefinedListCollectionResponse GetBasicUserDefinedListCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedList.GetBasicUserDefinedListCollectionRequest request)
        {
            // The projection runs inside the query, so only ids and CodeMast are read.
            return Run(request, context => new GetBasicUserDefinedListCollectionResponse
            {
                Success = true,
                UserDefinedListCollection = context.UserDefinedLists.OrderBy(l => l.CodeMast)
                    .Select(l => new BasicUserDefinedListInformation { Id = l.Id, CodeMast = l.CodeMast }).ToList()
            });
        }

        public SaveUserDefinedListsResponse SaveUserDefinedLists(SaveUserDefinedListsRequest request)
        {
            // Values are added or updated; a value left out is deleted unless a row uses it: such values are
            // kept and answered in UsedValues, so that the user can set them inactive instead.
            return Run(request, context =>
            {
                var response = new SaveUserDefinedListsResponse();
                var now = DateTime.Now;
                // Lists are handled one by one in the same context. A failing list returns a new
                // response at once, dropping any UsedValues gathered so far, and the SaveChanges
                // below is not reached.
                foreach (var information in request.UserDefinedLists)
                {
                    var list = context.UserDefinedLists.FirstOrDefault(l => l.Id == information.Id);
                    if (list == null) return new SaveUserDefinedListsResponse { FailureInformation = "User defined list " + information.CodeMast + " not found" };
                    // Codes are compared trimmed and upper-cased, so "ab" and " AB" count as the
                    // same code. Blank codes are left out here and refused by the next check, so a
                    // duplicate is reported before a missing code.
                    var duplicate = information.UserDefinedListValues.Where(v => !string.IsNullOrWhiteSpace(v.CodeValue))
                        .GroupBy(v => v.CodeValue.Trim().ToUpperInvariant()).FirstOrDefault(g => g.Count() > 1);
                    if (duplicate != null)
                        return new SaveUserDefinedListsResponse { FailureInformation = "List " + list.CodeMast + " has the value " + duplicate.First().CodeValue + " twice" };
                    if (information.UserDefinedListValues.Any(v => string.IsNullOrWhiteSpace(v.CodeValue)))
                        return new SaveUserDefinedListsResponse { FailureInformation = "List " + list.CodeMast + " has a value without a code" };
                    // The list's IsDisabled flag is copied as sent; only a changed value below
                    // sets the list's LastUpdate.
                    list.IsDisabled = information.IsDisabled;

                    // Ids of new values may be Guid.Empty. Any stored value of this list whose id
                    // is not among the sent ids is removed, or kept and reported when in use.
                    var sentIds = information.UserDefinedListValues.Select(v => v.Id).ToList();
                    foreach (var old in context.UserDefinedListValues.Where(v => v.ListId == list.Id && !sentIds.Contains(v.Id)).ToList())
                    {
                        if (UserDefinedListValueInUse(context, old)) response.UsedValues.Add(UserDefinedListValueToInformation(old, list.CodeMast));
                        else context.UserDefinedListValues.Remove(old);
                    }
                    foreach (var valueInformation in information.UserDefinedListValues)
                    {
                        // A sent id with no stored row becomes a new value, keeping that id unless
                        // it is Guid.Empty. A stored value whose code, description, flag and list
                        // all match is skipped, so its LastUpdate stays. The match uses the
                        // untrimmed sent code, so " AB" against a stored "AB" still counts as a
                        // change.
                        var value = context.UserDefinedListValues.FirstOrDefault(v => v.Id == valueInformation.Id);
                        if (value == null)
                        {
                            value = new UserDefinedListValue { Id = valueInformation.Id == Guid.Empty ? Guid.NewGuid() : valueInformation.Id };
                            context.UserDefinedListValues.Add(value);
                        }
                        else if (value.CodeValue == valueInformation.CodeValue && value.ReportDescription == valueInformation.ReportDescription
                                 && value.IsDisabled == valueInformation.IsDisabled && value.ListId == list.Id) continue;
                        // Each new or changed value takes this list, the trimmed code and the
                        // shared timestamp, which also marks the list as updated.
                        value.ListId = list.Id;
                        value.CodeValue = valueInformation.CodeValue.Trim();
                        value.ReportDescription = valueInformation.ReportDescription;
                        value.IsDisabled = valueInformation.IsDisabled;
                        value.LastUpdate = now;
                        list.LastUpdate = now;
                    }
                }
                // With BypassSave the changes stay staged in the context, and the call still
                // answers success.
                if (!request.BypassSave) context.SaveChanges();
                response.Success = true;
                return response;
            });
        }

        public GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            return Run(request, context => new GetUserDefinedListValuesQuickInformationResponse
            {
                Success = true,
                UserDefinedListValues = UserDefinedListQuickValues(context, request.UserDefined)
            });
        }

        public GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformationByReport(GetUserDefinedListValuesQuickInformationRequest request)
        {
            // The list's values, those tagged on the report marked selected.
            return Run(request, context =>
            {
                // The tagged ids are read once into memory. With values A, B and C and only B
                // tagged on the report, B alone comes back with IsSelected set.
                var values = UserDefinedListQuickValues(context, request.UserDefined);
                var tagged = context.ReportAndReportTagUdlvXLinks.Where(x => x.ReportId == request.SelectedReportId).Select(x => x.UserDefinedListValueId).ToList();
                foreach (var value in values) value.IsSelected = tagged.Contains(value.Id);
                return new GetUserDefinedListValuesQuickInformationResponse { Success = true, UserDefinedListValues = values };
            });
        }

        public CreateUserDefinedListValuesResponse CreateUserDefinedListValues(CreateUserDefinedListValuesRequest request)
        {
            return Run(request, context =>
            {
                // A fresh id is passed, so only the code and duplicate checks can refuse the
                // value.
                var failure = UserDefinedListValueAdd(context, request.UserListDefinedType, Guid.NewGuid(), request.CodeValue, request.Description, request.IsDisabled);
                if (failure != null) return new CreateUserDefinedListValuesResponse { FailureInformation = failure };
                if (!request.BypassSave) context.SaveChanges();
                return new CreateUserDefinedListValuesResponse { Success = true };
            });
        }

        public AddUserDefinedListValueResponse AddUserDefinedListValue(AddUserDefinedListValueRequest request)
        {
            return Run(request, context =>
            {
                var value = request.ListValue;
                // The caller's id is kept; Guid.Empty makes the helper generate one, and an id
                // already stored is refused.
                var failure = UserDefinedListValueAdd(context, request.UserListDefinedType, value.Id, value.CodeValue, value.ReportDescription, value.IsDisabled);
                if (failure != null) return new AddUserDefinedListValueResponse { FailureInformation = failure };
                if (!request.BypassSave) context.SaveChanges();
                return new AddUserDefinedListValueResponse { Success = true };
            });
        }

        public GetUserDefinedListByIdsResponse GetUserDefinedListByIds(GetUserDefinedListByIdsRequest request)
        {
            return Run(request, context =>
            {
                // A missing id list gives an empty answer. Disabled values are included, unlike in
                // UserDefinedListQuickValues.
                var ids = request.Ids ?? new List<Guid>();
                return new GetUserDefinedListByIdsResponse
                {
                    Success = true,
                    UserDefinedListValuesQuickInformation = context.UserDefinedListValues.Where(v => ids.Contains(v.Id)).OrderBy(v => v.CodeValue)
                        .Select(v => new UserDefinedListValueQuickInformation { Id = v.Id, CodeValue = v.CodeValue, ReportDescription = v.ReportDescription })
                        .ToList()
                };
            });
        }

        /// <summary>The active values of the list of that type (the list whose CodeMastEnum or CodeMast names the type).</summary>
        private static List<UserDefinedListValueQuickInformation> UserDefinedListQuickValues(FenlaRaEntities context, UserDefinedType type)
        {
            // The enum name is matched against either CodeMastEnum or CodeMast. Disabled values
            // are left out and the rest are sorted by code, all in one database query.
            var name = type.ToString();
            return context.UserDefinedListValues.Where(v => (v.UserDefinedList.CodeMastEnum == name || v.UserDefinedList.CodeMast == name) && !v.IsDisabled).OrderBy(v => v.CodeValue)
                .Select(v => new UserDefinedListValueQuickInformation { Id = v.Id, CodeValue = v.CodeValue, ReportDescription = v.ReportDescription })
                .ToList();
        }

        /// <summary>Adds a value to the list of that type (made when missing); answers why not, else null.</summary>
        private static string UserDefinedListValueAdd(FenlaRaEntities context, UserDefinedType type, Guid id, string code, string description, bool isDisabled)
        {
            // A blank code is refused before any list is looked up or created.
            if (string.IsNullOrWhiteSpace(code)) return "A list value needs a code";
            code = code.Trim();
            var name = type.ToString();
            var now = DateTime.Now;
            // The list is found by CodeMastEnum alone. When it is missing, a new one named by the
            // type is staged, and the duplicate code check is skipped.
            var list = context.UserDefinedLists.FirstOrDefault(l => l.CodeMastEnum == name);
            if (list == null)
            {
                list = new UserDefinedList { Id = Guid.NewGuid(), CodeMast = name, CodeMastEnum = name, LastUpdate = now };
                context.UserDefinedLists.Add(list);
            }
            else if (context.UserDefinedListValues.Any(v => v.ListId == list.Id && v.CodeValue == code))
                return "The list " + list.CodeMast + " already has the value " + code;
            // A non-empty id that is already stored is refused; Guid.Empty is replaced by a new id
            // below.
            if (id != Guid.Empty && context.UserDefinedListValues.Any(v => v.Id == id)) return "The list value already exists";
            context.UserDefinedListValues.Add(new UserDefinedListValue
            {
                Id = id == Guid.Empty ? Guid.NewGuid() : id,
                ListId = list.Id,
                CodeValue = code,
                ReportDescription = description,
                IsDisabled = isDisabled,
                LastUpdate = now
            });
            // The list's LastUpdate is set to the time of the newest added value.
            list.LastUpdate = now;
            return null;
        }

        /// <summary>Whether any row refers to the value (through any of its navigation collections).</summary>
        private static bool UserDefinedListValueInUse(FenlaRaEntities context, UserDefinedListValue value)
        {
            var entry = context.Entry(value);
            // This is the single-argument Queryable.Any overload. Made generic per collection
            // below, it asks the database whether a collection has any row without loading the
            // rows.
            var any = typeof(Queryable).GetMethods().First(m => m.Name == "Any" && m.GetParameters().Length == 1);
            foreach (var property in typeof(UserDefinedListValue).GetProperties())
            {
                // Only properties declared exactly as ICollection<T> are checked; other property
                // types are skipped.
                if (!property.PropertyType.IsGenericType || property.PropertyType.GetGenericTypeDefinition() != typeof(ICollection<>)) continue;
                // The entry's collection query selects the rows related to this value, and the
                // first non-empty collection answers true.
                var rows = entry.Collection(property.Name).Query();
                if ((bool)any.MakeGenericMethod(rows.ElementType).Invoke(null, new object[] { rows })) return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the stored fields. Callers pass in the list name because they already hold the
        /// list or its CodeMast.
        /// </summary>
        private static UserDefinedListValueInformation UserDefinedListValueToInformation(UserDefinedListValue value, string listName)
        {
            return new UserDefinedListValueInformation
            {
                Id = value.Id, ListId = value.ListId, CodeValue = value.CodeValue, ReportDescription = value.ReportDescription,
                IsDisabled = value.IsDisabled, LastUpdate = value.LastUpdate, ListName = listName
            };
        }
        #endregion
    }
}
