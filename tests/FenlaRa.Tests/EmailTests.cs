/*
 * Sends one HTML message through Email.Client to a netDumbster SMTP server started on a free port,
 * then checks what the server received: the subject header, the recipient with its capitals kept,
 * and the text/html content type.
 */
using System.Linq;
using FenlaRa.Email;
using netDumbster.smtp;
using Xunit;

namespace FenlaRa.Tests
{
    public class EmailTests
    {
        [Fact]
        public void SendMessageDeliversToTheSmtpServer()
        {
            using (var server = SimpleSmtpServer.Start())
            using (var client = new Email.Client("127.0.0.1", server.Configuration.Port))
            // An address with capitals is as valid as one without.
            using (var message = new Message("yard@example.com", "Buyer@Example.com"))
            {
                message.SetSubject("Ticket 42");
                message.SetBody("Your ticket is <b>ready</b>.");
                client.SendMessage(message);

                // Single fails the test unless exactly one message reached the server.
                var received = server.ReceivedEmail.Single();
                Assert.Equal("Ticket 42", received.Headers["Subject"]);
                Assert.Contains("Buyer@Example.com", received.ToAddresses.Select(a => a.Address));
                // The body is sent as the HTML it is.
                Assert.Contains("text/html", received.Data);
            }
        }
    }
}
