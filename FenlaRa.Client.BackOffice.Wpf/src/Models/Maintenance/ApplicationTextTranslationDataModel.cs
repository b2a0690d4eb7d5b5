/*
 * Holds one application text translation as a plain data holder. The constructor sets every Guid
 * to Guid.Empty and every string to string.Empty, so no property starts out null. The
 * auto-property setters raise no change notification, so bound views only see values present
 * before binding.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
namespace FenlaRa.Client.BackOffice.Wpf.Models.Maintenance
{
  public class ApplicationTextTranslationDataModel : ViewModel
  {
    public ApplicationTextTranslationDataModel()
    {
      Id = Guid.Empty;
      LanguageId = Guid.Empty;
      ApplicationBindingId = Guid.Empty;
      BindingCode = string.Empty;
      BindingCodeEnum = string.Empty;
      Text = string.Empty;
      EnglishTranslation = string.Empty;
    }

    public Guid ApplicationBindingId { get; set; }

    public string BindingCode { get; set; }

    public string BindingCodeEnum { get; set; }

    public string EnglishTranslation { get; set; }

    public Guid Id { get; set; }

    public Guid LanguageId { get; set; }

    public string Text { get; set; }
  }
}
