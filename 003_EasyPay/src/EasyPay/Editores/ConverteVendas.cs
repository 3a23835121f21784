/*
 * After a sales conversion is saved, reopens each generated sales document and hands it to
 * Pri.GerarEasyPay; the conversion-time hook only calls the base.
 */
using Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs;
using Primavera.Extensibility.Sales.Editors;
using System.Collections.Specialized;

namespace EasyPay.Editores
{
    /// <summary>
    /// Editor FichaConverteVendas
    /// </summary>
    public class ConverteVendas : FichaConverteVendas
    {
        public override void DepoisDeConverter(IOrderedDictionary colDocumentosGerados, ExtensibilityEventArgs e)
        {
            base.DepoisDeConverter(colDocumentosGerados, e);
        }


        public override void DepoisDeGravar(IOrderedDictionary colTodosDocumentosGerados, ExtensibilityEventArgs e)
        {
            base.DepoisDeGravar(colTodosDocumentosGerados, e);

            //M08
            foreach (dynamic colDocumentosGerados in colTodosDocumentosGerados.Values)
            {
                // Entries are read dynamically, so Filial, Tipodoc, Serie and NumDoc on each
                // entry's Value are resolved only at run time; Edita loads the saved document by
                // these keys.
                VndBE100.VndBEDocumentoVenda docVenda = base.BSO.Vendas.Documentos.Edita(colDocumentosGerados.Value.Filial, colDocumentosGerados.Value.Tipodoc, colDocumentosGerados.Value.Serie, colDocumentosGerados.Value.NumDoc);

                Pri.GerarEasyPay(base.BSO, docVenda);
            }

        }

    }
}
