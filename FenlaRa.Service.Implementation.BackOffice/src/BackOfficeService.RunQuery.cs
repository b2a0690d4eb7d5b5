using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using FenlaRa.Service.Contracts.BackOffice.Information.Schema;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.JpeggerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Schema;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FenlaRaHelp;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Shipping;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UnitOfMeasure;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Update;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Run Query
        public GetSchemaResponse GetSchema(GetSchemaRequest request)
        {
            return Run(request, context =>
            {
                var tables = request.TableCollection ?? new List<string>();
                var workspace = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace;
                var response = new GetSchemaResponse { Success = true };
                foreach (var entity in workspace.GetItems<EntityType>(DataSpace.CSpace).OrderBy(e => e.Name))
                {
                    if (tables.Any() && !tables.Any(t => string.Equals(t, entity.Name, StringComparison.OrdinalIgnoreCase))) continue;
                    var table = new TableSchemaInformation { Name = entity.Name };
                    foreach (var property in entity.Properties)
                    {
                        var primitive = property.TypeUsage.EdmType as PrimitiveType;
                        var column = new ColumnSchemaInformation
                        {
                            Name = property.Name,
                            Type = property.TypeUsage.EdmType.Name,
                            ClrType = primitive != null ? primitive.ClrEquivalentType : null,
                            IsNullable = property.Nullable,
                            DefaultValue = property.DefaultValue,
                            EdmType = property.TypeUsage.EdmType
                        };
                        Facet facet;
                        if (property.TypeUsage.Facets.TryGetValue("FixedLength", false, out facet) && facet.Value is bool) column.IsFixedLength = (bool)facet.Value;
                        if (property.TypeUsage.Facets.TryGetValue("MaxLength", false, out facet) && facet.Value is int) column.MaxLength = (int)facet.Value;
                        if (property.TypeUsage.Facets.TryGetValue("Precision", false, out facet) && facet.Value is byte) column.Precision = (byte)facet.Value;
                        if (property.TypeUsage.Facets.TryGetValue("Scale", false, out facet) && facet.Value is byte) column.Scale = (byte)facet.Value;
                        table.ColumnSchemaCollection.Add(column);
                    }
                    response.TableSchemaCollection.Add(table);
                }
                return response;
            });
        }
        #endregion
    }
}
