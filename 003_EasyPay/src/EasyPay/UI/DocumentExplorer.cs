/*
 * Fills the three filter lookups when the form loads. Each Search click turns the filter controls
 * into a query with Pri.BuildSelectDoc, runs it and binds the returned table to the grid. If
 * building or running the query throws, a warning shows the exception message and the grid keeps
 * its last result.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Reflection;

namespace EasyPay.UI
{
    /// <summary>
    /// Lists the sales documents of the gateway-enabled document types, filtered by the parameters
    /// of `Pri.BuildSelectDoc`.
    /// </summary>
    internal partial class DocumentExplorer : StdPlatBS100.frmStdBaseForm
    {
        internal DocumentExplorer()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            cmbTipoDoc.Properties.DataSource = Pri.SelectDocumentos("V");
            cmbEntidade.Properties.DataSource = Pri.SelectEntidades("C");

            // Each status is shown by its Display name, e.g. "Pendentes" for pending.
            DataTable estados = new DataTable();
            estados.Columns.Add("Estado", typeof(Pri.eEasypayStatus));
            estados.Columns.Add("Descricao", typeof(string));
            foreach (Pri.eEasypayStatus estado in Enum.GetValues(typeof(Pri.eEasypayStatus)))
            {
                // Each enum member must carry a DisplayAttribute, since its Name is read with no
                // null check.
                estados.Rows.Add(estado, typeof(Pri.eEasypayStatus).GetField(estado.ToString()).GetCustomAttribute<DisplayAttribute>().Name);
            }
            cmbEstado.Properties.DataSource = estados;
            // Status starts at all, so the cast in the search has a value on the first click.
            cmbEstado.EditValue = Pri.eEasypayStatus.all;
        }

        private void bbiSearch_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // An empty lookup gives an empty string through Convert.ToString, and a blank date
                // box gives null through DataFiltro.
                string query = Pri.BuildSelectDoc(Convert.ToString(cmbTipoDoc.EditValue), txtSerie.Text, Convert.ToInt32(numNumDoc.Value),
                    DataFiltro(txtDataInicio.Text), DataFiltro(txtDataFim.Text), Convert.ToString(cmbEntidade.EditValue),
                    (Pri.eEasypayStatus)cmbEstado.EditValue, chkMB.Checked, chkVI.Checked, chkLink.Checked, chkDD.Checked);

                grdDocumentos.DataSource = Pri.ExecuteQueryReturnDT(query);
            }
            catch (Exception exc)
            {
                // The grid's DataSource is assigned only after the query succeeds.
                Engine.PSO.MensagensDialogos.MostraAviso("Erro ao pesquisar documentos.", StdPlatBS100.StdBSTipos.IconId.PRI_Exclamacao, exc.Message);
            }
        }

        /// <summary>
        /// An empty date box leaves that bound of the period open.
        /// </summary>
        private static DateTime? DataFiltro(string texto)
        {
            if (string.IsNullOrWhiteSpace(texto))
            {
                return null;
            }

            return Engine.PSO.Utils.FData(texto);
        }

        private void bbiExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Close();
        }
    }
}
