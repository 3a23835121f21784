/*
 * Saves customers against the test gateway through the Customer, Row and Iban members imported
 * from SalesDocumentTests, then reads the stored Clientes row back. Customer takes "column=value"
 * strings. Each test creates a company and calls Company.Configure before saving any customer.
 */
using System.Data;
using ErpBS100;
using ErpHost;
using Xunit;
using static EasyPay.Tests.SalesDocumentTests;

namespace EasyPay.Tests
{
    /// <summary>
    /// A saved customer is registered once with the gateway for the methods it pays with.
    /// </summary>
    [Collection("Gateway")]
    public class CustomerRegistrationTests
    {
        /// <summary>
        /// Columns the registration fills; each must be non-empty after the first save and equal
        /// after the second.
        /// </summary>
        private static readonly string[] Registered =
        {
            "cdu_easypayviban", "cdu_easypayibanid", "cdu_easypayddid", "cdu_easypayddbillingentity",
            "cdu_easypayddreferenceadc", "cdu_easypay_mbfreqent", "cdu_easypay_mbfreqref"
        };

        [Fact]
        public void SavedCustomerStoresItsVirtualIbanMandateAndFrequentReferenceOnce()
        {
            ErpBS bso = Company.New();
            Company.Configure();

            Customer(bso, "C1", "CDU_EasyPay_VI=1", "CDU_EasyPay_DD=1", "CDU_EasyPay_MB=1", "CDU_EasyPay_MBType=1",
                "CDU_EasyPayIBAN=" + Iban, "CDU_EasyPayEmail=c1@cliente.pt", "CDU_EasyPayTelefone=+351930000000");
            DataRow first = Row(bso, "Clientes", "Cliente = 'C1'");
            // A second save of the unchanged customer must not register it again: the values read
            // before and after it must match column by column.
            Assert.True(Host.GravaCliente(bso, bso.Base.Clientes.Edita("C1")));
            DataRow second = Row(bso, "Clientes", "Cliente = 'C1'");

            // PT50 followed by 21 digits makes a 25-character IBAN.
            Assert.Matches("^PT50[0-9]{21}$", (string)first["cdu_easypayviban"]);
            Assert.Equal(Gateway.GatewayServer.BillingEntity, first["cdu_easypayddbillingentity"]);
            Assert.Equal(Gateway.GatewayServer.Entity, first["cdu_easypay_mbfreqent"]);
            // Frequent-reference flag is 1 once the reference is registered.
            Assert.Equal(1, first["cdu_easypay_mbfreqon"]);
            Assert.All(Registered, c => Assert.False(string.IsNullOrEmpty(first[c] as string), c));
            Assert.All(Registered, c => Assert.Equal(first[c], second[c]));
            // The mandate e-mail is queued once, from the user to the customer.
            DataRow mail = Row(bso, "MensagensEmail", "Destinatarios = 'c1@cliente.pt'");
            Assert.Equal("erp@empresa.pt", mail["remetente"]);
            // The queued message body contains the mandate reference stored for the customer.
            Assert.Contains((string)first["cdu_easypayddreferenceadc"], (string)mail["mensagem"]);
        }

        [Fact]
        public void OwnFrequentReferenceIsSentAndKept()
        {
            ErpBS bso = Company.New();
            Company.Configure();

            // The customer brings its own reference 123456789; after the save it is unchanged, the
            // gateway entity is filled in and the flag is set.
            Customer(bso, "C1", "CDU_EasyPay_MB=1", "CDU_EasyPay_MBType=1", "CDU_EasyPay_MBFreqRef=123456789");

            DataRow customer = Row(bso, "Clientes", "Cliente = 'C1'");
            Assert.Equal("123456789", customer["cdu_easypay_mbfreqref"]);
            Assert.Equal(Gateway.GatewayServer.Entity, customer["cdu_easypay_mbfreqent"]);
            Assert.Equal(1, customer["cdu_easypay_mbfreqon"]);
        }
    }
}
