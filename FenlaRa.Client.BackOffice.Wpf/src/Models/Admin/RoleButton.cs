/*
 * Adds five text properties to RoleViewModel. Text1 is the role's Name, or an empty string when
 * Name is null or empty, and Text2 through Text5 always return an empty string.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class RoleButton : RoleViewModel
    {
        public string Text1
        {
            get
            {
                return string.IsNullOrEmpty(Name) ? "" : Name;
            }
        }

        public string Text2
        {
            get { return string.Empty; }
        }

        public string Text3
        {
            get { return string.Empty; }
        }

        public string Text4
        {
            get { return string.Empty; }
        }

        public string Text5
        {
            get { return string.Empty; }
        }
    }
}
