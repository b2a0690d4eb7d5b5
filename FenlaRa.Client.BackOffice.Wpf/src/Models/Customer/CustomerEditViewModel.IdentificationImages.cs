/*
 * Manages a customer's identification images in the edit view model: saving a face image, moving a
 * scanned ID image to this customer, deleting the ID image, and loading the permission that gates
 * deletion. Service calls go through ServiceHelper, and a null reply is replaced by a populated
 * null response, so callers can always read Success and FailureInformation. Saving and deleting
 * run through AsyncWorker, with the result handled in a completion callback. The update runs with
 * Task.Run and is awaited. Deletion reads _canDeleteIdImage, which LoadRolePermissions sets, so
 * the permission must be loaded before a delete is attempted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public partial class CustomerEditViewModel : ScannerViewModel, IVisitable<IGovernmentReportValidationVisitor>
    {
        /// <summary>
        /// Sends the raw bytes as the face image for CustomerId under the current yard. The save is
        /// done by the worker delegate, and the outcome is handled in the completion callback.
        /// </summary>
        public void SaveIdentificationImages(byte[] image)
        {
            AsyncWorker.Execute(
                () =>
                {
                    // Images is filled by a nested initializer without new, so its properties are
                    // set on the Images object the request already holds rather than on a new one.
                    var saveIdRequest = new SaveIdentificationImagesRequest
                    {
                        HomeYardNameId = YardOptions.YardId,
                        Images =
                        {
                            FaceImage = image,
                            CustomerId = CustomerId
                        }
                    };

                    return SaveIdentificationImages(saveIdRequest);
                },
                response =>
                {
                    if (response.Success)
                    {
                        // The same bytes that were sent are decoded for display, so the screen
                        // shows the saved image without fetching it again.
                        CustomerFaceImage = Helper.GetBitmapImageFromByteArray(image);
                        StatusMessageHelper.Show(Helper.GetTextOptionsText((TextBindingName)TextOption.TEXT_BINDING_3159));
                    }
                    else
                    {
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
                    }
                },
                this,
                ModelStatus.Saving
            );
        }

        /// <summary>
        /// Wraps the blocking service call in Task.Run so that UpdateImage can await it without
        /// blocking the calling thread.
        /// </summary>
        private Task<UpdateIdentificationImageCustomerIdResponse> UpdateIdentificationImageCustomerId(
            UpdateIdentificationImageCustomerIdRequest request)
        {
            return Task.Run(() =>
            {
                var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateIdentificationImageCustomerId(request), false, null) as UpdateIdentificationImageCustomerIdResponse;
                // A null reply becomes a populated response, so the caller never has to check for
                // null.
                if (response == null)
                {
                    response = ServiceHelper.PopulateNullResponse<UpdateIdentificationImageCustomerIdResponse>();
                }

                return response;
            });
        }

        /// <summary>
        /// Requests a single permission entry and keeps the RolePermission of the first result. If
        /// nothing comes back, _canDeleteIdImage keeps its current value.
        /// </summary>
        private void LoadRolePermissions()
        {
            var requests = new List<int>
                               {
                                   109
                               };

            var response = Helper.LoadRolesPermissions(requests, null);
            if (response.Any())
            {
                _canDeleteIdImage = response.First().RolePermission;
            }

            // Actions are invalidated after the flag changes so that any command depending on the
            // permission is re-evaluated.
            InvalidateAllActions();
        }

        /// <summary>
        /// This call is synchronous. DeleteImageImplementation runs it inside the AsyncWorker
        /// delegate rather than on the caller's thread.
        /// </summary>
        private static DeleteIdentificationImageResponse DeleteIdentificationImage(DeleteIdentificationImageRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.DeleteIdentificationImage(request), false, null) as DeleteIdentificationImageResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<DeleteIdentificationImageResponse>();
            }
            return response;
        }

        private void DeleteImage()
        {
            // Without the permission, a warning is shown and the method returns before any
            // confirmation is asked.
            if (!_canDeleteIdImage)
            {
                Controller.Message(
                    Helper.GetTextOptionsText((TextBindingName)TextOption.TEXT_BINDING_6946), 
                    "Message", 
                    MessageBoxButtons.OK, 
                    MessageBoxImages.Warning);
                return;
            }

            MessageBoxHelper.Show(
                message: Helper.GetTextOptionsText((TextBindingName)TextOption.TEXT_BINDING_6945),
                caption: Helper.GetTextOptionsText((TextBindingName)TextOption.TEXT_BINDING_6944),
                buttons: MessageBoxButtons.YesNo,
                icon: MessageBoxImages.Question,
                callback: result =>
                         {
                             // Only an explicit Yes goes on to delete. Any other result leaves the
                             // image in place.
                             if (result.ModelMessageBox.Result == MessageBoxResults.Yes)
                                DeleteImageImplementation();
                         },
                timeout: 15);
        }

        /// <summary>
        /// Deletes by Id, not CustomerId. On success, IdImage is set to the NoIdImage placeholder
        /// from the application's packaged resources, and a change is raised so bindings refresh.
        /// </summary>
        private void DeleteImageImplementation()
        {
            AsyncWorker.Execute(
                () =>
                    DeleteIdentificationImage(new DeleteIdentificationImageRequest
                    {
                        CustomerId = Id
                    })
                ,DeleteIdentificationImageResponse => 
                        {
                            if (DeleteIdentificationImageResponse.Success)
                            {
                                IdImage = new BitmapImage(new Uri("pack://application:,,,/Images/NoIdImage.png", UriKind.Absolute));
                                NotifyChanged("IdImage");
                            }
                            else
                            {
                                MessageBoxHelper.ShowError(DeleteIdentificationImageResponse.FailureInformation, "");
                            }
                        });
        }

        /// <summary>
        /// Re-points the image stored under the scan view model's CustomerId to this customer's Id.
        /// </summary>
        private async void UpdateImage()
        {
            var result = await UpdateIdentificationImageCustomerId(new UpdateIdentificationImageCustomerIdRequest
                                                                       {
                                                                           OldCustomerId = ScanViewModel.CustomerId,
                                                                           NewCustomerId = Id
                                                                       });

            if (result.Success)
            {
                // The image is reloaded for the new Id so the display reflects the stored record.
                LoadIdImage(Id);
                NotifyChanged("IdImage");
            }
            else
            {
                MessageBoxHelper.ShowError(result.FailureInformation, "Error Updating Customer Id Image");
            }
        }
    }
}
