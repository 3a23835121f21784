/*
 * Drives the Configurations screen and the document explorer through their private fields, read
 * with Screens.Field. Bar buttons are clicked, and the message loop is pumped after each click, so
 * handlers finish before state is read. The save test fills every field and saves once with the
 * payment modes unmapped, expecting nothing stored. It then maps each mode through the grid's
 * combo editor and saves again. Other tests delete grid rows with the Delete key, and filter the
 * explorer after opening it from the ribbon.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using ErpBS100;
using ErpHost;
using VndBE100;
using Xunit;
using static EasyPay.Tests.SalesDocumentTests;
using static EasyPay.Tests.Screens;

namespace EasyPay.Tests
{
    /// <summary>
    /// The add-in's screens, shown (under the runner's Xvfb display) and driven through their own
    /// controls and bar buttons.
    /// </summary>
    [Collection("Gateway")]
    public class ScreenTests
    {
        private static void Click(Form form, string button)
        {
            // After the click, pending messages are processed so any work the handler posted is
            // done before the caller reads state.
            Field<BarButtonItem>(form, button).PerformClick();
            Application.DoEvents();
        }

        private static object Scalar(ErpBS bso, string sql)
        {
            // Returns the first column of the first row, and throws when the query returns no
            // rows.
            return bso.ConsultaDataTable(sql).Rows[0][0];
        }

        [Fact]
        public void ConfigurationsSaveStoresSettingsOnlyWhenEveryPaymentModeIsMapped()
        {
            ErpBS bso = Company.New();
            var chosen = new Dictionary<string, string>();
            using (Form form = Screens.Configurations())
            {
                form.Show();
                Application.DoEvents();
                Field<TextEdit>(form, "txtAccountId").Text = "ACC";
                Field<TextEdit>(form, "txtApiKey").Text = "KEY";
                Field<LookUpEdit>(form, "cmbDocAdiantamento").EditValue = "ADC";
                Field<LookUpEdit>(form, "cmbAdiantamentoIVA").EditValue = "23";
                Field<LookUpEdit>(form, "cmbDocumentosCBE").EditValue = "FA";
                Field<CheckEdit>(form, "chkEasypayAtivo").Checked = true;
                Field<LookUpEdit>(form, "cmbTipoLiquidacao").EditValue = Pri.eTipoLiquidacao.Recibo;
                Field<LookUpEdit>(form, "cmbDocumentoLiq").EditValue = "RE";

                // The payment modes of a new company are not mapped yet: nothing is stored.
                Click(form, "bbiSave");
                // Neither the configuration row nor the FA type received any value.
                Assert.Equal(DBNull.Value, Scalar(bso, "SELECT CDU_EasypayAccountid FROM TDU_EasyPay"));
                Assert.Equal(DBNull.Value, Scalar(bso, "SELECT CDU_EasypayAtivo FROM DocumentosVenda WHERE Documento = 'FA'"));

                // A mode chosen in each row's list, as a user does, and the current cell left on the new
                // row at the bottom: passing through it adds no mode.
                GridControl grid = ModesGrid(form);
                // Only the rows above the new-row placeholder are existing payment modes.
                for (int row = 0; row < grid.NewRowIndex; row++)
                {
                    grid.CurrentCell = grid.Rows[row].Cells["colERPMag"];
                    grid.BeginEdit(true);
                    var list = (ComboBox)grid.EditingControl;
                    // row modulo the item count keeps the index in range. With four items, for
                    // example, row 5 picks index 1. chosen records each method with the mode
                    // picked for it.
                    list.SelectedIndex = row % list.Items.Count;
                    chosen[(string)grid.Rows[row].Cells["colEasyPayMethod"].Value] = (string)list.SelectedItem;
                }
                // The current cell is left on the placeholder row before the second save.
                grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["colERPMag"];
                Click(form, "bbiSave");
            }

            DataRow config = bso.ConsultaDataTable("SELECT CDU_EasypayAccountid, CDU_EasypayApiKey, CDU_DocAdiantamento, CDU_DocAdiantamentoIVA FROM TDU_EasyPay").Rows[0];
            Assert.Equal(new object[] { "ACC", "KEY", "ADC", "23" }, config.ItemArray);
            DataRow fa = bso.ConsultaDataTable("SELECT CDU_EasypayAtivo, CDU_EasypayAccountid, CDU_EasypayApiKey, CDU_EasypayTipoLiq, CDU_EasypayDocLiq FROM DocumentosVenda WHERE Documento = 'FA'").Rows[0];
            // Active is stored as 1, and the settlement type as its enum's int value.
            Assert.Equal(new object[] { 1, "ACC", "KEY", (int)Pri.eTipoLiquidacao.Recibo, "RE" }, fa.ItemArray);
            // Nine entries means one mapped mode for each method row.
            Assert.Equal(9, chosen.Count);
            // The stored mode table must map each method to exactly the mode picked in the grid.
            Assert.Equal(chosen, bso.ConsultaDataTable("SELECT CDU_EasyPayMethod, CDU_ModoPagamento FROM TDU_EasyPayModos").Rows.Cast<DataRow>()
                .ToDictionary(r => (string)r[0], r => r[1] as string));
        }

        [Fact]
        public void ConfigurationsGridDeleteKeyRemovesTheSelectedRows()
        {
            Company.New();
            using (Form form = Screens.Configurations())
            {
                form.Show();
                GridControl grid = ModesGrid(form);
                var modos = Field<Entities.EasyPay>(form, "config").CollModosPagamentos;
                // Every method except those at positions 1 and 2, in their order.
                string[] kept = modos.Select(m => m.EasyPayMethod).Where((m, i) => i != 1 && i != 2).ToArray();

                // The row header of row 2 clicked (its row made current), that of row 1 with Shift, then Delete.
                grid.CurrentCell = grid.Rows[2].Cells[0];
                grid.Rows[2].Selected = true;
                grid.Rows[1].Selected = true;
                // OnKeyDown is protected, so it is invoked through reflection to deliver Delete
                // without giving the grid keyboard focus.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) });
                Application.DoEvents();

                // The entity's collection must lose exactly the two selected modes and keep the
                // rest in order.
                Assert.Equal(kept, modos.Select(m => m.EasyPayMethod));
                // The grid still shows one extra row, the new-row placeholder, after the kept
                // ones.
                Assert.Equal(kept.Length + 1, grid.RowCount);
            }
        }

        /// <summary>The Modos Pagamento tab opened, and its grid.</summary>
        private static GridControl ModesGrid(Form form)
        {
            // The Modos Pagamento page is selected and messages are processed before its grid is
            // handed out.
            Field<XtraTabControl>(form, "xtraTabControl1").SelectedTabPage = Field<XtraTabPage>(form, "tabModosPagamento");
            Application.DoEvents();
            return Field<GridControl>(form, "grdModos");
        }

        /// <summary>
        /// The explorer's grid as the user reads it: type, number and settling document of each row.
        /// </summary>
        private static object[][] Search(Form explorer)
        {
            Click(explorer, "bbiSearch");
            return Field<GridControl>(explorer, "grdDocumentos").Rows.Cast<DataGridViewRow>()
                .Select(r => new[] { r.Cells["colTipoDoc"].Value, r.Cells["colNumDoc"].Value, r.Cells["colDocLiq"].Value }).ToArray();
        }

        [Fact]
        public void DocumentExplorerOpensFromTheRibbonAndListsTheDocumentsOfTheChosenFilters()
        {
            ErpBS bso = Company.New();
            // ECL and FA are both made active, so both the order and the invoice get a gateway
            // status.
            Company.Configure("ECL");
            Company.Configure("FA");
            Customer(bso, "C001", "CDU_EasyPay_MB=1");
            Customer(bso, "C002", "CDU_EasyPay_MB=1");
            VndBEDocumentoVenda paid = Host.GravaDocumento(bso, "FA", "C001", 10, Due);
            Host.GravaDocumento(bso, "FA", "C001", 20, Due);
            Host.GravaDocumento(bso, "FA", "C002", 10, Due);
            // Settling the first C001 invoice leaves the second C001 invoice and the C002 invoice
            // pending.
            Host.Liquida(bso, "FA", paid.NumDoc, 0);
            VndBEDocumentoVenda order = Host.GravaDocumento(bso, "ECL", "C001", 30, Due);
            VndBEDocumentoVenda invoice = Host.Converte(bso, "ECL", order.NumDoc, "FA");
            Form main = bso.DSO.Plat.mdiForm;
            try
            {
                main.Show();
                bso.DSO.Plat.Ribbon.Clica("PAYGD_DocumentExplorer");
                // The ribbon action must open exactly one MDI child, and that child must be the
                // explorer.
                Form explorer = Assert.Single(main.MdiChildren);
                Assert.Equal("EasyPay.UI.DocumentExplorer", explorer.GetType().FullName);
                Application.DoEvents();

                // Every status at first, shown by its Display name.
                Assert.Equal("Todos", Field<LookUpEdit>(explorer, "cmbEstado").Text);
                LookUpEdit tipoDoc = Field<LookUpEdit>(explorer, "cmbTipoDoc");
                tipoDoc.EditValue = "FA";
                // Setting FA must select the second item of the type list.
                Assert.Equal(1, tipoDoc.ItemIndex);
                Field<TextEdit>(explorer, "txtSerie").Text = paid.Serie;
                Field<TextEdit>(explorer, "txtDataInicio").Text = DateTime.Today.ToString("yyyy-MM-dd");
                Field<TextEdit>(explorer, "txtDataFim").Text = DateTime.Today.ToString("yyyy-MM-dd");
                Field<LookUpEdit>(explorer, "cmbEntidade").EditValue = "C001";
                Field<LookUpEdit>(explorer, "cmbEstado").EditValue = Pri.eEasypayStatus.paid;
                Field<CheckEdit>(explorer, "chkMB").Checked = true;
                // With FA, the series, today's dates, C001, paid and MB chosen, only the settled
                // invoice remains. Its settling document shows as the first RE of the series.
                Assert.Equal(new[] { new object[] { "FA", paid.NumDoc, "RE " + paid.Serie + "/1" } }, Search(explorer));

                // A converted order names the document it became.
                tipoDoc.EditValue = "ECL";
                Field<LookUpEdit>(explorer, "cmbEstado").EditValue = Pri.eEasypayStatus.all;
                // With every status, the order's settling column names the FA it was converted
                // into as type, series and number.
                Assert.Equal(new[] { new object[] { "ECL", order.NumDoc, "FA " + invoice.Serie + "/" + invoice.NumDoc } }, Search(explorer));
            }
            finally
            {
                // Disposing the main form in finally also closes the explorer, even when an
                // assertion fails.
                main.Dispose();
            }
        }
    }
}
