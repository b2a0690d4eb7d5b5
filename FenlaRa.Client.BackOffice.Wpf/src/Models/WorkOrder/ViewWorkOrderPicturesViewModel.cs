/*
 * Shows a work order's task images and lets the user select, clear and delete them. The
 * constructor copies the given images into `ImageCollection` and registers toolbar actions.
 * Changes to `SelectedImages` feed back through its setter so that action availability is
 * recomputed. Deleting goes through a Yes/No/Cancel confirmation, then a background service call.
 * Only on success are the deleted items removed from both collections, on the callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.WorkOrder;
using ViewModel = CODE.Framework.Wpf.Mvvm.ViewModel;
using FenlaRa.Client.Helpers.Extensions;
using System.Windows.Threading;
using System.Windows;

namespace FenlaRa.Client.BackOffice.Wpf.Models.WorkOrder
{
    public class ViewWorkOrderPicturesViewModel : ViewModel
    {
        private string _title;
        public Guid CustomerId;

        public ViewWorkOrderPicturesViewModel(List<WorkOrderTaskImageInformation> woImages, string title)
        {
            _title = title;
            foreach (var i in woImages)
            {
                ImageCollection.Add(i);
            }

            // Without this subscription, adding to or removing from the selection would not
            // re-check whether Delete is enabled.
            SelectedImages.CollectionChanged += SelectedImages_CollectionChanged;

            LoadActions();

        }

        public string ViewTitle { get { return "View Images: " + _title; } }

        private ObservableCollection<WorkOrderTaskImageInformation> _imageCollection =
           new ObservableCollection<WorkOrderTaskImageInformation>();

        public ObservableCollection<WorkOrderTaskImageInformation> ImageCollection
        {
            get { return _imageCollection; }
            set
            {
                _imageCollection = value;
                NotifyChanged("ImageCollection");
            }
        }

        private ObservableCollection<WorkOrderTaskImageInformation> _selectedImages = new ObservableCollection<WorkOrderTaskImageInformation>();

        public ObservableCollection<WorkOrderTaskImageInformation> SelectedImages
        {
            get { return _selectedImages; }
            set
            {
                _selectedImages = value;
                // Makes actions re-query their can-execute checks, such as Delete needing at least
                // one selected image.
                InvalidateAllActions();
                NotifyChanged("SelectedImages");
            }
        }
        
        private void SelectedImages_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reassigns the same instance only to run the setter, which invalidates actions and
            // raises the change notice.
            SelectedImages = SelectedImages;
        }
        
        private void LoadActions()
        {
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectAll).Text, false, (a, o) => this.SelectAll(), brushResourceKey: "CODE.Framework-Icon-SelectAll"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearAll).Text, false, (a, o) => this.ClearAll(), brushResourceKey: "CODE.Framework-Icon-SelectAll"));
           // Delete is enabled only while the selection is non-empty.
           Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Delete).Text, false, (a, o) => this.DeleteImage(), (a, o) => this.SelectedImages.Any(), brushResourceKey: "CODE.Framework-Icon-No"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }

        private void SelectAll()
        {
            // Clears first so that Select All never adds duplicates of images that were already
            // selected.
            SelectedImages.SafeClear();
            foreach (var i in this.ImageCollection)
            {
                SelectedImages.Add(i);
            }
        }

        private void ClearAll()
        {
            SelectedImages.SafeClear();
        }

        private void DeleteImage()
        {
            if (!SelectedImages.Any()) return;

            // The count is read now. For example, three selected images give "delete the 3
            // selected image(s)?".
            MessageBoxHelper.ShowQuestion("Are you sure you want to delete the " + SelectedImages.Count + " selected image(s)?",
                   Helper.GetTextOptionsText(TextBindingName.Delete), MessageBoxButtons.YesNoCancel, r =>
                   {
                       // Only Yes proceeds. No and Cancel leave everything unchanged.
                       if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                       {
                           DeleteImageImplementation();
                       }
                   });
        }

        private void DeleteImageImplementation()
        {
            // The request ids are read from `SelectedImages` when the worker runs, and the
            // completion lambda handles the response on the view-model.
            AsyncWorker.Execute(() => DeleteWorkOrderImage(new DeleteWorkOrderImageRequest {Ids = SelectedImages.Select(i=>i.Id).ToList()}), response =>
            {
                if (response.Success)
                {
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ImageDeleted));
                    // Must come before the selection is cleared, since it relies on
                    // `SelectedImages.Contains` to find what to remove.
                    ImageCollection.RemoveAll(i => SelectedImages.Contains(i));
                    // On failure nothing is removed and the selection is kept, so the user can
                    // retry.
                    SelectedImages.SafeClear();

                    NotifyChanged("ImageCollection");
                    NotifyChanged("SelectedImages");

                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        /// <summary>
        /// Calls the back-office service and casts the result. A null result, or one of another
        /// type, falls back to `PopulateNullResponse`, so the caller always gets a response object
        /// to check `Success` on.
        /// </summary>
        private static DeleteWorkOrderImageResponse DeleteWorkOrderImage(DeleteWorkOrderImageRequest request)
        {
            var endResults = new ServiceHelper().Call<IBackOfficeService>(service => service.DeleteWorkOrderImage(request)) as DeleteWorkOrderImageResponse;
            return endResults ?? ServiceHelper.PopulateNullResponse<DeleteWorkOrderImageResponse>();
        }
    }
}
