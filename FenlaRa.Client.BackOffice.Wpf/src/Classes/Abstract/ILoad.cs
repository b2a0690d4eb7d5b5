using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Abstract
{
    /// <summary>
    /// Load starts asynchronous work. OnLoadComplete is the completion signal, and its (sender,
    /// EventArgs) shape lets it be attached to an event directly.
    /// </summary>
    public interface ILoad
    {
        // load - will call an asynchronous action wherein the OnLoadComplete method is called when the action completes.
        void Load();

        // this should be called at the 'end' of the load abstract function so the interface caller knows that the asynchronous
        // call is done
        void OnLoadComplete(object sender, EventArgs e);

    }
}
