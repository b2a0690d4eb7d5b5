/*
 * Abstract base for view models that carry a model id and a CurrentSession; each instance gets a
 * session with a fresh Guid, and Close asks the framework controller to close this model's view.
 */
using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Abstract
{
    public abstract class IdentifiableViewModel : FenlaRaViewModel
    {
        public Guid ModelId { get; set; }
        public CurrentSession CurrentSession { get; set; }

        protected IdentifiableViewModel()
        {
            CurrentSession = new CurrentSession { ModelId = Guid.NewGuid()};
        }

        public void Close()
        {
            Controller.CloseViewForModel(this);
        }
    }
}
