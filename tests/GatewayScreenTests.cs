using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ErpBS100;
using ErpHost;
using Xunit;
using static EasyPay.Tests.SalesDocumentTests;
using static EasyPay.Tests.Screens;

namespace EasyPay.Tests
{
    /// <summary>
    /// The screens that read the gateway's payment methods (/config).
    /// </summary>
    [Collection("Gateway")]
    public class GatewayScreenTests
    {
        /// <summary>
        /// What the screen's dialogs (written to the console by the platform) said during the action.
        /// </summary>
        private static string Dialogs(Action action)
        {
            // The previous writer is kept so the finally block can put it back even when the
            // action throws. Without that, every later console write in the run would go into this
            // buffer.
            TextWriter console = Console.Out;
            StringWriter captured = new StringWriter();
            Console.SetOut(captured);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return captured.ToString();
        }

        [Fact]
        public void CustomerTabListsTheGatewaysMethodsAndTicksTheSavedOnes()
        {
            ErpBS bso = Company.New();
            Company.Configure();
            // The saved methods are a comma-separated list with a trailing comma, "CC,MBW,", and
            // exactly these two items must come back ticked.
            Customer(bso, "C1", "CDU_EasyPay_PbLink=1", "CDU_EasyPay_PbLinkMethods=CC,MBW,");

            using (Form form = Host.Ficha(bso, "C1", out EasyPay.UI.ClientesTabEasypay tab))
            {
                form.Show();
                // Pumping the message loop lets the shown tab load its list before the list is
                // read.
                Application.DoEvents();
                CheckedListBox methods = Field<CheckedListBox>(tab, "lstPayMethods");

                Assert.Equal(Gateway.GatewayServer.Methods.Select(m => m.ToUpper()), methods.Items.Cast<string>());
                Assert.Equal(new[] { "CC", "MBW" }, methods.CheckedItems.Cast<string>());
            }
        }

        [Fact]
        public void ConfigurationsTestButtonReadsTheGatewaysConfig()
        {
            Company.New();
            Company.Configure();

            using (Form form = Screens.Configurations())
            {
                form.Show();
                Button test = Field<Button>(form, "bbiTest");

                Assert.Contains("Teste executado com sucesso.", Dialogs(test.PerformClick));
                // With the API key emptied, the same button must now report a line starting with
                // "ERRO: " instead of success.
                Field<Control>(form, "txtApiKey").Text = "";
                Assert.Contains("ERRO: ", Dialogs(test.PerformClick));
            }
        }
    }
}
