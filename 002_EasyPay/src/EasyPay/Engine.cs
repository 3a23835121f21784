/*
 * Hooks the EasyPay add-in into the ERP platform and holds the static state the rest of the add-in
 * uses. That state is the ERP business object BSO, the platform interface PSO derived from it, and
 * a lazily created XPO Session on the company database. After menus are built, it runs the payment
 * check headless and exits when the process command line asks for it. Otherwise it adds the
 * ribbon, brings the database up to the current schema version and dispatches ribbon clicks to
 * forms. RedirectAssembly is a standalone helper for redirecting one assembly load.
 */
using System;
using Primavera;
using System.Drawing;
using System.Linq;
using StdBE100;
using StdPlatBS100;
using ErpBS100;
using EasyPay.Utils;
using System.Reflection;
using Newtonsoft.Json;
using Microsoft.Win32.TaskScheduler;
using System.Security.Principal;
using System.Windows.Forms;
using SLIM.Utils;
using DevExpress.Xpo;
using System.Data.SqlClient;
using EasyPay.UI;

namespace EasyPay
{
	public class Engine : Primavera.Extensibility.Platform.Services.Plataforma
	{
		internal static class Constants
		{
			internal const string cIDTAB = "EASYPAY";
			internal const string cIDGROUP = "EASYPAY_Group";
			internal const string Btn_Configuracao = "EASYPAY_Config";
			internal const string Btn_Setup = "EASYPAY_Setup";
            internal const string Btn_DocumentExplorer = "PAYGD_DocumentExplorer";
            internal const string CodigoAplicacao = "EASYPAY";
			internal const string NomeAplicacao = "Integração EASYPAY com Primavera";
			internal const string Versao = "8.0";
		}

		static Session _Session = null;
		/// <summary>
		/// Created on first use and then shared by every caller. BSO must already have a company
		/// open, since the connection string comes from its context. DatabaseAndSchema lets XPO
		/// create missing tables and columns for its persistent classes.
		/// </summary>
		public static Session Session
		{
			get
			{
				if (_Session == null)
				{
					// Create session capable of working with the provider.
					_Session = new DevExpress.Xpo.Session(XpoDefault.GetDataLayer(PrimaveraConnection().ConnectionString, DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema));
				}

				return _Session;
			}
		}

		/// <summary>
		/// Builds the connection string for the current company and instance and makes sure the
		/// catalog name starts with PRI, compared without regard to case: DEMO becomes PRIDEMO,
		/// while PRIDEMO or priDEMO stay as they are.
		/// </summary>
		static SqlConnectionStringBuilder PrimaveraConnection()
		{
			SqlConnectionStringBuilder cScon = new SqlConnectionStringBuilder(BSO.DSO.Plat.BaseDados.DaConnectionStringNET(BSO.Contexto.CodEmp, BSO.Contexto.Instancia));
			if (!cScon.InitialCatalog.ToUpper().StartsWith("PRI"))
				cScon.InitialCatalog = "PRI" + cScon.InitialCatalog;
			return cScon;
		}
		

		/// <summary>
		/// Set from the platform after a company opens and after menus are built, or replaced by
		/// the EasyPayFunctions constructor; PSO and Session both read it, so it must be set first.
		/// </summary>
		public static ErpBS100.ErpBS BSO { get; set; }

		public static StdPlatBS100.StdBSInterfPub PSO
		{
			get
			{
				return Engine.BSO.DSO.Plat.InterfacePublico;
			}
		}

		public override void AntesDeAbrirEmpresa(ref bool Cancel, Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs.ExtensibilityEventArgs e)
		{
			base.AntesDeAbrirEmpresa(ref Cancel, e);
		}

		public override void DepoisDeAbrirEmpresa(Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs.ExtensibilityEventArgs e)
		{
			base.DepoisDeAbrirEmpresa(e);
			// Copies the platform's business object into the static property so the static helpers
			// can reach it.
			BSO = base.BSO;
		}

		public override void DepoisDeCriarMenus(Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs.ExtensibilityEventArgs e)
		{
			base.DepoisDeCriarMenus(e);
			BSO = base.BSO;

			// A command line containing FEATURE=VSPAYMENTS, in any letter case, makes this a
			// headless run. Logging follows the stored configuration, payments are checked once,
			// and the process exits with code 0 before the ribbon is registered. If the check
			// throws, the exception leaves this method and Exit is not reached.
			var cmdLine = Environment.CommandLine;
			if (!string.IsNullOrEmpty(cmdLine))
			{
				cmdLine = cmdLine.ToUpper();
				if (cmdLine.Contains("FEATURE=VSPAYMENTS"))
				{
					var _eConfig = Engine.Session.Query<EasyPay.Entities.EasyPay>().FirstOrDefault();
					if (_eConfig != null)
					{
						Utils.Logger.Ativo = _eConfig.LogAtivo;
					}
					EasyPayFunctions.ValidateStatusPayments();
					Environment.Exit(0);
				}
			}


			RegisterAddin();
        }

		/// <summary>
		/// True when the current Windows identity is in the Administrators role; passed to the
		/// configuration form.
		/// </summary>
		[NonPersistent]
		bool isElevated
		{
			get
			{
				using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
				{
					var principal = new WindowsPrincipal(identity);
					return principal.IsInRole(WindowsBuiltInRole.Administrator);
				}
			}
		}		

		/// <summary>
		/// Kept so the Executa handler is attached only once per Engine instance.
		/// </summary>
		StdBSPRibbon ribbonEvents;

		/// <summary>
		/// Adds the EasyPay tab, group and buttons, then runs the schema upgrade. Detaching before
		/// attaching keeps the handler from being registered twice. The configuration button
		/// appears only for ERP administrators. The EASYPAY_Setup command runs this again.
		/// </summary>
		public void RegisterAddin()
		{
			if (ribbonEvents == null)
			{
				ribbonEvents = PSO.Ribbon;
				ribbonEvents.Executa -= new StdPlatBS100.StdBSPRibbon.ExecutaHandler(ribbonEvents_Executa);
				ribbonEvents.Executa += new StdPlatBS100.StdBSPRibbon.ExecutaHandler(ribbonEvents_Executa);
			}
			ribbonEvents.CriaRibbonTab("EasyPay", "EASYPAY", 10);
			ribbonEvents.CriaRibbonGroup("EASYPAY", "EasyPay", "EASYPAY_Group");
			if (BSO.Contexto.ObjUtilizador.Administrador)
				CriaButton("EASYPAY_Config", "Configurações", GetImage(@"Configurations.bmp"));
            CriaButton("PAYGD_DocumentExplorer", "Explorador de Documentos", GetImage(@"Document_Explorer.bmp"));
            ValidaAtualizacaoBD();
		}

		/// <summary>
		/// Brings the database up to schema version 4 one step at a time. A missing configuration
		/// record is created with default texts and one ModosPagamento per PaymentMethod value, and
		/// is first saved by the version 0 step. Each step saves the new VersaoBD right after
		/// adding its fields, so a failed step is repeated on the next start while completed ones
		/// are not.
		/// </summary>
		private void ValidaAtualizacaoBD()
		{
                        var _eConfig = Engine.Session.Query<EasyPay.Entities.EasyPay>().FirstOrDefault();
			if (_eConfig == null)
			{
				_eConfig = new EasyPay.Entities.EasyPay(EasyPay.Engine.Session);
				_eConfig.VersaoBD = 0;
				_eConfig.EmailDD_Assunto = "EasyPay - Débito Direto";
				_eConfig.EmailDD_Msg = "Mensagem - Débito Direto" + System.Environment.NewLine + System.Environment.NewLine + "account_holder: {account_holder}" + System.Environment.NewLine + "reference_adc: {reference_adc}";
				_eConfig.DocAdiantamentoIva = "00";
				foreach (EasyPayProxy.PaymentMethod pType in Enum.GetValues(typeof(EasyPayProxy.PaymentMethod)))
				{
					_eConfig.CollModosPagamentos.Add(new EasyPay.Entities.ModosPagamento(EasyPay.Engine.Session) { EasyPayMethod = pType.ToString() });
				}
			}
			if (_eConfig.VersaoBD == 0)
			{
				var cntsCIL = EasyPay.Engine.Session.Query<EasyPay.Entities.CabecDoc>().Count();					
				var cntsDOC = EasyPay.Engine.Session.Query<EasyPay.Entities.DocumentosVenda>().Count();				
				var cntsPND = EasyPay.Engine.Session.Query<EasyPay.Entities.Pagamentos>().Count();

				// The script is run only when sys.objects has no stored procedure named
				// USP_PLT_CREATE_CDU.
				if (PSO.Utils.FInt(Pri.ExecuteQueryReturnScalar("SELECT 1 FROM sys.objects WHERE type='P' AND name='USP_PLT_CREATE_CDU'")) == 0)
				{
					Pri.ExecutaScript("8001-USP_PLT_CREATE_CDU.sql");
				}
				Pri.CriaCDU("Clientes", "CDU_EasyPay_MB", "bit", 1);
				Pri.CriaCDU("Clientes", "CDU_EasyPay_VI", "bit", 1);
				Pri.CriaCDU("Clientes", "CDU_EasyPay_PbLink", "bit", 1);
				Pri.CriaCDU("Clientes", "CDU_EasyPayEmail", "nvarchar(320)", 1);
				Pri.CriaCDU("Clientes", "CDU_EasyPayTelefone", "nvarchar(20)", 1);
				Pri.CriaCDU("Clientes", "CDU_EasyPay_DD", "bit", 1);
				Pri.CriaCDU("Clientes", "CDU_EasyPayIBAN", "nvarchar(100)", 1);
				Pri.CriaCDU("Clientes", "CDU_EasyPayVIBAN", "nvarchar(100)", 1);
				Pri.CriaCDU("Clientes", "CDU_EasyPay_PbLinkMethods", "nvarchar(200)", 1);
				Pri.CriaCDU("Clientes", "CDU_EasyPayDDID", "nvarchar(40)", 1);
				Pri.CriaCDU("Clientes", "CDU_EasyPayDDBillingEntity", "nvarchar(100)", 1);
				Pri.CriaCDU("Clientes", "CDU_EasyPayDDReferenceAdc", "nvarchar(100)", 1);
				Pri.CriaCDU("Clientes", "CDU_EasypayIBANID", "nvarchar(40)", 1);
				Pri.CriaCDU("Pendentes", "CDU_EasyPayPaymentID", "nvarchar(40)", 1);
				Pri.CriaCDU("Historico", "CDU_EasyPayPaymentID", "nvarchar(40)", 1);

				_eConfig.VersaoBD = 1;
				_eConfig.Save();
			}

			if (_eConfig.VersaoBD == 1)
			{
				Pri.CriaCDU("Clientes", "CDU_EasyPay_MBType", "int", 1);
				Pri.CriaCDU("Clientes", "CDU_EasyPay_MBFreqOn", "bit", 1);
				Pri.CriaCDU("Clientes", "CDU_EasyPay_MBFreqEnt", "nvarchar(100)", 1);
				Pri.CriaCDU("Clientes", "CDU_EasyPay_MBFreqRef", "nvarchar(100)", 1);

				_eConfig.VersaoBD = 2;
				_eConfig.Save();
			}

			if (_eConfig.VersaoBD == 2)
			{
				Pri.CriaCDU_StdCamposVar("CabecDoc", "CDU_EasypayStatus", "nvarchar(10)", 0);

				_eConfig.VersaoBD = 3;
				_eConfig.Save();

				var cntsCli = EasyPay.Engine.Session.Query<EasyPay.Entities.Clientes>().Count();
				var cntsCIL2 = EasyPay.Engine.Session.Query<EasyPay.Entities.CabecDoc>().Count();
			}

			if (_eConfig.VersaoBD == 3)
			{
				Pri.CriaCDU_StdCamposVar("DocumentosVenda", "CDU_ContaTes", "nvarchar(50)", 1);
				Pri.CriaCDU_StdCamposVar("DocumentosVenda", "CDU_MovDespesas", "nvarchar(50)", 1);

				_eConfig.VersaoBD = 4;
				_eConfig.Save();
			}

			Utils.Logger.Ativo = _eConfig.LogAtivo;
		}

		/// <summary>
		/// Any error while creating a button is ignored, so the remaining ribbon setup still runs.
		/// </summary>
		private void CriaButton(string Nome, string Descricao, Image Imagem)
		{
			try
			{
				PSO.Ribbon.CriaRibbonButton("EASYPAY", "EASYPAY_Group", Nome, Descricao, true, Imagem);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Acts only on the three EasyPay ids and ignores every other ribbon command. Forms open as
		/// MDI children of the platform main window. Errors appear in an error dialog instead of
		/// propagating to the ribbon.
		/// </summary>
		void ribbonEvents_Executa(string Id, string Comando)
		{
			try
			{
				if ((Id == "EASYPAY_Setup") || (Id == "EASYPAY_Config") || (Id == "PAYGD_DocumentExplorer"))
				{
					if (Id == "EASYPAY_Setup")
						RegisterAddin();
					else
					{
						System.Windows.Forms.Form formulario = null;

						if (Id == "EASYPAY_Config") { formulario = new UI.Configurations(isElevated); }

						else if (Id == "PAYGD_DocumentExplorer") { formulario = new UI.DocumentExplorer(); }

						if (formulario != null)
						{
							formulario.MdiParent = (System.Windows.Forms.Form)BSO.DSO.Plat.mdiForm;
							formulario.Show();
						}
					}
				}
			}
			catch (Exception ex)
			{
				PSO.MensagensDialogos.MostraErro("Erro ao abrir a opção.", StdBE100.StdBETipos.IconId.PRI_Critico, ex.Message, null);
			}
		}

		/// <summary>
		/// Returns the first embedded resource whose name contains ImageName, or null on any
		/// failure, including no match, in which case the button gets no image.
		/// </summary>
		private Image GetImage(string ImageName)
		{
			try
			{
				var _assembly = Assembly.GetExecutingAssembly();
				var _imageStream = _assembly.GetManifestResourceStream(_assembly.GetManifestResourceNames().FirstOrDefault(x => x.Contains(ImageName)));
				return Image.FromStream(_imageStream);
			}
			catch (Exception) { return null; }
		}

		/// <summary>
		/// Handles the first failed load of the assembly named shortName by retrying it with
		/// targetVersion, the given public key token and the invariant culture. Other names return
		/// null, leaving resolution to other handlers. The handler removes itself before loading,
		/// so it does not run again for that load or for later requests.
		/// </summary>
		public static void RedirectAssembly(string shortName, Version targetVersion, string publicKeyToken)
		{
			ResolveEventHandler handler = null;

			handler = delegate (object sender, ResolveEventArgs args)
			{
				var requestedAssembly = new AssemblyName(args.Name);
				if (requestedAssembly.Name != shortName)
				{
					return null;
				}

				requestedAssembly.Version = targetVersion;
				// Parsing a placeholder assembly name turns the hex token string into the byte
				// array SetPublicKeyToken needs.
				requestedAssembly.SetPublicKeyToken(new AssemblyName($"x, PublicKeyToken={publicKeyToken}").GetPublicKeyToken());
				requestedAssembly.CultureInfo = System.Globalization.CultureInfo.InvariantCulture;

				AppDomain.CurrentDomain.AssemblyResolve -= handler;

				return Assembly.Load(requestedAssembly);
			};

			AppDomain.CurrentDomain.AssemblyResolve += handler;
		}
	}
}
