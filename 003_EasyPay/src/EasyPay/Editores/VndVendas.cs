/*
 * After a sales document is saved, runs the base handler, then passes the document and business
 * object to Pri.GerarEasyPay.
 */
using Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs;
using Primavera.Extensibility.Sales.Services;

namespace EasyPay.Editores
{
    public class VndVendas : VndBSVendas
    {
        public override void DepoisDeGravar(VndBE100.VndBEDocumentoVenda clsDocumentoVenda, ref string strAvisos, ref string IdDocLiqRet, ref string IdDocLiqRetGar, ExtensibilityEventArgs e)
        {
            base.DepoisDeGravar(clsDocumentoVenda, ref strAvisos, ref IdDocLiqRet, ref IdDocLiqRetGar, e);
            //M08
            if (Engine.BSO == null)
            {
                // Engine.BSO is filled only when null, so any existing value stays in place before
                // the call below.
                Engine.BSO = base.BSO;
            }

            Pri.GerarEasyPay(base.BSO, clsDocumentoVenda);
        }
    }
}
