/*
 * Produces and stores certificate images. PdfForTxCard renders the cash transaction card report to
 * a JPG file and returns its bytes, which can be passed to SaveCertificateImage to store through
 * the business service; ScanPdf instead hands an existing file to Jpegger together with the
 * certificate and customer details. The class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Certificate
{
    /// <summary>
    /// Certificate images: the Texas cash transaction card drawn from the card's data, scans kept
    /// in Jpegger and images kept by the business service.
    /// </summary>
    public static class CertificateHelper
    {
        /// <summary>
        /// The card rendered by the CashTransactionCard report as an image, or null when the
        /// report is missing or can't be rendered.
        /// </summary>
        public static byte[] PdfForTxCard(CertificateListInformation certificate)
        {
            var report = Helper.LoadInternalReport("CashTransactionCard");
            // An empty report id is handled the same way as a missing report.
            if (report == null || report.ReportId == Guid.Empty) return null;
            // SaveReportAsJpg is given a SaveReportAsPdfRequest; the certificate number is the
            // file's unique identifier in the form directory, the CertificateId parameter filters
            // the report to this certificate, and the yard's Jpegger database name goes in as a
            // text parameter.
            var response = ReportHelper.SaveReportAsJpg(new SaveReportAsPdfRequest
            {
                ReportId = report.ReportId,
                Directory = ComputerSettings.FormPdfDirectory,
                UniqueIdentifier = certificate.CertificateNumber,
                Parameters = new List<ReportParameterViewModel>
                {
                    new ReportParameterViewModel { ParameterName = "CertificateId", GuidValue = certificate.Id, IsFilter = true, ParameterType = ReportParameterControlTypes.GuidValue },
                    new ReportParameterViewModel { ParameterName = "JpeggerDatabase", TextValue = YardOptions.JpeggerDatabaseName, IsFilter = true, ParameterType = ReportParameterControlTypes.TextValue }
                }
            }, true);
            // The bytes are read back from the file the render wrote; a failed render gives null.
            return response.Success ? File.ReadAllBytes(response.FullFilePath) : null;
        }

        public static SaveCertificateImageResponse SaveCertificateImage(Guid certificateId, byte[] image)
        {
            var request = new SaveCertificateImageRequest { CertificateImage = new CertificateImageInformation { CertificateId = certificateId, CertificateImage = image } };
            // Helper.Call replaces a null reply with PopulateNullResponse's response, so the
            // caller checks Success rather than null.
            return Helper.Call<SaveCertificateImageResponse>(service => service.SaveCertificateImage(request));
        }

        /// <summary>
        /// Stores the scanned file in Jpegger's customer certificate table.
        /// </summary>
        public static bool ScanPdf(Guid certificateId, string certificateNumber, Guid customerId, string filePath)
        {
            // A customer that can't be read doesn't stop the scan: its fields go out empty, after
            // GetCustomerListInfo has shown the error.
            var customer = Helper.GetCustomerListInfo(customerId);
            // A new GuidId is made on each call, while ReferenceId ties the entry to the
            // certificate; the two trailing flags are passed as false.
            return Jpegger.JpeggerCamera(new JpeggerCameraCaptureInformation
            {
                SpecifyJpeggerTable = "cust_certs",
                CameraName = ComputerSettings.CameraPdf,
                HasFileName = true,
                FileName = filePath,
                GuidId = Guid.NewGuid().ToString(),
                ReferenceId = certificateId,
                YardId = YardOptions.YardId,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "CERTIFICATE",
                CertificationNumber = certificateNumber,
                CustomerNumber = customer == null ? string.Empty : customer.CustomerNumber,
                CustomerFirstName = customer == null ? string.Empty : customer.FirstName,
                CustomerLastName = customer == null ? string.Empty : customer.LastName
            }, false, false);
        }
    }
}
