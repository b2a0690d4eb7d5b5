/*
 * Builds the text that Jpegger receives. GetCommand turns a JpeggerInformation into a command line
 * by reflection. The Get…Command methods fill SQL templates from JpeggerConstants, choosing the
 * yard-filtered template each time Jpegger's settings say a yard id is kept; otherwise the yard id
 * argument is ignored. JpeggerSettings is read on every call, so a changed setting applies to the
 * next command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Builds Jpegger command lines ("CALL name=&lt;value&gt; ...!") and the queries the screens
    /// send, using the yard-filtered query when Jpegger keeps a yard id.
    /// </summary>
    public static class JpeggerCommands
    {
        /// <summary>
        /// Every public property is read by reflection; only string properties with a non-empty
        /// value are written, with lower-cased names, so Ticket_Nbr "101" becomes
        /// "ticket_nbr=&lt;101&gt; ". isMultiLine chooses JPEGGER_SQL_CALL; otherwise
        /// JPEGGER_TOP1_SQL_CALL is used.
        /// </summary>
        public static string GetCommand(string call, JpeggerInformation info, bool isMultiLine)
        {
            var fields = new StringBuilder();
            foreach (var property in typeof(JpeggerInformation).GetProperties())
            {
                var value = property.GetValue(info, null) as string;
                if (!string.IsNullOrEmpty(value))
                    fields.AppendFormat("{0}=<{1}> ", property.Name.ToLowerInvariant(), value);
            }
            return string.Format(isMultiLine ? JpeggerConstants.JPEGGER_SQL_CALL : JpeggerConstants.JPEGGER_TOP1_SQL_CALL, call, fields);
        }

        private static bool YardFiltered
        {
            get { return JpeggerSettings.Instance.GetIsYardIdUsed(); }
        }

        public static string GetCameraByNameCommand(string cameraName, Guid yardId)
        {
            return YardFiltered ? string.Format(JpeggerConstants.YardFilteredCameraByNameSql, cameraName, yardId)
                                : string.Format(JpeggerConstants.CameraByNameSql, cameraName);
        }

        public static string GetCamerasWithUrlCommand(Guid yardId, IList<string> exemptCameraNames)
        {
            // Names are quoted and comma-joined, so A and B give 'A','B'. An empty list gives ''
            // so the template still receives a value in that position.
            var exempt = exemptCameraNames.Any() ? string.Join(",", exemptCameraNames.Select(n => "'" + n + "'")) : "''";
            return YardFiltered ? string.Format(JpeggerConstants.YardFilteredCamerasWithUrlSql, yardId, exempt)
                                : string.Format(JpeggerConstants.CamerasWithUrlSql, exempt);
        }

        public static string GetTicketImagesCommand(string ticketNumber, Guid yardId, string receiptNumber)
        {
            // The yard-filtered templates take the yard id before the receipt number, so the
            // argument positions differ between the two templates.
            return YardFiltered ? string.Format(JpeggerConstants.YardFilteredTicketImagesSql, ticketNumber, yardId, receiptNumber)
                                : string.Format(JpeggerConstants.TicketImagesSql, ticketNumber, receiptNumber);
        }

        public static string GetTicketImagesByLocationCommand(string ticketNumber, string location, Guid yardId, string receiptNumber)
        {
            return YardFiltered ? string.Format(JpeggerConstants.YardFilteredTicketImagesByLocationSql, ticketNumber, location, yardId, receiptNumber)
                                : string.Format(JpeggerConstants.TicketImagesByLocationSql, ticketNumber, location, receiptNumber);
        }

        public static string GetShipmentImagesCommand(string shipmentNumber, Guid yardId)
        {
            return YardFiltered ? string.Format(JpeggerConstants.YardFilteredShipmentImagesSql, shipmentNumber, yardId)
                                : string.Format(JpeggerConstants.ShipmentImagesSql, shipmentNumber);
        }

        public static string GetShipmentImagesByLocationCommand(string shipmentNumber, string location, Guid yardId)
        {
            return YardFiltered ? string.Format(JpeggerConstants.YardFilteredShipmentImagesByLocationSql, shipmentNumber, location, yardId)
                                : string.Format(JpeggerConstants.ShipmentImagesByLocationSql, shipmentNumber, location);
        }

        public static string GetCertificateImagesCommand(string customerNumber, string certificateNumber, Guid yardId)
        {
            return YardFiltered ? string.Format(JpeggerConstants.YardFilteredCertificateImages, customerNumber, certificateNumber, yardId)
                                : string.Format(JpeggerConstants.CertificateImages, customerNumber, certificateNumber);
        }
    }
}
