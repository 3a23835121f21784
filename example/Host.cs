// The example's host: does for the add-in what the ERP does. It opens a company on the ERP stand-in,
// creates the add-in's classes as the ERP does and raises their events. Each public method is one host
// action; Program.cs maps the command line onto them, and the tests call them the same way.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using BasBE100;
using CctBE100;
using ErpBS100;
using Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs;
using VndBE100;

namespace ErpHost
{
    public static class Host
    {
        /// <summary>
        /// Opens the company (the stand-in creates its database on first use).
        /// </summary>
        public static ErpBS Abre(string empresa, string utilizador, string password)
        {
            ErpBS bso = new ErpBS();
            bso.AbreEmpresaTrabalho((int)EnumTipoPlataforma.PrimaveraProfessional, empresa, utilizador, password, null, "DEFAULT", true);
            return bso;
        }

        /// <summary>
        /// The platform extension's start events, raised whenever the ERP starts.
        /// </summary>
        public static EasyPay.Empresa Arranca(ErpBS bso)
        {
            EasyPay.Empresa empresa = new EasyPay.Empresa { BSO = bso };
            bool cancel = false;
            empresa.AntesDeAbrirEmpresa(ref cancel, new ExtensibilityEventArgs());
            empresa.DepoisDeAbrirEmpresa(new ExtensibilityEventArgs());
            empresa.DepoisDeCriarMenus(new ExtensibilityEventArgs());
            return empresa;
        }

        /// <summary>
        /// The customer editor and service around the store; false when either stops the save.
        /// </summary>
        public static bool GravaCliente(ErpBS bso, BasBECliente cliente)
        {
            bool cancel = false;
            new EasyPay.Editores.EditorClientes { BSO = bso, Cliente = cliente }.AntesDeGravar(ref cancel, new ExtensibilityEventArgs());
            if (cancel)
            {
                Console.WriteLine("Gravação do cliente " + cliente.Cliente + " cancelada.");
                return false;
            }

            EasyPay.Editores.Clientes servico = new EasyPay.Editores.Clientes { BSO = bso };
            ExtensibilityEventArgs e = new ExtensibilityEventArgs();
            servico.AntesDeGravar(cliente, e);
            if (e.Exceptions.Count > 0)
            {
                Console.WriteLine("Gravação do cliente " + cliente.Cliente + " recusada: " + e.Exceptions[0].Message);
                return false;
            }

            bso.Base.Clientes.Actualiza(cliente);
            servico.DepoisDeGravar(cliente, new ExtensibilityEventArgs());
            Console.WriteLine("Cliente " + cliente.Cliente + " gravado.");
            return true;
        }

        public static VndBEDocumentoVenda GravaDocumento(ErpBS bso, string tipoDoc, string cliente, double total, DateTime? vencimento)
        {
            VndBEDocumentoVenda doc = new VndBEDocumentoVenda { Tipodoc = tipoDoc, Entidade = cliente, TotalDocumento = total };
            bso.Vendas.Documentos.PreencheDadosRelacionados(doc);
            if (vencimento != null)
            {
                doc.DataVenc = vencimento.Value;
            }
            bso.Vendas.Documentos.Actualiza(doc);
            DepoisDeGravar(bso, doc);
            return doc;
        }

        /// <summary>
        /// Converts a document of the default series into a new one of another type.
        /// </summary>
        public static VndBEDocumentoVenda Converte(ErpBS bso, string tipoDoc, int numDoc, string tipoDestino)
        {
            string filial = "000";
            string serie = bso.Base.Series.DaSerieDefeito("V", tipoDoc);
            VndBEDocumentoVenda doc = new VndBEDocumentoVenda { Tipodoc = tipoDestino };
            bso.Vendas.Documentos.AdicionaConversaoDocumento(doc, tipoDoc, numDoc, ref filial, ref serie);
            bso.Vendas.Documentos.PreencheDadosRelacionados(doc);
            bso.Vendas.Documentos.Actualiza(doc);

            OrderedDictionary gerados = new OrderedDictionary { { doc.ID, new KeyValuePair<string, VndBEDocumentoVenda>(doc.ID, doc) } };
            new EasyPay.Editores.ConverteVendas { BSO = bso }.DepoisDeGravar(gerados, new ExtensibilityEventArgs());
            return doc;
        }

        /// <summary>
        /// The copy the sales editor makes of a document before it is duplicated.
        /// </summary>
        public static VndBEDocumentoVenda Duplica(ErpBS bso, string tipoDoc, int numDoc)
        {
            VndBEDocumentoVenda copia = Edita(bso, tipoDoc, numDoc);
            bool cancel = false;
            new EasyPay.Editores.FichaVendas { BSO = bso, DocumentoVenda = copia }.AntesDeDuplicar(ref cancel, new ExtensibilityEventArgs());
            return copia;
        }

        /// <summary>
        /// A current-account settlement (receipt RE) of one sales document that leaves `pendente` to pay.
        /// </summary>
        public static CctBEDocumentoLiq Liquida(ErpBS bso, string tipoDoc, int numDoc, double pendente)
        {
            VndBEDocumentoVenda doc = Edita(bso, tipoDoc, numDoc);
            CctBEDocumentoLiq liq = new CctBEDocumentoLiq { Tipodoc = "RE", TipoEntidade = "C", Entidade = doc.Entidade };
            bso.PagamentosRecebimentos.Liquidacoes.PreencheDadosRelacionados(liq);
            double valor = doc.TotalDocumento - pendente;
            bso.PagamentosRecebimentos.Liquidacoes.AdicionaLinha(liq, doc.Filial, "V", doc.Tipodoc, doc.Serie, doc.NumDoc, 1, "PEN", 0, ref valor);
            bso.PagamentosRecebimentos.Liquidacoes.Actualiza(liq);

            new EasyPay.Editores.CCorrentes { BSO = bso, DocumentoLiquidacao = liq }
                .DepoisDeGravar(BasBETiposGcp.TE_DocCCorrentes.DOOutros, liq.Filial, liq.Tipodoc, liq.Serie, int.Parse(liq.NumDoc), new ExtensibilityEventArgs());
            return liq;
        }

        /// <summary>
        /// The customer screen with the add-in's tab and a save button.
        /// </summary>
        public static Form Ficha(ErpBS bso, string codigo, out EasyPay.UI.ClientesTabEasypay tab)
        {
            EasyPay.Editores.EditorClientes editor = new EasyPay.Editores.EditorClientes { BSO = bso, Cliente = bso.Base.Clientes.Edita(codigo) };
            EasyPay.UI.ClientesTabEasypay ficha = new EasyPay.UI.ClientesTabEasypay { ContextService = editor };
            tab = ficha;

            Form form = new Form { Text = "Cliente " + editor.Cliente.Cliente + " - " + editor.Cliente.Nome, ClientSize = new Size(640, 600) };
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            TabPage pagina = new TabPage(ficha.TabCaption);
            ficha.Dock = DockStyle.Fill;
            pagina.Controls.Add(ficha);
            tabs.TabPages.Add(pagina);
            Button gravar = new Button { Text = "Gravar", Dock = DockStyle.Bottom };
            gravar.Click += (s, e) =>
            {
                ficha.OnSaving();
                GravaCliente(bso, editor.Cliente);
            };
            form.Controls.Add(tabs);
            form.Controls.Add(gravar);
            form.Load += (s, e) => ficha.OnLoading();
            return form;
        }

        /// <summary>
        /// A document of the company's head office (filial 000) in the default series of its type.
        /// </summary>
        private static VndBEDocumentoVenda Edita(ErpBS bso, string tipoDoc, int numDoc)
        {
            return bso.Vendas.Documentos.Edita("000", tipoDoc, bso.Base.Series.DaSerieDefeito("V", tipoDoc), numDoc);
        }

        private static void DepoisDeGravar(ErpBS bso, VndBEDocumentoVenda doc)
        {
            string avisos = "", idLiq = "", idLiqGar = "";
            new EasyPay.Editores.VndVendas { BSO = bso }.DepoisDeGravar(doc, ref avisos, ref idLiq, ref idLiqGar, new ExtensibilityEventArgs());
            Console.WriteLine("Documento " + doc.Tipodoc + " " + doc.Serie + "/" + doc.NumDoc + " gravado (" + doc.ID + ").");
        }
    }
}
