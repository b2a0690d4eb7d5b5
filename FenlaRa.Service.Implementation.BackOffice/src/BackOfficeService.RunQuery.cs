/*
 * Describes the data model to a client by reading the Entity Framework conceptual metadata rather
 * than querying the database. Every entity type becomes a table, in name order, and each of its
 * properties becomes a column. A column carries its EDM type name, CLR type, nullability, default
 * value and its fixed length, max length, precision and scale facets. A null or empty table list
 * returns every entity; otherwise only entities named in the list are returned, matched
 * case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using FenlaRa.Service.Contracts.BackOffice.Information.Schema;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Schema;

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
                // The DbContext is cast to IObjectContextAdapter to reach the ObjectContext's
                // MetadataWorkspace, which holds the conceptual (CSpace) entity types read below.
                var workspace = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace;
                var response = new GetSchemaResponse { Success = true };
                foreach (var entity in workspace.GetItems<EntityType>(DataSpace.CSpace).OrderBy(e => e.Name))
                {
                    if (tables.Any() && !tables.Any(t => string.Equals(t, entity.Name, StringComparison.OrdinalIgnoreCase))) continue;
                    var table = new TableSchemaInformation { Name = entity.Name };
                    foreach (var property in entity.Properties)
                    {
                        // Only a PrimitiveType has a CLR equivalent; for any other EDM type,
                        // ClrType stays null.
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
                        // Each facet is copied only when it is present and its boxed value has the
                        // expected type; otherwise the column keeps its default for that field.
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
