/*
 * After a current-account document is saved, passes the settlement document to
 * Pri.TrataLiquidacaoCC, but only when the document type is DOOutros.
 */
using EasyPay;
using Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs;
using Primavera.Extensibility.PayablesReceivables.Editors;

namespace EasyPay.Editores
{
    /// <summary>
    /// Editor FichaCCorrentes
    /// </summary>
    public class CCorrentes : EditorCCorrentes
    {


        public override void DepoisDeGravar(BasBE100.BasBETiposGcp.TE_DocCCorrentes TDocumento, string Filial, string Tipodoc, string Serie, int NumDoc, ExtensibilityEventArgs e)
        {
            // The base handler runs first, so the hand-off follows the standard post-save logic.
            base.DepoisDeGravar(TDocumento, Filial, Tipodoc, Serie, NumDoc, e);

            //mO8
            if (TDocumento == BasBE100.BasBETiposGcp.TE_DocCCorrentes.DOOutros)
            {
                Pri.TrataLiquidacaoCC(base.DocumentoLiquidacao);
            }
        }

    }
}
