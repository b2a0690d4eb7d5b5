/*
 * Supplies the title and label text for the table-link edit view. Each property looks up its
 * string through Helper.GetTextOptionsText using its own TextBindingName key. No value is stored,
 * so every read repeats the lookup and returns whatever text it currently gives.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TableLink
{
	public class EditTableLinkLabels
	{
		public string ViewTitle
		{
			// Unlike the other properties, the title's key is EditTableLink rather than a name
			// matching the property.
			get { return Helper.GetTextOptionsText(TextBindingName.EditTableLink); }
		}
		public string BaseTableLabel
		{
			get { return Helper.GetTextOptionsText(TextBindingName.BaseTableLabel); }
		}
		public string BaseColumnLabel
		{
			get { return Helper.GetTextOptionsText(TextBindingName.BaseColumnLabel); }
		}
		public string ToTableLabel
		{
			get { return Helper.GetTextOptionsText(TextBindingName.ToTableLabel); }
		}
		public string TableLabel
		{
			get { return Helper.GetTextOptionsText(TextBindingName.TableLabel); }
		}
		public string ColumnLabel
		{
			get { return Helper.GetTextOptionsText(TextBindingName.ColumnLabel); }
		}
		public string JoinLabel
		{
			get { return Helper.GetTextOptionsText(TextBindingName.JoinLabel); }
		}
		public string OnLabel
		{
			get { return Helper.GetTextOptionsText(TextBindingName.OnLabel); }
		}
		public string EqualsLabel
		{
			get { return Helper.GetTextOptionsText(TextBindingName.EqualsLabel); }
		}
		public string FromLabel
		{
			get { return Helper.GetTextOptionsText(TextBindingName.FromLabel); }
		}
	}
}
