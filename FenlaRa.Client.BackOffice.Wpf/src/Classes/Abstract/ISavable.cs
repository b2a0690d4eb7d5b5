namespace FenlaRa.Client.BackOffice.Wpf.Classes.Abstract
{
    // This interface is implemented on classes that are savable by the 
    // parent class 
    // The save method is what is called to save the state of the class	
    public interface ISavable
    {                       
        // this function will be implemented by the parent class
        // and will be called by the child
        void Save();
    }

}
