/*
 * Builds gateway requests straight through the CreateRequest constructor, with no company or
 * server, and checks the fields the gateway would receive. Every case differs from a plain valid
 * request in one argument only.
 */
using System;
using EasyPay;
using EasyPay.Data;
using Xunit;

namespace EasyPay.Tests
{
    /// <summary>
    /// The gateway request rules: the Multibanco expiry window, the method name the gateway reads,
    /// and the mandatory customer.
    /// </summary>
    public class CreateRequestTests
    {
        /// <summary>
        /// Arguments are method, key, customer code, name, e-mail, phone, amount and due date; only
        /// method and due date vary, and the result is the request's expiration_time string.
        /// </summary>
        private static string Expiry(EasyPayProxy.PaymentMethod method, DateTime due)
        {
            return new CreateRequest(method, "KEY", "C001", "Cliente", "a@b.pt", "", 10.0, due).expiration_time;
        }

        [Fact]
        public void MultibancoExpiryIsKeptWithinTomorrowAndSixMonths()
        {
            // A due date three days past is raised to tomorrow; only the first ten characters, the
            // date, are compared, so the time of day cannot affect the check.
            Assert.Equal(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"), Expiry(EasyPayProxy.PaymentMethod.mb, DateTime.Now.AddDays(-3)).Substring(0, 10));
            // A due date a year away is cut to six months less one day.
            Assert.Equal(DateTime.Now.AddMonths(6).AddDays(-1).ToString("yyyy-MM-dd"), Expiry(EasyPayProxy.PaymentMethod.mb, DateTime.Now.AddYears(1)).Substring(0, 10));
            DateTime inTenDays = DateTime.Now.AddDays(10);
            // Inside the window the due date is kept to the minute, formatted yyyy-MM-dd HH:mm.
            Assert.Equal(inTenDays.ToString("yyyy-MM-dd HH:mm"), Expiry(EasyPayProxy.PaymentMethod.mb, inTenDays));
        }

        [Fact]
        public void OnlyAMultibancoRequestWithADateExpires()
        {
            // default(DateTime) counts as no due date.
            Assert.Null(Expiry(EasyPayProxy.PaymentMethod.mb, default(DateTime)));
            Assert.Null(Expiry(EasyPayProxy.PaymentMethod.vi, DateTime.Now.AddDays(10)));
        }

        [Fact]
        public void MethodIsSentByTheNameTheGatewayReadsAndBlankContactsAreLeftOut()
        {
            // The e-mail is a single space, so whitespace counts as blank, not only the empty
            // string.
            CreateRequest request = new CreateRequest(EasyPayProxy.PaymentMethod.mb, "KEY", "C001", "Cliente", " ", "", 10.0);

            Assert.Equal("mb", request.method);
            Assert.Null(request.customer.email);
            Assert.Null(request.customer.phone);
        }

        [Fact]
        public void ARequestWithoutCustomerCodeIsRefused()
        {
            Assert.Throws<Exception>(() => new CreateRequest(EasyPayProxy.PaymentMethod.mb, "KEY", "", "Cliente", "", "", 10.0));
        }
    }
}
