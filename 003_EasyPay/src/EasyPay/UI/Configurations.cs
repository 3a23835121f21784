/*
 * Backs the settings window for the payment integration: it loads one global settings row into the
 * form, edits per-document settings for each sales document type, and writes both back when Gravar
 * is pressed. OnLoad fills the lookups first, then copies the global row into the controls.
 * Choosing a document in cmbDocumentosCBE reloads that document's row into the Documentos tab.
 * bbiSave_ItemClick copies the controls back, checks them in ValidaConfiguracoes, and saves the
 * document row. It then creates or removes the Windows scheduled task through SetTask or
 * DeleteTask, and saves the global row last. The static pTask carries the task found or registered
 * earlier, so SetTask edits that definition instead of starting a new one.
 */
using DevExpress.Xpo;
using EasyPay.Data;
using EasyPay.Entities;
using EasyPay.Utils;
using Microsoft.Win32.TaskScheduler;
using Primavera.Extensibility.PayablesReceivables;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;

namespace EasyPay.UI
{
    internal partial class Configurations : StdPlatBS100.frmStdBaseForm
    {
        #region VarglobaisComAlertas (Variáveis Globais com alertas)
        /// <summary>
        /// Read by ValidateConfigurationsChanges; while true, switching document asks the user
        /// before the form reloads.
        /// </summary>
        private Boolean m_configsWhereChanged = false;
        /// <summary>
        /// The single global settings row, taken as the first one in the session; OnLoad reads it
        /// into the controls and bbiSave_ItemClick writes the controls back into it.
        /// </summary>
        private Entities.EasyPay config;
        /// <summary>
        /// Static, so every instance of the form shares it; it holds the last task returned by
        /// GetTask or by RegisterTaskDefinition, and SetTask reuses its Definition when it is set.
        /// </summary>
        private static Task pTask;

        #endregion


        /// <summary>
        /// isElevated decides whether the scheduling tab can be used at all; the tooltip tells the
        /// user to run the ERP as administrator when it cannot.
        /// </summary>
        internal Configurations(bool isElevated)
        {
            InitializeComponent();

            config = Engine.Session.Query<Entities.EasyPay>().FirstOrDefault();

            tabAgendamento.PageEnabled = isElevated;
            if (!isElevated)
            {
                tabAgendamento.Tooltip = "Para configurar o agendamente, deve 'Executar como Administrador' o ERP.";
            }
        }

        #region Eventos


        /// <summary>
        /// The lookups are filled before any EditValue is assigned, so each stored code can resolve
        /// to a row and ShowDocumentDescription at the end can read its Descricao.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // A process-wide DevExpress static flag, set before any popup editor on this form
            // opens.
            DevExpress.XtraEditors.Popup.SimplePopupBaseForm.ForceRemotingCompatibilityMode = true;
            SetupDocumentosCBE();
            ClearConfigurations();

            // The combo lists every Pri.DateInterval value; SetTask only builds triggers for
            // Horas, Dias and Semanas.
            cmbOcorrencia.Properties.DataSource = Enum.GetValues(typeof(Pri.DateInterval));

            txtAccountId.Text = config.Accountid;
            txtApiKey.Text = config.ApiKey;
            chkLogAtivo.Checked = config.LogAtivo;
            chkLogAtivo.ToolTip = Logger.AppFolder;

            //Adiantamentos
            cmbDocAdiantamento.EditValue = config.DocAdiantamento;
            cmbAdiantamentoIVA.EditValue = config.DocAdiantamentoIva;
            txtDocAdiantamentoContaTes.EditValue = config.DocAdiantamentoContaTes;
            txtDocAdiantamentoMovDesp.EditValue = config.DocAdiantamentoMovDespesas;

            //Agendamento
            chkAgendamentoAtivo.Checked = config.AgendamentoAtivo;
            txtNomePosto.Text = config.AgendamentoNomeMaquina;

            // A row that has not been stored yet gets the default schedule of every 8 hours; a
            // stored row shows its saved recurrence and period instead.
            if (Engine.Session.IsNewObject(config))
            {
                numIntervalo.Value = 8;
                cmbOcorrencia.EditValue = Pri.DateInterval.Horas;
            }
            else
            {
                numIntervalo.Value = config.AgendamentoRecorrencia;
                cmbOcorrencia.EditValue = config.AgendamentoPeriodicidade;
            }

            // When the schedule was saved from another computer, every control on the tab is
            // disabled. For example, a stored name of PC-A while running on PC-B disables them.
            // That also turns chkAgendamentoAtivo.Enabled false, so bbiSave_ItemClick leaves the
            // task on that machine untouched.
            if (!string.IsNullOrEmpty(config.AgendamentoNomeMaquina)
                && (config.AgendamentoNomeMaquina != Engine.PSO.UtilAPIs.DaNomeComputador()))
            {
                foreach (var item in tabAgendamento.Controls)
                {
                    ((Control)item).Enabled = false;
                }
            }

            //Modos pagamento
            grdModos.DataSource = config.CollModosPagamentos;
            // Binding comes first so the combo editor built by CarregaModosPag attaches to a
            // column that already shows the collection.
            CarregaModosPag();

            ShowDocumentDescription();
        }

        /// <summary>
        /// Fills the scheduling controls from the existing scheduled task, if one matches
        /// "EASYPAY", and stores it in pTask for SetTask.
        /// </summary>
        private void SetupAgendamento()
        {

            pTask = GetTask("EASYPAY");
            if (pTask == null)
            {
                return;
            }

            // Only the first trigger is read; SetTask always leaves at most one.
            var trigger = pTask.Definition.Triggers.FirstOrDefault();
            if (trigger != null)
            {
                var interval = trigger.Repetition.Interval;
                // The checks run in order: a weekly trigger maps to Semanas with its week count,
                // then a repetition of whole days maps to Dias, then a repetition of hours maps to
                // Horas. For example, a repetition of 8 hours has Days 0 and Hours 8, so it gives
                // Horas and 8.
                if (trigger.TriggerType == TaskTriggerType.Weekly)
                {
                    cmbOcorrencia.EditValue = Pri.DateInterval.Semanas;
                    numIntervalo.Value = ((WeeklyTrigger)trigger).WeeksInterval;
                }
                else if (interval.Days > 0)
                {
                    cmbOcorrencia.EditValue = Pri.DateInterval.Dias;
                    numIntervalo.Value = interval.Days;
                }
                else if (interval.Hours > 0)
                {
                    cmbOcorrencia.EditValue = Pri.DateInterval.Horas;
                    numIntervalo.Value = interval.Hours;
                }
            }

        }

        #endregion

        #region Métodos

        /// <summary>
        /// Fills the document lookups: sales documents for cmbDocumentosCBE, the settlement type
        /// enum, the settlement documents and the advance documents.
        /// </summary>
        private void SetupDocumentosCBE()
        {

            this.cmbDocumentosCBE.Properties.DataSource = null;

            DataTable Documentos = SelectDocumentos("V");

            this.cmbDocumentosCBE.Properties.DataSource = Documentos;
            this.documentoTexEdit.Text = "";


            cmbTipoLiquidacao.Properties.DataSource = Enum.GetValues(typeof(Pri.eTipoLiquidacao));
            // Assigning Recibo here can raise cmbTipoLiquidacao_EditValueChanged, which reloads
            // cmbDocumentoLiq by the item's position; the explicit call on the next line then
            // leaves it on the filtered "M" list at load.
            cmbTipoLiquidacao.EditValue = Pri.eTipoLiquidacao.Recibo;

            SetupDocumentosLIQ("M");
            SetupDocumentosLIQ();
        }

        /// <summary>
        /// Reloads the settlement-document lookup for the given module and clears its description
        /// box. Module "M" is narrowed to customer documents of types 2 and 3 with Natureza D; any
        /// other module lists every document of that module.
        /// </summary>
        private void SetupDocumentosLIQ(string Modulo)
        {
            string Filtro = "";

            if (Modulo == "M")
            {
                Filtro = "Clientes=1 and TipoDocumento in (2, 3) and Natureza='D'";
                //Política incial de deixar Factura Recibos, os documentos apenas de recibos (1) são diferentes.
            }

            this.cmbDocumentoLiq.Properties.DataSource = null;
            DataTable Documentos = SelectDocumentos(Modulo, Filtro);

            this.cmbDocumentoLiq.Properties.DataSource = Documentos;
            this.txtdocumentoliq.Text = "";
            // The VAT lookup for advances is reloaded each time this overload runs, not only at
            // load.
            this.cmbAdiantamentoIVA.Properties.DataSource = Pri.ExecuteQueryReturnDT("select IVA, Descricao  from Iva");
        }

        /// <summary>
        /// Fills the advance-document lookup with module "M" documents of type 2 only, a narrower
        /// filter than the settlement list's types 2 and 3.
        /// </summary>
        private void SetupDocumentosLIQ()
        {
            string filtro = "";
            filtro = "Clientes=1 and TipoDocumento = 2 and Natureza='D'";
            this.cmbDocAdiantamento.Properties.DataSource = null;
            this.cmbDocAdiantamento.Properties.DataSource = SelectDocumentos("M", filtro);
            this.txtDocAdiantamento.Text = "";
        }

        /// <summary>
        /// Returns Documento and Descricao from the module's configuration table, sorted by
        /// Documento. The filter is appended as raw SQL after WHERE; an empty filter returns every
        /// row. Also called from outside this form, since it is internal static.
        /// </summary>
        internal static DataTable SelectDocumentos(string Modulo, string Filtro = "")
        {
            string table = Pri.GetConfigTable(Modulo);

            // The table name comes from Pri.GetConfigTable and is concatenated as is, so Modulo
            // must map to a real table.
            string query = @"SELECT Documento, Descricao FROM " + table + @" ";

            if (!string.IsNullOrEmpty(Filtro))
            {
                query = query + " WHERE " + Filtro;
            }

            query += " ORDER BY Documento";

            return Pri.ExecuteQueryReturnDT(query);
        }

        /// <summary>
        /// ItemIndex is -1 when the EditValue matches no row of the lookup's data source; the box
        /// is then blanked rather than calling GetColumnValue.
        /// </summary>
        private void ShowDocumentDescription()
        {
            if (this.cmbDocumentosCBE.ItemIndex == -1)
            {
                this.documentoTexEdit.Text = "";
            }
            else
            {
                this.documentoTexEdit.Text = this.cmbDocumentosCBE.GetColumnValue("Descricao").ToString();
            }

            if (this.cmbDocAdiantamento.ItemIndex == -1)
            {
                this.txtDocAdiantamento.Text = "";
            }
            else
            {
                this.txtDocAdiantamento.Text = this.cmbDocAdiantamento.GetColumnValue("Descricao").ToString();
            }

            if (this.cmbDocumentoLiq.ItemIndex == -1)
            {
                this.txtdocumentoliq.Text = "";
            }
            else
            {
                this.txtdocumentoliq.Text = this.cmbDocumentoLiq.GetColumnValue("Descricao").ToString();
            }
        }

        /// <summary>
        /// Returns null when no document is picked. Otherwise it looks the row up by its Documento
        /// code and Reload refreshes it from the database. Callers therefore always see stored
        /// values before overwriting them from the form.
        /// </summary>
        private Entities.DocumentosVenda GetDocumentoERP()
        {
            if (this.cmbDocumentosCBE.EditValue == null)
            {
                return null;
            }

            string docVenda = this.cmbDocumentosCBE.EditValue.ToString();
            Entities.DocumentosVenda documentosVenda = Engine.Session.GetObjectByKey(typeof(Entities.DocumentosVenda), docVenda) as Entities.DocumentosVenda;
            documentosVenda.Reload();

            return documentosVenda;
        }


        /// <summary>
        /// Copies the selected document's stored settings into the Documentos tab; with nothing
        /// picked the controls keep what ClearConfigurations left.
        /// </summary>
        private void ShowConfigurations()
        {
            Entities.DocumentosVenda documentosVenda = this.GetDocumentoERP();

            if (documentosVenda != null)
            {
                txtDocAccountid.Text = documentosVenda.AccountId;
                txtDocApiKey.Text = documentosVenda.ApiKey;
                chkEasypayAtivo.Checked = Convert.ToBoolean(documentosVenda.EasypayAtivo);

                cmbDocumentoLiq.EditValue = documentosVenda.DocLiquidacao;
                cmbTipoLiquidacao.EditValue = documentosVenda.TipoLiquidacao;

                // NumericUpDown throws when given a value outside Minimum..Maximum, and the
                // designer leaves these at the defaults 0 and 100; the caller's catch reports such
                // a failure as a load error.
                numValRefMB.Value = documentosVenda.ValidadeRefMB;
                txtMovDespesas.Text = documentosVenda.MovDespesas;
                txtContaTes.Text = documentosVenda.ContaTes;
            }
        }

        /// <summary>
        /// Resets only the per-document credentials and the active flag. Unchecking the box, when
        /// it changes, runs chkAssocicaoFicheiros_CheckedChanged, which disables the two text
        /// boxes.
        /// </summary>
        private void ClearConfigurations()
        {
            this.txtDocAccountid.Text = string.Empty;
            this.txtDocApiKey.Text = string.Empty;
            this.chkEasypayAtivo.Checked = false;
        }

        /// <summary>
        /// Returns the user's answer to the save question when the flag is set, otherwise true; the
        /// caller reloads the document only on true.
        /// </summary>
        private Boolean ValidateConfigurationsChanges()
        {
            if (this.m_configsWhereChanged == true)
            {
                return Engine.PSO.MensagensDialogos.MostraPerguntaSimples("Existem alterações às configurações do documento. Pretende guardar antes de mudar de documento?" + Environment.NewLine + "Guardar Alterações");
            }

            return true;
        }

        /// <summary>
        /// Builds a drop-down for the Modo Pagamento column from the Movim codes of bank documents
        /// flagged ModoPag=1. Text editing is disabled, so a cell can only take one of those codes.
        /// </summary>
        private void CarregaModosPag()
        {
            DataTable dsModos = Pri.ExecuteQueryReturnDT("select Movim from DocumentosBancos WHERE ModoPag=1");

            // x[0] is the Movim column, the only one the query selects.
            DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBModos = grdModos.RepositoryItems.Add("ComboBoxEdit") as DevExpress.XtraEditors.Repository.RepositoryItemComboBox;
            riCBModos.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            riCBModos.Items.AddRange(dsModos.AsEnumerable().Select(x => x[0]).ToArray());
            colERPMag.ColumnEdit = riCBModos;
            grdModos.RepositoryItems.Add(riCBModos);
        }

        #endregion


        /// <summary>
        /// Saves in this order: general settings into config, the per-document row, the scheduled
        /// task, and finally config itself. Any exception, including those thrown by
        /// ValidaConfiguracoes, lands in the catch. The catch shows the message, and config.Save is
        /// not reached.
        /// </summary>
        private void bbiSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtAccountId.Text) || string.IsNullOrEmpty(txtApiKey.Text))
                {
                    throw new Exception("As Configurações Gerais [AccountId] e [ApiKey] são de preenchimento obrigatório.");
                }

                // Commits a cell still being edited in the payment-method grid into its bound
                // collection, so ValidaConfiguracoes and config.Save see the typed value.
                gvModos.PostEditor();
                config.Accountid = txtAccountId.Text;
                config.ApiKey = txtApiKey.Text;
                config.LogAtivo = chkLogAtivo.Checked;

                // UltimaConsulta is filled only when FData reads it as the default DateTime, that
                // is, on a first save; later saves keep the stored value.
                if (Engine.PSO.Utils.FData(config.UltimaConsulta) == default(DateTime))
                {
                    config.UltimaConsulta = TimeZone.CurrentTimeZone.ToUniversalTime(DateTime.Now);
                }
                // Convert.ToString turns a null EditValue into an empty string, which
                // ValidaConfiguracoes then rejects for the advance document and VAT.
                config.DocAdiantamento = Convert.ToString(cmbDocAdiantamento.EditValue);
                config.DocAdiantamentoIva = Convert.ToString(cmbAdiantamentoIVA.EditValue);
                config.DocAdiantamentoContaTes = Convert.ToString(txtDocAdiantamentoContaTes.EditValue);
                config.DocAdiantamentoMovDespesas = Convert.ToString(txtDocAdiantamentoMovDesp.EditValue);

                // ValidaConfiguracoes runs inside this call against the values just copied into
                // config, before anything is written.
                if (!SaveDocumentConfigs())
                {
                    return;
                }

                // False when OnLoad disabled the tab because another computer owns the schedule;
                // then neither the task nor the Agendamento fields change.
                if (chkAgendamentoAtivo.Enabled)
                {
                    if (chkAgendamentoAtivo.Checked)
                    {
                        // numIntervalo is limited to 1..365, so the cast to short cannot overflow.
                        SetTask("EASYPAY", (short)numIntervalo.Value, (Pri.DateInterval)cmbOcorrencia.EditValue);

                        config.AgendamentoAtivo = chkAgendamentoAtivo.Checked;
                        config.AgendamentoNomeMaquina = Engine.PSO.UtilAPIs.DaNomeComputador();
                        config.AgendamentoRecorrencia = (int)numIntervalo.Value;
                        if (cmbOcorrencia.EditValue != null)
                        {
                            config.AgendamentoPeriodicidade = (Pri.DateInterval)cmbOcorrencia.EditValue;
                        }
                    }
                    else
                    {
                        // The scheduler task is removed when unchecked, then the schedule is
                        // stored as inactive. The other `Agendamento*` fields keep their last values.
                        DeleteTask("EASYPAY");
                        config.AgendamentoAtivo = false;
                    }
                }

                config.Save();
                Engine.PSO.MensagensDialogos.MostraAviso("Configurações gravadas com sucesso.", StdPlatBS100.StdBSTipos.IconId.PRI_Informativo);
            }
            catch (Exception exc)
            {
                Engine.PSO.MensagensDialogos.MostraAviso(exc.Message, StdPlatBS100.StdBSTipos.IconId.PRI_Exclamacao, exc.InnerException?.Message);
            }

        }

        private void bbiExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Close();
        }

        private void CmbDoc_EditValueChanged(object sender, EventArgs e)
        {
            ShowDocumentDescription();
        }

        /// <summary>
        /// Wired to the EditValueChanged event of cmbDocumentosCBE. Clearing first ensures a
        /// document with no stored row does not keep the previous document's credentials.
        /// </summary>
        private void documentosCBE_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.ValidateConfigurationsChanges() == true)
                {
                    this.ClearConfigurations();
                    // ShowDocumentDescription runs last because ShowConfigurations sets
                    // cmbTipoLiquidacao, which can reload the settlement list and blank
                    // txtdocumentoliq.
                    this.ShowConfigurations();
                    this.ShowDocumentDescription();
                }
            }
            catch (Exception exc)
            {
                Engine.PSO.MensagensDialogos.MostraAviso("Erro ao carregar as configurações do documento.", StdPlatBS100.StdBSTipos.IconId.PRI_Exclamacao, exc.Message);
            }
        }

        /// <summary>
        /// Wired to chkEasypayAtivo. The per-document credential boxes are editable only while the
        /// document is active. Turning it on pre-fills any empty box from the general Accountid and
        /// ApiKey, and filled boxes are left as they are.
        /// </summary>
        private void chkAssocicaoFicheiros_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.txtDocAccountid.Enabled = this.chkEasypayAtivo.Checked;
                this.txtDocApiKey.Enabled = this.chkEasypayAtivo.Checked;

                if (this.chkEasypayAtivo.Checked == true)
                {
                    if (string.IsNullOrEmpty(this.txtDocAccountid.Text))
                    {
                        this.txtDocAccountid.Text = Engine.PSO.Utils.FStr(txtAccountId.Text);
                    }

                    if (string.IsNullOrEmpty(this.txtDocApiKey.Text))
                    {
                        this.txtDocApiKey.Text = Engine.PSO.Utils.FStr(txtApiKey.Text);
                    }
                }
            }
            catch (Exception exc)
            {
                Engine.PSO.MensagensDialogos.MostraAviso("Erro na opção de associar o ficheiro", StdPlatBS100.StdBSTipos.IconId.PRI_Exclamacao, exc.Message);
            }
        }

        /// <summary>
        /// One assignment enables or disables both the interval spinner and the period combo
        /// together.
        /// </summary>
        private void chkAgendamentoAtivo_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbOcorrencia.Enabled = numIntervalo.Enabled = chkAgendamentoAtivo.Checked;
        }

        /// <summary>
        /// ItemIndex 0 is the first value of Pri.eTipoLiquidacao in Enum.GetValues order. That
        /// value lists every sales ("V") document unfiltered; any other value lists the filtered
        /// "M" documents.
        /// </summary>
        private void cmbTipoLiquidacao_EditValueChanged(object sender, EventArgs e)
        {
            if (cmbTipoLiquidacao.ItemIndex == 0)
            {
                SetupDocumentosLIQ("V");
                return;
            }
            SetupDocumentosLIQ("M");
        }

        /// <summary>
        /// Loads the selected document fresh through GetDocumentoERP and overwrites its fields with
        /// the form's values; returns null, changing nothing, when no document is picked.
        /// </summary>
        private Entities.DocumentosVenda GetDocumentConfigs()
        {
            Entities.DocumentosVenda documentosVenda = this.GetDocumentoERP();

            if (documentosVenda != null)
            {
                documentosVenda.AccountId = this.txtDocAccountid.Text;
                documentosVenda.ApiKey = this.txtDocApiKey.Text;
                documentosVenda.EasypayAtivo = this.chkEasypayAtivo.Checked;
                documentosVenda.DocLiquidacao = Convert.ToString(cmbDocumentoLiq.EditValue);
                // Unboxes the combo value straight to the enum, so the combo must hold a
                // Pri.eTipoLiquidacao value at this point.
                documentosVenda.TipoLiquidacao = (Pri.eTipoLiquidacao)cmbTipoLiquidacao.EditValue;
                // Convert.ToInt32 rounds a decimal to the nearest integer, halves to even; with no
                // decimal places on the control the value is already whole.
                documentosVenda.ValidadeRefMB = Convert.ToInt32(numValRefMB.Value);
                documentosVenda.ContaTes = txtContaTes.Text;
                documentosVenda.MovDespesas = txtMovDespesas.Text;
            }

            return documentosVenda;
        }

        /// <summary>
        /// Returns true after validation even when no document is selected, so the general save
        /// continues with only config written.
        /// </summary>
        private Boolean SaveDocumentConfigs()
        {
            if (!ValidaConfiguracoes())
            {
                return false;
            }
            Entities.DocumentosVenda documentosVenda = GetDocumentConfigs();

            if (documentosVenda != null)
            {
                documentosVenda.Save();
            }

            return true;
        }

        /// <summary>
        /// Checks the values already copied into config, not the controls. Failure is signalled by
        /// throwing, with a message naming the missing group. A collection with no rows passes the
        /// payment-method check.
        /// </summary>
        private bool ValidaConfiguracoes()
        {
            if (string.IsNullOrEmpty(config.Accountid) || string.IsNullOrEmpty(config.ApiKey))
            {
                throw new Exception("As Configurações Gerais [AccountId] e [ApiKey] são de preenchimento obrigatório.");
            }

            if (string.IsNullOrEmpty(config.DocAdiantamento) || string.IsNullOrEmpty(config.DocAdiantamentoIva))
            {
                throw new Exception("As Configurações Adiantamento [Documento] e [IVA] são de preenchimento obrigatório.");
            }

            // A row counts as incomplete when it is null or its ModoPagamento is null or empty.
            if (config.CollModosPagamentos.Any(x => string.IsNullOrEmpty(x?.ModoPagamento)))
            {
                throw new Exception("As Configurações Modos Pagamento são de preenchimento obrigatório.");
            }

            return true;
        }

        /// <summary>
        /// Agenda a tarefa de consulta de pagamentos
        /// </summary>
        /// <param name="taskName"></param>
        public void SetTask(string taskName, short interval, Pri.DateInterval eTrigger)
        {
            // Path to the program executable

            string execPath = Engine.BSO.Extensibility.Configuration.ExtensionFolder(Assembly.GetExecutingAssembly().GetName().Name) + @"\EasyPay.exe";
            // Builds or updates the definition and registers it in the EasyPay folder under
            // taskName. The task runs EasyPay.exe from the extension folder with the current
            // company context as encrypted arguments.
            TaskDefinition td;
            // pTask non-null means an earlier lookup or registration in this process; its
            // definition is edited and then re-registered.
            TaskService ts = new TaskService();

            // create new task OR edit existing task
            if (pTask == null)
            {
                td = ts.NewTask();
            }
            else
            {
                td = pTask.Definition;
            }

            // S4U logs on as the user without a stored password; Highest asks for the elevated
            // token, which matches the tab being enabled only when elevated.
            td.Principal.LogonType = Microsoft.Win32.TaskScheduler.TaskLogonType.S4U;
            td.Principal.RunLevel = TaskRunLevel.Highest;

            td.RegistrationInfo.Author = "Integração EASYPAY com Primavera";
            td.RegistrationInfo.Description = "Integração EASYPAY com Primavera";

            // set settings
            td.Settings.StartWhenAvailable = true;
            td.Settings.RunOnlyIfNetworkAvailable = false; //tem de ser aqui, porque a conexão de rede às vezes pode falhar e a tarefa não é executada
            td.Settings.IdleSettings.RestartOnIdle = true;
            td.Settings.AllowDemandStart = true;
            // A failed run is retried up to 99 times, five minutes apart.
            td.Settings.RestartCount = 99;
            td.Settings.RestartInterval = new TimeSpan(0, 5, 0);

            Logger.WriteDebug("SetTask: td.Principal.UserId=[" + td.Principal.UserId + "]");
            Logger.WriteDebug($"SetTask: td.Principal.LogonType=[{td.Principal.LogonType}]");
            Logger.WriteDebug($"SetTask: td.Principal.RunLevel=[{td.Principal.RunLevel}]");
            Logger.WriteDebug("SetTask: td.RegistrationInfo.Author=[" + td.RegistrationInfo.Author + "]");
            Logger.WriteDebug("SetTask: td.RegistrationInfo.Description=[" + td.RegistrationInfo.Description + "]");

            // create/recreate triggers
            // delete all triggers, so only the last is available
            while (td.Triggers.Count > 0)
            {
                td.Triggers.RemoveAt(0);
            }
            Logger.WriteDebug("SetTask: TRigger: Removidos triggers anteriormente existentes");

            // The loop above leaves the definition with no triggers, so exactly one trigger exists
            // after this switch, or none.
            Trigger trigger = null;
            switch (eTrigger)
            {
                // Horas: a daily trigger repeating every interval hours; with interval 8 the
                // repetition is TimeSpan(8,0,0), so runs fall at start, +8h and +16h each day.
                case Pri.DateInterval.Horas:
                    // Repara que hoje é para ter Days==1, mas a próxima vez que passar a hora, a tarefa ficará agendada:
                    //	Em {Hoje + inteval}
                    //	Sempre em {Hoje + interval * d}, com d={1, 2, 3, ...., inf}
                    trigger = new DailyTrigger(1);
                    trigger.Repetition.Interval = new TimeSpan(interval, 0, 0);
                    Logger.WriteDebug($"SetTask: Trigger: Hora, DaysInterval=[{interval}]");
                    break;
                case Pri.DateInterval.Dias:
                    // Todos os dias, à hora da criação do agendamento (depois relativamente a isso com o interval)
                    trigger = new DailyTrigger(interval);
                    Logger.WriteDebug($"SetTask: Trigger: Diario, DaysInterval=[{interval}]");
                    break;
                // Semanas: runs on Mondays, every interval weeks.
                case Pri.DateInterval.Semanas:
                    trigger = new WeeklyTrigger(DaysOfTheWeek.Monday, interval);
                    Logger.WriteDebug($"SetTask: Trigger: Semanal[Monday], WeeksInterval=[{interval}]");
                    break;
                // Any other period adds no trigger, so the task is registered but only runs when
                // started on demand.
                default:
                    break;
            }


            if (trigger != null)
            {
                trigger.Enabled = true;
                // The first run is one minute after saving; daily and weekly runs keep that time
                // of day.
                trigger.StartBoundary = DateTime.Now.AddMinutes(1);
                td.Triggers.Add(trigger);
                Logger.WriteDebug($"SetTask: Agenda: Enabled=[{trigger.Enabled}], StartBoundary=[{trigger.StartBoundary}], EndBoundary=[{trigger.EndBoundary}]");
            }

            while (td.Actions.Count > 0)
            {
                td.Actions.RemoveAt(0);
            }
            Logger.WriteDebug("SetTask: Actions: Removidos Actions anteriormente existentes");

            // create/recreate actions
            ExecAction action = new ExecAction(execPath, null, null);
            // The action is built even when the executable is missing; only the log records the
            // difference.
            if (File.Exists(execPath))
            {
                action = new ExecAction(execPath, null, null);
                Logger.WriteDebug("SetTask: Actions: new Action for running program: [" + execPath + "]");
            }
            else
            {
                Logger.WriteDebug("SetTask: Actions: program does not exist: [" + execPath + "]");
            }

            // Arguments to the executable
            string l = ((int)Engine.BSO.Contexto.TipoPlataforma).ToString();
            string i = Engine.BSO.Contexto.Instancia;
            string e = Engine.BSO.Contexto.CodEmp;
            string u = Engine.BSO.Contexto.UtilizadorActual;
            string p = Engine.BSO.Contexto.PasswordUtilizadorActual;

            // /P carries the current user's password; the debug line below masks it as ***.
            string eArgs = $"/L={l} /I={i} /E={e} /U={u} /P={p}";

            Logger.WriteDebug($"SetTask: Actions: program arguments: [/L={l} /I={i} /E={e} /U={u} /P=***]");

            // The whole argument string goes through MailBoxManager.Encrypt before being stored on
            // the action, so EasyPay.exe receives it encrypted.
            eArgs = SLIM.Utils.Mail.MailBoxManager.Encrypt(eArgs);
            action.Arguments = eArgs;
            // add action
            td.Actions.Add(action);

            // set/update registration info
            td.RegistrationInfo.Date = DateTime.Now;

            // get/create shared folder in TaskScheduler library
            TaskFolder tskFolder = ts.RootFolder;
            // The EasyPay folder under the scheduler root is created on first use.
            if (tskFolder.SubFolders.Where(x => x.Name == "EasyPay").Count() == 0)
            {
                // folder not exist  => create it
                Logger.WriteDebug("SetTask: TaskFolder: creating folder: [EasyPay]");
                tskFolder.CreateFolder($@"EasyPay");
            }
            tskFolder = ts.GetFolder("EasyPay");
            Logger.WriteDebug(@"SetTask: TaskFolder: GetFolder: [PRIMAVERA\PAA]");
            tskFolder = ts.GetFolder(@"EasyPay");

            // Remove existing task
            Logger.WriteDebug("SetTask: DeleteTask: [EasyPay]");
            // Any task whose name contains taskName is removed first, so the registration below
            // does not meet an existing entry.
            DeleteTask(taskName);

            // save task and create resource
            Logger.WriteDebug("SetTask: TaskFolder: RegisterTaskDefinition: Name=[" + taskName + "]");
            // The registered task replaces pTask, so a second save in the same process edits this
            // definition.
            pTask = tskFolder.RegisterTaskDefinition(taskName, td);
        }

        /// <summary>
        /// Apaga a tarefa previamente agendada
        /// </summary>
        /// <param name="strTaskID"></param>
        public static void DeleteTask(string strTaskID)
        {
            // Looks up by partial, case-insensitive name through GetTask, then deletes by the
            // task's real name; nothing happens when no match or no EasyPay folder exists.
            Task tsk = GetTask(strTaskID);

            Logger.WriteDebug("DeleteTask: IN  TaskID=[" + strTaskID + "]");
            if (tsk != null)
            {
                using TaskService ts = new TaskService();
                TaskFolder tf = ts.RootFolder;
                if (tf.SubFolders.Where(x => x.Name == "EasyPay").Count() > 0)
                {
                    tf = tf.SubFolders.Where(x => x.Name == "EasyPay").FirstOrDefault();
                    Logger.WriteDebug("DeleteTask: Vai apagar");
                    // Only the first matching task is removed; others whose names also contain the
                    // ID remain.
                    tf.DeleteTask(tsk.Name);
                }
            }
            Logger.WriteDebug("DeleteTask: OUT TaskID=[" + strTaskID + "]");
        }

        /// <summary>
        /// Pesquisa na pasta EasyPay por uma tarefa cujo nome contém o identificador indicado
        /// </summary>
        /// <param name="strTaskID"></param>
        /// <returns></returns>
        private static Task GetTask(string strTaskID)
        {
            Logger.WriteDebug("GetTask: IN  TaskID=[" + strTaskID + "]");
            // Stays null when the EasyPay folder is absent, so callers treat a missing folder like
            // a missing task.
            Task tsk = null;

            TaskFolder tf = new TaskService().RootFolder;
            if (tf.SubFolders.Where(x => x.Name == "EasyPay").Count() > 0)
            {
                tf = tf.SubFolders.Where(x => x.Name == "EasyPay").FirstOrDefault();
                // Match is a case-insensitive substring: "EASYPAY" finds a task named "EasyPay" or
                // "easypay2", and the first one listed wins.
                tsk = tf.GetTasks().Where(a => a.Name.ToLower().Contains(strTaskID.ToLower())).FirstOrDefault();
            }
            Logger.WriteDebug("GetTask: OUT Found=[" + (tsk != null) + "]");

            return tsk;
        }

        /// <summary>
        /// Another way of registering the task. It runs the entry assembly with unencrypted /U, /P,
        /// /E and /FEATURE arguments. It leaves the principal settings as found, asks the user for
        /// a password, and registers under the current Windows identity.
        /// </summary>
        public void SetTaskv2(string taskName, short interval, Pri.DateInterval eTrigger)
        {
            // Path to the program executable
            string execPath = Assembly.GetEntryAssembly().Location;
            TaskDefinition td;
            TaskService ts = new TaskService();

            // create new task OR edit existing task
            if (pTask == null)
            {
                td = ts.NewTask();
            }
            else
            {
                td = pTask.Definition;
            }

            td.RegistrationInfo.Author = "Integração EASYPAY com Primavera";
            td.RegistrationInfo.Description = "Integração EASYPAY com Primavera";

            // set settings
            td.Settings.StartWhenAvailable = true;
            td.Settings.RunOnlyIfNetworkAvailable = false; //tem de ser aqui, porque a conexão de rede às vezes pode falhar e a tarefa não é executada
            td.Settings.IdleSettings.RestartOnIdle = true;
            // Adds idle settings that SetTask does not set: one hour of idle duration, and
            // stopping when the computer stops being idle.
            td.Settings.IdleSettings.IdleDuration = new TimeSpan(1, 0, 0);
            td.Settings.IdleSettings.StopOnIdleEnd = true;
            td.Settings.AllowDemandStart = true;
            td.Settings.RestartCount = 99;
            td.Settings.RestartInterval = new TimeSpan(0, 5, 0);

            Logger.WriteDebug("SetTask: td.Principal.UserId=[" + td.Principal.UserId + "]");
            Logger.WriteDebug($"SetTask: td.Principal.LogonType=[{td.Principal.LogonType}]");
            Logger.WriteDebug($"SetTask: td.Principal.RunLevel=[{td.Principal.RunLevel}]");
            Logger.WriteDebug("SetTask: td.RegistrationInfo.Author=[" + td.RegistrationInfo.Author + "]");
            Logger.WriteDebug("SetTask: td.RegistrationInfo.Description=[" + td.RegistrationInfo.Description + "]");

            // create/recreate triggers
            // delete all triggers, so only the last is available
            while (td.Triggers.Count > 0)
            {
                td.Triggers.RemoveAt(0);
            }
            Logger.WriteDebug("SetTask: TRigger: Removidos triggers anteriormente existentes");

            Trigger trigger = null;
            switch (eTrigger)
            {
                case Pri.DateInterval.Horas:
                    // Repara que hoje é para ter Days==1, mas a próxima vez que passar a hora, a tarefa ficará agendada:
                    //	Em {Hoje + inteval}
                    //	Sempre em {Hoje + interval * d}, com d={1, 2, 3, ...., inf}
                    trigger = new DailyTrigger(1);
                    trigger.Repetition.Interval = new TimeSpan(interval, 0, 0);
                    Logger.WriteDebug($"SetTask: Trigger: Hora, DaysInterval=[{interval}]");
                    break;
                case Pri.DateInterval.Dias:
                    // Todos os dias, à hora da criação do agendamento (depois relativamente a isso com o interval)
                    trigger = new DailyTrigger(interval);
                    Logger.WriteDebug($"SetTask: Trigger: Diario, DaysInterval=[{interval}]");
                    break;
                case Pri.DateInterval.Semanas:
                    trigger = new WeeklyTrigger(DaysOfTheWeek.Monday, interval);
                    Logger.WriteDebug($"SetTask: Trigger: Semanal[Monday], WeeksInterval=[{interval}]");
                    break;
                default:
                    break;
            }


            if (trigger != null)
            {
                trigger.Enabled = true;
                trigger.StartBoundary = DateTime.Now.AddMinutes(1);
                td.Triggers.Add(trigger);
                Logger.WriteDebug($"SetTask: Agenda: Enabled=[{trigger.Enabled}], StartBoundary=[{trigger.StartBoundary}], EndBoundary=[{trigger.EndBoundary}]");
            }

            while (td.Actions.Count > 0)
            {
                td.Actions.RemoveAt(0);
            }
            Logger.WriteDebug("SetTask: Actions: Removidos Actions anteriormente existentes");

            // create/recreate actions
            ExecAction action = new ExecAction(execPath, null, null);
            if (File.Exists(execPath))
            {
                action = new ExecAction(execPath, null, null);
                Logger.WriteDebug("SetTask: Actions: new Action for running program: [" + execPath + "]");
            }
            else
            {
                Logger.WriteDebug("SetTask: Actions: program does not exist: [" + execPath + "]");
            }

            // Arguments to the executable
            string e = Engine.BSO.Contexto.CodEmp;
            string u = Engine.BSO.Contexto.UtilizadorActual;
            string p = Engine.BSO.Contexto.PasswordUtilizadorActual;
            string eArgs = "/U" + u + " /P" + p + " /E" + e + " /FEATURE=JALBEFEN";

            Logger.WriteDebug("SetTask: Actions: program arguments: [/U" + u + " /P*** /E" + e + " /FEATURE=JALBEFEN]");

            action.Arguments = eArgs;

            // add action
            td.Actions.Add(action);

            // set/update registration info
            td.RegistrationInfo.Date = DateTime.Now;

            // get/create shared folder in TaskScheduler library
            TaskFolder tskFolder = ts.RootFolder;
            if (tskFolder.SubFolders.Where(x => x.Name == "EasyPay").Count() == 0)
            {
                // folder not exist  => create it
                Logger.WriteDebug("SetTask: TaskFolder: creating folder: [EasyPay]");
                tskFolder.CreateFolder($@"EasyPay");
            }
            tskFolder = ts.GetFolder("EasyPay");
            Logger.WriteDebug(@"SetTask: TaskFolder: GetFolder: [PRIMAVERA\PAA]");
            tskFolder = ts.GetFolder(@"EasyPay");

            // Remove existing task
            Logger.WriteDebug("SetTask: DeleteTask: [EasyPay]");
            DeleteTask(taskName);

            // save task and create resource
            Logger.WriteDebug("SetTask: TaskFolder: RegisterTaskDefinition: Name=[" + taskName + "]");

            // The input dialog starts with the ERP user's password in p and returns whatever the
            // user enters; that value becomes the Windows logon password below.
            Engine.PSO.MensagensDialogos.MostraDialogoInput(ref p, "Password Sistema", "Por");

            // CreateOrUpdate overwrites a task of the same name. With InteractiveTokenOrPassword,
            // the task uses the given password, or runs with the interactive token if none is
            // given.
            pTask = tskFolder.RegisterTaskDefinition(taskName, td, TaskCreation.CreateOrUpdate, WindowsIdentity.GetCurrent().Name, p, TaskLogonType.InteractiveTokenOrPassword);
        }

        /// <summary>
        /// Checks the general Accountid and ApiKey as typed, before any save, by requesting the
        /// account's payment methods.
        /// </summary>
        private void bbiTest_Click(object sender, EventArgs e)
        {
            try
            {
                // Any failure of the call, such as rejected credentials or no connection, is
                // expected to throw, and the catch logs it and shows the error.
                var response = EasyPayProxy.GetPaymentMethods(txtAccountId.Text, txtApiKey.Text);
                Engine.PSO.MensagensDialogos.MostraAviso("Teste URL", StdPlatBS100.StdBSTipos.IconId.PRI_Informativo, "Teste executado com sucesso.");
                Logger.WriteDebug("TestURL: GetPaymentMethods() - [" + string.Join(",", response?.payment_methods) + "]");
            }
            catch (Exception ex)
            {
                Logger.WriteDebug("ERRRO:: TestURL: GetPaymentMethods() - [" + ex.Message + "]");
                Engine.PSO.MensagensDialogos.MostraErro("Teste URL", StdPlatBS100.StdBSTipos.IconId.PRI_Exclamacao, "ERRO: " + ex.Message);
            }
        }
    }
}
