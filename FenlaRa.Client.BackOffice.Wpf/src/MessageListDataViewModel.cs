/*
 * Presents a message record as a list item. Text1 shows the title, Text2 a content preview cut at
 * 40 characters, and Text3 the display window or a permanent label. The constructor starts both
 * dates at the current time and the texts empty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
namespace FenlaRa.Client.BackOffice.Wpf
{
    public class MessageListDataViewModel : StandardViewModel
    {
        public MessageListDataViewModel()
        {
            Id = Guid.Empty;
            Title = string.Empty;
            IsDisabled = false;
            Content = string.Empty;
            IsPermanent = false;
            BeginDate = DateTime.Now;
            EndDate = DateTime.Now;
        }
 
         public DateTime? BeginDate { get; set; }
         public string Content { get; set; }
         public DateTime? EndDate { get; set; }
         public Guid Id { get; set; }

         public bool IsDisabled { get; set; }
          public bool IsPermanent { get; set; }
          public override string Text1
          {
              get { return Title; }
          }

          public override string Text2
          {
              get
              {
                  // Content of 40 or more characters is cut to its first 40 plus "...". A
                  // 40-character text therefore still gets the ellipsis and becomes 43 long.
                  // Content must not be null, because Length is read directly.
                  if (Content.Length >= 40)
                  {
                      return Content.Substring(0, 40) + "...";
                  }
                  else
                      return Content;
              }
          }

          public override string Text3
          {
              get {
                  // A non-permanent message shows its window with each date in short form, and a
                  // null date leaves its slot blank. Permanent messages ignore both dates.
                  if (IsPermanent == false)
                  {
                      return string.Format("Display from {0} to {1}",
                          BeginDate != null ? BeginDate.Value.ToShortDateString() : "",
                          EndDate != null ? EndDate.Value.ToShortDateString() : ""); 
                  }
                  else
                      return "Permanent Message";

              }
          }
          private string _title;
          /// <summary>
          /// Raises Title on set. Text1 returns Title but gets no notification of its own.
          /// </summary>
          public string Title
          {
              get { return _title; }
              set
              {
                  _title = value;
                  this.NotifyChanged("Title");
              }
          }
    }
}
