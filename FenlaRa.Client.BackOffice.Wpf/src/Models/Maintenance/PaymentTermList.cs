/*
 * Lists payment terms and opens the add and edit views for them. PaymentTermListDataViewModel
 * holds one term's fields and presents them through the Text1, Text2, Text3 and Text5 slots of
 * StandardViewModel. PaymentTermListViewModel fills PaymentTerms from GetPaymentTermList when it
 * is constructed. It reloads whenever a view opened by Add or Edit closes, so saves and deletes
 * made there appear in the list.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Maintenance
{
    using System;
    using System.Collections.ObjectModel;

    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    public class PaymentTermListDataViewModel : StandardViewModel
    {
        public PaymentTermListDataViewModel()
        {
            // These defaults serve items created without an initializer; LoadData sets all five of
            // these properties from each service entry.
            Id = Guid.NewGuid();
            Name = string.Empty;
            Value = 0;
            Grace = 0;
            IsDefault = false;
        }

        public int Grace { get; set; }

        public Guid Id { get; set; }

        public bool IsDefault { get; set; }

        public string Name { get; set; }

        public override string Text1
        {
            get { return Name; }
        }

        public override string Text2
        {
            // Example: Grace 10 is shown as "Grace = 10".
            get { return "Grace = " + Grace; }
        }

        public override string Text3
        {
            get { return string.Empty; }
        }

        public override string Text5
        {
            // Only the default term gets a marker; every other item shows an empty string.
            get { return IsDefault == false ? string.Empty : "Default"; }
        }

        /// <summary>
        /// Value is carried on each item but appears in none of the text slots.
        /// </summary>
        public int Value { get; set; }
    }

    public class PaymentTermListViewModel : ViewModel
    {
        /// <summary>
        /// The collection is created up front, so LoadData can call Clear on it from the
        /// constructor's first call.
        /// </summary>
        private ObservableCollection<PaymentTermListDataViewModel> _paymentTerms =
            new ObservableCollection<PaymentTermListDataViewModel>();

        public PaymentTermListViewModel()
        {
            LoadData();

            Actions.Add(
                new ViewAction(
                    "Add",
                    false,
                    (a, o) =>
                    {
                        // Result is cast with as, so if it is not a ViewResult no close handler is
                        // attached and the list is not reloaded afterwards.
                        var result =
                            Controller.Action("Maintenance", "PaymentTermAdd", null).Result as ViewResult;
                        if (result != null)
                        {
                            // Reloading on ViewClosed refreshes the list however the add view
                            // closes, whether after a save or a plain close.
                            result.ViewClosed += (s, e) =>
                                {
                                    LoadData();
                                };
                        }
                    },
                    null,
                    icon: "CODE.Framework-Icon-Add"));

            Actions.Add(new CloseCurrentViewAction(this, "Close", true));

            EditCommand =
                new ViewAction(
                    "Edit",
                    false,
                    (a, o) =>
                    {
                        // With no selection, Edit returns at once, so SelectedPaymentTerm.Id below
                        // is never read from null.
                        if (SelectedPaymentTerm == null)
                            return;

                        var result =
                            Controller.Action("Maintenance", "PaymentTermEdit", new { id = SelectedPaymentTerm.Id }).Result as
                            ViewResult;

                        if (result != null)
                        {
                            result.ViewClosed += (s, e) =>
                                {
                                    LoadData();
                                };
                        }
                    },
                    null);
        }

        public ViewAction EditCommand { get; set; }

        public ObservableCollection<PaymentTermListDataViewModel> PaymentTerms
        {
            get { return _paymentTerms; }
            set { _paymentTerms = value; }
        }

        public PaymentTermListDataViewModel SelectedPaymentTerm { get; set; }

        private static GetPaymentTermListResponse GetPaymentTermList(GetPaymentTermListRequest request)
        {
            var response = new ServiceHelper().Call((IBackOfficeService service) => service.GetPaymentTermList(request)) as GetPaymentTermListResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetPaymentTermListResponse>();
            return response;
        }

        private void LoadData()
        {
            // The list is cleared before the request, so it stays empty if the call fails and the
            // error box is shown.
            PaymentTerms.Clear();

            AsyncWorker.Execute(
                () => GetPaymentTermList(new GetPaymentTermListRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        foreach (var info in response.Terms)
                        {
                            // Each entry is copied into a new item holding only the fields the
                            // list shows or passes on to Edit as its id.
                            PaymentTerms.Add(new PaymentTermListDataViewModel()
                            {
                                Id = info.Id,
                                Name = info.Name,
                                Value = info.Value,
                                Grace = info.Grace,
                                IsDefault = info.IsDefault
                            });
                        }
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }
    }
}
