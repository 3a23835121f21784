// Stand-in for the ERP's extensibility framework (Primavera.Extensibility.*): the base classes an
// extension overrides. A host sets BSO (and, if it wants another, PSO) and the screen's document, then
// calls the virtual events; their bodies here are empty. CustomTab does what the ERP's tab host does
// with the controls named CDU_...
using System.Collections.Specialized;
using System.Windows.Forms;
using BasBE100;
using CctBE100;
using ErpBS100;
using StdBE100;
using StdPlatBS100;
using VndBE100;
using Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs;

namespace Primavera.Extensibility.BusinessEntities.ExtensibilityService
{
    public class ExtensibilityException : System.Exception
    {
        public ExtensibilityException(System.Exception Excepcao) : base(Excepcao.Message, Excepcao)
        {
        }
    }
}

namespace Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs
{
    public class ExtensibilityEventArgs
    {
        public bool Handled { get; set; }
        public bool HandleExceptions { get; set; }
        public System.Collections.Generic.List<ExtensibilityException> Exceptions { get; } = new System.Collections.Generic.List<ExtensibilityException>();
    }
}

namespace Primavera.Extensibility.Base
{
    /// <summary>
    /// What every extension class gets from the ERP: the business object and the platform (PSO
    /// defaults to BSO.DSO.Plat).
    /// </summary>
    public abstract class ExtensibilityBase
    {
        private StdBSInterfPub pso;

        public ErpBS BSO { get; set; }

        public StdBSInterfPub PSO
        {
            get { return pso ?? BSO?.DSO.Plat; }
            set { pso = value; }
        }
    }
}

namespace Primavera.Extensibility.Base.Editors
{
    public class FichaClientes : Base.ExtensibilityBase
    {
        public BasBECliente Cliente { get; set; }

        public virtual void AntesDeGravar(ref bool Cancel, ExtensibilityEventArgs e)
        {
        }
    }
}

namespace Primavera.Extensibility.Base.Services
{
    public class BasBSClientes : Base.ExtensibilityBase
    {
        public virtual void AntesDeGravar(BasBECliente Cliente, ExtensibilityEventArgs e)
        {
        }

        public virtual void DepoisDeGravar(BasBECliente Cliente, ExtensibilityEventArgs e)
        {
        }
    }
}

namespace Primavera.Extensibility.Sales.Editors
{
    public class EditorVendas : Base.ExtensibilityBase
    {
        public VndBEDocumentoVenda DocumentoVenda { get; set; }

        public virtual void AntesDeDuplicar(ref bool Cancel, ExtensibilityEventArgs e)
        {
        }
    }

    /// <summary>
    /// Document conversion. The dictionaries hold one value per generated document, each with a
    /// Value property that is the document (e.g. a KeyValuePair&lt;string, VndBEDocumentoVenda&gt;).
    /// </summary>
    public class FichaConverteVendas : Base.ExtensibilityBase
    {
        public virtual void DepoisDeConverter(IOrderedDictionary colDocumentosGerados, ExtensibilityEventArgs e)
        {
        }

        public virtual void DepoisDeGravar(IOrderedDictionary colTodosDocumentosGerados, ExtensibilityEventArgs e)
        {
        }
    }
}

namespace Primavera.Extensibility.Sales.Services
{
    public class VndBSVendas : Base.ExtensibilityBase
    {
        public virtual void DepoisDeGravar(VndBEDocumentoVenda clsDocumentoVenda, ref string strAvisos, ref string IdDocLiqRet, ref string IdDocLiqRetGar, ExtensibilityEventArgs e)
        {
        }
    }
}

namespace Primavera.Extensibility.PayablesReceivables.Editors
{
    public class EditorCCorrentes : Base.ExtensibilityBase
    {
        public CctBEDocumentoLiq DocumentoLiquidacao { get; set; }

        public virtual void DepoisDeGravar(BasBETiposGcp.TE_DocCCorrentes TDocumento, string Filial, string Tipodoc, string Serie, int NumDoc, ExtensibilityEventArgs e)
        {
        }
    }
}

namespace Primavera.Extensibility.Platform.Services
{
    public class Plataforma : Base.ExtensibilityBase
    {
        public virtual void AntesDeAbrirEmpresa(ref bool Cancel, ExtensibilityEventArgs e)
        {
        }

        public virtual void DepoisDeAbrirEmpresa(ExtensibilityEventArgs e)
        {
        }

        public virtual void DepoisDeCriarMenus(ExtensibilityEventArgs e)
        {
        }
    }
}

namespace Primavera.Extensibility.Patterns.CustomTab
{
    public interface ICustomTab
    {
        void OnLoading();
        void OnCleaning();
        void OnSaving();
    }

    public interface IDialog
    {
    }
}

namespace Primavera.Extensibility.CustomTab
{
    /// <summary>
    /// A tab on an ERP screen. ContextService is the screen's editor (its Cliente's CamposUtil
    /// feeds the child controls named CDU_...: check boxes as bool, the others as text).
    /// </summary>
    public class CustomTab<T> : UserControl, Patterns.CustomTab.ICustomTab
    {
        public string TabCaption { get; set; }
        public T ContextService { get; set; }

        private StdBECampos Campos => ((dynamic)ContextService).Cliente.CamposUtil;

        public virtual void OnLoading()
        {
            var u = new StdBSUtils();
            Percorre(this, (c, campo) =>
            {
                if (c is CheckBox check)
                    check.Checked = u.FBool(campo?.Valor);
                else
                    c.Text = u.FStr(campo?.Valor);
            });
        }

        public virtual void OnCleaning()
        {
            Percorre(this, (c, campo) =>
            {
                if (c is CheckBox check)
                    check.Checked = false;
                else
                    c.Text = "";
            });
        }

        public virtual void OnSaving()
        {
            StdBECampos campos = Campos;
            Percorre(this, (c, campo) =>
            {
                if (campo == null)
                    campos.Add(campo = new StdBECampo { Nome = c.Name });
                campo.Valor = c is CheckBox check ? (object)check.Checked : c.Text;
            });
        }

        private void Percorre(Control pai, System.Action<Control, StdBECampo> accao)
        {
            foreach (Control c in pai.Controls)
            {
                if (c.Name.StartsWith("CDU_", System.StringComparison.OrdinalIgnoreCase))
                    accao(c, ContextService == null ? null : Campos[c.Name]);
                Percorre(c, accao);
            }
        }
    }
}
