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
            using (var message = new Message("yard@example.com", "buyer@example.com"))
            {
                message.SetSubject("Ticket 42");
                message.SetBody("Your ticket is ready.");
                client.SendMessage(message);

                var received = server.ReceivedEmail.Single();
                Assert.Equal("Ticket 42", received.Headers["Subject"]);
                Assert.Contains("buyer@example.com", received.ToAddresses.Select(a => a.Address));
            }
        }
    }
}
