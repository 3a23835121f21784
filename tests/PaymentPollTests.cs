using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using EasyPay.Entities;
using ErpBS100;
using ErpHost;
using VndBE100;
using Xunit;
using static EasyPay.Tests.SalesDocumentTests;

namespace EasyPay.Tests
{
    /// <summary>
    /// Payments collected from the gateway's ledger, by the scheduled program and by the ERP started
    /// with FEATURE=VSPAYMENTS, and the rule that settles a document.
    /// </summary>
    [Collection("Gateway")]
    public class PaymentPollTests
    {
        /// <summary>
        /// The folder of the assembly holding Pri. Child programs are started from it, and it is
        /// passed to them as PERCURSOSGE100.
        /// </summary>
        private static readonly string Bin = Path.GetDirectoryName(typeof(Pri).Assembly.Location);
        private readonly GatewayFixture gateway;

        public PaymentPollTests(GatewayFixture gateway)
        {
            this.gateway = gateway;
        }

        /// <summary>
        /// A company with an MB customer's invoice of 12.30 paid, and 50.00 paid to another customer's
        /// virtual IBAN for no document.
        /// </summary>
        private VndBEDocumentoVenda Paid(out ErpBS bso)
        {
            bso = OwnAccount();
            // C1 is paid through its document's MB id. C2 is paid through its customer virtual
            // IBAN id for 50.00, an amount tied to no document.
            Customer(bso, "C1", "CDU_EasyPay_MB=1");
            Customer(bso, "C2", "CDU_EasyPay_VI=1");
            VndBEDocumentoVenda doc = Host.GravaDocumento(bso, "FA", "C1", 12.30, Due);
            Pay((string)Doc(bso, doc)["cdu_easypaymbid"], "");
            Pay((string)Row(bso, "Clientes", "Cliente = 'C2'")["cdu_easypayibanid"], "{\"amount\":\"50.00\"}");
            return doc;
        }

        /// <summary>
        /// A configured company with its own gateway account, so the shared stand-in's ledger holds
        /// only this test's payments.
        /// </summary>
        private static ErpBS OwnAccount()
        {
            ErpBS bso = Company.New();
            Company.Configure();
            Entities.EasyPay config = Engine.Session.Query<Entities.EasyPay>().First();
            DocumentosVenda fa = (DocumentosVenda)Engine.Session.GetObjectByKey(typeof(DocumentosVenda), "FA");
            config.Accountid = fa.AccountId = bso.Contexto.CodEmp;
            config.Save();
            fa.Save();
            return bso;
        }

        private void Pay(string id, string body)
        {
            using (WebClient client = new WebClient())
            {
                client.UploadString(gateway.Server.BaseUrl + "/stand-in/pay/" + id, body);
            }
        }

        private int Run(string exe, string args)
        {
            // The target program runs under mono with both output streams redirected, so its
            // output can be echoed into the test log.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, exe) + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["EASYPAY_URL"] = gateway.Server.BaseUrl;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["PERCURSOSGE100"] = Bin;
            // MONO_IOMAP=all is set on the child's environment only; the test process's own
            // variables are left as they are.
            using (Process process = Process.Start(start))
            {
                // Stderr is read asynchronously while stdout is read to its end. This keeps either
                // pipe from filling up and blocking the child before it exits.
                var error = process.StandardError.ReadToEndAsync();
                Console.WriteLine(process.StandardOutput.ReadToEnd() + error.Result);
                // The wait is 120000 ms, or two minutes. A child still running after that fails
                // the test instead of hanging the run.
                Assert.True(process.WaitForExit(120000), exe + " did not exit");
                return process.ExitCode;
            }
        }

        private int Count(ErpBS bso, string sql)
        {
            // The sql argument is a table name, optionally followed by a WHERE clause, placed
            // after FROM. The first cell of the single result row is converted to int.
            return Convert.ToInt32(bso.ConsultaDataTable("SELECT count(*) FROM " + sql).Rows[0][0]);
        }

        [Fact]
        public void ScheduledProgramSettlesPaidDocumentStoresAdvanceAndRecordsEachPaymentOnce()
        {
            VndBEDocumentoVenda doc = Paid(out ErpBS bso);
            // A '/' inside a value stays in it.
            string args = SLIM.Utils.Mail.MailBoxManager.Encrypt("/L=1 /I=DEFAULT /E=" + bso.Contexto.CodEmp + " /U=erp/admin /P=admin") + " /LOG";

            // The login switches are passed encrypted as one token, with /LOG after it in clear.
            // The program must exit with 0.
            Assert.Equal(0, Run("EasyPay.exe", args));
            // Some log file under the temp Easypay folder must show the company opened as user
            // erp/admin with the password masked as ***.
            string opened = "AbriEmpresa(1, " + bso.Contexto.CodEmp + ", erp/admin, ***, DEFAULT)";
            Assert.Contains(Directory.GetFiles(Path.Combine(Path.GetTempPath(), "Easypay"), "*.log"), log => File.ReadAllText(log).Contains(opened));
            // The next poll starts five minutes before this one ended, so it reads these payments again.
            DateTime last = (DateTime)bso.ConsultaDataTable("SELECT CDU_UltimaConsulta FROM TDU_EasyPay").Rows[0][0];
            // The window is seven to four minutes before now. For example, a run ending one minute
            // ago stores a time six minutes ago, which falls inside it.
            Assert.InRange(last, DateTime.UtcNow.AddMinutes(-7), DateTime.UtcNow.AddMinutes(-4));
            // The second run reads the same payments again. The counts below prove each payment is
            // recorded once: two rows in the payment log and one settlement line.
            Assert.Equal(0, Run("EasyPay.exe", args));

            Assert.Equal("paid", Doc(bso, doc)["cdu_easypaystatus"]);
            DataRow receipt = Row(bso, "Historico", "TipoDoc = 'RE'");
            Assert.Equal(12.30, receipt["valortotal"]);
            // The logged 12.30 payment points through cdu_iddocresult at the receipt that settled
            // the document.
            Assert.Equal(receipt["id"].ToString(), Row(bso, "TDU_EasyPayPagamentos", "CDU_Value = 12.30")["cdu_iddocresult"].ToString());
            DataRow advance = Row(bso, "Pendentes", "TipoDoc = 'ADC'");
            Assert.Equal("C2", advance["entidade"]);
            Assert.Equal(50.0, advance["valorpendente"]);
            // The advance carries the gateway payment id of the 50.00 payment, linking it to its
            // row in the payment log.
            Assert.Equal(Row(bso, "TDU_EasyPayPagamentos", "CDU_Value = 50")["cdu_paymentid"], advance["cdu_easypaypaymentid"]);
            Assert.Equal(2, Count(bso, "TDU_EasyPayPagamentos"));
            Assert.Equal(1, Count(bso, "LinhasLiq"));
        }

        [Fact]
        public void ErpStartedForPaymentsPollsAndExits()
        {
            VndBEDocumentoVenda doc = Paid(out ErpBS bso);

            // Started with -e and FEATURE=VSPAYMENTS, the host must poll, settle the document and
            // exit with 0 rather than stay open.
            Assert.Equal(0, Run("ErpHost.exe", "-e " + bso.Contexto.CodEmp + " FEATURE=VSPAYMENTS"));

            Assert.Equal("paid", Doc(bso, doc)["cdu_easypaystatus"]);
        }

        [Fact]
        public void PaymentOnAFrequentReferenceSettlesTheCustomersOldestPendingInvoiceOfThatTotal()
        {
            ErpBS bso = OwnAccount();
            Customer(bso, "MBF", "CDU_EasyPay_MB=1", "CDU_EasyPay_MBType=1");
            VndBEDocumentoVenda newer = Host.GravaDocumento(bso, "FA", "MBF", 35, Due);
            VndBEDocumentoVenda other = Host.GravaDocumento(bso, "FA", "MBF", 20, Due);
            // The older invoice is saved last, but its date is moved back one day. The choice
            // between the two 35 invoices therefore rests on the document date, not on save order.
            VndBEDocumentoVenda older = Host.GravaDocumento(bso, "FA", "MBF", 35, Due);
            bso.DSO.ExecuteSQL("UPDATE CabecDoc SET Data = Data - interval '1 day' WHERE ID = '" + older.ID + "'");

            // 35.00 is paid to the customer's frequent reference. The 20 invoice does not match
            // this total, and of the two 35 invoices only the one with the earlier date may be
            // settled.
            Pay((string)Row(bso, "Clientes", "Cliente = 'MBF'")["cdu_easypay_mbfreqref"], "{\"amount\":\"35.00\"}");
            EasyPayFunctions.ValidateStatusPayments();

            Assert.Equal("paid", Doc(bso, older)["cdu_easypaystatus"]);
            Assert.Equal("pending", Doc(bso, newer)["cdu_easypaystatus"]);
            Assert.Equal("pending", Doc(bso, other)["cdu_easypaystatus"]);
        }

        [Fact]
        public void AnAccountThatFailsLeavesTheLastCheckWhereItWas()
        {
            ErpBS bso = OwnAccount();
            // The value is kept as an object, so the comparison below holds for both a DBNull and
            // a DateTime.
            object last = bso.ConsultaDataTable("SELECT CDU_UltimaConsulta FROM TDU_EasyPay").Rows[0][0];
            // A second active document type whose account the gateway refuses (no ApiKey).
            bso.DSO.ExecuteSQL("UPDATE DocumentosVenda SET CDU_EasypayAtivo = 1, CDU_EasypayAccountid = 'OTHER', CDU_EasypayApiKey = '' WHERE Documento = 'FR'");

            // The refused FR account makes the poll throw. The stored last-check time must then be
            // unchanged, so the next poll covers the same period again.
            Assert.ThrowsAny<Exception>(() => EasyPayFunctions.ValidateStatusPayments());

            Assert.Equal(last, bso.ConsultaDataTable("SELECT CDU_UltimaConsulta FROM TDU_EasyPay").Rows[0][0]);
        }

        [Fact]
        public void ExactPaymentSettlesTheDocumentOfItsGatewayIdAndAnotherAmountDoesNot()
        {
            ErpBS bso = Company.New();
            Company.Configure();
            Customer(bso, "C1", "CDU_EasyPay_MB=1");
            VndBEDocumentoVenda doc = Host.GravaDocumento(bso, "FA", "C1", 12.30, Due);
            string mbid = (string)Doc(bso, doc)["cdu_easypaymbid"];
            Entities.EasyPay config = Engine.Session.Query<Entities.EasyPay>().First();
            Pagamentos pay = new Pagamentos(Engine.Session);

            // 12.00 paid against a 12.30 document is not exact. The call returns false and the
            // document stays pending.
            Assert.False(Pri.CreateERPPaymentExact(config, pay, mbid, "", "mb", DateTime.Now, 12.00));
            Assert.Equal("pending", Doc(bso, doc)["cdu_easypaystatus"]);

            // The exact amount returns true and marks the document paid. It stores the given
            // payment time as an ISO text with no offset, and puts the receipt id in
            // pay.IdDocResult.
            Assert.True(Pri.CreateERPPaymentExact(config, pay, mbid, "", "mb", new DateTime(2026, 12, 5, 9, 30, 0), 12.30));
            Assert.Equal("paid", Doc(bso, doc)["cdu_easypaystatus"]);
            Assert.Equal("2026-12-05T09:30:00", Doc(bso, doc)["cdu_easypaypaymentdate"]);
            Assert.Equal(Row(bso, "Historico", "TipoDoc = 'RE'")["id"].ToString(), pay.IdDocResult);
        }
    }
}
