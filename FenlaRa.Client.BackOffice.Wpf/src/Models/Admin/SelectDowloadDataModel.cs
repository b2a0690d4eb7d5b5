/*
 * Carries one download choice for a list: Name becomes the first text line and Description, a path
 * or URL, the second. Both start empty rather than null.
 */
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public  class SelectDowloadDataModel : StandardViewModel 
    {
        public SelectDowloadDataModel()
        {
            Name = string.Empty;
            Description = string.Empty;
        }

        public string Name { get; set; }
        public string Description { get; set; }

        public override string Text1
        {
            get { return Name; }
        }
        public override string Text2
        {
            get { return Description; }
        }
    }
    
}
