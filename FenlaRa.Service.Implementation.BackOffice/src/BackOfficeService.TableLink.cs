/*
 * Keeps the table link rows: each names a base table and column, a target table and one join
 * (type, join table, on-column, equals-column) with a sequence number. Every public method does
 * its work inside Run with the context it is given. Reads go through TableLinkChain, which filters
 * by whichever of base table, base column and target table are given and orders by Sequence;
 * TableLinkToInformation maps rows out. Writes copy fields in with TableLinkCopy and call
 * SaveChanges unless BypassSave is set, which leaves the change only tracked by the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink;
using FenlaRa.Service.Contracts.BackOffice.Information.TableLink;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region TableLink
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink.GetTableLinkCollectionResponse GetTableLinkCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink.GetTableLinkCollectionRequest request)
        {
            // A null or empty base table, column or target drops that condition, so a request with
            // none of them returns every link, ordered by Sequence.
            return Run(request, context => new GetTableLinkCollectionResponse
            {
                Success = true,
                TableLinkCollection = TableLinkChain(context, request.BaseTable, request.BaseColumn, request.ToTable).Select(TableLinkToInformation).ToList()
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink.AddTableLinkResponse AddTableLink(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink.AddTableLinkRequest request)
        {
            return Run(request, context =>
            {
                var information = request.TableLink;
                // The duplicate check uses the sent id as given; an empty id is replaced by a new
                // one on the next line.
                if (context.TableLinks.Any(t => t.Id == information.Id)) return new AddTableLinkResponse { FailureInformation = "The table link already exists" };
                // DateCreated takes local time from DateTime.Now; DateModified stays unset on a
                // new link.
                var link = new TableLink { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, DateCreated = DateTime.Now };
                TableLinkCopy(information, link);
                context.TableLinks.Add(link);
                if (!request.BypassSave) context.SaveChanges();
                return new AddTableLinkResponse { Success = true };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink.RemoveTableLinkResponse RemoveTableLink(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink.RemoveTableLinkRequest request)
        {
            return Run(request, context =>
            {
                var link = context.TableLinks.FirstOrDefault(t => t.Id == request.TableLinkId);
                if (link == null) return new RemoveTableLinkResponse { FailureInformation = "Table link not found" };
                context.TableLinks.Remove(link);
                if (!request.BypassSave) context.SaveChanges();
                return new RemoveTableLinkResponse { Success = true };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink.UpdateTableLinkResponse UpdateTableLink(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink.UpdateTableLinkRequest request)
        {
            return Run(request, context =>
            {
                // The link is found by the id inside the sent information. TableLinkCopy leaves Id
                // and DateCreated alone, so only the eight copied fields and DateModified change.
                var link = context.TableLinks.FirstOrDefault(t => t.Id == request.TableLink.Id);
                if (link == null) return new UpdateTableLinkResponse { FailureInformation = "Table link not found" };
                TableLinkCopy(request.TableLink, link);
                link.DateModified = DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateTableLinkResponse { Success = true };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink.UpdateAndRemoveTableLinkCollectionResponse UpdateAndRemoveTableLinkCollection( FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink.UpdateAndRemoveTableLinkCollectionRequest request)
        {
            // The chain of one base table/column to one target table becomes the sent collection: links not
            // sent are removed, the others updated or added under that base and target.
            return Run(request, context =>
            {
                // A null collection counts as empty, so every link in the chain is then removed.
                var sent = request.TableLinkCollection ?? new List<TableLinkInformation>();
                var sentIds = sent.Select(t => t.Id).ToList();
                // Removal uses the chain as stored before any update. With base table, column and
                // target all empty the chain is every link, so each link whose id was not sent is
                // removed.
                foreach (var old in TableLinkChain(context, request.BaseTable, request.BaseColumn, request.ToTable).Where(t => !sentIds.Contains(t.Id)))
                    context.TableLinks.Remove(old);
                foreach (var information in sent)
                {
                    // The lookup runs over all links, not only the chain, so a sent id that
                    // belongs to another chain is updated in place and moved under this request's
                    // base and target.
                    var link = context.TableLinks.FirstOrDefault(t => t.Id == information.Id);
                    if (link == null)
                    {
                        // A sent id that was not found becomes the new link's id; an empty id gets
                        // a new one.
                        link = new TableLink { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, DateCreated = DateTime.Now };
                        context.TableLinks.Add(link);
                    }
                    else link.DateModified = DateTime.Now;
                    TableLinkCopy(information, link);
                    // These are set after TableLinkCopy so the request's base, column and target
                    // override whatever the sent information carried, and every sent link lands in
                    // this chain.
                    link.BaseTable = request.BaseTable;
                    link.BaseColumn = request.BaseColumn;
                    link.ToTable = request.ToTable;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateAndRemoveTableLinkCollectionResponse { Success = true };
            });
        }

        /// <summary>
        /// Each empty argument adds no condition; the conditions given are combined with AND and
        /// run as one query, ordered by Sequence ascending.
        /// </summary>
        private static List<TableLink> TableLinkChain(FenlaRaEntities context, string baseTable, string baseColumn, string toTable)
        {
            IQueryable<TableLink> query = context.TableLinks;
            if (!string.IsNullOrEmpty(baseTable)) query = query.Where(t => t.BaseTable == baseTable);
            if (!string.IsNullOrEmpty(baseColumn)) query = query.Where(t => t.BaseColumn == baseColumn);
            if (!string.IsNullOrEmpty(toTable)) query = query.Where(t => t.ToTable == toTable);
            return query.OrderBy(t => t.Sequence).ToList();
        }

        /// <summary>
        /// Copies the eight editable fields; Id, DateCreated and DateModified are left to the
        /// callers, which set them themselves.
        /// </summary>
        private static void TableLinkCopy(TableLinkInformation information, TableLink link)
        {
            link.BaseTable = information.BaseTable;
            link.BaseColumn = information.BaseColumn;
            link.ToTable = information.ToTable;
            link.JoinType = information.JoinType;
            link.JoinTable = information.JoinTable;
            link.OnColumn = information.OnColumn;
            link.EqualsColumn = information.EqualsColumn;
            link.Sequence = information.Sequence;
        }

        /// <summary>
        /// Maps a row out with every field, both dates included; GetTableLinkCollection applies it
        /// to each link of the chain.
        /// </summary>
        private static TableLinkInformation TableLinkToInformation(TableLink link)
        {
            return new TableLinkInformation
            {
                Id = link.Id, BaseTable = link.BaseTable, BaseColumn = link.BaseColumn, ToTable = link.ToTable, JoinType = link.JoinType,
                JoinTable = link.JoinTable, OnColumn = link.OnColumn, EqualsColumn = link.EqualsColumn, Sequence = link.Sequence,
                DateCreated = link.DateCreated, DateModified = link.DateModified
            };
        }
        #endregion
    }
}
