using System;
using System.Net;
using System.Net.Mail;

namespace FenlaRa.Email
{
    /// <summary>
    /// A simple wrapper around the System.Net.Mail.SmtpClient, providing a quick and easy
    /// implementation with minimal configuration. 
    /// </summary>
    /// <remarks>
    ///     http://msdn.microsoft.com/en-us/library/system.net.mail.smtpclient(v=vs.110).aspx
    /// </remarks>
    public class Client : IDisposable
    {
        private SmtpClient _smtpClient;
        private bool _disposed;

        /// <summary>
        /// Initializes with defautl settings
        /// </summary>
        public Client()
        {
            // Setup the smtp client with sensible defaults
            _smtpClient = new SmtpClient();
        }

        /// <summary>
        /// Initializes with specified host
        /// </summary>
        /// <param name="host">The URI </param>
        public Client(string host)
        {
            _smtpClient = new SmtpClient(host);
        }

        /// <summary>
        /// Initializes with specified host and port
        /// </summary>
        /// <param name="host">The URI </param>
        /// <param name="port">The port number of the host</param>
        public Client(string host, int port)
        {
            _smtpClient = new SmtpClient(host, port);
        }

        /// <summary>
        /// Sets the authentication credentials that should be used by this smtp client
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="domain"></param>
        public void SetCredentials(string username, string password, string domain = "")
        {
            var credentials = new NetworkCredential() {
                UserName = username,
                Password = password,
                Domain = domain
            };
            // Replaces any credentials set earlier. The domain defaults to empty for servers that
            // take only a user name and password.
            _smtpClient.Credentials = credentials;
        }

        /// <summary>
        /// Sets whether to enable or disable SSL/TLS
        /// </summary>
        /// <param name="isEnabled"></param>
        public void SetEnableSsl(bool isEnabled)
        {
            // Applies to every later SendMessage call on this client, not to sends already
            // completed.
            _smtpClient.EnableSsl = isEnabled;
        }

        /// <summary>
        /// Sends the message to the initialized host
        /// </summary>
        /// <param name="message">The message to be sent</param>
        public void SendMessage(Message message)
        {
            // This call blocks until the server accepts or rejects the message, and failures
            // surface as SmtpException. SmtpClient also refuses a message with no From address
            // (unless one is configured) or with no recipients at all.
            _smtpClient.Send(message.GetMessage());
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
                if (disposing && _smtpClient != null)
                {
                    // The field is kept after disposal. Any later SendMessage then reaches a
                    // disposed SmtpClient, which throws ObjectDisposedException.
                    _smtpClient.Dispose();
                }

                // Show that we are disposed
                _disposed = true;
            }
        }
        #endregion
    }
}
