/*
 * Back-office operations that read and write per-address customer data: a map-direction record
 * with coordinates, opening hours, and a list of a customer's addresses with their hours. Each
 * method does its work inside Run, which supplies the data context. A customer address id that
 * matches no address returns a response with FailureInformation and without Success set. Save
 * methods upsert the single child row per address and commit with one SaveChanges call. Reads fill
 * in zero coordinates or an empty hours set when data is missing, and opening days move between a
 * comma-joined string and an int array.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region CustomerLocation
        public SaveCustomerAddressMapDirectionResponse SaveCustomerAddressMapDirection(SaveCustomerAddressMapDirectionRequest request)
        {
            return Run(request, context =>
            {
                var info = request.MapDirection;
                var address = context.CustomerAddresses.FirstOrDefault(a => a.Id == info.CustomerAddressId);
                if (address == null) return new SaveCustomerAddressMapDirectionResponse { FailureInformation = "Customer address not found" };
                // Only the first direction row for the address is used; any others are left
                // untouched.
                var direction = context.CustomerAddressMapDirections.FirstOrDefault(m => m.CustomerAddressId == address.Id);
                if (direction == null)
                {
                    // The request's Id is kept unless it is Guid.Empty, in which case a new Guid
                    // is generated.
                    direction = new CustomerAddressMapDirection { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id, CustomerAddressId = address.Id };
                    context.CustomerAddressMapDirections.Add(direction);
                }
                // Excluding the key fields keeps an existing row's own Id and address link even
                // when the request carries a different Id.
                Mapper.Map(info, direction, new MappingOptions { ExcludedFields = new List<string> { "Id", "CustomerAddressId" } });
                // The coordinates are stored on the address itself, so the address and the
                // direction row are committed together by the SaveChanges below.
                address.Latitude = info.Latitude;
                address.Longitude = info.Longitude;
                context.SaveChanges();
                return new SaveCustomerAddressMapDirectionResponse { Success = true };
            });
        }

        public GetCustomerAddressMapDirectionResponse GetCustomerAddressMapDirection(GetCustomerAddressMapDirectionRequest request)
        {
            return Run(request, context =>
            {
                var address = context.CustomerAddresses.FirstOrDefault(a => a.Id == request.CustomerAddressId);
                if (address == null) return new GetCustomerAddressMapDirectionResponse { FailureInformation = "Customer address not found" };
                // Null coordinates become 0, so a caller cannot tell an unset location from 0,0.
                var info = new CustomerAddressMapDirectionsInformation { CustomerAddressId = address.Id, Latitude = address.Latitude ?? 0, Longitude = address.Longitude ?? 0 };
                // The coordinates are excluded so the mapper cannot replace the zero defaults set
                // above with the address's nulls.
                Mapper.Map(address, info, new MappingOptions { ExcludedFields = new List<string> { "Id", "Latitude", "Longitude" } });
                var direction = context.CustomerAddressMapDirections.FirstOrDefault(m => m.CustomerAddressId == address.Id);
                // This map runs last and has no exclusions, so any field the direction row shares
                // with info overrides the value taken from the address.
                if (direction != null) Mapper.Map(direction, info);
                return new GetCustomerAddressMapDirectionResponse { MapDirection = info, Success = true };
            });
        }

        public SaveCustomerAddressHoursResponse SaveCustomerAddressHours(SaveCustomerAddressHoursRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Hours;
                // Any only checks that the address exists, because just its id is needed here.
                if (!context.CustomerAddresses.Any(a => a.Id == info.CustomerAddressId)) return new SaveCustomerAddressHoursResponse { FailureInformation = "Customer address not found" };
                var hours = context.CustomerAddressHours.FirstOrDefault(h => h.CustomerAddressId == info.CustomerAddressId);
                if (hours == null)
                {
                    hours = new CustomerAddressHour { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id, CustomerAddressId = info.CustomerAddressId };
                    context.CustomerAddressHours.Add(hours);
                }
                Mapper.Map(info, hours, new MappingOptions { ExcludedFields = new List<string> { "Id", "CustomerAddressId" } });
                // The join runs after the map, so it sets the stored string whatever the mapper
                // wrote; for example [1,3,5] becomes "1,3,5" and null becomes an empty string.
                hours.OpenDaysFlag = string.Join(",", info.OpenDaysFlag ?? new int[0]);
                context.SaveChanges();
                return new SaveCustomerAddressHoursResponse { Success = true };
            });
        }

        public GetCustomerAddressHoursResponse GetCustomerAddressHours(GetCustomerAddressHoursRequest request)
        {
            return Run(request, context =>
            {
                var address = context.CustomerAddresses.FirstOrDefault(a => a.Id == request.CustomerAddressId);
                if (address == null) return new GetCustomerAddressHoursResponse { FailureInformation = "Customer address not found" };
                return new GetCustomerAddressHoursResponse { Hours = CustomerAddressHoursOf(address), Success = true };
            });
        }

        public UpdateCustomerLocationResponse UpdateCustomerLocation(UpdateCustomerLocationRequest request)
        {
            return Run(request, context =>
            {
                var address = context.CustomerAddresses.FirstOrDefault(a => a.Id == request.CustomerAddressId);
                if (address == null) return new UpdateCustomerLocationResponse { FailureInformation = "Customer address not found" };
                // Only the address's coordinates change; any direction row keeps its own values.
                address.Latitude = request.Latitude;
                address.Longitude = request.Longitude;
                context.SaveChanges();
                return new UpdateCustomerLocationResponse { Success = true };
            });
        }

        public GetCustomerAddressHoursListResponse GetCustomerAddressHoursList(GetCustomerAddressHoursListRequest request)
        {
            // ToList ends the database query, so the mapping, the display join and
            // CustomerAddressHoursOf below run in memory on the sorted addresses.
            return Run(request, context => new GetCustomerAddressHoursListResponse
            {
                AddressHours = context.CustomerAddresses.Where(a => a.CustomerId == request.CustomerId).OrderBy(a => a.Address1).ToList().Select(a =>
                {
                    var address = new CustomerAddressInformation();
                    Mapper.Map(a, address);
                    address.Latitude = a.Latitude ?? 0;
                    address.Longitude = a.Longitude ?? 0;
                    // Blank parts are dropped from the display line: "12 Main St", an empty
                    // Address2, "Springfield", State "IL" and an empty Zip give "12 Main St,
                    // Springfield, IL".
                    return new CustomerAddressDispatchHoursInformation
                    {
                        CustomerAddress = address, AddressHour = CustomerAddressHoursOf(a),
                        CustomerAddressDisplay = string.Join(", ", new[] { a.Address1, a.Address2, a.City, (a.State + " " + a.Zip).Trim() }.Where(p => !string.IsNullOrWhiteSpace(p)))
                    };
                }).ToList(),
                Success = true
            });
        }
        #endregion

        /// <summary>An address's opening hours (the days open kept as a comma list of day numbers); a new set for an address without.</summary>
        private static CustomerAddressHoursInformation CustomerAddressHoursOf(CustomerAddress address)
        {
            var info = new CustomerAddressHoursInformation { CustomerAddressId = address.Id, CustomerAddress = DispatchAddressLine(address) };
            // Only the first hours row of the address is read.
            var hours = address.CustomerAddressHours.FirstOrDefault();
            if (hours == null) return info;
            // CustomerAddress is excluded so the address line set when info was created is kept.
            Mapper.Map(hours, info, new MappingOptions { ExcludedFields = new List<string> { "CustomerAddress" } });
            // Empty entries are skipped, so "1,,3" parses to [1,3]; a non-numeric entry makes
            // int.Parse throw.
            info.OpenDaysFlag = (hours.OpenDaysFlag ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            return info;
        }
    }
}
