using System;
using System.Data;
using System.Linq;
using System.Net;
using BasBE100;
using ErpBS100;
using ErpHost;
using Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs;
using VndBE100;
using Xunit;

namespace EasyPay.Tests
{
    /// <summary>
    /// A saved or converted sales document gets from the gateway what its customer pays with.
    /// </summary>
    [Collection("Gateway")]
    public class SalesDocumentTests
    {
        /// <summary>
        /// The IBAN given to direct-debit customers. It is only copied into a user field.
        /// </summary>
        internal const string Iban = "PT50000201231234567890154";
        /// <summary>
        /// The due date is ten days after the day the class is loaded. Documents are saved with it,
        /// and their expiration is checked against it.
        /// </summary>
        internal static readonly DateTime Due = DateTime.Today.AddDays(10);
        private readonly GatewayFixture gateway;

        public SalesDocumentTests(GatewayFixture gateway)
        {
            this.gateway = gateway;
        }

        /// <summary>
        /// Saves a customer through the host with the given user fields ("CDU_x=value").
        /// </summary>
        internal static void Customer(ErpBS bso, string code, params string[] fields)
        {
            BasBECliente cliente = bso.Base.Clientes.Edita(code);
            cliente.Nome = "Cliente " + code;
            cliente.Pais = "PT";
            foreach (string field in fields)
            {
                // Splitting into at most two parts keeps any further '=' in the value.
                // "CDU_EasyPay_MB=1" gives the field name "CDU_EasyPay_MB" and the value "1".
                string[] pair = field.Split(new[] { '=' }, 2);
                cliente.CamposUtil[pair[0]].Valor = pair[1];
            }
            // A customer save that reports failure stops the test here, during setup.
            Assert.True(Host.GravaCliente(bso, cliente));
        }

        internal static DataRow Row(ErpBS bso, string table, string where)
        {
            // Single throws when the WHERE clause matches no row or several rows, so each lookup
            // also asserts that exactly one row matched.
            return bso.ConsultaDataTable("SELECT * FROM " + table + " WHERE " + where).Rows.Cast<DataRow>().Single();
        }

        internal static DataRow Doc(ErpBS bso, VndBEDocumentoVenda doc)
        {
            return Row(bso, "CabecDoc", "ID = '" + doc.ID + "'");
        }

        [Fact]
        public void DocumentCarriesTheMultibancoReferenceVirtualIbanAndLinkTheGatewayMade()
        {
            ErpBS bso = Company.New();
            // Saved before the gateway account is set, so the document's save makes its virtual IBAN.
            Customer(bso, "C1", "CDU_EasyPay_MB=1", "CDU_EasyPay_VI=1", "CDU_EasyPay_PbLink=1", "CDU_EasyPay_PbLinkMethods=CC,MBW,");
            Company.Configure();

            VndBEDocumentoVenda doc = Host.GravaDocumento(bso, "FA", "C1", 12.30, Due);

            DataRow row = Doc(bso, doc);
            // The MB id stored here is what a payment is later matched against.
            Assert.False(string.IsNullOrEmpty(row["cdu_easypaymbid"] as string));
            Assert.Equal(Gateway.GatewayServer.Entity, row["cdu_easypayentity"]);
            // The reference must be nine digits and must not start with 0.
            Assert.Matches("^[1-9][0-9]{8}$", (string)row["cdu_easypayreference"]);
            // The expiration must begin with the due date in yyyy-MM-dd form.
            Assert.StartsWith(Due.ToString("yyyy-MM-dd"), (string)row["cdu_easypayexpiration"]);
            Assert.StartsWith("PT50", (string)row["cdu_easypayiban"]);
            // The document's IBAN must be the customer's own virtual IBAN, not a new one.
            Assert.Equal(Row(bso, "Clientes", "Cliente = 'C1'")["cdu_easypayviban"], row["cdu_easypayiban"]);
            Assert.Equal("pending", row["cdu_easypaystatus"]);
            string link = gateway.Server.BaseUrl + "/link/" + row["cdu_easypayqrid"];
            Assert.Equal(link, row["cdu_easypayqrlink"]);
            Assert.Equal(new WebClient().DownloadData(link + "/image.png"), row["cdu_easypayqr"]);
        }

        [Fact]
        public void FrequentMultibancoAndDirectDebitUseWhatTheCustomerRegistered()
        {
            ErpBS bso = Company.New();
            Company.Configure();
            Customer(bso, "MBF", "CDU_EasyPay_MB=1", "CDU_EasyPay_MBType=1");
            // Direct debit comes before any other method the customer has.
            Customer(bso, "DD1", "CDU_EasyPay_DD=1", "CDU_EasyPay_MB=1", "CDU_EasyPayIBAN=" + Iban,
                "CDU_EasyPayEmail=dd@cliente.pt", "CDU_EasyPayTelefone=+351930000000");

            DataRow frequent = Doc(bso, Host.GravaDocumento(bso, "FA", "MBF", 20, Due));
            DataRow debit = Doc(bso, Host.GravaDocumento(bso, "FA", "DD1", 30, Due));

            DataRow customer = Row(bso, "Clientes", "Cliente = 'MBF'");
            Assert.Equal(Gateway.GatewayServer.Entity, frequent["cdu_easypayentity"]);
            // A frequent-reference customer's document reuses the reference stored on the customer
            // instead of getting its own.
            Assert.Equal(customer["cdu_easypay_mbfreqref"], frequent["cdu_easypayreference"]);
            Assert.Equal("pending", frequent["cdu_easypaystatus"]);
            Assert.Equal("pending", debit["cdu_easypaystatus"]);
            // DD1 also has MB enabled, yet its document gets neither an MB id nor a reference,
            // only a pending status.
            Assert.True(debit["cdu_easypaymbid"] is DBNull && debit["cdu_easypayreference"] is DBNull);
        }

        [Fact]
        public void InactiveTypeAResavedDocumentAndARefusedCaptureAreLeftAlone()
        {
            ErpBS bso = Company.New();
            Company.Configure();
            Customer(bso, "C1", "CDU_EasyPay_MB=1");
            // A mandate the gateway does not know: the capture is refused.
            Customer(bso, "DDX", "CDU_EasyPay_DD=1", "CDU_EasyPayIBAN=" + Iban, "CDU_EasyPayEmail=dd@cliente.pt",
                "CDU_EasyPayTelefone=+351930000000", "CDU_EasyPayDDID=" + Guid.NewGuid());

            // Configure enabled only FA, so the FR document gets no status and no MB id.
            DataRow inactive = Doc(bso, Host.GravaDocumento(bso, "FR", "C1", 10, Due));
            VndBEDocumentoVenda doc = Host.GravaDocumento(bso, "FA", "C1", 10, Due);
            string mbid = (string)Doc(bso, doc)["cdu_easypaymbid"];
            string avisos = "", idLiq = "", idLiqGar = "";
            // Running the after-save handler again on a reloaded FA imitates a resave. The MB id
            // checked below must stay the same.
            new EasyPay.Editores.VndVendas { BSO = bso }.DepoisDeGravar(bso.Vendas.Documentos.Edita("000", "FA", doc.Serie, doc.NumDoc),
                ref avisos, ref idLiq, ref idLiqGar, new ExtensibilityEventArgs());
            DataRow refused = Doc(bso, Host.GravaDocumento(bso, "FA", "DDX", 10, Due));
            // The gateway answers nothing but errors: the customer gets no virtual IBAN, nor its document.
            Environment.SetEnvironmentVariable("EASYPAY_URL", gateway.Server.BaseUrl + "/down");
            DataRow noIban;
            try
            {
                Customer(bso, "VI1", "CDU_EasyPay_VI=1");
                noIban = Doc(bso, Host.GravaDocumento(bso, "FA", "VI1", 10, Due));
            }
            finally
            {
                // The variable belongs to the whole process, so it is restored even on failure.
                // Otherwise later tests in the collection would reach the failing endpoint.
                Environment.SetEnvironmentVariable("EASYPAY_URL", gateway.Server.BaseUrl);
            }

            Assert.True(inactive["cdu_easypaystatus"] is DBNull && inactive["cdu_easypaymbid"] is DBNull);
            Assert.Equal(mbid, Doc(bso, doc)["cdu_easypaymbid"]);
            // The refused capture leaves the document without any gateway status.
            Assert.True(refused["cdu_easypaystatus"] is DBNull);
            Assert.True(noIban["cdu_easypaystatus"] is DBNull);
        }

        [Fact]
        public void ConvertedDocumentGetsItsReference()
        {
            ErpBS bso = Company.New();
            Company.Configure();
            Customer(bso, "C1", "CDU_EasyPay_MB=1");
            VndBEDocumentoVenda order = Host.GravaDocumento(bso, "ECL", "C1", 15, Due);

            // The order is converted into an FA. Only FA is active, so the order keeps no status
            // while the invoice gets the entity and a pending status.
            DataRow invoice = Doc(bso, Host.Converte(bso, "ECL", order.NumDoc, "FA"));

            Assert.True(Doc(bso, order)["cdu_easypaystatus"] is DBNull);
            Assert.Equal(Gateway.GatewayServer.Entity, invoice["cdu_easypayentity"]);
            Assert.Equal("pending", invoice["cdu_easypaystatus"]);
        }
    }
}
