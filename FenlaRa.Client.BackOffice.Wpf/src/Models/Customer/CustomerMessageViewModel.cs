/*
 * Shows one customer message in a view coloured and filled from a CustomerMessageDataModel, with a
 * single OK action. Pressing OK closes the view at once for messages flagged IsEveryTime.
 * Otherwise it asks the back-office service, on a background worker, to delete the message's
 * assignment for this customer, and closes only if that succeeds, showing the failure text in an
 * error box if not.
 */
using System.Windows.Media;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using CODE.Framework.Wpf.Mvvm;
using System;
using System.Linq;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public class CustomerMessageViewModel : ViewModel
    {
        private Guid _customerId;

        public CustomerMessageViewModel(CustomerMessageDataModel msg)
        {
            // BrushConverter parses the colour strings, accepting forms such as a named colour
            // like Red or a hex value like #FF0000.
            Background = (SolidColorBrush)new BrushConverter().ConvertFromString(msg.BackgroundColor);
            Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(msg.ForegroundColor);
            Content = msg.Content;
            _customerId = msg.CustomerId;
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Ok).Text, false, delegate (IViewAction a, object o)
            {
                Ok(msg);
            }));
            // An empty property name is the INotifyPropertyChanged signal that every property
            // changed, so bindings re-read the values set above.
            NotifyChange();
        }

        private void NotifyChange()
        {
            NotifyChanged("");
        }

        public SolidColorBrush Background { get; set; }
        public SolidColorBrush Foreground { get; set; }
        public string Content { get; set; }

        public string ViewTitle
        {
            get 
            { 
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CustomerMessages).Text; 
            }
        }
        
        /// <summary>
        /// A null reply from the service call is swapped for a response built by
        /// PopulateNullResponse, so the callback in Ok always receives an object to check Success
        /// on.
        /// </summary>
        private static DeleteMessageResponse DeleteMessage(DeleteMessageRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(
                service => service.DeleteMessage(request)
                ) as DeleteMessageResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<DeleteMessageResponse>();
            }

            return response;
        }

        private void Ok(CustomerMessageDataModel msg)
        {
            if (msg.IsEveryTime)
            {
                Controller.CloseViewForModel(this);
                return;
            }

            // The request carries the message Id, the customer id captured in the constructor and
            // DeleteAssignmentOnly set to true; the result is handled in the callback once the
            // background call returns.
            AsyncWorker.Execute(() => DeleteMessage(
                    new DeleteMessageRequest {Id = msg.Id, CustomerId = _customerId, DeleteAssignmentOnly =  true}),
                response =>
                {
                    if (response.Success)
                    {
                        Controller.CloseViewForModel(this);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation, "", MessageBoxButtons.Ok, null);
                    }
                },
                null,
                ModelStatus.Processing);
        }
    }
}
