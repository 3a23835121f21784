// Stand-in for the ERP platform (StdPlatBS100: the public interface PSO with its conversions,
// dialogs, ribbon, main window and helpers; frmStdBaseForm) and the ERP's own edit controls
// (Primavera.Platform.Extensibility.Controls). Dialogs write to the console.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Net.Mail;
using System.Windows.Forms;
using ErpBS100;

namespace StdPlatBS100
{
    public class StdBSTipos
    {
        public enum IconId
        {
            PRI_Critico,
            PRI_Informativo,
            PRI_Erro,
            PRI_Exclama,
            PRI_Exclamacao,
            PRIError
        }
    }

    /// <summary>
    /// The platform's public interface (PSO).
    /// </summary>
    public class StdBSInterfPub
    {
        public StdBSUtils Utils { get; } = new StdBSUtils();
        public StdBSMensagensDialogos MensagensDialogos { get; } = new StdBSMensagensDialogos();
        public StdBSPainelNotificacoes PainelNotificacoes { get; } = new StdBSPainelNotificacoes();
        public StdBSMail Mail { get; } = new StdBSMail();
        public StdBSFuncoesGlobais FuncoesGlobais { get; } = new StdBSFuncoesGlobais();
        public StdBSPRibbon Ribbon { get; } = new StdBSPRibbon();
        public StdBSUtilAPIs UtilAPIs { get; } = new StdBSUtilAPIs();
        public StdBSSql Sql { get; } = new StdBSSql();
        public StdBSRegistryPrimavera RegistryPrimavera { get; } = new StdBSRegistryPrimavera();
    }

    /// <summary>
    /// The platform of an ERP business object (BSO.DSO.Plat).
    /// </summary>
    public class StdPlatBS : StdBSInterfPub
    {
        private readonly ErpBS bso;
        private Form janela;

        internal StdPlatBS(ErpBS bso)
        {
            this.bso = bso;
        }

        public StdBSInterfPub InterfacePublico => this;
        public StdBSBaseDados BaseDados { get; } = new StdBSBaseDados();

        /// <summary>
        /// The ERP main window: an MDI container whose tool strip shows the ribbon's buttons (made on first use).
        /// </summary>
        public Form mdiForm
        {
            get
            {
                if (janela == null || janela.IsDisposed)
                    janela = new StdMainForm(Ribbon, "ERP - " + bso.Contexto.CodEmp);
                return janela;
            }
        }
    }

    public class StdBSUtils
    {
        public string FStr(object Valor)
        {
            return Valor == null || Valor is DBNull ? "" : Convert.ToString(Valor);
        }

        /// <summary>
        /// true for true, a non-zero number, or text such as "1" or "true".
        /// </summary>
        public bool FBool(object Valor)
        {
            if (Valor == null || Valor is DBNull)
                return false;
            if (Valor is bool b)
                return b;
            if (Valor is string s)
                return double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out double n) ? n != 0 : bool.TryParse(s.Trim(), out b) && b;
            return Convert.ToDouble(Valor) != 0;
        }

        public int FInt(object Valor)
        {
            return (int)Math.Round(FDbl(Valor));
        }

        public double FDbl(object Valor)
        {
            if (Valor == null || Valor is DBNull)
                return 0;
            if (Valor is bool b)
                return b ? 1 : 0;
            if (Valor is string s)
                return double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out double n) || double.TryParse(s, out n) ? n : 0;
            return Convert.ToDouble(Valor);
        }

        /// <summary>
        /// A date from a DateTime or text (e.g. "2026-12-13 10:00"); without ComHora the time is dropped.
        /// Empty or unreadable -> default(DateTime).
        /// </summary>
        public DateTime FData(object Valor, bool ComHora = false)
        {
            DateTime data = default(DateTime);
            if (Valor is DateTime d)
                data = d;
            else if (Valor is string s && !DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out data))
                DateTime.TryParse(s, out data);
            return ComHora ? data : data.Date;
        }
    }

    public class StdBSMensagensDialogos
    {
        public void MostraAviso(string Mensagem, StdBSTipos.IconId Icone = StdBSTipos.IconId.PRI_Informativo, string Detalhe = "")
        {
            Console.WriteLine("[Aviso " + Icone + "] " + Mensagem + (string.IsNullOrEmpty(Detalhe) ? "" : " | " + Detalhe));
        }

        public void MostraErro(string Mensagem, StdBSTipos.IconId Icone = StdBSTipos.IconId.PRI_Critico, string Detalhe = "", string Erro = null, Exception Excepcao = null)
        {
            Console.WriteLine("[Erro " + Icone + "] " + Mensagem + (string.IsNullOrEmpty(Detalhe) ? "" : " | " + Detalhe)
                + (string.IsNullOrEmpty(Erro) ? "" : " | " + Erro) + (Excepcao == null ? "" : " | " + Excepcao));
        }

        /// <summary>
        /// Writes the question and answers yes.
        /// </summary>
        public bool MostraPerguntaSimples(string Mensagem)
        {
            // The ERP's own dialog waits for the user to pick yes or no and returns that choice.
            // Here every question gets true at once, so any code guarded by a confirmation always
            // runs.
            Console.WriteLine("[Pergunta] " + Mensagem + " -> Sim");
            return true;
        }

        /// <summary>
        /// Writes the prompt; the value is left as it is.
        /// </summary>
        public void MostraDialogoInput(ref string Valor, string Titulo, string Mensagem)
        {
            // The ERP shows an input box and writes what the user typed back into Valor. This stub
            // never assigns Valor, so the caller keeps whatever it passed in.
            Console.WriteLine("[Input] " + Titulo + ": " + Mensagem);
        }
    }

    public class StdBSPainelNotificacoes
    {
        public void MostraAlerta(string Titulo, string Mensagem, bool Fixo)
        {
            Console.WriteLine("[Alerta] " + Titulo + ": " + Mensagem);
        }
    }

    public class StdBSMail
    {
        /// <summary>
        /// The platform's own sender address (none configured unless set).
        /// </summary>
        public string EnderecoLocal { get; set; } = "";
    }

    public class StdBSFuncoesGlobais
    {
        public bool ValidaEmail(string Email)
        {
            try
            {
                return new MailAddress(Email).Address == Email.Trim();
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }

    public class StdBSUtilAPIs
    {
        public string DaNomeComputador()
        {
            return Environment.MachineName;
        }
    }

    public class StdBSSql
    {
        /// <summary>
        /// A date as an SQL literal: 'yyyy-MM-dd HH:mm:ss'.
        /// </summary>
        public string ConverteDataSQL(DateTime Data)
        {
            return "'" + Data.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
        }
    }

    public class StdBSRegistryPrimavera
    {
        /// <summary>
        /// The ERP's install folder: here the running program's folder.
        /// </summary>
        public string DaPercursoAPL => AppDomain.CurrentDomain.BaseDirectory;
    }

    public class StdBSBaseDados
    {
        /// <summary>
        /// SQL Server-style connection string of the company database's server (Initial Catalog = the bare company code).
        /// </summary>
        public string DaConnectionStringNET(string Empresa, string Instancia)
        {
            // Instancia is ignored here, and the server always comes from ErpDb. The ERP instead
            // picks the server of the named instance.
            return "Data Source=" + ErpDb.Host + "," + ErpDb.Port + ";Initial Catalog=" + Empresa + ";User ID=" + ErpDb.User + ";Password=" + ErpDb.Password;
        }

        public string DaNomeBDdoPRIEMPRE()
        {
            return "PRIEMPRE";
        }
    }

    public class StdBSPRibbonItem
    {
        public string TabId { get; set; }
        public string GroupId { get; set; }
        public string Id { get; set; }
        public string Caption { get; set; }
        public int Ordem { get; set; }
        public Image Imagem { get; set; }
    }

    /// <summary>
    /// Keeps the tabs, groups and buttons created (one per Id, the latest wins); Clica raises Executa.
    /// </summary>
    public class StdBSPRibbon
    {
        public event Action<string, string> Executa;
        internal event Action Alterado;

        public List<StdBSPRibbonItem> Tabs { get; } = new List<StdBSPRibbonItem>();
        public List<StdBSPRibbonItem> Groups { get; } = new List<StdBSPRibbonItem>();
        public List<StdBSPRibbonItem> Buttons { get; } = new List<StdBSPRibbonItem>();

        public void CriaRibbonTab(string Caption, string Id, int Ordem)
        {
            Guarda(Tabs, new StdBSPRibbonItem { Id = Id, Caption = Caption, Ordem = Ordem });
        }

        public void CriaRibbonGroup(string TabId, string Caption, string Id)
        {
            Guarda(Groups, new StdBSPRibbonItem { TabId = TabId, Id = Id, Caption = Caption });
        }

        public void CriaRibbonButton(string TabId, string GroupId, string Id, string Caption, bool Grande, Image Imagem, int Ordem)
        {
            Guarda(Buttons, new StdBSPRibbonItem { TabId = TabId, GroupId = GroupId, Id = Id, Caption = Caption, Imagem = Imagem, Ordem = Ordem });
        }

        /// <summary>
        /// The user clicks the command: raises Executa(Id, Id).
        /// </summary>
        public void Clica(string Id)
        {
            Executa?.Invoke(Id, Id);
        }

        private void Guarda(List<StdBSPRibbonItem> lista, StdBSPRibbonItem item)
        {
            lista.RemoveAll(i => i.Id == item.Id);
            lista.Add(item);
            Alterado?.Invoke();
        }
    }

    internal class StdMainForm : Form
    {
        private readonly ToolStrip barra = new ToolStrip();
        private readonly StdBSPRibbon ribbon;

        public StdMainForm(StdBSPRibbon ribbon, string titulo)
        {
            this.ribbon = ribbon;
            IsMdiContainer = true;
            Text = titulo;
            Size = new Size(1024, 700);
            Controls.Add(barra);
            ribbon.Alterado += Reconstroi;
            Reconstroi();
        }

        private void Reconstroi()
        {
            barra.Items.Clear();
            foreach (StdBSPRibbonItem botao in ribbon.Buttons)
            {
                string id = botao.Id;
                barra.Items.Add(new ToolStripButton(botao.Caption, botao.Imagem, (s, e) => ribbon.Clica(id)) { Name = id, TextImageRelation = TextImageRelation.ImageAboveText });
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            ribbon.Alterado -= Reconstroi;
            base.OnFormClosed(e);
        }
    }

    public class FormIconOptions
    {
        public Image Image { get; set; }
    }

    /// <summary>
    /// The ERP's base form for extension screens.
    /// </summary>
    public class frmStdBaseForm : Form
    {
        public FormIconOptions IconOptions { get; } = new FormIconOptions();
    }
}

namespace Primavera.Platform.Extensibility.Controls
{
    public class PriTextEdit : TextBox, ISupportInitialize
    {
        public string EditValue
        {
            get { return Text; }
            set { Text = value ?? ""; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class PriCheckEdit : CheckBox, ISupportInitialize
    {
        public object EditValue
        {
            get { return Checked; }
            set { Checked = new StdPlatBS100.StdBSUtils().FBool(value); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
