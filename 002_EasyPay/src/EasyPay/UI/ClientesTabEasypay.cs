/*
 * Adds an EasyPay tab to the customer form (CustomTab<FichaClientes>). The tab shows the
 * customer's EasyPay phone, email, IBAN, MB, VI and DD options, the MB reference mode, and the
 * methods offered through a payment link. On Load it fetches the account's payment methods through
 * EasyPayProxy and fills the checked list. OnLoading copies the saved CamposUtil values into the
 * MB and link controls. OnSaving writes the ticked methods, MB type and reference back before the
 * base save. Change handlers enable dependent controls only while their parent option is on.
 */
using DevExpress.Xpo;
using Primavera.Extensibility.Base.Editors;
using Primavera.Extensibility.CustomTab;
using Primavera.Extensibility.Patterns.CustomTab;
using Primavera.Platform.Extensibility.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace EasyPay.UI
{
    /// <summary>
    /// The InteropServices Guid attribute gives this class a fixed COM GUID that stays the same
    /// across builds.
    /// </summary>
    [System.Runtime.InteropServices.Guid("51D663EF-3041-4D23-A661-37982133757C")]
    public class ClientesTabEasypay : CustomTab<FichaClientes>, ICustomTab, IDialog
    {
        private System.ComponentModel.IContainer components;
        private PriCheckEdit CDU_EasyPay_MB;
        private PriCheckEdit CDU_EasyPay_VI;
        private PriCheckEdit CDU_EasyPay_PbLink;
        private PriTextEdit CDU_EasyPayEmail;
        private DevExpress.XtraEditors.LabelControl lblEmail;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private PriCheckEdit CDU_EasyPay_DD;
        private PriTextEdit CDU_EasyPayIBAN;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.CheckedListBox lstPayMethods;
        private System.Windows.Forms.GroupBox gboxLink;
        private DevExpress.XtraEditors.LabelControl lblTelf;
        private DevExpress.XtraEditors.HyperlinkLabelControl hyperlinkLabelControl1;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.RadioButton rbtPontual;
        private System.Windows.Forms.RadioButton rbtFrequente;
        private System.Windows.Forms.GroupBox gbMB;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private PriTextEdit txtMBFrequente;
        private PriTextEdit CDU_EasyPayTelefone;
        private System.Windows.Forms.CheckBox chkRefPropria;

        public ClientesTabEasypay()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// The customer's CDU_EasyPayTelefone field is checked after the controls exist; when it is
        /// empty, the phone box is prefilled with the customer's main phone.
        /// </summary>
        public ClientesTabEasypay(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();

            string telef = Engine.PSO.Utils.FStr(this.ContextService?.Cliente?.CamposUtil["CDU_EasyPayTelefone"]?.Valor);
            if (string.IsNullOrEmpty(telef))
            {
                CDU_EasyPayTelefone.Text = this.ContextService.Cliente.Telefone;
            }          
        }

        #region ICustomTab
        private void ClientesTabEasypay_Load(object sender, EventArgs e)
        {
            // Only the first EasyPay settings row is read. Without both an account id and an API
            // key, no request is made and the method list stays empty.
            EasyPay.Entities.EasyPay easypaySettings = Engine.Session.Query<EasyPay.Entities.EasyPay>().FirstOrDefault();

            if(!string.IsNullOrEmpty(easypaySettings?.Accountid))
            {
                if (!string.IsNullOrEmpty(easypaySettings?.ApiKey))
                {
                    try
                    {
                        // Method codes are upper-cased before they are added. OnSaving stores the
                        // item text, so saved tokens have this same case and the exact match below
                        // finds them.
                        var meiosPagamento = EasyPayProxy.GetPaymentMethods(easypaySettings.Accountid, easypaySettings.ApiKey);
                        this.lstPayMethods.Items.AddRange(meiosPagamento.payment_methods.Select(x => x.ToUpper()).ToArray());
                        var payMethods = Engine.PSO.Utils.FStr(this.ContextService?.Cliente?.CamposUtil["CDU_EasyPay_PbLinkMethods"]?.Valor);

                        if (!string.IsNullOrEmpty(payMethods))
                        {
                            for (int i = 0; i < this.lstPayMethods.Items.Count; i++)
                            {
                                // Matching uses the saved comma-joined methods as exact tokens.
                                this.lstPayMethods.SetItemChecked(i, payMethods.Split(',').Contains(this.lstPayMethods.Items[i].ToString()));
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // A failed query only alerts and logs. The tab stays usable with an empty
                        // list, and OnSaving would then store an empty string.
                        Engine.PSO.PainelNotificacoes.MostraAlerta("ERRO EasyPay", "Erro na consulta de Meios de pagamento EasyPay", false);
                        EasyPay.Utils.Logger.WriteDebug($"GetPaymentMethods --> {ex.Message}{Environment.NewLine}{ex.InnerException}{Environment.NewLine}");
                    }

                    
                }
            }
                   
        }

        public override void OnLoading()
        {
            base.OnLoading();

            // When the phone field is empty, the main phone is written into the field itself, not
            // only into the text box as in the container constructor.
            string telef = Engine.PSO.Utils.FStr(this.ContextService?.Cliente?.CamposUtil["CDU_EasyPayTelefone"]?.Valor);
            if (string.IsNullOrEmpty(telef))
            {
                this.ContextService.Cliente.CamposUtil["CDU_EasyPayTelefone"].Valor  = this.ContextService?.Cliente?.Telefone;
            }

            // This uses the same tick matching as Load. It ticks nothing while the list has no
            // items yet.
            var payMethods = Engine.PSO.Utils.FStr(this.ContextService?.Cliente?.CamposUtil["CDU_EasyPay_PbLinkMethods"]?.Valor);
            if (!string.IsNullOrEmpty(payMethods))
            {
                for (int i = 0; i < this.lstPayMethods.Items.Count; i++)
                {
                    this.lstPayMethods.SetItemChecked(i, payMethods.Split(',').Contains(this.lstPayMethods.Items[i].ToString()));
                }
            }

            // An MB type of 1 selects the frequent reference; any other value selects one-off.
            if(Engine.PSO.Utils.FInt(ContextService.Cliente.CamposUtil["CDU_EasyPay_MBType"].Valor) == 1)
            {
                rbtFrequente.Checked = true;
            }
            else { rbtPontual.Checked = true;  }

            txtMBFrequente.EditValue = Engine.PSO.Utils.FStr(ContextService.Cliente.CamposUtil["CDU_EasyPay_MBFreqRef"].Valor);

            // The reference box and checkbox are enabled only when MBFreqOn is false and a
            // reference is stored. For example, reference "123" with MBFreqOn false gives both
            // enabled, with the checkbox ticked. An empty reference leaves both disabled and
            // unticked.
            txtMBFrequente.Enabled = !Engine.PSO.Utils.FBool(ContextService.Cliente.CamposUtil["CDU_EasyPay_MBFreqOn"].Valor) && txtMBFrequente.EditValue.Length != 0;
            chkRefPropria.Enabled = txtMBFrequente.Enabled;
            if (txtMBFrequente.EditValue.Length > 0) { chkRefPropria.Checked = true; }
            else  { chkRefPropria.Checked = false; }
        }
        public override void OnCleaning()
        {
            base.OnCleaning();

            // Clearing resets the MB section to one-off with no own reference; the own-reference
            // checkbox is disabled, as it is for every one-off reference.
            rbtPontual.Checked = true;
            txtMBFrequente.EditValue = "";
            txtMBFrequente.Enabled = false;
            chkRefPropria.Checked = false;
            chkRefPropria.Enabled = false;

        }

        public override void OnSaving()
        {
            // Builds a comma-terminated list: MB and CC ticked gives "MB,CC,". On load, the
            // trailing empty token from Split matches no item. No ticks give an empty string.
            var payMethods = "";
            foreach (var item in this.lstPayMethods.CheckedItems)
            {
                payMethods += $"{item?.ToString()},";
            }

            this.ContextService.Cliente.CamposUtil["CDU_EasyPay_PbLinkMethods"].Valor = payMethods;

            // Stored as 1 for frequent and 0 for one-off, the values OnLoading reads back.
            int MBfreqType = 0;
            if (rbtFrequente.Checked) { MBfreqType = 1; }
            this.ContextService.Cliente.CamposUtil["CDU_EasyPay_MBType"].Valor = MBfreqType;

            // The reference text is saved in either mode, so a one-off customer keeps whatever the
            // box holds.
            this.ContextService.Cliente.CamposUtil["CDU_EasyPay_MBFreqRef"].Valor = this.txtMBFrequente.EditValue;

            base.OnSaving();
        }

        #endregion ICustomTab

        private void CDU_EasyPay_PbLink_CheckedChanged(object sender, EventArgs e)
        {
            // The method list is editable only while the payment-link option is ticked;
            // InitializeComponent creates it disabled.
            this.lstPayMethods.Enabled = CDU_EasyPay_PbLink.Checked;
        }

        /// <summary>
        /// Unticks every method but keeps all items in the list.
        /// </summary>
        private void cleanPayMethods()
        {
            for (int i = 0; i < this.lstPayMethods.Items.Count; i++)
            {
                this.lstPayMethods.SetItemChecked(i, false);
            }
        }

        private void HyperlinkLabelControl1_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.easypay.pt/plataforma/meios-de-pagamento");
        }

        private void pictureBox4_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.easypay.pt/plataforma/meios-de-pagamento");
        }

        private void CDU_EasyPay_MB_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        private void rbtFrequente_CheckedChanged(object sender, EventArgs e)
        {
            // Leaving frequent mode disables the own-reference checkbox. Its tick and the
            // reference box's enabled state stay as they were.
            chkRefPropria.Enabled = rbtFrequente.Checked;
        }

        private void chkRefPropria_CheckedChanged(object sender, EventArgs e)
        {
            // The reference box is editable exactly while the own-reference checkbox is ticked.
            txtMBFrequente.Enabled = chkRefPropria.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on an explicit dispose, then lets the base class
            // release the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The payment-link checkbox sits at the top-left of gboxLink, whose
        /// caption is only spaces, and lstPayMethods starts disabled. gbMB holds the MB picture,
        /// the one-off and frequent radios, the own-reference checkbox and the reference box, which
        /// starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.CDU_EasyPay_MB = new PriCheckEdit();
            this.CDU_EasyPay_VI = new PriCheckEdit();
            this.CDU_EasyPay_PbLink = new PriCheckEdit();
            this.CDU_EasyPayEmail = new PriTextEdit();
            this.lblEmail = new DevExpress.XtraEditors.LabelControl();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.CDU_EasyPay_DD = new PriCheckEdit();
            this.CDU_EasyPayIBAN = new PriTextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lstPayMethods = new System.Windows.Forms.CheckedListBox();
            this.gboxLink = new System.Windows.Forms.GroupBox();
            this.hyperlinkLabelControl1 = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.lblTelf = new DevExpress.XtraEditors.LabelControl();
            this.rbtPontual = new System.Windows.Forms.RadioButton();
            this.rbtFrequente = new System.Windows.Forms.RadioButton();
            this.gbMB = new System.Windows.Forms.GroupBox();
            this.txtMBFrequente = new PriTextEdit();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.CDU_EasyPayTelefone = new PriTextEdit();
            this.chkRefPropria = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.CDU_EasyPay_MB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CDU_EasyPay_VI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CDU_EasyPay_PbLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CDU_EasyPayEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CDU_EasyPay_DD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CDU_EasyPayIBAN)).BeginInit();
            this.gboxLink.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.gbMB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMBFrequente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CDU_EasyPayTelefone)).BeginInit();
            this.SuspendLayout();
            // 
            // CDU_EasyPay_MB
            // 
            this.CDU_EasyPay_MB.AccessibleDescription = "";
            this.CDU_EasyPay_MB.AutoSize = true;
            this.CDU_EasyPay_MB.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CDU_EasyPay_MB.EditValue = false;
            this.CDU_EasyPay_MB.Location = new System.Drawing.Point(46, 125);
            this.CDU_EasyPay_MB.Name = "CDU_EasyPay_MB";
            this.CDU_EasyPay_MB.Size = new System.Drawing.Size(15, 14);
            this.CDU_EasyPay_MB.TabIndex = 1;
            this.CDU_EasyPay_MB.UseVisualStyleBackColor = true;
            this.CDU_EasyPay_MB.CheckedChanged += new System.EventHandler(this.CDU_EasyPay_MB_CheckedChanged);
            // 
            // CDU_EasyPay_VI
            // 
            this.CDU_EasyPay_VI.AutoSize = true;
            this.CDU_EasyPay_VI.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CDU_EasyPay_VI.EditValue = false;
            this.CDU_EasyPay_VI.Location = new System.Drawing.Point(46, 200);
            this.CDU_EasyPay_VI.Name = "CDU_EasyPay_VI";
            this.CDU_EasyPay_VI.Size = new System.Drawing.Size(15, 14);
            this.CDU_EasyPay_VI.TabIndex = 4;
            this.CDU_EasyPay_VI.UseVisualStyleBackColor = true;
            // 
            // CDU_EasyPay_PbLink
            // 
            this.CDU_EasyPay_PbLink.AutoSize = true;
            this.CDU_EasyPay_PbLink.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CDU_EasyPay_PbLink.EditValue = false;
            this.CDU_EasyPay_PbLink.Location = new System.Drawing.Point(0, 0);
            this.CDU_EasyPay_PbLink.Name = "CDU_EasyPay_PbLink";
            this.CDU_EasyPay_PbLink.Size = new System.Drawing.Size(15, 14);
            this.CDU_EasyPay_PbLink.TabIndex = 28;
            this.CDU_EasyPay_PbLink.UseVisualStyleBackColor = true;
            this.CDU_EasyPay_PbLink.CheckedChanged += new System.EventHandler(this.CDU_EasyPay_PbLink_CheckedChanged);
            // 
            // CDU_EasyPayEmail
            // 
            this.CDU_EasyPayEmail.EditValue = "";
            this.CDU_EasyPayEmail.Location = new System.Drawing.Point(96, 41);
            this.CDU_EasyPayEmail.MaxLength = 100;
            this.CDU_EasyPayEmail.Name = "CDU_EasyPayEmail";
            this.CDU_EasyPayEmail.Size = new System.Drawing.Size(379, 20);
            this.CDU_EasyPayEmail.TabIndex = 38;
            // 
            // lblEmail
            // 
            this.lblEmail.Location = new System.Drawing.Point(45, 44);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(24, 13);
            this.lblEmail.TabIndex = 37;
            this.lblEmail.Tag = "";
            this.lblEmail.Text = "Email";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::EasyPay.Properties.Resources.vi;
            this.pictureBox2.Location = new System.Drawing.Point(67, 187);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(73, 41);
            this.pictureBox2.TabIndex = 40;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::EasyPay.Properties.Resources.mb;
            this.pictureBox1.Location = new System.Drawing.Point(3, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(73, 41);
            this.pictureBox1.TabIndex = 39;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::EasyPay.Properties.Resources.dd;
            this.pictureBox3.Location = new System.Drawing.Point(46, 234);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(73, 41);
            this.pictureBox3.TabIndex = 41;
            this.pictureBox3.TabStop = false;
            // 
            // CDU_EasyPay_DD
            // 
            this.CDU_EasyPay_DD.AutoSize = true;
            this.CDU_EasyPay_DD.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CDU_EasyPay_DD.EditValue = false;
            this.CDU_EasyPay_DD.Location = new System.Drawing.Point(46, 248);
            this.CDU_EasyPay_DD.Name = "CDU_EasyPay_DD";
            this.CDU_EasyPay_DD.Size = new System.Drawing.Size(15, 14);
            this.CDU_EasyPay_DD.TabIndex = 42;
            this.CDU_EasyPay_DD.UseVisualStyleBackColor = true;
            // 
            // CDU_EasyPayIBAN
            // 
            this.CDU_EasyPayIBAN.EditValue = "";
            this.CDU_EasyPayIBAN.Location = new System.Drawing.Point(96, 67);
            this.CDU_EasyPayIBAN.MaxLength = 100;
            this.CDU_EasyPayIBAN.Name = "CDU_EasyPayIBAN";
            this.CDU_EasyPayIBAN.Size = new System.Drawing.Size(379, 20);
            this.CDU_EasyPayIBAN.TabIndex = 44;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(45, 71);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(24, 13);
            this.labelControl1.TabIndex = 43;
            this.labelControl1.Tag = "";
            this.labelControl1.Text = "IBAN";
            // 
            // lstPayMethods
            // 
            this.lstPayMethods.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lstPayMethods.BackColor = System.Drawing.SystemColors.Control;
            this.lstPayMethods.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstPayMethods.CheckOnClick = true;
            this.lstPayMethods.Enabled = false;
            this.lstPayMethods.FormattingEnabled = true;
            this.lstPayMethods.Location = new System.Drawing.Point(12, 30);
            this.lstPayMethods.Name = "lstPayMethods";
            this.lstPayMethods.Size = new System.Drawing.Size(412, 165);
            this.lstPayMethods.TabIndex = 45;
            // 
            // gboxLink
            // 
            this.gboxLink.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.gboxLink.Controls.Add(this.hyperlinkLabelControl1);
            this.gboxLink.Controls.Add(this.lstPayMethods);
            this.gboxLink.Controls.Add(this.CDU_EasyPay_PbLink);
            this.gboxLink.Location = new System.Drawing.Point(46, 300);
            this.gboxLink.Name = "gboxLink";
            this.gboxLink.Size = new System.Drawing.Size(430, 234);
            this.gboxLink.TabIndex = 46;
            this.gboxLink.TabStop = false;
            this.gboxLink.Text = "                        ";
            // 
            // hyperlinkLabelControl1
            // 
            this.hyperlinkLabelControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.hyperlinkLabelControl1.Location = new System.Drawing.Point(250, 11);
            this.hyperlinkLabelControl1.Name = "hyperlinkLabelControl1";
            this.hyperlinkLabelControl1.Size = new System.Drawing.Size(168, 13);
            this.hyperlinkLabelControl1.TabIndex = 46;
            this.hyperlinkLabelControl1.Text = "Descrição dos meios de pagamento";
            this.hyperlinkLabelControl1.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.HyperlinkLabelControl1_HyperlinkClick);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::EasyPay.Properties.Resources.link;
            this.pictureBox4.Location = new System.Drawing.Point(67, 283);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(116, 41);
            this.pictureBox4.TabIndex = 194;
            this.pictureBox4.TabStop = false;
            this.pictureBox4.Click += new System.EventHandler(this.pictureBox4_Click);
            // 
            // lblTelf
            // 
            this.lblTelf.Location = new System.Drawing.Point(45, 18);
            this.lblTelf.Name = "lblTelf";
            this.lblTelf.Size = new System.Drawing.Size(42, 13);
            this.lblTelf.TabIndex = 47;
            this.lblTelf.Tag = "";
            this.lblTelf.Text = "Telefone";
            // 
            // rbtPontual
            // 
            this.rbtPontual.AutoSize = true;
            this.rbtPontual.Location = new System.Drawing.Point(92, 13);
            this.rbtPontual.Margin = new System.Windows.Forms.Padding(0);
            this.rbtPontual.Name = "rbtPontual";
            this.rbtPontual.Size = new System.Drawing.Size(61, 17);
            this.rbtPontual.TabIndex = 195;
            this.rbtPontual.TabStop = true;
            this.rbtPontual.Text = "Pontual";
            this.rbtPontual.UseVisualStyleBackColor = true;
            // 
            // rbtFrequente
            // 
            this.rbtFrequente.AutoSize = true;
            this.rbtFrequente.Location = new System.Drawing.Point(92, 31);
            this.rbtFrequente.Name = "rbtFrequente";
            this.rbtFrequente.Size = new System.Drawing.Size(73, 17);
            this.rbtFrequente.TabIndex = 196;
            this.rbtFrequente.TabStop = true;
            this.rbtFrequente.Text = "Frequente";
            this.rbtFrequente.UseVisualStyleBackColor = true;
            this.rbtFrequente.CheckedChanged += new System.EventHandler(this.rbtFrequente_CheckedChanged);
            // 
            // gbMB
            // 
            this.gbMB.Controls.Add(this.chkRefPropria);
            this.gbMB.Controls.Add(this.txtMBFrequente);
            this.gbMB.Controls.Add(this.pictureBox1);
            this.gbMB.Controls.Add(this.rbtPontual);
            this.gbMB.Controls.Add(this.rbtFrequente);
            this.gbMB.Location = new System.Drawing.Point(67, 108);
            this.gbMB.Margin = new System.Windows.Forms.Padding(0);
            this.gbMB.Name = "gbMB";
            this.gbMB.Padding = new System.Windows.Forms.Padding(0);
            this.gbMB.Size = new System.Drawing.Size(408, 76);
            this.gbMB.TabIndex = 197;
            this.gbMB.TabStop = false;
            // 
            // txtMBFrequente
            // 
            this.txtMBFrequente.EditValue = "";
            this.txtMBFrequente.Enabled = false;
            this.txtMBFrequente.Location = new System.Drawing.Point(92, 53);
            this.txtMBFrequente.MaxLength = 100;
            this.txtMBFrequente.Name = "txtMBFrequente";
            this.txtMBFrequente.Size = new System.Drawing.Size(311, 20);
            this.txtMBFrequente.TabIndex = 197;
            // 
            // CDU_EasyPayTelefone
            // 
            this.CDU_EasyPayTelefone.EditValue = "";
            this.CDU_EasyPayTelefone.Location = new System.Drawing.Point(96, 15);
            this.CDU_EasyPayTelefone.MaxLength = 100;
            this.CDU_EasyPayTelefone.Name = "CDU_EasyPayTelefone";
            this.CDU_EasyPayTelefone.Size = new System.Drawing.Size(124, 20);
            this.CDU_EasyPayTelefone.TabIndex = 48;
            // 
            // chkRefPropria
            // 
            this.chkRefPropria.AutoSize = true;
            this.chkRefPropria.Location = new System.Drawing.Point(267, 33);
            this.chkRefPropria.Name = "chkRefPropria";
            this.chkRefPropria.Size = new System.Drawing.Size(130, 17);
            this.chkRefPropria.TabIndex = 198;
            this.chkRefPropria.Text = "Usa referência própria";
            this.chkRefPropria.UseVisualStyleBackColor = true;
            this.chkRefPropria.CheckedChanged += new System.EventHandler(this.chkRefPropria_CheckedChanged);
            // 
            // ClientesTabEasypay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.CDU_EasyPay_MB);
            this.Controls.Add(this.CDU_EasyPayTelefone);
            this.Controls.Add(this.lblTelf);
            this.Controls.Add(this.gboxLink);
            this.Controls.Add(this.CDU_EasyPayIBAN);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.CDU_EasyPay_DD);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.CDU_EasyPayEmail);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.CDU_EasyPay_VI);
            this.Controls.Add(this.gbMB);
            this.Name = "ClientesTabEasypay";
            this.Size = new System.Drawing.Size(613, 550);
            this.TabCaption = "EasyPay";
            this.Load += new System.EventHandler(this.ClientesTabEasypay_Load);
            ((System.ComponentModel.ISupportInitialize)(this.CDU_EasyPay_MB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CDU_EasyPay_VI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CDU_EasyPay_PbLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CDU_EasyPayEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CDU_EasyPay_DD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CDU_EasyPayIBAN)).EndInit();
            this.gboxLink.ResumeLayout(false);
            this.gboxLink.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.gbMB.ResumeLayout(false);
            this.gbMB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMBFrequente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CDU_EasyPayTelefone)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
