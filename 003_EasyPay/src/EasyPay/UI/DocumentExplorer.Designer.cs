namespace EasyPay.UI
{
    partial class DocumentExplorer
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barMenuManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.bbiSearch = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExit = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.cmbTipoDoc = new DevExpress.XtraEditors.LookUpEdit();
            this.txtSerie = new DevExpress.XtraEditors.TextEdit();
            this.numNumDoc = new DevExpress.XtraEditors.SpinEdit();
            this.cmbEntidade = new DevExpress.XtraEditors.LookUpEdit();
            this.txtDataInicio = new DevExpress.XtraEditors.TextEdit();
            this.txtDataFim = new DevExpress.XtraEditors.TextEdit();
            this.cmbEstado = new DevExpress.XtraEditors.LookUpEdit();
            this.lblTipoDoc = new DevExpress.XtraEditors.LabelControl();
            this.lblSerie = new DevExpress.XtraEditors.LabelControl();
            this.lblNumDoc = new DevExpress.XtraEditors.LabelControl();
            this.lblEntidade = new DevExpress.XtraEditors.LabelControl();
            this.lblDataInicio = new DevExpress.XtraEditors.LabelControl();
            this.lblDataFim = new DevExpress.XtraEditors.LabelControl();
            this.lblEstado = new DevExpress.XtraEditors.LabelControl();
            this.chkMB = new DevExpress.XtraEditors.CheckEdit();
            this.chkVI = new DevExpress.XtraEditors.CheckEdit();
            this.chkLink = new DevExpress.XtraEditors.CheckEdit();
            this.chkDD = new DevExpress.XtraEditors.CheckEdit();
            this.grdDocumentos = new DevExpress.XtraGrid.GridControl();
            this.gvDocumentos = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTipoDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSerie = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNumDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colData = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCliente = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNome = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEstado = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEntity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReference = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIBAN = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDocLiq = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.barMenuManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDocumentos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDocumentos)).BeginInit();
            this.SuspendLayout();
            // 
            // barMenuManager
            // 
            this.barMenuManager.AllowCustomization = false;
            this.barMenuManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barMenuManager.DockControls.Add(this.barDockControl1);
            this.barMenuManager.DockControls.Add(this.barDockControl2);
            this.barMenuManager.DockControls.Add(this.barDockControl3);
            this.barMenuManager.DockControls.Add(this.barDockControl4);
            this.barMenuManager.Form = this;
            this.barMenuManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiSearch,
            this.bbiExit});
            this.barMenuManager.MaxItemId = 2;
            // 
            // bar1
            // 
            this.bar1.BarName = "TopToolBar";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiSearch),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExit)});
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "TopToolBar";
            // 
            // bbiSearch
            // 
            this.bbiSearch.Caption = "Pesquisar";
            this.bbiSearch.Id = 0;
            this.bbiSearch.Name = "bbiSearch";
            this.bbiSearch.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.bbiSearch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSearch_ItemClick);
            // 
            // bbiExit
            // 
            this.bbiExit.Caption = "Sair";
            this.bbiExit.Id = 1;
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
            this.barDockControl1.Size = new System.Drawing.Size(900, 24);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 500);
            this.barDockControl2.Manager = this.barMenuManager;
            this.barDockControl2.Size = new System.Drawing.Size(900, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 24);
            this.barDockControl3.Manager = this.barMenuManager;
            this.barDockControl3.Size = new System.Drawing.Size(0, 476);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(900, 24);
            this.barDockControl4.Manager = this.barMenuManager;
            this.barDockControl4.Size = new System.Drawing.Size(0, 476);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.lblTipoDoc);
            this.groupControl1.Controls.Add(this.lblSerie);
            this.groupControl1.Controls.Add(this.lblNumDoc);
            this.groupControl1.Controls.Add(this.lblEntidade);
            this.groupControl1.Controls.Add(this.lblDataInicio);
            this.groupControl1.Controls.Add(this.lblDataFim);
            this.groupControl1.Controls.Add(this.lblEstado);
            this.groupControl1.Controls.Add(this.cmbTipoDoc);
            this.groupControl1.Controls.Add(this.txtSerie);
            this.groupControl1.Controls.Add(this.numNumDoc);
            this.groupControl1.Controls.Add(this.cmbEntidade);
            this.groupControl1.Controls.Add(this.txtDataInicio);
            this.groupControl1.Controls.Add(this.txtDataFim);
            this.groupControl1.Controls.Add(this.cmbEstado);
            this.groupControl1.Controls.Add(this.chkMB);
            this.groupControl1.Controls.Add(this.chkVI);
            this.groupControl1.Controls.Add(this.chkLink);
            this.groupControl1.Controls.Add(this.chkDD);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Location = new System.Drawing.Point(0, 24);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(900, 116);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "Filtros";
            // 
            // lblTipoDoc
            // 
            this.lblTipoDoc.Location = new System.Drawing.Point(12, 30);
            this.lblTipoDoc.Name = "lblTipoDoc";
            this.lblTipoDoc.Text = "Documento";
            // 
            // lblSerie
            // 
            this.lblSerie.Location = new System.Drawing.Point(200, 30);
            this.lblSerie.Name = "lblSerie";
            this.lblSerie.Text = "Série";
            // 
            // lblNumDoc
            // 
            this.lblNumDoc.Location = new System.Drawing.Point(330, 30);
            this.lblNumDoc.Name = "lblNumDoc";
            this.lblNumDoc.Text = "Número";
            // 
            // lblEntidade
            // 
            this.lblEntidade.Location = new System.Drawing.Point(470, 30);
            this.lblEntidade.Name = "lblEntidade";
            this.lblEntidade.Text = "Cliente";
            // 
            // lblDataInicio
            // 
            this.lblDataInicio.Location = new System.Drawing.Point(12, 58);
            this.lblDataInicio.Name = "lblDataInicio";
            this.lblDataInicio.Text = "Data de";
            // 
            // lblDataFim
            // 
            this.lblDataFim.Location = new System.Drawing.Point(200, 58);
            this.lblDataFim.Name = "lblDataFim";
            this.lblDataFim.Text = "Data até";
            // 
            // lblEstado
            // 
            this.lblEstado.Location = new System.Drawing.Point(470, 58);
            this.lblEstado.Name = "lblEstado";
            this.lblEstado.Text = "Estado";
            // 
            // cmbTipoDoc
            // 
            this.cmbTipoDoc.Location = new System.Drawing.Point(80, 27);
            this.cmbTipoDoc.MenuManager = this.barMenuManager;
            this.cmbTipoDoc.Name = "cmbTipoDoc";
            this.cmbTipoDoc.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cmbTipoDoc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbTipoDoc.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Documento", "Documento"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Descricao", "Descrição")});
            this.cmbTipoDoc.Properties.DisplayMember = "Documento";
            this.cmbTipoDoc.Properties.NullText = "";
            this.cmbTipoDoc.Properties.ValueMember = "Documento";
            this.cmbTipoDoc.Size = new System.Drawing.Size(100, 20);
            // 
            // txtSerie
            // 
            this.txtSerie.Location = new System.Drawing.Point(250, 27);
            this.txtSerie.MenuManager = this.barMenuManager;
            this.txtSerie.Name = "txtSerie";
            this.txtSerie.Size = new System.Drawing.Size(60, 20);
            // 
            // numNumDoc
            // 
            this.numNumDoc.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numNumDoc.Location = new System.Drawing.Point(390, 27);
            this.numNumDoc.MenuManager = this.barMenuManager;
            this.numNumDoc.Name = "numNumDoc";
            this.numNumDoc.Size = new System.Drawing.Size(60, 20);
            // 
            // cmbEntidade
            // 
            this.cmbEntidade.Location = new System.Drawing.Point(530, 27);
            this.cmbEntidade.MenuManager = this.barMenuManager;
            this.cmbEntidade.Name = "cmbEntidade";
            this.cmbEntidade.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cmbEntidade.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbEntidade.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Entidade", "Cliente"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nome", "Nome")});
            this.cmbEntidade.Properties.DisplayMember = "Entidade";
            this.cmbEntidade.Properties.NullText = "";
            this.cmbEntidade.Properties.ValueMember = "Entidade";
            this.cmbEntidade.Size = new System.Drawing.Size(150, 20);
            // 
            // txtDataInicio
            // 
            this.txtDataInicio.Location = new System.Drawing.Point(80, 55);
            this.txtDataInicio.MenuManager = this.barMenuManager;
            this.txtDataInicio.Name = "txtDataInicio";
            this.txtDataInicio.Size = new System.Drawing.Size(100, 20);
            // 
            // txtDataFim
            // 
            this.txtDataFim.Location = new System.Drawing.Point(250, 55);
            this.txtDataFim.MenuManager = this.barMenuManager;
            this.txtDataFim.Name = "txtDataFim";
            this.txtDataFim.Size = new System.Drawing.Size(100, 20);
            // 
            // cmbEstado
            // 
            this.cmbEstado.Location = new System.Drawing.Point(530, 55);
            this.cmbEstado.MenuManager = this.barMenuManager;
            this.cmbEstado.Name = "cmbEstado";
            this.cmbEstado.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cmbEstado.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbEstado.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Descricao", "Estado")});
            this.cmbEstado.Properties.DisplayMember = "Descricao";
            this.cmbEstado.Properties.NullText = "";
            this.cmbEstado.Properties.ValueMember = "Estado";
            this.cmbEstado.Size = new System.Drawing.Size(150, 20);
            // 
            // chkMB
            // 
            this.chkMB.Location = new System.Drawing.Point(12, 85);
            this.chkMB.MenuManager = this.barMenuManager;
            this.chkMB.Name = "chkMB";
            this.chkMB.Properties.Caption = "MB";
            this.chkMB.Size = new System.Drawing.Size(60, 20);
            // 
            // chkVI
            // 
            this.chkVI.Location = new System.Drawing.Point(80, 85);
            this.chkVI.MenuManager = this.barMenuManager;
            this.chkVI.Name = "chkVI";
            this.chkVI.Properties.Caption = "VI";
            this.chkVI.Size = new System.Drawing.Size(60, 20);
            // 
            // chkLink
            // 
            this.chkLink.Location = new System.Drawing.Point(148, 85);
            this.chkLink.MenuManager = this.barMenuManager;
            this.chkLink.Name = "chkLink";
            this.chkLink.Properties.Caption = "Link";
            this.chkLink.Size = new System.Drawing.Size(60, 20);
            // 
            // chkDD
            // 
            this.chkDD.Location = new System.Drawing.Point(216, 85);
            this.chkDD.MenuManager = this.barMenuManager;
            this.chkDD.Name = "chkDD";
            this.chkDD.Properties.Caption = "DD";
            this.chkDD.Size = new System.Drawing.Size(60, 20);
            // 
            // grdDocumentos
            // 
            this.grdDocumentos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDocumentos.Location = new System.Drawing.Point(0, 140);
            this.grdDocumentos.MainView = this.gvDocumentos;
            this.grdDocumentos.Name = "grdDocumentos";
            this.grdDocumentos.Size = new System.Drawing.Size(900, 360);
            this.grdDocumentos.TabIndex = 1;
            this.grdDocumentos.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDocumentos});
            // 
            // gvDocumentos
            // 
            this.gvDocumentos.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTipoDoc,
            this.colSerie,
            this.colNumDoc,
            this.colData,
            this.colCliente,
            this.colNome,
            this.colTotal,
            this.colEstado,
            this.colEntity,
            this.colReference,
            this.colIBAN,
            this.colDocLiq});
            this.gvDocumentos.GridControl = this.grdDocumentos;
            this.gvDocumentos.Name = "gvDocumentos";
            // 
            // colTipoDoc
            // 
            this.colTipoDoc.Caption = "Documento";
            this.colTipoDoc.FieldName = "TipoDoc";
            this.colTipoDoc.Name = "colTipoDoc";
            this.colTipoDoc.OptionsColumn.AllowEdit = false;
            this.colTipoDoc.Visible = true;
            this.colTipoDoc.VisibleIndex = 0;
            // 
            // colSerie
            // 
            this.colSerie.Caption = "Série";
            this.colSerie.FieldName = "Serie";
            this.colSerie.Name = "colSerie";
            this.colSerie.OptionsColumn.AllowEdit = false;
            this.colSerie.Visible = true;
            this.colSerie.VisibleIndex = 1;
            // 
            // colNumDoc
            // 
            this.colNumDoc.Caption = "Número";
            this.colNumDoc.FieldName = "NumDoc";
            this.colNumDoc.Name = "colNumDoc";
            this.colNumDoc.OptionsColumn.AllowEdit = false;
            this.colNumDoc.Visible = true;
            this.colNumDoc.VisibleIndex = 2;
            // 
            // colData
            // 
            this.colData.Caption = "Data";
            this.colData.FieldName = "Data";
            this.colData.Name = "colData";
            this.colData.OptionsColumn.AllowEdit = false;
            this.colData.Visible = true;
            this.colData.VisibleIndex = 3;
            // 
            // colCliente
            // 
            this.colCliente.Caption = "Cliente";
            this.colCliente.FieldName = "Cliente";
            this.colCliente.Name = "colCliente";
            this.colCliente.OptionsColumn.AllowEdit = false;
            this.colCliente.Visible = true;
            this.colCliente.VisibleIndex = 4;
            // 
            // colNome
            // 
            this.colNome.Caption = "Nome";
            this.colNome.FieldName = "Nome";
            this.colNome.Name = "colNome";
            this.colNome.OptionsColumn.AllowEdit = false;
            this.colNome.Visible = true;
            this.colNome.VisibleIndex = 5;
            // 
            // colTotal
            // 
            this.colTotal.Caption = "Total";
            this.colTotal.FieldName = "TotalDocumento";
            this.colTotal.Name = "colTotal";
            this.colTotal.OptionsColumn.AllowEdit = false;
            this.colTotal.Visible = true;
            this.colTotal.VisibleIndex = 6;
            // 
            // colEstado
            // 
            this.colEstado.Caption = "Estado";
            this.colEstado.FieldName = "Status";
            this.colEstado.Name = "colEstado";
            this.colEstado.OptionsColumn.AllowEdit = false;
            this.colEstado.Visible = true;
            this.colEstado.VisibleIndex = 7;
            // 
            // colEntity
            // 
            this.colEntity.Caption = "Entidade MB";
            this.colEntity.FieldName = "Entity";
            this.colEntity.Name = "colEntity";
            this.colEntity.OptionsColumn.AllowEdit = false;
            this.colEntity.Visible = true;
            this.colEntity.VisibleIndex = 8;
            // 
            // colReference
            // 
            this.colReference.Caption = "Referência MB";
            this.colReference.FieldName = "Reference";
            this.colReference.Name = "colReference";
            this.colReference.OptionsColumn.AllowEdit = false;
            this.colReference.Visible = true;
            this.colReference.VisibleIndex = 9;
            // 
            // colIBAN
            // 
            this.colIBAN.Caption = "IBAN";
            this.colIBAN.FieldName = "IBAN";
            this.colIBAN.Name = "colIBAN";
            this.colIBAN.OptionsColumn.AllowEdit = false;
            this.colIBAN.Visible = true;
            this.colIBAN.VisibleIndex = 10;
            // 
            // colDocLiq
            // 
            this.colDocLiq.Caption = "Liquidação";
            this.colDocLiq.FieldName = "DocLiq";
            this.colDocLiq.Name = "colDocLiq";
            this.colDocLiq.OptionsColumn.AllowEdit = false;
            this.colDocLiq.Visible = true;
            this.colDocLiq.VisibleIndex = 11;
            // 
            // DocumentExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.grdDocumentos);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Name = "DocumentExplorer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Easypay - Explorador de Documentos";
            ((System.ComponentModel.ISupportInitialize)(this.barMenuManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDocumentos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDocumentos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private DevExpress.XtraBars.BarManager barMenuManager;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem bbiSearch;
        private DevExpress.XtraBars.BarButtonItem bbiExit;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LookUpEdit cmbTipoDoc;
        private DevExpress.XtraEditors.TextEdit txtSerie;
        private DevExpress.XtraEditors.SpinEdit numNumDoc;
        private DevExpress.XtraEditors.LookUpEdit cmbEntidade;
        private DevExpress.XtraEditors.TextEdit txtDataInicio;
        private DevExpress.XtraEditors.TextEdit txtDataFim;
        private DevExpress.XtraEditors.LookUpEdit cmbEstado;
        private DevExpress.XtraEditors.LabelControl lblTipoDoc;
        private DevExpress.XtraEditors.LabelControl lblSerie;
        private DevExpress.XtraEditors.LabelControl lblNumDoc;
        private DevExpress.XtraEditors.LabelControl lblEntidade;
        private DevExpress.XtraEditors.LabelControl lblDataInicio;
        private DevExpress.XtraEditors.LabelControl lblDataFim;
        private DevExpress.XtraEditors.LabelControl lblEstado;
        private DevExpress.XtraEditors.CheckEdit chkMB;
        private DevExpress.XtraEditors.CheckEdit chkVI;
        private DevExpress.XtraEditors.CheckEdit chkLink;
        private DevExpress.XtraEditors.CheckEdit chkDD;
        private DevExpress.XtraGrid.GridControl grdDocumentos;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDocumentos;
        private DevExpress.XtraGrid.Columns.GridColumn colTipoDoc;
        private DevExpress.XtraGrid.Columns.GridColumn colSerie;
        private DevExpress.XtraGrid.Columns.GridColumn colNumDoc;
        private DevExpress.XtraGrid.Columns.GridColumn colData;
        private DevExpress.XtraGrid.Columns.GridColumn colCliente;
        private DevExpress.XtraGrid.Columns.GridColumn colNome;
        private DevExpress.XtraGrid.Columns.GridColumn colTotal;
        private DevExpress.XtraGrid.Columns.GridColumn colEstado;
        private DevExpress.XtraGrid.Columns.GridColumn colEntity;
        private DevExpress.XtraGrid.Columns.GridColumn colReference;
        private DevExpress.XtraGrid.Columns.GridColumn colIBAN;
        private DevExpress.XtraGrid.Columns.GridColumn colDocLiq;
    }
}
