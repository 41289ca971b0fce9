/*
 * Checks that Util.SendMail hands an HTML message to the SMTP server at the given host. An
 * SmtpSink on a loopback address collects what that server receives.
 */
using System;
using System.Net;
using raltaVik.CommonUtil;
using Stubs.SmtpSink;
using Xunit;

namespace Tests.Libraries
{
    public class SendMailTests
    {
        [Fact]
        public void SendMailDeliversAnHtmlMessageToTheMailServer()
        {
            // System.Web.Mail always connects to port 25: the sink takes port 25 on a loopback address of its own.
            IPAddress address = new IPAddress(new byte[] { 127, 0, 0, (byte)new Random().Next(2, 255) });
            // Any 127.x.x.x address reaches this machine. Next(2, 255) gives a last byte from 2 to
            // 254, so runs rarely share an address.
            SmtpSink sink = new SmtpSink(address, 25);
            sink.Start();
            Util.SendMail("shop@example.com", "ola@example.com", "Receipt", "<b>Paid</b>", true, address.ToString());
            sink.Stop();
            // Assert.Single fails both when no message arrived and when more than one did.
            string message = Assert.Single(sink.Messages);
            Assert.Contains("To: <ola@example.com>", message);
            Assert.Contains("Subject: Receipt", message);
            Assert.Contains("Content-Type: text/html", message);
            Assert.Contains("<b>Paid</b>", message);
        }
    }
}
