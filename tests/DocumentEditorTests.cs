using System.Linq;
using ErpBS100;
using VndBE100;
using Xunit;

namespace EasyPay.Tests
{
    /// <summary>
    /// The sales editor's duplicate (FichaVendas) and the current-account settlement (CCorrentes),
    /// each on an invoice the gateway already handles (its CDU_Easypay fields set as the gateway
    /// jobs leave them).
    /// </summary>
    public class DocumentEditorTests
    {
        /// <summary>
        /// A stored FA of 100.00, pending at the gateway with an MB reference.
        /// </summary>
        private static int PendingInvoice(ErpBS bso)
        {
            VndBEDocumentoVenda doc = new VndBEDocumentoVenda { Tipodoc = "FA", Entidade = "C001", TotalDocumento = 100 };
            bso.Vendas.Documentos.Actualiza(doc);
            bso.DSO.ExecuteSQL("UPDATE CabecDoc SET CDU_EasypayStatus = 'pending', CDU_EasypayEntity = '12345', CDU_EasypayReference = '123456789' WHERE ID = '" + doc.ID + "'");
            return doc.NumDoc;
        }

        private static string Status(ErpBS bso, int numDoc)
        {
            return (string)bso.ConsultaDataTable("SELECT CDU_EasypayStatus FROM CabecDoc WHERE TipoDoc = 'FA' AND NumDoc = " + numDoc).Rows[0][0];
        }

        [Fact]
        public void DuplicateClearsOnlyTheEasypayFieldsOfTheCopy()
        {
            ErpBS bso = Company.New();
            bso.DSO.ExecuteSQL("ALTER TABLE CabecDoc ADD COLUMN CDU_Obra varchar(20)");
            int numDoc = PendingInvoice(bso);
            bso.DSO.ExecuteSQL("UPDATE CabecDoc SET CDU_Obra = 'OBRA1'");

            VndBEDocumentoVenda copia = ErpHost.Host.Duplica(bso, "FA", numDoc);

            Assert.Equal("OBRA1", copia.CamposUtil["CDU_Obra"].Valor);
            Assert.All(copia.CamposUtil.Where(c => c.Nome.ToUpper().StartsWith("CDU_EASYPAY")), c => Assert.Null(c.Valor));
            Assert.Equal("pending", Status(bso, numDoc));
        }

        [Fact]
        public void SettlementMarksTheDocumentPaidOnlyWhenNothingStaysPending()
        {
            ErpBS bso = Company.New();
            int settled = PendingInvoice(bso);
            int other = PendingInvoice(bso);

            ErpHost.Host.Liquida(bso, "FA", settled, 40);
            Assert.Equal("pending", Status(bso, settled));

            ErpHost.Host.Liquida(bso, "FA", settled, 0);
            Assert.Equal("paid", Status(bso, settled));
            Assert.Equal("pending", Status(bso, other));
        }
    }
}
