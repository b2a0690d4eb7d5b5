/*
 * Holds one image upload entry (bitmap, name and notes) for data binding, raising a change
 * notification whenever a property is set.
 */
using System.Windows;
using System.Windows.Media.Imaging;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
	public class UploadImageData : ViewModelLite
	{
      	private BitmapImage _image;
		private string _name;
		private string _notes;

		/// <summary>
		/// Starts with no image and empty strings rather than nulls, so bound text fields begin
		/// blank.
		/// </summary>
		public UploadImageData()
		{
			Image = null;
			Name = string.Empty;
			Notes = string.Empty;
		}

		public BitmapImage Image
		{
			get { return _image; }
			set
			{
				_image = value;
                NotifyChanged("Image");
			}
		}

		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				NotifyChanged("Name");
			}
		}
		public string Notes
		{
			get { return _notes; }
			set
			{
				_notes = value;
				NotifyChanged("Notes");
			}
		}
	}
}
