/*
 * Supplies ticket data to a StandardViewModel list tile, mapping the ticket image, the customer
 * image and four description lines onto the tile's Image1, Image2, Number1 and Text1–Text4 slots.
 * Setting TicketImage or CustomerImage raises a change for Image1 or Image2, and the binding then
 * rereads that brush. The Image2 getter then updates IsImage2Visible. ImageResponse pairs an image
 * and success data with a typed payload, and BasicTicketInfo carries a ticket's id, number and
 * customer.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Plain carrier with no logic; nothing here ties Success to whether Image or
    /// FailureInformation is set.
    /// </summary>
    public class ImageResponse<T>
    {
        public string FailureInformation { get; set; }
        public BitmapImage Image { get; set; }
        public bool Success { get; set; }
        public T Information { get; set; }
    }

    public class BasicTicketInfo
    {
        public Guid Id { get; set; }
        public long TicketNumber { get; set; }
        public Guid CustomerId { get; set; }
    }
    public class TicketExtendedListDataViewModel : StandardViewModel
    {
        private BitmapImage _ticketImage;
        private BitmapImage _customerImage;
        private bool _isImage2Visible;

        public TicketExtendedListDataViewModel()
        {
            // Id and CustomerId get fresh random Guids, so unfilled instances do not share ids
            // until a caller overwrites them.
            Id = Guid.NewGuid();
            CustomerId = Guid.NewGuid();
            CompanyName = string.Empty;

            TicketNumber = 0;

            Description1 = string.Empty;
            Description2 = string.Empty;
            Description3 = string.Empty;
            Description4 = string.Empty;
        }

        public string CompanyName { get; set; }
        public Guid CustomerId { get; set; }
        public DateTime Date { get; set; }
        public string Description1 { get; set; }
        public string Description2 { get; set; }
        public string Description3 { get; set; }
        public string Description4 { get; set; }
        public Guid Id { get; set; }

        public override Brush Image1
        {
            get
            {
                if (TicketImage == null)
                {
                    return DefaultIcon;
                }
                // Each read builds a new ImageBrush; UniformToFill scales the image to cover the
                // whole tile and crops whatever overflows.
                return new ImageBrush(TicketImage) {Stretch = Stretch.UniformToFill};
            }
        }

        public override Brush Image2
        {
            get
            {
                if (CustomerImage == null)
                {
                    // IsImage2Visible changes only as a side effect of reading Image2, so it keeps
                    // its old value until a binding or caller reads this property after
                    // CustomerImage changes.
                    IsImage2Visible = false;
                    return null;
                }
                IsImage2Visible = true;
                return new ImageBrush(CustomerImage) { Stretch = Stretch.UniformToFill };
            }
        }

        public override string Number1
        {
            // For example, TicketNumber 1042 gives "Ticket # 1042".
            get { return "Ticket # " + TicketNumber; }
        }
        public TicketHeaderStatus Status { get; set; }
        public override string Text1
        {
            get { return Description1; }
        }

        public override string Text2
        {
            get { return Description2; }
        }

        public override string Text3
        {
            get { return Description3; }
        }

        public override string Text4
        {
            get { return Description4; }
        }
        public BitmapImage TicketImage {
            get
            {
                return _ticketImage;
            }
            set
            {
                _ticketImage = value;
                NotifyChanged("Image1");
            }
        }
        public BitmapImage CustomerImage
        {
            get
            {
                return _customerImage;
            }
            set
            {
                _customerImage = value;
                // Notifies Image2 rather than CustomerImage so the tile's bound brush refreshes,
                // and rereading it in turn updates IsImage2Visible.
                NotifyChanged("Image2");
            }
        }

        public bool IsImage2Visible
        {
            get
            {
                return _isImage2Visible;
            }
            set
            {
                _isImage2Visible = value;
                NotifyChanged("IsImage2Visible");
            }
        }

        public long TicketNumber { get; set; }

        public string TicketNumberString
        {
            get { return TicketNumber.ToString(); }
        }

        private Brush DefaultIcon { get { return GetBrushFromResource("CODE.Framework-Icon-Page2"); } }
    }
}
