/*
 * One drawer row in the close-out drawer list, filled from the service's DrawerListInformation.
 * The Text1 to Text6 overrides turn its name, yard, type, status, current user and beginning
 * balance into labelled display lines for the StandardViewModel list. Only DrawerName raises a
 * change notice when set.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    public class DrawerListDataViewModel : StandardViewModel
    {
        public DrawerListDataViewModel()
        {
            Id = Guid.Empty;
            CashDrawerId = Guid.Empty;
            DrawerName = string.Empty;
            DrawerDescription = string.Empty;
            DrawerType = string.Empty;
            Logable = 0;
            BeginingBalance = 0M;
            // Defaults to the current local time rather than to a minimum date.
            LastClosingTime = DateTime.Now;
            CurrentDrawerStatus = DrawerStatusType.Open;
            CurrentUser = string.Empty;
           // The current user id starts as Guid.Empty wrapped in a nullable, not as null, so a
           // has-value check is true even before an id is assigned.
           CurrentUserId = new Guid?(Guid.Empty);
            YardName = string.Empty;
            ReceiptNumber = 0;
            IsMultiUser = false;
        }

        public Guid Id { get; set; }
        public Guid CashDrawerId { get; set; }
        public Guid? CurrentUserId { get; set; }

        public string _drawerName;
        public string DrawerName
        {
            get
            {
                return _drawerName;
            }
            set
            {
                _drawerName = value;
                NotifyChanged("DrawerName");
            }
        }
        public string DrawerDescription { get; set; }

        public string YardName { get; set; }

        public string DrawerType { get; set; }

        public DrawerStatusType CurrentDrawerStatus { get; set; }

        public string CurrentUser { get; set; }

        public int Logable { get; set; } //0= Financial, 1= Office

        public decimal BeginingBalance { get; set; }

        public DateTime LastClosingTime { get; set; } //last time the drawer balance was reconciled

        public bool IsMultiUser { get; set; } //should this drawer be shareable by multiple users at one time


        public override string Text1
        {
            get
            {
                return DrawerName;
            }
        }

        public override string Text2
        {
            get { return @"Yard: " + YardName; }
        }

        public override string Text3
        {
            get { return string.Format("DrawerType: {0}", DrawerType);}
        }

        public override string Text4
        {
            // The status shows as its enum member name.
            get { return string.Format("DrawerStatus: {0}", CurrentDrawerStatus);}
        }

        public override string Text5
        {
            get { return string.Format("CurrentUser: {0}", CurrentUser); }
        }


        public override string Text6
        {
            // The balance is formatted with the current culture and no format specifier, so the
            // decimal's own scale decides how many digits appear.
            get { return string.Format("BeginingBalance :{0}", BeginingBalance);}
        }

        public long ReceiptNumber { get; set; }
    }
}
