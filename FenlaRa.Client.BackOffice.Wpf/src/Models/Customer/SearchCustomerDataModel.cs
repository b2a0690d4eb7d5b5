/*
 * Holds one autocomplete suggestion: the full Suggestion, the text the user typed and an optional
 * ID image. Text1 shows the suggestion, and Image1 shows the ID image or a packaged default icon
 * when none is set. SuggestedPart gives the rest of the suggestion after the last typed word; for
 * example, typed "mary jo" with suggestion "john" gives "hn".
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    using System;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using CODE.Framework.Wpf.Mvvm;

    public class SearchCustomerDataModel : StandardViewModel
    {
        public SearchCustomerDataModel()
        {
            this.Suggestion = string.Empty;
            this.TypedText = string.Empty;
        }

        public BitmapImage IdImage { 
            get
            {
                return this._idImage;
            } 
            set
            {
                this._idImage = value;
                // Image1 is derived from IdImage, so both change notifications are raised.
                this.NotifyChanged("IdImage");
                this.NotifyChanged("Image1");
            }
        }

        public override Brush Image1
        {
            get
            {
                if (this.IdImage == null)
                {
                    return this.DefaultIcon;
                }

                return new ImageBrush(this.IdImage) { Stretch = Stretch.Uniform };
            }
        }

        public string SuggestedPart
        {
            get
            {
                // Only the length of the last typed word is used, which assumes the suggestion
                // begins with that word and is at least as long.
                var words = this.TypedText.Trim().Split(' ');
                var typed = words[words.Length - 1];
                return this.Suggestion.Substring(typed.Length);
            }
        }

        public string Suggestion { get; set; }

        public override string Text1
        {
            get
            {
                return this.Suggestion;
            }
        }

        public string TypedText { get; set; }

        private Brush DefaultIcon
        {
            // A new brush is built from the application's NoIdImage resource on every read.
            get { return new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Images/NoIdImage.png"))); }
        }

        private BitmapImage _idImage;
    }
}
