/*
 * Writes an uploaded file's bytes into the server's temp folder under the request's file name,
 * where SendEmail looks for attachments.
 */
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region EZCash
        public SaveFileToServerTempResponse SaveFileToServerTemp(SaveFileToServerTempRequest request)
        {
            return Run(request, context =>
            {
                if (string.IsNullOrWhiteSpace(request.FileName) || request.File == null)
                    return new SaveFileToServerTempResponse { FailureInformation = "No file to save" };
                // GetFileName keeps only the name part, so the file lands directly in the temp
                // folder.
                System.IO.File.WriteAllBytes(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileName(request.FileName)), request.File);
                return new SaveFileToServerTempResponse { Success = true };
            });
        }
        #endregion
    }
}
