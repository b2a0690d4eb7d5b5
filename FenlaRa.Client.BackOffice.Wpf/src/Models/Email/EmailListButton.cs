/*
 * Presents an email list as a card with an edit action. EditCommand opens the EditEmailList view
 * through the controller for this list's Id. When that view closes, the button raises
 * EditEmailListClosed with itself in the arguments, so the owner can refresh the card.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    public class EmailListButton: EmailListInformation
    {
        public event EventHandler<EmailListButtonEventArgs> EditEmailListClosed;

        public EmailListButton()
        {
            // The command's label comes from the text options entry for the email list name.
            EditCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.EmailListName), false,
                (a, o) => EditEmailList());
        }

        public ViewAction EditCommand { get; set; }

        public string Text1
        {
            get { return Name; }
        }

        public string Text2
        {
            // Shows text such as "Active: True".
            get { return string.Format("Active: {0}", IsActive); }
        }

        public string Text3
        {
            get { return DateCreated.ToLongDateString(); }
        }

        public string Text4
        {
            // First throws InvalidOperationException if the text list has no EmailListName entry.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EmailListName).Text; }
        }

        public string Text5
        {
            get { return string.Empty; }
        }

        private void EditEmailList()
        {
            CODE.Framework.Wpf.Mvvm.ViewResultEventSinks results = new ViewResultEventSinks();
            // The handler is attached before the action runs, so the close of the view that this
            // call opens is caught.
            results.ViewClosed += OnEditEmailListClosed;

            Controller.Action("Email", "EditEmailList", new Id<Guid>(Id), results);
        }

        private void OnEditEmailListClosed(object sender, ViewResultEventArgs e)
        {
            if (EditEmailListClosed != null) EditEmailListClosed(this, new EmailListButtonEventArgs{ EmailListButton = this});
        }

        public ObservableCollection<IViewAction> ActionList;
    }

    public class EmailListButtonEventArgs : EventArgs
    {
        public EmailListButton EmailListButton { get; set; }
    }


}
