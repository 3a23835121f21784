namespace EasyPay.UI
{
    partial class Configurations
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Configurations));
            this.barMenuManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar4 = new DevExpress.XtraBars.Bar();
            this.bbiSave = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExit = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem9 = new DevExpress.XtraBars.BarButtonItem();
            this.barToolbarsListItem1 = new DevExpress.XtraBars.BarToolbarsListItem();
            this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem10 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem11 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem3 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem12 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem13 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem4 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem14 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem15 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem16 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem5 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem17 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem18 = new DevExpress.XtraBars.BarButtonItem();
            this.documentsListGC = new DevExpress.XtraGrid.GridControl();
            this.documentsListGV = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.barButtonItem19 = new DevExpress.XtraBars.BarButtonItem();
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barButtonItem20 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem21 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem22 = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl5 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl6 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl7 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl8 = new DevExpress.XtraBars.BarDockControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tabGeral = new DevExpress.XtraTab.XtraTabPage();
            this.bbiTest = new System.Windows.Forms.Button();
            this.chkLogAtivo = new DevExpress.XtraEditors.CheckEdit();
            this.txtAccountId = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.txtApiKey = new DevExpress.XtraEditors.TextEdit();
            this.tabDocumentos = new DevExpress.XtraTab.XtraTabPage();
            this.lblMovDespesas = new DevExpress.XtraEditors.LabelControl();
            this.txtMovDespesas = new DevExpress.XtraEditors.TextEdit();
            this.lblContaTes = new DevExpress.XtraEditors.LabelControl();
            this.txtContaTes = new DevExpress.XtraEditors.TextEdit();
            this.lblValRefMB = new DevExpress.XtraEditors.LabelControl();
            this.numValRefMB = new System.Windows.Forms.NumericUpDown();
            this.cmbTipoLiquidacao = new DevExpress.XtraEditors.LookUpEdit();
            this.txtdocumentoliq = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.documentoTexEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cmbDocumentoLiq = new DevExpress.XtraEditors.LookUpEdit();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbDocumentosCBE = new DevExpress.XtraEditors.LookUpEdit();
            this.txtDocAccountid = new DevExpress.XtraEditors.TextEdit();
            this.lblAccountid = new DevExpress.XtraEditors.LabelControl();
            this.lblApiKey = new DevExpress.XtraEditors.LabelControl();
            this.txtDocApiKey = new DevExpress.XtraEditors.TextEdit();
            this.chkEasypayAtivo = new DevExpress.XtraEditors.CheckEdit();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tabAdiantamento = new DevExpress.XtraTab.XtraTabPage();
            this.cmbAdiantamentoIVA = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.txtDocAdiantamento = new DevExpress.XtraEditors.TextEdit();
            this.cmbDocAdiantamento = new DevExpress.XtraEditors.LookUpEdit();
            this.lblAdiantamento = new DevExpress.XtraEditors.LabelControl();
            this.tabModosPagamento = new DevExpress.XtraTab.XtraTabPage();
            this.grdModos = new DevExpress.XtraGrid.GridControl();
            this.gvModos = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEasyPayMethod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colERPMag = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMovimentoLiq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabAgendamento = new DevExpress.XtraTab.XtraTabPage();
            this.txtNomePosto = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.chkAgendamentoAtivo = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cmbOcorrencia = new DevExpress.XtraEditors.LookUpEdit();
            this.numIntervalo = new DevExpress.XtraEditors.SpinEdit();
            this.lblDocAdiantamentoMovDes = new DevExpress.XtraEditors.LabelControl();
            this.txtDocAdiantamentoMovDesp = new DevExpress.XtraEditors.TextEdit();
            this.lblDocAdiantamentoContaTes = new DevExpress.XtraEditors.LabelControl();
            this.txtDocAdiantamentoContaTes = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.barMenuManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentsListGC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentsListGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
            this.splitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tabGeral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkLogAtivo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAccountId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtApiKey.Properties)).BeginInit();
            this.tabDocumentos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMovDespesas.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtContaTes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numValRefMB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTipoLiquidacao.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtdocumentoliq.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentoTexEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDocumentoLiq.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDocumentosCBE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocAccountid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocApiKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEasypayAtivo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabAdiantamento.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAdiantamentoIVA.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocAdiantamento.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDocAdiantamento.Properties)).BeginInit();
            this.tabModosPagamento.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdModos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvModos)).BeginInit();
            this.tabAgendamento.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNomePosto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAgendamentoAtivo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOcorrencia.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numIntervalo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocAdiantamentoMovDesp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocAdiantamentoContaTes.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // barMenuManager
            // 
            this.barMenuManager.AllowCustomization = false;
            this.barMenuManager.AllowMoveBarOnToolbar = false;
            this.barMenuManager.AllowShowToolbarsPopup = false;
            this.barMenuManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar4});
            this.barMenuManager.DockControls.Add(this.barDockControl1);
            this.barMenuManager.DockControls.Add(this.barDockControl2);
            this.barMenuManager.DockControls.Add(this.barDockControl3);
            this.barMenuManager.DockControls.Add(this.barDockControl4);
            this.barMenuManager.Form = this;
            this.barMenuManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiSave,
            this.bbiExit,
            this.barButtonItem1});
            this.barMenuManager.MaxItemId = 52;
            // 
            // bar4
            // 
            this.bar4.BarName = "TopToolBar";
            this.bar4.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.bar4.DockCol = 0;
            this.bar4.DockRow = 0;
            this.bar4.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar4.FloatSize = new System.Drawing.Size(29, 21);
            this.bar4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExit)});
            this.bar4.OptionsBar.AllowQuickCustomization = false;
            this.bar4.OptionsBar.DrawDragBorder = false;
            this.bar4.OptionsBar.UseWholeRow = true;
            this.bar4.Text = "TopToolBar";
            // 
            // bbiSave
            // 
            this.bbiSave.Caption = "Gravar";
            this.bbiSave.CategoryGuid = new System.Guid("da08b93d-a2cc-4d58-8c32-edc23079d24d");
            this.bbiSave.Id = 18;
            this.bbiSave.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bbiSave.ImageOptions.Image")));
            this.bbiSave.ImageOptions.ImageIndex = 7;
            this.bbiSave.Name = "bbiSave";
            this.bbiSave.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.bbiSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSave_ItemClick);
            // 
            // bbiExit
            // 
            this.bbiExit.Caption = "Cancelar";
            this.bbiExit.CategoryGuid = new System.Guid("da08b93d-a2cc-4d58-8c32-edc23079d24d");
            this.bbiExit.Id = 23;
            this.bbiExit.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bbiExit.ImageOptions.Image")));
            this.bbiExit.ImageOptions.ImageIndex = 3;
            this.bbiExit.Name = "bbiExit";
            this.bbiExit.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.bbiExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExit_ItemClick);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Manager = this.barMenuManager;
            this.barDockControl1.Size = new System.Drawing.Size(667, 24);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 324);
            this.barDockControl2.Manager = this.barMenuManager;
            this.barDockControl2.Size = new System.Drawing.Size(667, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 24);
            this.barDockControl3.Manager = this.barMenuManager;
            this.barDockControl3.Size = new System.Drawing.Size(0, 300);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(667, 24);
            this.barDockControl4.Manager = this.barMenuManager;
            this.barDockControl4.Size = new System.Drawing.Size(0, 300);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "barButtonItem1";
            this.barButtonItem1.Id = 50;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // bar1
            // 
            this.bar1.BarName = "TopToolBar";
            this.bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.FloatSize = new System.Drawing.Size(29, 21);
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExit, true)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "TopToolBar";
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "Imprimir";
            this.barButtonItem2.CategoryGuid = new System.Guid("da08b93d-a2cc-4d58-8c32-edc23079d24d");
            this.barButtonItem2.Id = 25;
            this.barButtonItem2.ImageOptions.ImageIndex = 8;
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "Anterior";
            this.barButtonItem3.CategoryGuid = new System.Guid("da08b93d-a2cc-4d58-8c32-edc23079d24d");
            this.barButtonItem3.Id = 27;
            this.barButtonItem3.ImageOptions.ImageIndex = 2;
            this.barButtonItem3.Name = "barButtonItem3";
            this.barButtonItem3.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "Seguinte";
            this.barButtonItem4.CategoryGuid = new System.Guid("da08b93d-a2cc-4d58-8c32-edc23079d24d");
            this.barButtonItem4.Id = 28;
            this.barButtonItem4.ImageOptions.ImageIndex = 14;
            this.barButtonItem4.Name = "barButtonItem4";
            this.barButtonItem4.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "Actualizar";
            this.barButtonItem5.CategoryGuid = new System.Guid("da08b93d-a2cc-4d58-8c32-edc23079d24d");
            this.barButtonItem5.Id = 29;
            this.barButtonItem5.ImageOptions.ImageIndex = 0;
            this.barButtonItem5.Name = "barButtonItem5";
            this.barButtonItem5.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonItem6
            // 
            this.barButtonItem6.Caption = "Procurar";
            this.barButtonItem6.Id = 30;
            this.barButtonItem6.ImageOptions.ImageIndex = 12;
            this.barButtonItem6.Name = "barButtonItem6";
            // 
            // barButtonItem7
            // 
            this.barButtonItem7.Caption = "Duplicar";
            this.barButtonItem7.Id = 31;
            this.barButtonItem7.ImageOptions.ImageIndex = 5;
            this.barButtonItem7.Name = "barButtonItem7";
            // 
            // barButtonItem8
            // 
            this.barButtonItem8.Caption = "Config. Grelhas";
            this.barButtonItem8.Id = 32;
            this.barButtonItem8.ImageOptions.ImageIndex = 4;
            this.barButtonItem8.Name = "barButtonItem8";
            // 
            // barButtonItem9
            // 
            this.barButtonItem9.Caption = "Email";
            this.barButtonItem9.Id = 34;
            this.barButtonItem9.ImageOptions.ImageIndex = 15;
            this.barButtonItem9.Name = "barButtonItem9";
            this.barButtonItem9.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barToolbarsListItem1
            // 
            this.barToolbarsListItem1.Caption = "Ajuda";
            this.barToolbarsListItem1.Id = 35;
            this.barToolbarsListItem1.Name = "barToolbarsListItem1";
            // 
            // barSubItem2
            // 
            this.barSubItem2.Caption = "Ajuda";
            this.barSubItem2.Id = 36;
            this.barSubItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem10),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem11)});
            this.barSubItem2.Name = "barSubItem2";
            // 
            // barButtonItem10
            // 
            this.barButtonItem10.Caption = "Ajuda";
            this.barButtonItem10.Id = 37;
            this.barButtonItem10.ImageOptions.ImageIndex = 1;
            this.barButtonItem10.Name = "barButtonItem10";
            // 
            // barButtonItem11
            // 
            this.barButtonItem11.Caption = "Acerca de";
            this.barButtonItem11.Id = 38;
            this.barButtonItem11.ImageOptions.ImageIndex = 16;
            this.barButtonItem11.Name = "barButtonItem11";
            // 
            // barSubItem3
            // 
            this.barSubItem3.Caption = "Contexto";
            this.barSubItem3.Id = 40;
            this.barSubItem3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem12),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem13),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem4)});
            this.barSubItem3.Name = "barSubItem3";
            // 
            // barButtonItem12
            // 
            this.barButtonItem12.Caption = "User Preferences";
            this.barButtonItem12.Id = 46;
            this.barButtonItem12.Name = "barButtonItem12";
            // 
            // barButtonItem13
            // 
            this.barButtonItem13.Caption = "History";
            this.barButtonItem13.Id = 47;
            this.barButtonItem13.Name = "barButtonItem13";
            // 
            // barSubItem4
            // 
            this.barSubItem4.Caption = "Delete Config";
            this.barSubItem4.Id = 42;
            this.barSubItem4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem14),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem15),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem16)});
            this.barSubItem4.Name = "barSubItem4";
            // 
            // barButtonItem14
            // 
            this.barButtonItem14.Caption = "Grid";
            this.barButtonItem14.Id = 43;
            this.barButtonItem14.Name = "barButtonItem14";
            // 
            // barButtonItem15
            // 
            this.barButtonItem15.Caption = "Form Size/Layout";
            this.barButtonItem15.Id = 44;
            this.barButtonItem15.Name = "barButtonItem15";
            // 
            // barButtonItem16
            // 
            this.barButtonItem16.Caption = "Form Default Data";
            this.barButtonItem16.Id = 45;
            this.barButtonItem16.Name = "barButtonItem16";
            // 
            // barSubItem5
            // 
            this.barSubItem5.Caption = "User Preferences";
            this.barSubItem5.Id = 41;
            this.barSubItem5.Name = "barSubItem5";
            // 
            // barButtonItem17
            // 
            this.barButtonItem17.Caption = "Editar";
            this.barButtonItem17.CategoryGuid = new System.Guid("da08b93d-a2cc-4d58-8c32-edc23079d24d");
            this.barButtonItem17.Id = 26;
            this.barButtonItem17.ImageOptions.ImageIndex = 6;
            this.barButtonItem17.Name = "barButtonItem17";
            this.barButtonItem17.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonItem18
            // 
            this.barButtonItem18.Caption = "Processar";
            this.barButtonItem18.CategoryGuid = new System.Guid("da08b93d-a2cc-4d58-8c32-edc23079d24d");
            this.barButtonItem18.Id = 24;
            this.barButtonItem18.ImageOptions.ImageIndex = 11;
            this.barButtonItem18.Name = "barButtonItem18";
            this.barButtonItem18.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // documentsListGC
            // 
            this.documentsListGC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentsListGC.Location = new System.Drawing.Point(2, 23);
            this.documentsListGC.MainView = this.documentsListGV;
            this.documentsListGC.Name = "documentsListGC";
            this.documentsListGC.Size = new System.Drawing.Size(825, 93);
            this.documentsListGC.TabIndex = 3;
            this.documentsListGC.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.documentsListGV});
            // 
            // documentsListGV
            // 
            this.documentsListGV.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5});
            this.documentsListGV.CustomizationFormBounds = new System.Drawing.Rectangle(1072, 117, 208, 168);
            this.documentsListGV.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.documentsListGV.GridControl = this.documentsListGC;
            this.documentsListGV.Name = "documentsListGV";
            this.documentsListGV.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Ficheiro";
            this.gridColumn1.FieldName = "CDU_Ficheiro";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowFocus = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "Caminho";
            this.gridColumn2.FieldName = "CDU_Path";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "Data de Associação";
            this.gridColumn3.FieldName = "CDU_DataAssociacao";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.AllowFocus = false;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 1;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "Origem";
            this.gridColumn4.FieldName = "CDU_Origem";
            this.gridColumn4.Name = "gridColumn4";
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "Lista Destino";
            this.gridColumn5.FieldName = "CDU_SHPListaDestino";
            this.gridColumn5.Name = "gridColumn5";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.documentsListGC);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(829, 118);
            this.groupControl1.TabIndex = 4;
            this.groupControl1.Text = "Anexos do Documento";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 52);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.groupControl1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(829, 535);
            this.splitContainerControl1.SplitterPosition = 118;
            this.splitContainerControl1.TabIndex = 12;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // barButtonItem19
            // 
            this.barButtonItem19.Caption = "barButtonItem1";
            this.barButtonItem19.Id = 48;
            this.barButtonItem19.Name = "barButtonItem19";
            // 
            // bar2
            // 
            this.bar2.BarName = "TopToolBar";
            this.bar2.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.FloatSize = new System.Drawing.Size(29, 21);
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem20),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem21, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem22, true)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "TopToolBar";
            // 
            // barButtonItem20
            // 
            this.barButtonItem20.Caption = "Novo";
            this.barButtonItem20.CategoryGuid = new System.Guid("da08b93d-a2cc-4d58-8c32-edc23079d24d");
            this.barButtonItem20.Id = 18;
            this.barButtonItem20.ImageOptions.ImageIndex = 10;
            this.barButtonItem20.Name = "barButtonItem20";
            this.barButtonItem20.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonItem21
            // 
            this.barButtonItem21.Caption = "Apagar";
            this.barButtonItem21.CategoryGuid = new System.Guid("da08b93d-a2cc-4d58-8c32-edc23079d24d");
            this.barButtonItem21.Id = 19;
            this.barButtonItem21.ImageOptions.ImageIndex = 13;
            this.barButtonItem21.Name = "barButtonItem21";
            this.barButtonItem21.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonItem22
            // 
            this.barButtonItem22.Caption = "Sair";
            this.barButtonItem22.CategoryGuid = new System.Guid("da08b93d-a2cc-4d58-8c32-edc23079d24d");
            this.barButtonItem22.Id = 23;
            this.barButtonItem22.ImageOptions.ImageIndex = 3;
            this.barButtonItem22.Name = "barButtonItem22";
            this.barButtonItem22.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barDockControl5
            // 
            this.barDockControl5.CausesValidation = false;
            this.barDockControl5.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl5.Location = new System.Drawing.Point(0, 26);
            this.barDockControl5.Manager = null;
            this.barDockControl5.Size = new System.Drawing.Size(0, 561);
            // 
            // barDockControl6
            // 
            this.barDockControl6.CausesValidation = false;
            this.barDockControl6.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl6.Location = new System.Drawing.Point(829, 26);
            this.barDockControl6.Manager = null;
            this.barDockControl6.Size = new System.Drawing.Size(0, 561);
            // 
            // barDockControl7
            // 
            this.barDockControl7.CausesValidation = false;
            this.barDockControl7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl7.Location = new System.Drawing.Point(0, 587);
            this.barDockControl7.Manager = null;
            this.barDockControl7.Size = new System.Drawing.Size(829, 0);
            // 
            // barDockControl8
            // 
            this.barDockControl8.CausesValidation = false;
            this.barDockControl8.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl8.Location = new System.Drawing.Point(0, 0);
            this.barDockControl8.Manager = null;
            this.barDockControl8.Size = new System.Drawing.Size(829, 26);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 24);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tabGeral;
            this.xtraTabControl1.Size = new System.Drawing.Size(667, 300);
            this.xtraTabControl1.TabIndex = 20;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabGeral,
            this.tabDocumentos,
            this.tabAdiantamento,
            this.tabModosPagamento,
            this.tabAgendamento});
            // 
            // tabGeral
            // 
            this.tabGeral.Controls.Add(this.bbiTest);
            this.tabGeral.Controls.Add(this.chkLogAtivo);
            this.tabGeral.Controls.Add(this.txtAccountId);
            this.tabGeral.Controls.Add(this.labelControl6);
            this.tabGeral.Controls.Add(this.labelControl7);
            this.tabGeral.Controls.Add(this.txtApiKey);
            this.tabGeral.Name = "tabGeral";
            this.tabGeral.Size = new System.Drawing.Size(665, 275);
            this.tabGeral.Text = "Geral";
            // 
            // bbiTest
            // 
            this.bbiTest.Location = new System.Drawing.Point(106, 67);
            this.bbiTest.Name = "bbiTest";
            this.bbiTest.Size = new System.Drawing.Size(127, 23);
            this.bbiTest.TabIndex = 46;
            this.bbiTest.Text = "Testar Ligação";
            this.bbiTest.UseVisualStyleBackColor = true;
            this.bbiTest.Click += new System.EventHandler(this.bbiTest_Click);
            // 
            // chkLogAtivo
            // 
            this.chkLogAtivo.Location = new System.Drawing.Point(11, 96);
            this.chkLogAtivo.MenuManager = this.barMenuManager;
            this.chkLogAtivo.Name = "chkLogAtivo";
            this.chkLogAtivo.Properties.Caption = "Log Ativo";
            this.chkLogAtivo.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chkLogAtivo.Size = new System.Drawing.Size(112, 20);
            this.chkLogAtivo.TabIndex = 45;
            // 
            // txtAccountId
            // 
            this.txtAccountId.Location = new System.Drawing.Point(106, 17);
            this.txtAccountId.MenuManager = this.barMenuManager;
            this.txtAccountId.Name = "txtAccountId";
            this.txtAccountId.Properties.MaxLength = 100;
            this.txtAccountId.Properties.PasswordChar = '*';
            this.txtAccountId.Size = new System.Drawing.Size(127, 20);
            this.txtAccountId.TabIndex = 42;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(13, 20);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(47, 13);
            this.labelControl6.TabIndex = 41;
            this.labelControl6.Tag = "";
            this.labelControl6.Text = "Accountid";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(13, 46);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(33, 13);
            this.labelControl7.TabIndex = 44;
            this.labelControl7.Tag = "";
            this.labelControl7.Text = "ApiKey";
            // 
            // txtApiKey
            // 
            this.txtApiKey.Location = new System.Drawing.Point(106, 43);
            this.txtApiKey.MenuManager = this.barMenuManager;
            this.txtApiKey.Name = "txtApiKey";
            this.txtApiKey.Properties.MaxLength = 100;
            this.txtApiKey.Properties.PasswordChar = '*';
            this.txtApiKey.Size = new System.Drawing.Size(127, 20);
            this.txtApiKey.TabIndex = 43;
            // 
            // tabDocumentos
            // 
            this.tabDocumentos.Controls.Add(this.lblMovDespesas);
            this.tabDocumentos.Controls.Add(this.txtMovDespesas);
            this.tabDocumentos.Controls.Add(this.lblContaTes);
            this.tabDocumentos.Controls.Add(this.txtContaTes);
            this.tabDocumentos.Controls.Add(this.lblValRefMB);
            this.tabDocumentos.Controls.Add(this.numValRefMB);
            this.tabDocumentos.Controls.Add(this.cmbTipoLiquidacao);
            this.tabDocumentos.Controls.Add(this.txtdocumentoliq);
            this.tabDocumentos.Controls.Add(this.labelControl5);
            this.tabDocumentos.Controls.Add(this.documentoTexEdit);
            this.tabDocumentos.Controls.Add(this.labelControl4);
            this.tabDocumentos.Controls.Add(this.labelControl2);
            this.tabDocumentos.Controls.Add(this.cmbDocumentoLiq);
            this.tabDocumentos.Controls.Add(this.groupBox2);
            this.tabDocumentos.Controls.Add(this.cmbDocumentosCBE);
            this.tabDocumentos.Controls.Add(this.txtDocAccountid);
            this.tabDocumentos.Controls.Add(this.lblAccountid);
            this.tabDocumentos.Controls.Add(this.lblApiKey);
            this.tabDocumentos.Controls.Add(this.txtDocApiKey);
            this.tabDocumentos.Controls.Add(this.chkEasypayAtivo);
            this.tabDocumentos.Controls.Add(this.pictureBox1);
            this.tabDocumentos.Name = "tabDocumentos";
            this.tabDocumentos.Size = new System.Drawing.Size(665, 275);
            this.tabDocumentos.Text = "Documentos";
            // 
            // lblMovDespesas
            // 
            this.lblMovDespesas.Location = new System.Drawing.Point(11, 251);
            this.lblMovDespesas.Name = "lblMovDespesas";
            this.lblMovDespesas.Size = new System.Drawing.Size(73, 13);
            this.lblMovDespesas.TabIndex = 196;
            this.lblMovDespesas.Tag = "";
            this.lblMovDespesas.Text = "Mov. Despesas";
            // 
            // txtMovDespesas
            // 
            this.txtMovDespesas.Location = new System.Drawing.Point(104, 248);
            this.txtMovDespesas.MenuManager = this.barMenuManager;
            this.txtMovDespesas.Name = "txtMovDespesas";
            this.txtMovDespesas.Properties.MaxLength = 50;
            this.txtMovDespesas.Size = new System.Drawing.Size(127, 20);
            this.txtMovDespesas.TabIndex = 195;
            // 
            // lblContaTes
            // 
            this.lblContaTes.Location = new System.Drawing.Point(11, 225);
            this.lblContaTes.Name = "lblContaTes";
            this.lblContaTes.Size = new System.Drawing.Size(83, 13);
            this.lblContaTes.TabIndex = 194;
            this.lblContaTes.Tag = "";
            this.lblContaTes.Text = "Conta Tesouraria";
            // 
            // txtContaTes
            // 
            this.txtContaTes.Location = new System.Drawing.Point(104, 222);
            this.txtContaTes.MenuManager = this.barMenuManager;
            this.txtContaTes.Name = "txtContaTes";
            this.txtContaTes.Properties.MaxLength = 50;
            this.txtContaTes.Size = new System.Drawing.Size(127, 20);
            this.txtContaTes.TabIndex = 193;
            // 
            // lblValRefMB
            // 
            this.lblValRefMB.Location = new System.Drawing.Point(381, 111);
            this.lblValRefMB.Name = "lblValRefMB";
            this.lblValRefMB.Size = new System.Drawing.Size(176, 13);
            this.lblValRefMB.TabIndex = 47;
            this.lblValRefMB.Tag = "";
            this.lblValRefMB.Text = "Dias incrementais à Data Vencimento";
            // 
            // numValRefMB
            // 
            this.numValRefMB.Location = new System.Drawing.Point(570, 107);
            this.numValRefMB.Name = "numValRefMB";
            this.numValRefMB.Size = new System.Drawing.Size(74, 21);
            this.numValRefMB.TabIndex = 46;
            // 
            // cmbTipoLiquidacao
            // 
            this.cmbTipoLiquidacao.Location = new System.Drawing.Point(104, 170);
            this.cmbTipoLiquidacao.MenuManager = this.barMenuManager;
            this.cmbTipoLiquidacao.Name = "cmbTipoLiquidacao";
            this.cmbTipoLiquidacao.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cmbTipoLiquidacao.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbTipoLiquidacao.Properties.DropDownRows = 4;
            this.cmbTipoLiquidacao.Properties.NullText = "";
            this.cmbTipoLiquidacao.Size = new System.Drawing.Size(127, 20);
            this.cmbTipoLiquidacao.TabIndex = 44;
            this.cmbTipoLiquidacao.EditValueChanged += new System.EventHandler(this.cmbTipoLiquidacao_EditValueChanged);
            // 
            // txtdocumentoliq
            // 
            this.txtdocumentoliq.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtdocumentoliq.Location = new System.Drawing.Point(237, 196);
            this.txtdocumentoliq.MenuManager = this.barMenuManager;
            this.txtdocumentoliq.Name = "txtdocumentoliq";
            this.txtdocumentoliq.Properties.ReadOnly = true;
            this.txtdocumentoliq.Size = new System.Drawing.Size(417, 20);
            this.txtdocumentoliq.TabIndex = 42;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(11, 173);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(73, 13);
            this.labelControl5.TabIndex = 45;
            this.labelControl5.Tag = "";
            this.labelControl5.Text = "Tipo Liquidação";
            // 
            // documentoTexEdit
            // 
            this.documentoTexEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.documentoTexEdit.Location = new System.Drawing.Point(237, 22);
            this.documentoTexEdit.MenuManager = this.barMenuManager;
            this.documentoTexEdit.Name = "documentoTexEdit";
            this.documentoTexEdit.Properties.ReadOnly = true;
            this.documentoTexEdit.Size = new System.Drawing.Size(417, 20);
            this.documentoTexEdit.TabIndex = 3;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(11, 199);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(75, 13);
            this.labelControl4.TabIndex = 41;
            this.labelControl4.Text = "Doc. Liquidação";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(11, 25);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(54, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Documento";
            // 
            // cmbDocumentoLiq
            // 
            this.cmbDocumentoLiq.Location = new System.Drawing.Point(104, 196);
            this.cmbDocumentoLiq.MenuManager = this.barMenuManager;
            this.cmbDocumentoLiq.Name = "cmbDocumentoLiq";
            this.cmbDocumentoLiq.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cmbDocumentoLiq.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDocumentoLiq.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Documento", "Documento"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Descricao", "Descrição")});
            this.cmbDocumentoLiq.Properties.DisplayMember = "Documento";
            this.cmbDocumentoLiq.Properties.NullText = "";
            this.cmbDocumentoLiq.Properties.ValueMember = "Documento";
            this.cmbDocumentoLiq.Size = new System.Drawing.Size(127, 20);
            this.cmbDocumentoLiq.TabIndex = 43;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(11, 48);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(643, 10);
            this.groupBox2.TabIndex = 35;
            this.groupBox2.TabStop = false;
            // 
            // cmbDocumentosCBE
            // 
            this.cmbDocumentosCBE.Location = new System.Drawing.Point(104, 22);
            this.cmbDocumentosCBE.MenuManager = this.barMenuManager;
            this.cmbDocumentosCBE.Name = "cmbDocumentosCBE";
            this.cmbDocumentosCBE.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cmbDocumentosCBE.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDocumentosCBE.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Documento", "Documento"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Descricao", "Descrição")});
            this.cmbDocumentosCBE.Properties.DisplayMember = "Documento";
            this.cmbDocumentosCBE.Properties.NullText = "";
            this.cmbDocumentosCBE.Properties.ValueMember = "Documento";
            this.cmbDocumentosCBE.Size = new System.Drawing.Size(127, 20);
            this.cmbDocumentosCBE.TabIndex = 6;
            this.cmbDocumentosCBE.EditValueChanged += new System.EventHandler(this.documentosCBE_SelectedIndexChanged);
            // 
            // txtDocAccountid
            // 
            this.txtDocAccountid.Location = new System.Drawing.Point(104, 96);
            this.txtDocAccountid.MenuManager = this.barMenuManager;
            this.txtDocAccountid.Name = "txtDocAccountid";
            this.txtDocAccountid.Properties.MaxLength = 100;
            this.txtDocAccountid.Properties.PasswordChar = '*';
            this.txtDocAccountid.Size = new System.Drawing.Size(127, 20);
            this.txtDocAccountid.TabIndex = 36;
            // 
            // lblAccountid
            // 
            this.lblAccountid.Location = new System.Drawing.Point(11, 99);
            this.lblAccountid.Name = "lblAccountid";
            this.lblAccountid.Size = new System.Drawing.Size(47, 13);
            this.lblAccountid.TabIndex = 34;
            this.lblAccountid.Tag = "";
            this.lblAccountid.Text = "Accountid";
            // 
            // lblApiKey
            // 
            this.lblApiKey.Location = new System.Drawing.Point(11, 125);
            this.lblApiKey.Name = "lblApiKey";
            this.lblApiKey.Size = new System.Drawing.Size(33, 13);
            this.lblApiKey.TabIndex = 40;
            this.lblApiKey.Tag = "";
            this.lblApiKey.Text = "ApiKey";
            // 
            // txtDocApiKey
            // 
            this.txtDocApiKey.Location = new System.Drawing.Point(104, 122);
            this.txtDocApiKey.MenuManager = this.barMenuManager;
            this.txtDocApiKey.Name = "txtDocApiKey";
            this.txtDocApiKey.Properties.MaxLength = 100;
            this.txtDocApiKey.Properties.PasswordChar = '*';
            this.txtDocApiKey.Size = new System.Drawing.Size(127, 20);
            this.txtDocApiKey.TabIndex = 39;
            // 
            // chkEasypayAtivo
            // 
            this.chkEasypayAtivo.Location = new System.Drawing.Point(13, 68);
            this.chkEasypayAtivo.MenuManager = this.barMenuManager;
            this.chkEasypayAtivo.Name = "chkEasypayAtivo";
            this.chkEasypayAtivo.Properties.Caption = "Ativo";
            this.chkEasypayAtivo.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chkEasypayAtivo.Size = new System.Drawing.Size(109, 20);
            this.chkEasypayAtivo.TabIndex = 28;
            this.chkEasypayAtivo.CheckedChanged += new System.EventHandler(this.chkAssocicaoFicheiros_CheckedChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Image = global::EasyPay.Properties.Resources.mb;
            this.pictureBox1.Location = new System.Drawing.Point(319, 97);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(335, 41);
            this.pictureBox1.TabIndex = 192;
            this.pictureBox1.TabStop = false;
            // 
            // tabAdiantamento
            // 
            this.tabAdiantamento.Controls.Add(this.lblDocAdiantamentoMovDes);
            this.tabAdiantamento.Controls.Add(this.txtDocAdiantamentoMovDesp);
            this.tabAdiantamento.Controls.Add(this.lblDocAdiantamentoContaTes);
            this.tabAdiantamento.Controls.Add(this.txtDocAdiantamentoContaTes);
            this.tabAdiantamento.Controls.Add(this.cmbAdiantamentoIVA);
            this.tabAdiantamento.Controls.Add(this.labelControl8);
            this.tabAdiantamento.Controls.Add(this.txtDocAdiantamento);
            this.tabAdiantamento.Controls.Add(this.cmbDocAdiantamento);
            this.tabAdiantamento.Controls.Add(this.lblAdiantamento);
            this.tabAdiantamento.Name = "tabAdiantamento";
            this.tabAdiantamento.Size = new System.Drawing.Size(665, 275);
            this.tabAdiantamento.Text = "Adiantamentos";
            // 
            // cmbAdiantamentoIVA
            // 
            this.cmbAdiantamentoIVA.Location = new System.Drawing.Point(104, 48);
            this.cmbAdiantamentoIVA.MenuManager = this.barMenuManager;
            this.cmbAdiantamentoIVA.Name = "cmbAdiantamentoIVA";
            this.cmbAdiantamentoIVA.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cmbAdiantamentoIVA.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbAdiantamentoIVA.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("IVA", "IVA"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Descricao", "Descrição")});
            this.cmbAdiantamentoIVA.Properties.DisplayMember = "IVA";
            this.cmbAdiantamentoIVA.Properties.MaxLength = 100;
            this.cmbAdiantamentoIVA.Properties.NullText = "";
            this.cmbAdiantamentoIVA.Properties.ValueMember = "IVA";
            this.cmbAdiantamentoIVA.Size = new System.Drawing.Size(127, 20);
            this.cmbAdiantamentoIVA.TabIndex = 50;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(11, 51);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(17, 13);
            this.labelControl8.TabIndex = 49;
            this.labelControl8.Tag = "";
            this.labelControl8.Text = "IVA";
            // 
            // txtDocAdiantamento
            // 
            this.txtDocAdiantamento.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocAdiantamento.Location = new System.Drawing.Point(237, 23);
            this.txtDocAdiantamento.MenuManager = this.barMenuManager;
            this.txtDocAdiantamento.Name = "txtDocAdiantamento";
            this.txtDocAdiantamento.Properties.ReadOnly = true;
            this.txtDocAdiantamento.Size = new System.Drawing.Size(400, 20);
            this.txtDocAdiantamento.TabIndex = 47;
            // 
            // cmbDocAdiantamento
            // 
            this.cmbDocAdiantamento.Location = new System.Drawing.Point(104, 22);
            this.cmbDocAdiantamento.MenuManager = this.barMenuManager;
            this.cmbDocAdiantamento.Name = "cmbDocAdiantamento";
            this.cmbDocAdiantamento.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cmbDocAdiantamento.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDocAdiantamento.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Documento", "Documento"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Descricao", "Descrição")});
            this.cmbDocAdiantamento.Properties.DisplayMember = "Documento";
            this.cmbDocAdiantamento.Properties.NullText = "";
            this.cmbDocAdiantamento.Properties.ValueMember = "Documento";
            this.cmbDocAdiantamento.Size = new System.Drawing.Size(127, 20);
            this.cmbDocAdiantamento.TabIndex = 48;
            // 
            // lblAdiantamento
            // 
            this.lblAdiantamento.Location = new System.Drawing.Point(11, 25);
            this.lblAdiantamento.Name = "lblAdiantamento";
            this.lblAdiantamento.Size = new System.Drawing.Size(54, 13);
            this.lblAdiantamento.TabIndex = 46;
            this.lblAdiantamento.Text = "Documento";
            // 
            // tabModosPagamento
            // 
            this.tabModosPagamento.Controls.Add(this.grdModos);
            this.tabModosPagamento.Name = "tabModosPagamento";
            this.tabModosPagamento.Size = new System.Drawing.Size(665, 275);
            this.tabModosPagamento.Text = "Modos Pagamento";
            // 
            // grdModos
            // 
            this.grdModos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdModos.Location = new System.Drawing.Point(0, 0);
            this.grdModos.MainView = this.gvModos;
            this.grdModos.Name = "grdModos";
            this.grdModos.ShowOnlyPredefinedDetails = true;
            this.grdModos.Size = new System.Drawing.Size(665, 275);
            this.grdModos.TabIndex = 179;
            this.grdModos.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvModos});
            // 
            // gvModos
            // 
            this.gvModos.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEasyPayMethod,
            this.colERPMag,
            this.colMovimentoLiq});
            this.gvModos.GridControl = this.grdModos;
            this.gvModos.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gvModos.Name = "gvModos";
            this.gvModos.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gvModos.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gvModos.OptionsNavigation.EnterMoveNextColumn = true;
            this.gvModos.OptionsPrint.PrintPreview = true;
            this.gvModos.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gvModos.OptionsView.EnableAppearanceEvenRow = true;
            this.gvModos.OptionsView.EnableAppearanceOddRow = true;
            this.gvModos.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvModos.OptionsView.ShowGroupPanel = false;
            this.gvModos.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            // 
            // colEasyPayMethod
            // 
            this.colEasyPayMethod.Caption = "EasyPay";
            this.colEasyPayMethod.FieldName = "EasyPayMethod";
            this.colEasyPayMethod.Name = "colEasyPayMethod";
            this.colEasyPayMethod.Visible = true;
            this.colEasyPayMethod.VisibleIndex = 0;
            // 
            // colERPMag
            // 
            this.colERPMag.Caption = "Modo Pagamento";
            this.colERPMag.FieldName = "ModoPagamento";
            this.colERPMag.Name = "colERPMag";
            this.colERPMag.Visible = true;
            this.colERPMag.VisibleIndex = 1;
            // 
            // colMovimentoLiq
            // 
            this.colMovimentoLiq.Caption = "Movimento Liq.";
            this.colMovimentoLiq.FieldName = "MovimentoLiq";
            this.colMovimentoLiq.Name = "colMovimentoLiq";
            this.colMovimentoLiq.Visible = true;
            this.colMovimentoLiq.VisibleIndex = 2;
            // 
            // tabAgendamento
            // 
            this.tabAgendamento.Controls.Add(this.txtNomePosto);
            this.tabAgendamento.Controls.Add(this.labelControl3);
            this.tabAgendamento.Controls.Add(this.chkAgendamentoAtivo);
            this.tabAgendamento.Controls.Add(this.labelControl1);
            this.tabAgendamento.Controls.Add(this.cmbOcorrencia);
            this.tabAgendamento.Controls.Add(this.numIntervalo);
            this.tabAgendamento.Name = "tabAgendamento";
            this.tabAgendamento.Size = new System.Drawing.Size(665, 275);
            this.tabAgendamento.Text = "Agendamento - Consulta Pagamentos";
            // 
            // txtNomePosto
            // 
            this.txtNomePosto.Location = new System.Drawing.Point(95, 69);
            this.txtNomePosto.MenuManager = this.barMenuManager;
            this.txtNomePosto.Name = "txtNomePosto";
            this.txtNomePosto.Properties.MaxLength = 100;
            this.txtNomePosto.Properties.ReadOnly = true;
            this.txtNomePosto.Size = new System.Drawing.Size(206, 20);
            this.txtNomePosto.TabIndex = 40;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(13, 72);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(57, 13);
            this.labelControl3.TabIndex = 39;
            this.labelControl3.Tag = "";
            this.labelControl3.Text = "Nome Posto";
            // 
            // chkAgendamentoAtivo
            // 
            this.chkAgendamentoAtivo.Location = new System.Drawing.Point(11, 17);
            this.chkAgendamentoAtivo.MenuManager = this.barMenuManager;
            this.chkAgendamentoAtivo.Name = "chkAgendamentoAtivo";
            this.chkAgendamentoAtivo.Properties.Caption = "Ativo";
            this.chkAgendamentoAtivo.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chkAgendamentoAtivo.Size = new System.Drawing.Size(102, 20);
            this.chkAgendamentoAtivo.TabIndex = 38;
            this.chkAgendamentoAtivo.CheckedChanged += new System.EventHandler(this.chkAgendamentoAtivo_CheckedChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 46);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(78, 13);
            this.labelControl1.TabIndex = 7;
            this.labelControl1.Text = "Executar a cada";
            // 
            // cmbOcorrencia
            // 
            this.cmbOcorrencia.Location = new System.Drawing.Point(174, 43);
            this.cmbOcorrencia.MenuManager = this.barMenuManager;
            this.cmbOcorrencia.Name = "cmbOcorrencia";
            this.cmbOcorrencia.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cmbOcorrencia.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbOcorrencia.Properties.DropDownRows = 4;
            this.cmbOcorrencia.Properties.NullText = "";
            this.cmbOcorrencia.Size = new System.Drawing.Size(127, 20);
            this.cmbOcorrencia.TabIndex = 8;
            // 
            // numIntervalo
            // 
            this.numIntervalo.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numIntervalo.Location = new System.Drawing.Point(96, 43);
            this.numIntervalo.MenuManager = this.barMenuManager;
            this.numIntervalo.Name = "numIntervalo";
            this.numIntervalo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.numIntervalo.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.numIntervalo.Properties.MaskSettings.Set("mask", "d");
            this.numIntervalo.Properties.MaxLength = 100;
            this.numIntervalo.Properties.MaxValue = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.numIntervalo.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numIntervalo.Size = new System.Drawing.Size(72, 20);
            this.numIntervalo.TabIndex = 37;
            // 
            // lblDocAdiantamentoMovDes
            // 
            this.lblDocAdiantamentoMovDes.Location = new System.Drawing.Point(11, 103);
            this.lblDocAdiantamentoMovDes.Name = "lblDocAdiantamentoMovDes";
            this.lblDocAdiantamentoMovDes.Size = new System.Drawing.Size(73, 13);
            this.lblDocAdiantamentoMovDes.TabIndex = 200;
            this.lblDocAdiantamentoMovDes.Tag = "";
            this.lblDocAdiantamentoMovDes.Text = "Mov. Despesas";
            // 
            // txtDocAdiantamentoMovDesp
            // 
            this.txtDocAdiantamentoMovDesp.Location = new System.Drawing.Point(104, 100);
            this.txtDocAdiantamentoMovDesp.MenuManager = this.barMenuManager;
            this.txtDocAdiantamentoMovDesp.Name = "txtDocAdiantamentoMovDesp";
            this.txtDocAdiantamentoMovDesp.Properties.MaxLength = 50;
            this.txtDocAdiantamentoMovDesp.Size = new System.Drawing.Size(127, 20);
            this.txtDocAdiantamentoMovDesp.TabIndex = 199;
            // 
            // lblDocAdiantamentoContaTes
            // 
            this.lblDocAdiantamentoContaTes.Location = new System.Drawing.Point(11, 77);
            this.lblDocAdiantamentoContaTes.Name = "lblDocAdiantamentoContaTes";
            this.lblDocAdiantamentoContaTes.Size = new System.Drawing.Size(83, 13);
            this.lblDocAdiantamentoContaTes.TabIndex = 198;
            this.lblDocAdiantamentoContaTes.Tag = "";
            this.lblDocAdiantamentoContaTes.Text = "Conta Tesouraria";
            // 
            // txtDocAdiantamentoContaTes
            // 
            this.txtDocAdiantamentoContaTes.Location = new System.Drawing.Point(104, 74);
            this.txtDocAdiantamentoContaTes.MenuManager = this.barMenuManager;
            this.txtDocAdiantamentoContaTes.Name = "txtDocAdiantamentoContaTes";
            this.txtDocAdiantamentoContaTes.Properties.MaxLength = 50;
            this.txtDocAdiantamentoContaTes.Size = new System.Drawing.Size(127, 20);
            this.txtDocAdiantamentoContaTes.TabIndex = 197;
            // 
            // Configurations
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(667, 324);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.IconOptions.Image = global::EasyPay.Properties.Resources.favicon_blue;
            this.Name = "Configurations";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Easypay - Configurações";
            ((System.ComponentModel.ISupportInitialize)(this.barMenuManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentsListGC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentsListGV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
            this.splitContainerControl1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tabGeral.ResumeLayout(false);
            this.tabGeral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkLogAtivo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAccountId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtApiKey.Properties)).EndInit();
            this.tabDocumentos.ResumeLayout(false);
            this.tabDocumentos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMovDespesas.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtContaTes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numValRefMB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTipoLiquidacao.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtdocumentoliq.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentoTexEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDocumentoLiq.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDocumentosCBE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocAccountid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocApiKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEasypayAtivo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabAdiantamento.ResumeLayout(false);
            this.tabAdiantamento.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAdiantamentoIVA.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocAdiantamento.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDocAdiantamento.Properties)).EndInit();
            this.tabModosPagamento.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdModos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvModos)).EndInit();
            this.tabAgendamento.ResumeLayout(false);
            this.tabAgendamento.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNomePosto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAgendamentoAtivo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOcorrencia.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numIntervalo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocAdiantamentoMovDesp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocAdiantamentoContaTes.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DevExpress.XtraGrid.GridControl documentsListGC;
        private DevExpress.XtraGrid.Views.Grid.GridView documentsListGV;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem19;
        private DevExpress.XtraBars.BarManager barMenuManager;
        private DevExpress.XtraBars.Bar bar4;
        private DevExpress.XtraBars.BarButtonItem bbiSave;
        private DevExpress.XtraBars.BarButtonItem bbiExit;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private DevExpress.XtraBars.BarButtonItem barButtonItem9;
        private DevExpress.XtraBars.BarToolbarsListItem barToolbarsListItem1;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem10;
        private DevExpress.XtraBars.BarButtonItem barButtonItem11;
        private DevExpress.XtraBars.BarSubItem barSubItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem12;
        private DevExpress.XtraBars.BarButtonItem barButtonItem13;
        private DevExpress.XtraBars.BarSubItem barSubItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem14;
        private DevExpress.XtraBars.BarButtonItem barButtonItem15;
        private DevExpress.XtraBars.BarButtonItem barButtonItem16;
        private DevExpress.XtraBars.BarSubItem barSubItem5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem17;
        private DevExpress.XtraBars.BarButtonItem barButtonItem18;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem20;
        private DevExpress.XtraBars.BarButtonItem barButtonItem21;
        private DevExpress.XtraBars.BarButtonItem barButtonItem22;
        private DevExpress.XtraBars.BarDockControl barDockControl5;
        private DevExpress.XtraBars.BarDockControl barDockControl6;
        private DevExpress.XtraBars.BarDockControl barDockControl7;
        private DevExpress.XtraBars.BarDockControl barDockControl8;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage tabAgendamento;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LookUpEdit cmbOcorrencia;
        private DevExpress.XtraEditors.SpinEdit numIntervalo;
        private DevExpress.XtraTab.XtraTabPage tabDocumentos;
        private DevExpress.XtraEditors.TextEdit documentoTexEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private System.Windows.Forms.GroupBox groupBox2;
        private DevExpress.XtraEditors.LookUpEdit cmbDocumentosCBE;
        private DevExpress.XtraEditors.TextEdit txtDocAccountid;
        private DevExpress.XtraEditors.LabelControl lblAccountid;
        private DevExpress.XtraEditors.LabelControl lblApiKey;
        private DevExpress.XtraEditors.TextEdit txtDocApiKey;
        private DevExpress.XtraEditors.CheckEdit chkEasypayAtivo;
        private DevExpress.XtraEditors.TextEdit txtNomePosto;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.CheckEdit chkAgendamentoAtivo;
        private DevExpress.XtraEditors.TextEdit txtdocumentoliq;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LookUpEdit cmbDocumentoLiq;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LookUpEdit cmbTipoLiquidacao;
        private DevExpress.XtraTab.XtraTabPage tabGeral;
        private DevExpress.XtraEditors.TextEdit txtAccountId;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.TextEdit txtApiKey;
        private DevExpress.XtraTab.XtraTabPage tabAdiantamento;
        private DevExpress.XtraEditors.TextEdit txtDocAdiantamento;
        private DevExpress.XtraEditors.LookUpEdit cmbDocAdiantamento;
        private DevExpress.XtraEditors.LabelControl lblAdiantamento;
        private DevExpress.XtraTab.XtraTabPage tabModosPagamento;
        private DevExpress.XtraEditors.LookUpEdit cmbAdiantamentoIVA;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraGrid.GridControl grdModos;
        private DevExpress.XtraGrid.Views.Grid.GridView gvModos;
        private DevExpress.XtraGrid.Columns.GridColumn colEasyPayMethod;
        private DevExpress.XtraGrid.Columns.GridColumn colERPMag;
        private DevExpress.XtraGrid.Columns.GridColumn colMovimentoLiq;
        private DevExpress.XtraEditors.CheckEdit chkLogAtivo;
        private DevExpress.XtraEditors.LabelControl lblValRefMB;
        private System.Windows.Forms.NumericUpDown numValRefMB;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button bbiTest;
        private DevExpress.XtraEditors.LabelControl lblMovDespesas;
        private DevExpress.XtraEditors.TextEdit txtMovDespesas;
        private DevExpress.XtraEditors.LabelControl lblContaTes;
        private DevExpress.XtraEditors.TextEdit txtContaTes;
        private DevExpress.XtraEditors.LabelControl lblDocAdiantamentoMovDes;
        private DevExpress.XtraEditors.TextEdit txtDocAdiantamentoMovDesp;
        private DevExpress.XtraEditors.LabelControl lblDocAdiantamentoContaTes;
        private DevExpress.XtraEditors.TextEdit txtDocAdiantamentoContaTes;
    }
}
