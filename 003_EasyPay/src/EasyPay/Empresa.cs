/*
 * Hooks the host platform's company-open and menu-creation events to wire up the EasyPay add-in.
 * After the menus are built, it shares BSO with Engine. It then either runs a headless payment
 * status check and ends the process, when the command line asks for that, or builds the ribbon
 * tab, group and buttons and brings the database schema up to date. Ribbon clicks come back
 * through RibbonEvents_Executa, which opens the configuration or document explorer forms as MDI
 * children. Schema steps are keyed on the stored VersaoBD value, so each step runs once, in
 * sequence, starting from whatever version is stored.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using Primavera.Extensibility.Base;
using StdPlatBS100;
using DevExpress.Xpo;
using Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs;
using Primavera.Extensibility.Platform;
using System.Drawing;
using Primavera.Extensibility.Platform.Services;
using StdBE100;
using System.Data.SqlClient;
using static EasyPay.EasyPayProxy;
using EasyPay.Entities;

namespace EasyPay
{
    public class Empresa : Plataforma
    {
        #region Evento Antes de Abrir a Empresa

        /// <summary>
        /// Evento executado antes da Empresa abrir;
        /// </summary>
        public override void AntesDeAbrirEmpresa(ref bool Cancel, ExtensibilityEventArgs e)
        {
            base.AntesDeAbrirEmpresa(ref Cancel, e);
        }

        #endregion Evento Antes de Abrir a Empresa

        #region Evento Depois de Abrir a Empresa

        /// <summary>
        /// Evento executado depois da Empresa abrir;
        /// </summary>
        public override void DepoisDeAbrirEmpresa(ExtensibilityEventArgs e)
        {
            base.DepoisDeAbrirEmpresa(e);
            // Engine.BSO is refreshed on every company open, and LimparCache then discards the
            // stored Engine._Session value.
            Engine.BSO = BSO;

            LimparCache();
        }

        void LimparCache()
        {
            Engine._Session = null;
        }

        #endregion Evento Depois de Abrir a Empresa

        #region Evento Depois de Criar os Menus

        /// <summary>
        /// Evento executado depois dos Menus serem criados;
        /// </summary>
        public override void DepoisDeCriarMenus(ExtensibilityEventArgs e)
        {
            base.DepoisDeCriarMenus(e);
            // Engine.BSO is assigned before anything below reads Engine.Session or calls
            // EasyPayFunctions.
            Engine.BSO = BSO;

            string command = Environment.CommandLine;

            if (!string.IsNullOrEmpty(command))
            {
                // Upper-casing makes the switch match regardless of case, so feature=vsPayments
                // also matches.
                command = command.ToUpper();
                // Headless mode applies the stored log setting, validates payment statuses, then
                // ends the process with exit code 0, so the ribbon is not registered in that run.
                if (command.Contains("FEATURE=VSPAYMENTS"))
                {
                    var config = Engine.Session.Query<Entities.EasyPay>().FirstOrDefault();
                    // With no configuration row yet, Utils.Logger.Ativo keeps whatever value it
                    // already had.
                    if(config != null)
                    {
                        Utils.Logger.Ativo = config.LogAtivo;
                    }

                    EasyPayFunctions.ValidateStatusPayments();

                    Environment.Exit(0);
                }
            }

            RegisterAddin();
        }

        [NonPersistent]
        private bool isElevated
        {
            get
            {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
                }
            }
        }

        /// <summary>
        /// Holds the ribbon object after the first RegisterAddin call and also acts as the flag
        /// that the click handler is already wired.
        /// </summary>
        private StdBSPRibbon RibbonEvents;

        public void RegisterAddin()
        {
            if (RibbonEvents == null)
            {
                RibbonEvents = PSO.Ribbon;

                // Removing before adding keeps a single subscription of RibbonEvents_Executa even
                // if this block runs again.
                RibbonEvents.Executa -= RibbonEvents_Executa;
                RibbonEvents.Executa += RibbonEvents_Executa;
            }

            // create EasyPay ribbon tab
            this.RibbonEvents.CriaRibbonTab("EasyPay", "EASYPAY", 10);
            // create Easypay ribbon group
            this.RibbonEvents.CriaRibbonGroup("EASYPAY", "EasyPay", "EASYPAY_Group");

            // The configuration button only appears for platform administrator users; the document
            // explorer button is created for everyone.
            if (BSO.Contexto.ObjUtilizador.Administrador)
            {
                CriaButton("EASYPAY_Config", "Configurações", GetImage("Configurations.bmp"));
            }

            CriaButton("PAYGD_DocumentExplorer", "Explorador de Documentos", GetImage("Document_Explorer.bmp"));

            // The schema upgrade runs on every ribbon registration; the VersaoBD checks make it do
            // nothing once version 4 is stored.
            ValidaAtualizacaoBD();
        }

        void ValidaAtualizacaoBD()
        {
            var parameters = Engine.Session.Query<Entities.EasyPay>().FirstOrDefault();
            // On first run, creates the configuration row with default email texts, VersaoBD 0 and
            // one ModosPagamento per PaymentMethod value; the row is first saved by the version 0
            // step below.
            if (parameters == null)
            {
                parameters = new Entities.EasyPay(Engine.Session);
                parameters.VersaoBD = 0;
                parameters.EmailDD_Assunto = "EasyPay - Débito Direto";
                // The {account_holder} and {reference_adc} tokens are stored as literal text in
                // the message template.
                parameters.EmailDD_Msg = "Mensagem - Débito Direto" + Environment.NewLine + Environment.NewLine +
                                         "account_holder: {account_holder}" + Environment.NewLine +
                                         "reference_adc: {reference_adc}";
                parameters.DocAdiantamentoIva = "00";
                
                //cria os modos de pagamentos disponíveis
                foreach (var item in Enum.GetValues(typeof(PaymentMethod)))
                {
                    parameters.CollModosPagamentos.Add(new Entities.ModosPagamento(Engine.Session) { EasyPayMethod = item.ToString() });
                }
            }


            // These are sequential if blocks, not else-if, so a row at version 0 runs steps 0, 1,
            // 2 and 3 in one call and saves after each step; if a step fails, the last completed
            // version stays stored and the remaining steps run on the next call.
            if (parameters.VersaoBD == 0)
            {
                var totalDocCabec = Engine.Session.Query<Entities.CabecDoc>().Count();
                var totalDocDocs = Engine.Session.Query<Entities.DocumentosVenda>().Count();
                var totalDocPags = Engine.Session.Query<Entities.Pagamentos>().Count();
                // The creation script runs only when the sys.objects lookup for the stored
                // procedure converts to 0.
                if (Engine.PSO.Utils.FInt(Pri.ExecuteQueryReturnScalar("SELECT 1 FROM sys.objects WHERE type='P' AND name='USP_PLT_CREATE_CDU'")) ==
                        0)
                {
                    Pri.ExecutaScript("8001-USP_PLT_CREATE_CDU.sql");
                }

                Pri.CriaCDU("Clientes", "CDU_EasyPay_MB", "bit", 1, "");
                Pri.CriaCDU("Clientes", "CDU_EasyPay_VI", "bit", 1, "");
                
                Pri.CriaCDU("Clientes", "CDU_EasyPay_PbLink", "bit", 1, "");
                Pri.CriaCDU("Clientes", "CDU_EasyPayEmail", "nvarchar(320)", 1, "");
                Pri.CriaCDU("Clientes", "CDU_EasyPayTelefone", "nvarchar(20)", 1, "");
                Pri.CriaCDU("Clientes", "CDU_EasyPay_DD", "bit", 1, "");
                Pri.CriaCDU("Clientes", "CDU_EasyPayIBAN", "nvarchar(100)", 1, "");
                Pri.CriaCDU("Clientes", "CDU_EasyPayVIBAN", "nvarchar(100)", 1, "");
                Pri.CriaCDU("Clientes", "CDU_EasyPay_PbLinkMethods", "nvarchar(200)", 1, "");
                Pri.CriaCDU("Clientes", "CDU_EasyPayDDID", "nvarchar(40)", 1, "");
                Pri.CriaCDU("Clientes", "CDU_EasyPayDDBillingEntity", "nvarchar(100)", 1, "");
                Pri.CriaCDU("Clientes", "CDU_EasyPayDDReferenceAdc", "nvarchar(100)", 1, "");
                Pri.CriaCDU("Clientes", "CDU_EasypayIBANID", "nvarchar(40)", 1, "");

                Pri.CriaCDU("Pendentes", "CDU_EasyPayPaymentID", "nvarchar(40)", 1, "");
                Pri.CriaCDU("Historico", "CDU_EasyPayPaymentID", "nvarchar(40)", 1, "");

                parameters.VersaoBD = 1;
                parameters.Save();

            }

            if (parameters.VersaoBD == 1)
            {
                Pri.CriaCDU("Clientes", "CDU_EasyPay_MBType", "int", 1, "");
                Pri.CriaCDU("Clientes", "CDU_EasyPay_MBFreqOn", "bit", 1, "");
                Pri.CriaCDU("Clientes", "CDU_EasyPay_MBFreqEnt", "nvarchar(100)", 1, "");
                Pri.CriaCDU("Clientes", "CDU_EasyPay_MBFreqRef", "nvarchar(100)", 1, "");


                parameters.VersaoBD = 2;
                parameters.Save();
            }

            if(parameters.VersaoBD == 2)
            {
                Pri.CriaCDU_StdCamposVar("CabecDoc", "CDU_EasypayStatus", "nvarchar(10)", 0, "");

                parameters.VersaoBD = 3;
                parameters.Save();

                var totalDocCab = Engine.Session.Query<Clientes>().Count();
                var totalDocs = Engine.Session.Query<CabecDoc>().Count();
            }

            if(parameters.VersaoBD == 3)
            {
                Pri.CriaCDU_StdCamposVar("DocumentosVenda", "CDU_ContaTes", "nvarchar(50)", 0, "");
                Pri.CriaCDU_StdCamposVar("DocumentosVenda", "CDU_MovDespesas", "nvarchar(50)", 0, "");

                parameters.VersaoBD = 4;
                parameters.Save();
            }

            // Applied on every call, so the logger follows the stored LogAtivo flag even when no
            // upgrade step ran.
            Utils.Logger.Ativo = parameters.LogAtivo;
        }

        /// <summary>
        /// Adds a button to the EasyPay group; any exception from the ribbon call is caught here,
        /// so one failed button does not stop the others from being created.
        /// </summary>
        void CriaButton(string Nome, string Descricao, Image Imagem)
        {
            try
            {
                PSO.Ribbon.CriaRibbonButton("EASYPAY", "EASYPAY_Group", Nome, Descricao, true, Imagem, 0);
            }
            catch
            {

            }
        }


        void RibbonEvents_Executa(string Id, string Comando)
        {
            try
            {
                // EASYPAY_Setup reruns RegisterAddin, the other two ids open a form, and any other
                // id is ignored.
                if (Id == "EASYPAY_Setup" || Id == "EASYPAY_Config" || Id == "PAYGD_DocumentExplorer")
                {
                    if (Id == "EASYPAY_Setup")
                    {
                        RegisterAddin();
                    }
                    else
                    {
                        System.Windows.Forms.Form child = null;
                        if (Id == "EASYPAY_Config")
                            child = new UI.Configurations(this.isElevated);                        
                        if (Id == "PAYGD_DocumentExplorer")
                            child = new UI.DocumentExplorer();

                        if (child != null)
                        {
                            // Forms open as MDI children of the platform main window and are shown
                            // without blocking.
                            child.MdiParent = (System.Windows.Forms.Form)BSO.DSO.Plat.mdiForm;
                            child.Show();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening a form is shown to the user instead of propagating
                // back into the ribbon.
                this.PSO.MensagensDialogos.MostraErro("Erro ao abrir a opção.", StdPlatBS100.StdBSTipos.IconId.PRI_Critico, ex.Message, null);
            }




        }

        /// <summary>
        /// Matches by substring, so the first embedded resource whose name contains ImageName is
        /// used; if none matches or loading throws, null is passed on to CriaButton.
        /// </summary>
        Image GetImage(string ImageName)
        {
            try
            {
                Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
                string file = thisExe.GetManifestResourceNames().FirstOrDefault(x => x.Contains(ImageName));
                return Image.FromStream(thisExe.GetManifestResourceStream(file));
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Installs a one-shot AssemblyResolve handler that, when a load for shortName fails, loads
        /// it again with targetVersion, the given public key token and invariant culture.
        /// </summary>
        public static void RedirectAssembly(string shortName, Version targetVersion, string publicKeyToken)
        {
            ResolveEventHandler handler = null;

            handler = (sender, args) =>
            {
                // Use latest strong name & version when trying to load SDK assemblies
                var requestedAssembly = new AssemblyName(args.Name);
                // Requests for any other assembly are left unresolved by this handler.
                if (requestedAssembly.Name != shortName)
                {
                    return null;
                }

                requestedAssembly.Version = targetVersion;
                // The name "x, PublicKeyToken=..." is parsed only to turn the hex token string
                // into bytes.
                requestedAssembly.SetPublicKeyToken(new AssemblyName("x, PublicKeyToken=" + publicKeyToken).GetPublicKeyToken());
                requestedAssembly.CultureInfo = System.Globalization.CultureInfo.InvariantCulture;

                // Unsubscribing before Assembly.Load stops the handler from re-entering itself if
                // that load also fails, and limits it to a single use.
                AppDomain.CurrentDomain.AssemblyResolve -= handler;

                return Assembly.Load(requestedAssembly);
            };

            AppDomain.CurrentDomain.AssemblyResolve += handler;
        }




        #endregion Evento Depois de Criar os Menus

    }
}
