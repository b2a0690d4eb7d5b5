/*
 * Holds composite format templates for viewer queries. Each names a table and field and either an
 * exact Value or a quoted Suspect match, and is filled by string.Format in MultiViewer.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// These are const strings, so their values are compiled into any assembly that uses them. The
    /// prefix template joins its two arguments directly, e.g. "123" and "A" give Value=123A.
    /// </summary>
    public class MultiViewerConstants
    {
        // Parameters: #1 = ticket_nbr, #2 = PROJ_PREFIX_EXT (wildcard for ticket_nbr + PROJ_PREFIX_EXT)
        public const string Get_images_by_ticket_nbr_with_prefix = "Table=images Field=ticket_nbr Value={0}{1}";

        // Parameters : #1 = ticket_nbr
        public const string Get_images_by_ticket_nbr_suspect = "Table=images Field=ticket_nbr \"Suspect={0}\"";

        // Parameters : #1 = ticket_nbr
        public const string Get_invtags_by_ticket_nbr = "Table=invtags Field=ticket_nbr Value={0}";

        // Parameters : #1 = ticket_nbr
        public const string Get_invtags_by_ticket_nbr_suspect = "Table=invtags Field=ticket_nbr \"Suspect={0}\"";

        // Parameters : #1 = ticket_nbr
        public const string Get_shipments_by_ticket_nbr = "Table=shipments Field=ticket_nbr Value={0}";

        // Parameters : #1 = ticket_nbr
        public const string Get_shipments_by_ticket_nbr_suspect = "Table=shipments Field=ticket_nbr \"Suspect={0}\"";

        // Parameters : #1 = cust_nbr
        public const string Get_cust_certs_by_cust_nbr = "Table=cust_certs Field=cust_nbr Value={0}";

        // Parameters : #1 = cust_nbr
        public const string Get_cust_certs_by_cert_nbr = "Table=cust_certs Field=cert_nbr Value={0}";
    }
}
