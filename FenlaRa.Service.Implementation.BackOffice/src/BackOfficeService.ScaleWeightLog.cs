/*
 * Records one scale weight reading as a new ScaleWeightLogTable row, and rejects a request that
 * has no log or has an empty ReferenceId.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region ScaleWeightLog
        public SaveScaleWeightLogResponse SaveScaleWeightLog(SaveScaleWeightLogRequest request)
        {
            return Run(request, context =>
            {
                var log = request.Log;
                if (log == null || log.ReferenceId == Guid.Empty) return new SaveScaleWeightLogResponse { FailureInformation = "No scale weight was sent" };
                // An empty Id gets a new Guid, and an unset EntryDate (default DateTime) becomes
                // the server's local time, so a caller may leave both out.
                context.ScaleWeightLogTables.Add(new ScaleWeightLogTable
                {
                    Id = log.Id == Guid.Empty ? Guid.NewGuid() : log.Id,
                    YardId = log.YardId,
                    UserId = log.UserId,
                    ScaleId = log.ScaleId,
                    ReferenceId = log.ReferenceId,
                    ReferenceType = log.ReferenceType,
                    ScaleStyle = log.ScaleStyle,
                    Weight = log.Weight,
                    ScaleWeight = log.ScaleWeight,
                    EntryDate = log.EntryDate == default(DateTime) ? DateTime.Now : log.EntryDate
                });
                // With BypassSave the row is only added to the context and is written only if
                // SaveChanges is later called on that context; the response still reports success.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveScaleWeightLogResponse { Success = true };
            });
        }
        #endregion
    }
}
