using System;
using System.IO;
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace FenlaRa.Email
{
    /// <summary>
    /// A wrapper around System.Net.Mail.MailMessage, providing a simpler pattern for building
    /// email messages in C#.  MailMessage is the core element of the System.Net.Mail
    /// objects which represents a MIME message.
    /// </summary>
    /// <remarks>
    ///     http://msdn.microsoft.com/en-us/library/system.net.mail.mailmessage(v=vs.110).aspx
    /// </remarks>
    public class Message : IDisposable
    {
        private MailMessage _mailMessage;
        private bool _disposed;

        /// <summary>
        /// Initializes the email message appropriately
        /// </summary>
        public Message()
        {
            _mailMessage = new MailMessage();
        }

        /// <summary>
        /// Initializes the email message appropriately
        /// </summary>
        /// <param name="fromAddress">The from address of who is sending the email</param>
        /// <param name="toAddress">The email address of who will receive the email</param>
        public Message(string fromAddress, string toAddress)
        {
            // Validation runs before any MailAddress is built, so a rejected address raises this
            // message with the offending value in it. A null address makes Regex.IsMatch throw
            // ArgumentNullException instead.
            if (!IsValidEmail(fromAddress)) {
                throw new Exception(
                    String.Format("The 'From' address provided is not valid: '{0}'", fromAddress));
            }
            if (!IsValidEmail(toAddress)) {
                throw new Exception(
                    String.Format("The 'To' address provided is not valid: '{0}'", toAddress));
            }
            // This form sets From and a single To entry. The parameterless constructor leaves both
            // unset, so the caller must add them before sending.
            _mailMessage = new MailMessage(new System.Net.Mail.MailAddress(fromAddress), new System.Net.Mail.MailAddress(toAddress));
        }

        /// <summary>
        /// Method which tests an email address against a regular expression
        /// to determine its validity
        /// </summary>
        /// <param name="email">An email address as a string</param>
        /// <returns>A boolean determining whether the address is valid or not</returns>
        /// <remarks>
        ///     Adapted from: http://msdn.microsoft.com/en-us/library/01escwtf(v=vs.110).aspx
        /// </remarks>
        private bool IsValidEmail(string email)
        {
            // Pattern as to what constitutes an email address, but we also do not 
            // allow a comma as available address in the email
            string pattern = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";
            return Regex.IsMatch(email, pattern, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Sets the body of the HTML email message
        /// </summary>
        /// <param name="body">A string containing the HTML representing the email message body</param>
        public void SetBody(string body)
        {
            _mailMessage.Body = body;
            _mailMessage.IsBodyHtml = true;
        }

        /// <summary>
        /// Sets the subject of the email
        /// </summary>
        /// <param name="subject">The subject display for the email message</param>
        public void SetSubject(string subject)
        {
            _mailMessage.Subject = subject;
        }

        /// <summary>
        /// Sets the from email address, and optionally adds a name for the email
        /// </summary>
        /// <param name="fromAddress">The sender's email address</param>
        /// <param name="name">The optional Name associated with the email</param>
        public void SetFrom(string fromAddress, string name = "")
        {
            // An address that fails the pattern is ignored without error, and any earlier From
            // stays in place.
            if (IsValidEmail(fromAddress)) {
                _mailMessage.From = new MailAddress(fromAddress, name);
            }
        }

        /// <summary>
        /// Adds an attachment to the email message
        /// </summary>
        /// <param name="path">The full path (relative or absolute) to the attachment</param>
        public void AddAttachment(string path)
        {
            // A missing file, or a null or empty path, is skipped silently. Added attachments are
            // released when this message is disposed.
            if (File.Exists(path))
            {
                _mailMessage.Attachments.Add(new Attachment(path));
            }
        }

        /// <summary>
        /// Adds an email to the To: list
        /// </summary>
        /// <param name="toAddress">The email address who will receive the email message</param>
        /// <param name="name">The optional Name associated with the email</param>
        public void AddTo(string toAddress, string name = "")
        {
            // As with the other Add methods, a non-matching address is dropped silently. Nothing
            // checks for an address already in the list, so adding one twice gives two entries.
            if (IsValidEmail(toAddress)) {
                _mailMessage.To.Add(new MailAddress(toAddress, name));
            }
        }

        /// <summary>
        /// Adds an email to the CC: list
        /// </summary>
        /// <param name="ccAddress">The email address who will receive a carbon copy of the email message</param>
        /// <param name="name">The optional Name associated with the email</param>
        public void AddCC(string ccAddress, string name = "")
        {
            // Same silent skip on a non-matching address as AddTo.
            if (IsValidEmail(ccAddress)) {
                _mailMessage.CC.Add(new MailAddress(ccAddress, name));
            }
        }

        /// <summary>
        /// Adds an email to the BCC: list
        /// </summary>
        /// <param name="bccAddress">The email address who will receive a blind carbon copy</param>
        /// <param name="name">The optional Name associated with the email</param>
        public void AddBCC(string bccAddress, string name = "")
        {
            // Same silent skip on a non-matching address as AddTo.
            if (IsValidEmail(bccAddress)) {
                _mailMessage.Bcc.Add(new MailAddress(bccAddress, name));
            }
        }

        /// <summary>
        /// Add an email to the preferred Reply To: list
        /// </summary>
        /// <param name="replyToAddress">The email address which should be the recipient of any replies</param>
        /// <param name="name">The optional Name associated with the email</param>
        public void AddReplyTo(string replyToAddress, string name = "")
        {
            // Same silent skip on a non-matching address as AddTo.
            if (IsValidEmail(replyToAddress)) {
                _mailMessage.ReplyToList.Add(new MailAddress(replyToAddress, name));
            }
        }

        /// <summary>
        /// Sets the priority of the email message to be sent
        /// </summary>
        /// <param name="priority"></param>
        public void SetPriority(MailPriority priority)
        {
            _mailMessage.Priority = priority;
        }

        /// <summary>
        /// Returns the System.Net.Mail.MailMessage native object to be used by clients
        /// </summary>
        /// <returns>The instance instance of the MailMessage instance</returns>
        public MailMessage GetMessage()
        {
            // The returned object stays owned by this Message and is disposed along with it. It
            // should not be used after Dispose.
            return _mailMessage;
        }

        #region IDisposable

        public void Dispose()
        {
            // Call the class instance .Dispose method first
            // this will take care of managed resources
            Dispose(true);

            // Next, suppress this class from the GC finalizer, because
            // we no longer need it to finalize, and can leave the memory
            // in the gc to be collected next GC cycle.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs the actual operations to dispose of managed resources.
        /// This exists for inheritance support, in case the future arises where
        /// this class needs to be inherited and dispose of its own resources.
        /// </summary>
        /// <param name="disposing">Whether managed resource disposal should take place</param>
        public virtual void Dispose(bool disposing)
        {
            // Ensure for idempotency that we only dispose once
            if (!_disposed)
            {
                // First, we call dispose manually on all
                // disposable members
                if (disposing && _mailMessage != null)
                {
                    // Disposing the MailMessage also disposes its attachments, which releases the
                    // files they read from.
                    _mailMessage.Dispose();
                }

                // Show that we are disposed
                _disposed = true;
            }
        }
        #endregion

    }
}
