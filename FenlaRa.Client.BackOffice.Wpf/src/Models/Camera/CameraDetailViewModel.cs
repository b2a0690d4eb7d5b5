/*
 * Holds one camera record for a detail view, raising a change notification whenever it is
 * replaced, and registers a single Close action that asks the controller to close the view showing
 * this model.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;



namespace FenlaRa.Client.BackOffice.Wpf.Models.Camera
{
    public class CameraDetailViewModel : ViewModel
    {
        #region Public Properties
        private CameraDataViewModel _camera;
        public CameraDataViewModel Camera
        {
            get { return _camera; }
            set
            {
                _camera = value;

                // Bindings watching Camera refresh only through this notification, so a record set
                // straight into _camera would not appear in the view.
                NotifyChanged("Camera");
            }
        }
        #endregion

        #region Constructor
        public CameraDetailViewModel(CameraDataViewModel camera)            
        {
            Camera = camera;

            LoadActions();
        }
        #endregion

        #region Private Methods
        private void LoadActions()
        {
            // Passing this lets the controller find and close the view bound to this model.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, delegate { Controller.CloseViewForModel(this); }));
        }
        #endregion
    }
}
