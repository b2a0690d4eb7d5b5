/*
 * Backs the editor for one payment term. An empty id seeds defaults for a new term; otherwise
 * GetPaymentTerm is called and its Term is mapped onto the model. The PaymentRule setter drives
 * two Visibility properties that choose between a weekday picker and a numeric value in the view.
 * Value is shared storage: under the Day_of_Week rule it holds a weekday number, turned into
 * SelectedWeekDay on load and back into a number on save. Save and Delete close the view on
 * success and show FailureInformation otherwise.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Maintenance
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Threading;

    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    public class PaymentTermEditViewModel : ViewModel
    {
        /// <summary>
        /// Backing field for PaymentRule, so that its setter can recompute the dependent
        /// visibilities on every assignment.
        /// </summary>
        private PaymentRule _paymentRule;

        public PaymentTermEditViewModel(Guid id)
        {
            LoadData(id);

            Actions.Add(
                new ViewAction(
                    "Delete",
                    false,
                    (a, o) =>
                    {
                        Delete();
                    },
                    (a, o) =>
                    {
                        // Enablement comes from CanDelete, so a term that is in use or is the
                        // default cannot be deleted from this view.
                        return CanDelete();
                    },
                    icon: "CODE.Framework-Icon-Remove"));

            Actions.Add(
                new ViewAction(
                    "Save",
                    false,
                    (a, o) =>
                    {
                        Save();
                    },
                    null,
                    icon: "CODE.Framework-Icon-Save"));

            Actions.Add(new CloseCurrentViewAction(this, "Close", true));
        }

        public List<EnumsForBinding<DayOfWeek>> DaysOfWeekCollection
        {
            get { return EnumSupport.GetEnumForBinding<DayOfWeek>(); }
        }

        /// <summary>
        /// This is the inverse of IsDefault. IsDefault raises no notification of its own, so this
        /// binding refreshes only through the NotifyChanged call after loading.
        /// </summary>
        public bool EnableDefault
        {
            get { return !IsDefault; }
        }

        public int Grace { get; set; }

        public Guid Id { get; set; }

        public bool InUse { get; set; }

        public Visibility IsDayOfWeek { get; set; }

        public bool IsDefault { get; set; }

        public string Name { get; set; }

        public PaymentRule PaymentRule
        {
            get { return _paymentRule; }
            set
            {
                _paymentRule = value;
                // Example: Day_of_Week makes IsDayOfWeek Visible and ValueVisibility Collapsed;
                // DaysBack or DaysBackFromEndOfMonth does the reverse; End_of_Month, as set by
                // LoadDefaults, collapses both.
                IsDayOfWeek = _paymentRule == PaymentRule.Day_of_Week ? Visibility.Visible : Visibility.Collapsed;
                NotifyChanged("IsDayOfWeek");

                ValueVisibility = _paymentRule == PaymentRule.DaysBackFromEndOfMonth ||
                                  _paymentRule == PaymentRule.DaysBack
                                      ? Visibility.Visible
                                      : Visibility.Collapsed;
                // Both notifications are raised explicitly because the two Visibility
                // auto-properties raise none when assigned.
                NotifyChanged("ValueVisibility");
            }
        }

        public List<EnumsForBinding<PaymentRule>> PaymentRuleCollection
        {
            get { return EnumSupport.GetEnumForBinding<PaymentRule>(); }
        }

        public DayOfWeek SelectedWeekDay { get; set; }

        public int Value { get; set; }

        public Visibility ValueVisibility { get; set; }

        private static DeletePaymentTermResponse DeletePaymentTerm(DeletePaymentTermRequest request)
        {
            var response = new ServiceHelper().Call((IBackOfficeService service) => service.DeletePaymentTerm(request)) as DeletePaymentTermResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<DeletePaymentTermResponse>();
            return response;
        }

        private static GetPaymentTermResponse GetPaymentTerm(GetPaymentTermRequest request)
        {
            var response = new ServiceHelper().Call((IBackOfficeService service) => service.GetPaymentTerm(request)) as GetPaymentTermResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetPaymentTermResponse>();
            return response;
        }

        private static SavePaymentTermResponse SavePaymentTerm(SavePaymentTermRequest request)
        {
            var response = new ServiceHelper().Call((IBackOfficeService service) => service.SavePaymentTerm(request)) as SavePaymentTermResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SavePaymentTermResponse>();
            return response;
        }

        private bool CanDelete()
        {
            if (InUse || IsDefault)
                return false;
            return true;
        }

        private void Delete()
        {
            // Only the Id goes into the delete request; the other edited fields are not sent.
            AsyncWorker.Execute(
                () => DeletePaymentTerm(
                    new DeletePaymentTermRequest()
                        {
                            Id = Id
                        }),
                response =>
                {
                    if (response.Success)
                    {
                        Controller.CloseViewForModel(this);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        private void LoadData(Guid id)
        {
            // An empty id marks a new term, so no service call is made and the form starts from
            // LoadDefaults.
            if (id == Guid.Empty)
            {
                LoadDefaults();
                return;
            }

            AsyncWorker.Execute(
                () => GetPaymentTerm(
                    new GetPaymentTermRequest()
                        {
                            Id = id
                        }),
                response =>
                {
                    if (response.Success)
                    {
                        Mapper.Map(response.Term, this);
                        // Under the weekday rule, Value holds a DayOfWeek number. For example, 3
                        // becomes DayOfWeek.Wednesday, because the enum numbers Sunday as 0.
                        if (PaymentRule == PaymentRule.Day_of_Week)
                        {
                            SelectedWeekDay = (DayOfWeek)Value;
                        }
                        // NotifyChanged runs after both the mapping and the weekday conversion, so
                        // bindings see the final values.
                        NotifyChanged();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);
        }

        private void LoadDefaults()
        {
            // A fresh Guid makes the new term's Id known on the client before it is first saved.
            Id = Guid.NewGuid();
            Name = string.Empty;
            Value = 0;
            Grace = 0;
            IsDefault = false;
            // The rule is assigned through the property rather than the field so the setter runs
            // and both rule-dependent panels start collapsed.
            PaymentRule = PaymentRule.End_of_Month;
            InUse = false;
        }

        private void Save()
        {
            AsyncWorker.Execute(
                () =>
                {
                    // The request is built inside the work delegate, so it takes the model's
                    // values when that delegate runs, not when Save is invoked.
                    var request = new SavePaymentTermRequest();

                    Mapper.Map(this, request.Term);
                    // This overrides the mapped Value for the weekday rule; for example,
                    // SelectedWeekDay Friday is sent as 5. Other rules send Value unchanged.
                    request.Term.Value = PaymentRule == PaymentRule.Day_of_Week ? (int)SelectedWeekDay : Value;

                    return SavePaymentTerm(request);
                },
                response =>
                {
                    if (response.Success)
                    {
                        Controller.CloseViewForModel(this);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this,
                ModelStatus.Saving);
        }
    }
}
