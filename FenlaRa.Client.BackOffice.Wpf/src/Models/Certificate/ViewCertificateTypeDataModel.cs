/*
 * Carries the customer, ticket and certificate type ids that the certificate type list view is
 * constructed from.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
    public class ViewCertificateTypeDataModel
    {
        public List<Guid> TypeIds;
        public Guid CustomerId;
        public Guid TicketId;
        public string CustomerName;
        public long TicketNumber;
    }
}
