/*
 * Connects an Easypay payment integration to the ERP engine through the shared static Engine (BSO
 * for business objects and SQL, PSO for platform utilities, Session for XPO queries), so every
 * member needs that engine to be open first. Generic helpers run SQL, map one-letter module codes
 * to table names, create user fields and run embedded SQL scripts inside a transaction.
 * BuildSelectDoc builds the listing query of Easypay-enabled sales documents. When a payment
 * arrives, CreateERPPaymentExact finds the matching sales document, settles it and marks it paid,
 * while CreateERPPendingbyValue records the amount as a pending entry keyed by payment ID.
 * GerarEasyPay runs for a sales document and requests a direct-debit capture, Multibanco
 * reference, virtual IBAN or payment link, depending on the document type and the customer's
 * flags.
 */
using System;

using System.Runtime.InteropServices;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using DevExpress.Xpo;
using System.Linq;
using CabecDoc = global::EasyPay.Entities.CabecDoc;
using DocumentosVenda = global::EasyPay.Entities.DocumentosVenda;
using Pagamentos = global::EasyPay.Entities.Pagamentos;
using EasyPay.Entities;
using ErpBS100;
using CctBE100;
using StdPlatBS100;
using BasBE100;
using StdBE100;
using VndBE100;
using Newtonsoft.Json;
using System.IO;
using SLIM.Utils;
using TesBE100;

namespace EasyPay
{
    /// <summary>
    /// Holds only static members and enums, so it keeps no state of its own; all data comes from
    /// Engine and from the parameters.
    /// </summary>
    public class Pri
    {
        #region Enums

        
        public enum DateInterval
        {    
            Horas,
            Dias,
            Semanas,
        }

        /// <summary>
        /// Compared with the TipoLiquidacao of the document type's configuration. Recibo settles
        /// through a current-account liquidation; any other value, Fatura included, takes the path
        /// that converts the document into a sales document.
        /// </summary>
        public enum eTipoLiquidacao
        {
            Fatura,
            Recibo
        }

        /// <summary>
        /// The member names double as the stored status text: paid.ToString() gives "paid", which
        /// is compared with CabecDoc.PaymentStatus and matches the 'paid' literal written to
        /// CDU_EasypayStatus. The Display names are only labels.
        /// </summary>
        internal enum eEasypayStatus
        {
            [Display(Name = "Todos")]
            all,
            [Display(Name = "Pendentes")]
            pending,
            [Display(Name = "Pagos")]
            paid
        }
        #endregion

        #region Funcoes Genericas
        internal static void ExecuteNonQuery(string query)
        {
            // ExecuteSQL's return value goes only to the debug log as the affected-row count;
            // callers get nothing back, so they can't tell whether a conditional UPDATE matched a
            // row.
            int newId = Engine.BSO.DSO.ExecuteSQL(query);
            Utils.Logger.WriteDebug($"ExecuteNonQuery - [{newId} rows affected] - {query}");
        }

        internal static System.Data.DataTable ExecuteQueryReturnDT(string query)
        {
            return Engine.BSO.ConsultaDataTable(query);
        }

        internal static object ExecuteQueryReturnScalar(string query)
        {
            // Loads the whole result into a DataTable and keeps only the first column of the first
            // row, so queries should be shaped to return one value, as with SELECT TOP 1 1.
            System.Data.DataTable dt = Engine.BSO.ConsultaDataTable(query);
            if (dt.Rows.Count > 0)
            {
                // A database NULL in that cell comes back as DBNull.Value, not null; null is
                // returned only when there are no rows.
                return dt.Rows[0][0];
            }

            return null;
        }

        internal static string DaPercursoAPL()
        {            
            return Engine.PSO.RegistryPrimavera.DaPercursoAPL;            
        }

        /// <summary>
        /// Maps a module letter to its document-type configuration table, e.g. "V" →
        /// DocumentosVenda and "B" → DocumentosTesouraria. Matching is exact and case-sensitive, so
        /// "v", null or an unknown letter falls through to the empty string.
        /// </summary>
        internal static string GetConfigTable(string Module)
        {
            if (Module == "V")
            {                
                return "DocumentosVenda"; 
            }
            else if (Module == "C")
            {
                return "DocumentosCompra"; 
            }
            else if (Module == "N")
            {
                return "DocumentosInternos"; 
            }
            else if (Module == "L")
            {
                return "DocumentosCBL";
            }
            else if (Module == "M")
            {
                return "DocumentosCCT";
            }
            else if (Module == "B")
            {
                return "DocumentosTesouraria";
            }
            else if (Module == "T")
            {                
                return "INV_DocumentosTransferencia";
            }
            return "";
        }

        /// <summary>
        /// Uses the same letters as GetConfigTable but returns the document header table, so one
        /// code gives a matching pair, e.g. "M" → DocumentosCCT for configuration and Historico for
        /// headers. Unknown codes return the empty string.
        /// </summary>
        internal static string GetDocumentTable(string Module)
        {
            if (Module == "V")
            {
                return "CabecDoc";
            }
            else if (Module == "C")
            {
                return "CabecCompras";
            }
            else if (Module == "N")
            {
                return "CabecInternos";
            }
            else if (Module == "L")
            {
                return "CabecMovCBL";
            }
            else if (Module == "M")
            {
                return "Historico";
            }
            else if (Module == "B")
            {
                return "CabecTesouraria";
            }
            else if (Module == "T")
            {
                return "INV_CabecTransferencias";
            }
            return "";
        }

        /// <summary>
        /// Creates a user-defined column through USP_PLT_CREATE_CDU, and only when StdCamposVar has
        /// no row for that table and column, so repeated calls are harmless. The column name is
        /// also passed as its description.
        /// </summary>
        internal static void CriaCDU(string Tabela, string Coluna, string Tipo, int Visivel, string DefaltValue = "")
        {
            string strSQL = $@"
                IF NOT EXISTS(select 1 from StdCamposVar where Tabela='{Tabela}' and Campo='{Coluna}')
                EXEC USP_PLT_CREATE_CDU '{Tabela}', '{Coluna}', '{Tipo}', '{Coluna}', NULL, {Visivel}";

            // DefaltValue is appended unquoted as a seventh procedure argument, so it must already
            // be an SQL literal, e.g. "0" or "'N'". When it is empty the procedure gets six
            // arguments.
            if (!string.IsNullOrEmpty(DefaltValue)) {
                strSQL += ", " + DefaltValue;
            }

            ExecuteNonQuery(strSQL);
        }

        /// <summary>
        /// Writes only the StdCamposVar metadata row and does not create the column itself. Ordem
        /// is one above the table's highest Ordem with NULL counted as 0, e.g. existing 3 and 7
        /// give 8. DefaltValue is always quoted here, unlike in CriaCDU.
        /// </summary>
        internal static void CriaCDU_StdCamposVar(string Tabela, string Coluna, string Tipo, int Visivel, string DefaltValue = "")
        {
            string strSQL = $@"
                IF NOT EXISTS(select 1 from StdCamposVar where Tabela='{Tabela}' and Campo='{Coluna}')
                INSERT INTO [dbo].[StdCamposVar]([Tabela],[Campo],[Descricao], [Texto], [Visivel],[Ordem],[ValorDefeito])  
	                VALUES( '{Tabela}', '{Coluna}', '{Coluna}',  '{Coluna}' , {Visivel}, (SELECT MAX(IsNull([Ordem],0)) + 1 FROM [StdCamposVar] WHERE ([Tabela]='{Tabela}')), '{DefaltValue}') ";

            ExecuteNonQuery(strSQL);
        }

        internal static void ExecutaScript(string strFullName)
        {
            string SQL;
            // Scripts are read from resources embedded in this assembly under the "EasyPay.SQL."
            // prefix, so strFullName "Setup.sql" loads "EasyPay.SQL.Setup.sql". A missing resource
            // gives a null stream, and the StreamReader constructor then throws before any
            // transaction starts.
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            var rootScriptName = $"EasyPay.SQL.";
            using (System.IO.Stream stream = assembly.GetManifestResourceStream(rootScriptName + strFullName))
            using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                SQL = reader.ReadToEnd();

            try
            {
                Engine.BSO.DSO.IniciaTransaccao();
                // SplitScriptSQL breaks the script into separately executed batches. Empty pieces
                // are skipped, and all batches share one transaction, so the script applies
                // completely or not at all.
                foreach (string strSQL in SLIM.Utils.Sql.SplitScriptSQL(SQL))
                {
                    if (strSQL != "")
                        Engine.BSO.DSO.ExecuteSQL(strSQL);
                }
                Engine.BSO.DSO.TerminaTransaccao();
            }
            catch (Exception e)
            {
                // Rolls back the open transaction before rethrowing, so a failing batch undoes
                // every earlier batch in the same script.
                Engine.BSO.DSO.DesfazTransaccao();
                throw e;
            }
        }

        /// <summary>
        /// Returns the full SELECT text without running it. Each filter adds an " AND ..."
        /// fragment; text values have single quotes doubled, and dates go through ConverteDataSQL.
        /// A null or empty text, NumDoc ≤ 0 or a missing date adds no condition.
        /// </summary>
        internal static string BuildSelectDoc(string TipoDoc, string Serie, int NumDoc, DateTime? DataInicio, DateTime? DataFim, string Entidade = null, eEasypayStatus eEstado = eEasypayStatus.all, bool blnMB = false, bool blnVI = false, bool blnLnk = false, bool blnDD = false)
        {
            string strSQL = "";

            if (!string.IsNullOrEmpty(TipoDoc))
            {
                strSQL += " AND C.TipoDoc = '" + TipoDoc.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(Serie))
            {
                strSQL += " AND C.Serie = '" + Serie.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(Entidade))
            {
                strSQL += " AND C.Entidade = '" + Entidade.Replace("'", "''") + "'";
            }
            if (NumDoc > 0)
            {
                strSQL += $" AND C.NumDoc = {NumDoc}";
            }
            // Both date bounds are inclusive, e.g. DataInicio 1 Jan and DataFim 31 Jan keep
            // documents dated on both days.
            if (DataInicio.HasValue)
            {
                strSQL += " AND C.Data >= " + Engine.PSO.Sql.ConverteDataSQL(DataInicio.Value);
            }
            if (DataFim.HasValue)
            {
                strSQL += " AND C.Data <= " + Engine.PSO.Sql.ConverteDataSQL(DataFim.Value);
            }            
            // all adds no condition. pending keeps every row not marked 'paid', including rows
            // whose status is NULL or empty, i.e. documents never sent to Easypay.
            if (eEstado == eEasypayStatus.paid)
            {
                strSQL += " AND C.CDU_EasypayStatus = 'paid'";
            }
            else if (eEstado == eEasypayStatus.pending)
            {
                strSQL += " AND ISNULL(C.CDU_EasypayStatus, '') <> 'paid'";
            }
            if (!string.IsNullOrEmpty(Entidade))
            {
                strSQL += " AND C.Entidade = '" + Entidade.Replace("'", "''") + "'";
            }
            // Each payment-method flag filters only when true, keeping customers with that method
            // enabled. A false flag adds nothing, so it does not exclude customers who have the
            // method.
            if (blnMB)
            {
                strSQL += $" AND ISNULL(cl.CDU_EasyPay_MB, 0) = {Convert.ToInt32(blnMB)}";
            }
            if (blnVI)
            {
                strSQL += $" AND ISNULL(cl.CDU_EasyPay_VI, 0) = {Convert.ToInt32(blnVI)}";
            }
            if (blnDD)
            {
                strSQL += $" AND ISNULL(cl.CDU_EasyPay_DD, 0) = {Convert.ToInt32(blnDD)}";
            }
            if (blnLnk)
            {
                strSQL += $" AND ISNULL(cl.CDU_EasyPay_PbLink, 0) = {Convert.ToInt32(blnLnk)}";
            }

            // DataVencimento is moved forward by the document type's CDU_EasypayValRefMB days,
            // e.g. due 1 Mar with 10 gives 11 Mar. DocLiq shows the document this one was
            // converted into, or else the liquidation that settled it. A document with several
            // such links comes back once per link.
            string SQL = @"SELECT c.Id, c.TipoDoc, c.Serie, c.NumDoc, c.TotalDocumento, c.TipoEntidade, cl.Cliente, cl.Nome, ISNULL(cl.CDU_EasypayTelefone, '') Telefone, c.Data,
                                    DATEADD(d, ISNULL(dv.CDU_EasypayValRefMB, 0), c.DataVencimento) DataVencimento,
                                    cl.CDU_EasyPayEmail Email,
                                    cl.CDU_EasyPayDDReferenceAdc RefADC,
                                    ISNULL(c.CDU_EasypayEntity, '') Entity, ISNULL(c.CDU_EasypayReference, '') Reference,  ISNULL(c.CDU_EasypayIBAN, '') IBAN,
                                    ISNULL(c.CDU_EasypayExpiration, '') Expiration, 
                                    ISNULL(c.CDU_EasypayStatus, '') Status,  ISNULL(c.CDU_EasypayPaymentDate, '')PaymentDate,
                                    c.CDU_EasypayMBID EasypayMBID,
                                    c.CDU_EasypayQR qrlink,
									ISNULL(cd.doc, ll.TipoDoc + ' '+ ll.Serie +'/' +cast(ll.NumDoc as varchar(50))) DocLiq,
                                    dv.CDU_EasypayAtivo, dv.CDU_EasypayAccountid, dv.CDU_EasypayApiKey,
                                    c.CDU_EasypayQRLink                                     
                              FROM CabecDoc c WITH (NOLOCK)
                              INNER JOIN Clientes cl WITH (NOLOCK) ON cl.Cliente = c.Entidade
                              INNER JOIN DocumentosVenda dv WITH (NOLOCK) ON dv.Documento = c.TipoDoc AND dv.CDU_EasypayAtivo=1
							  LEFT JOIN LinhasLiq ll WITH (NOLOCK) ON ll.TipoDocOrig = c.TipoDoc AND ll.SerieOrig = c.Serie AND ll.NumDocOrigInt = c.NumDoc
							  LEFT JOIN 
							  (
								  select distinct cd.TipoDoc + ' '+ cd.Serie +'/' +cast(cd.NumDoc as varchar(50)) doc, lo.IdCabecDoc
								  FROM LinhasDoc lo WITH (NOLOCK) 
								  LEFT JOIN LinhasDocTrans lt WITH (NOLOCK) ON lt.IdLinhasDocOrigem = lo.Id
								  LEFT JOIN LinhasDoc ld WITH (NOLOCK) ON ld.id = lt.IdLinhasDoc
								  LEFT JOIN CabecDoc cd  WITH (NOLOCK) ON cd.Id = ld.IdCabecDoc
							  ) cd ON cd.IdCabecDoc = c.Id";

            // The WHERE clause is added only when some fragment exists, because each fragment
            // starts with AND and needs the leading condition to attach to. The INNER JOIN on
            // DocumentosVenda already limits rows to Easypay-enabled types either way.
            if (strSQL.Length > 0)
            {
                SQL += " WHERE ISNULL(dv.CDU_EasypayAtivo, 0)=1 " + strSQL;
            }

            // Sorts by column position, i.e. by Id, TipoDoc and Serie from the SELECT list.
            SQL += " ORDER BY 1, 2, 3 " + Environment.NewLine;

            return SQL;
        }

        internal static System.Data.DataTable SelectEntidades(string TipoEntidade)
        {
            // Quotes in TipoEntidade are doubled before being embedded; a null type becomes an
            // empty comparison value and so matches only entities with an empty type.
            return ExecuteQueryReturnDT("SELECT Entidade,Nome FROM V_Entidades Where TipoEntidade='"+ TipoEntidade?.Replace("'", "''") + "' ORDER BY Entidade");
        }

        internal static System.Data.DataTable SelectDocumentos(string Modulo)
        {
            // Lists only sales document types with Easypay enabled, ordered by code.
            return ExecuteQueryReturnDT("SELECT Documento,Descricao FROM DocumentosVenda WHERE ISNULL(CDU_EasypayAtivo, 0)=1 ORDER BY Documento");
        }
        
        /// <summary>
        /// Settles one incoming payment against a sales document. It returns false for a zero
        /// amount, an unmatched document or a total that differs from the amount, and true when the
        /// document is already paid or was settled here. It throws when the document type has no
        /// liquidation document configured. The settlement document's ID goes into pay.IdDocResult.
        /// </summary>
        internal static bool CreateERPPaymentExact(Entities.EasyPay config, Pagamentos pay, string EasypayID, string strKey, string strPayMethod, DateTime dtPayDate, double? dblValue, string strURLPLink = "", double dblDespesas = 0)
        {
            try
            {
                if (Engine.PSO.Utils.FDbl(dblValue) == 0)
                {
                    return false;
                }

                // Looks for the document in up to four steps, each run only if the earlier ones
                // found nothing: by EasypayMBID, by strKey read as a Guid document ID, by the
                // oldest pending document of entity strKey whose total equals the amount, then by
                // the oldest pending one with the same payment link and total.
                CabecDoc doc = Engine.Session.Query<CabecDoc>().FirstOrDefault(x => x.EasypayMBID == EasypayID);
                if (doc == null)
                {
                    Utils.Logger.WriteDebug($"Documento Vendas não encontrado por EasypayMBID [{EasypayID}]");

                    Guid IDKey = Guid.Empty;
                    // TryParse leaves Guid.Empty when strKey is not a Guid, e.g. an entity code
                    // such as "C001"; the ID lookup is then skipped and strKey is used as the
                    // entity in the next step.
                    Guid.TryParse(strKey, out IDKey);
                    if (IDKey != Guid.Empty)
                    {
                        doc = Engine.Session.Query<CabecDoc>().FirstOrDefault(x => x.ID == IDKey);
                    }
                }
                if (doc == null)
                {
                    doc = Engine.Session.Query<CabecDoc>().OrderBy(o => o.Data).FirstOrDefault(x => x.PaymentStatus == "pending"
                                                                                                     && x.Entidade == strKey
                                                                                                     && x.TotalDocumento == Engine.PSO.Utils.FDbl(dblValue));
                }
                if (doc == null && strURLPLink.Length > 0)
                {
                    doc = Engine.Session.Query<CabecDoc>().OrderBy(o => o.Data).FirstOrDefault(x => x.PaymentStatus == "pending"
                                                                                                     && x.EasypayQRLink == strURLPLink
                                                                                                     && x.TotalDocumento == Engine.PSO.Utils.FDbl(dblValue));
                }
                if (doc == null)
                {
                    Utils.Logger.WriteDebug($"Documento Vendas não encontrado por Entidade [{strKey}] e TotalDocumento [{dblValue}] ");
                    return false;
                }
                // Needed for documents found by EasypayMBID or by ID, which skip the amount check.
                // Equality is exact on doubles, so a 100.00 document against a 99.99 payment
                // returns false and nothing is created.
                if (doc.TotalDocumento != Engine.PSO.Utils.FDbl(dblValue))
                {
                    Utils.Logger.WriteDebug($"Total do Documento [{doc?.TotalDocumento}] diferente do valor a liquidar [{dblValue}]");
                    return false;
                }
                // An already-paid document returns true without creating anything, so a repeated
                // notification for the same payment does not settle it twice.
                if (doc.PaymentStatus == Pri.eEasypayStatus.paid.ToString())
                {
                    return true;
                }

                DocumentosVenda body = Engine.Session.Query<DocumentosVenda>().FirstOrDefault(x => x.Documento== doc.TipoDoc);
                if (string.IsNullOrEmpty(body?.DocLiquidacao))
                {
                    throw new Exception($"Documento de Liquidação não configurado [{doc.TipoDoc}]");
                }

                // Always settles the full document total; valorLiq goes to AdicionaLinha by
                // reference.
                double valorLiq = doc.TotalDocumento;
                string sLin = "000";

                // Translates the Easypay method name into the ERP payment mode through the
                // configured list. With no match strModoPag is empty and the ModoPag left by
                // PreencheDadosRelacionados stays.
                ModosPagamento modoPag = config.CollModosPagamentos.FirstOrDefault(x => x.EasyPayMethod == SLIM.Utils.Conv.FStr(strPayMethod) );
                string strModoPag = SLIM.Utils.Conv.FStr(modoPag?.ModoPagamento);

                if (body.TipoLiquidacao == eTipoLiquidacao.Recibo)
                {
                    CctBEDocumentoLiq docLiq = new CctBEDocumentoLiq();

                    docLiq.TipoEntidade = "C";
                    docLiq.Entidade = doc.Entidade;
                    docLiq.Tipodoc = body.DocLiquidacao;
                    // Related data is filled once entity and document type are set; the date and
                    // payment mode are assigned after it, so they replace whatever the fill put
                    // there.
                    Engine.BSO.PagamentosRecebimentos.Liquidacoes.PreencheDadosRelacionados(docLiq);
                    docLiq.DataDoc = dtPayDate;

                    if (!string.IsNullOrEmpty(strModoPag))
                    {
                        docLiq.ModoPag = strModoPag;
                    }                        

                    // Adds one line settling the original sales document ("V" module, its type,
                    // series and number) for valorLiq; Actualiza then saves the liquidation, after
                    // which its ID, series and number are read.
                    Engine.BSO.PagamentosRecebimentos.Liquidacoes.AdicionaLinha(docLiq, "000", "V", doc.TipoDoc, doc.Serie, (int)doc.NumDoc, 1, "PEN", 0, ref valorLiq);
                    Engine.BSO.PagamentosRecebimentos.Liquidacoes.Actualiza(docLiq);
                    Utils.Logger.WriteDebug($"Documento liquidação [{docLiq.Tipodoc} {docLiq.Serie}/{docLiq.NumDoc}]");

                    pay.IdDocResult = docLiq.ID;

                    // A treasury document is created only when the liquidation type's
                    // LigacaoTesouraria attribute is true; a missing attribute counts as false.
                    // CreateDocTes doesn't throw: on error it returns null and puts the message in
                    // strDoc, so pay.Message collects only error text.
                    if (SLIM.Utils.Conv.FBool(Engine.BSO.PagamentosRecebimentos.TabCCorrentes.DaValorAtributo(body.DocLiquidacao, "LigacaoTesouraria") ?? false))
                    {
                        string strDoc = "";
                        CreateDocTes(ref strDoc, docLiq, SLIM.Utils.Conv.FStr(Engine.BSO.PagamentosRecebimentos.TabCCorrentes.DaValorAtributo(body.DocLiquidacao, "DocTesAGerar")), SLIM.Utils.Conv.FStr(body?.ContaTes), SLIM.Utils.Conv.FStr(modoPag?.MovimentoLiq), SLIM.Utils.Conv.FStr(body?.MovDespesas), dblDespesas, false);
                        pay.Message += strDoc;
                    }

                }
                else
                {
                    // Settles by converting the original document into the configured liquidation
                    // sales document; the series and line counter go by reference to
                    // AdicionaConversaoDocumento.
                    string strSerieFactura = doc.Serie;

                    VndBEDocumentoVenda docLiq = new VndBEDocumentoVenda();

                    docLiq.TipoEntidade = "C";
                    docLiq.Entidade = doc.Entidade;
                    docLiq.Tipodoc = body.DocLiquidacao;
                    Engine.BSO.Vendas.Documentos.PreencheDadosRelacionados(docLiq);

                    // When the fill leaves no payment condition, "1" is set.
                    if (string.IsNullOrEmpty(docLiq.CondPag))
                        docLiq.CondPag = "1";

                    if (!string.IsNullOrEmpty(strModoPag))
                    {
                        docLiq.ModoPag = strModoPag;
                    }                        

                    docLiq.DataDoc = dtPayDate;
                    Engine.BSO.Vendas.Documentos.AdicionaConversaoDocumento(docLiq, doc.TipoDoc, (int)doc.NumDoc, ref sLin, ref strSerieFactura);
                    Engine.BSO.Vendas.Documentos.Actualiza(docLiq);
                    Utils.Logger.WriteDebug($"Documento liquidação [{docLiq.Tipodoc} {docLiq.Serie}/{docLiq.NumDoc}]");

                    pay.IdDocResult = docLiq.ID;
                }

                // The ISNULL(...) <> 'paid' guard keeps an already-paid row from having its
                // payment date rewritten. dtPayDate is written in the sortable form, e.g.
                // 2026-12-13T21:15:00, whatever the culture.
                ExecuteNonQuery($@"UPDATE CabecDoc 
                                                        SET CDU_EasypayStatus='paid', 
                                                            CDU_EasypayPaymentDate='{dtPayDate:s}'
                                                   WHERE ISNULL(CDU_EasypayStatus, '') <> 'paid' AND ID='{doc.ID.ToString()}'");

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a treasury document from a saved liquidation, in base currency at the context
        /// exchange rates, with the type's default series for module "B", linked back through
        /// IdDocOrigem with ModuloOrigem "M". It returns the new ID, or null with the message in
        /// strMsg after logging the error.
        /// </summary>
        private static string CreateDocTes(ref string strMsg, CctBEDocumentoLiq docLiq, string strTipoDocTes, string strContaTes, string strMovimentoLiq, string strMovDespesas = "", double dblValorDesp = 0, bool ignoraRetencao = false)
        {
            //Função para criar documento de tesouraria do documento de liquidação
            try
            {
                TesBEDocumentoTesouraria docTes = new TesBEDocumentoTesouraria();
                docTes.AgrupaMovimentos = false;
                docTes.Data = docLiq.DataDoc;
                docTes.Moeda = Engine.BSO.Contexto.MoedaBase;
                docTes.Cambio = Engine.BSO.Contexto.MBaseCambioCompra;
                docTes.CambioMAlt = Engine.BSO.Contexto.MAltCambioCompra;
                docTes.CambioMBase = Engine.BSO.Contexto.MBaseCambioCompra;
                docTes.Tipodoc = strTipoDocTes;
                docTes.Serie = Engine.BSO.Base.Series.DaSerieDefeito("B", docTes.Tipodoc, null);
                docTes.Observacoes = "Documento de Liquidação: " + docLiq.Tipodoc + " " + docLiq.Serie + "/" + docLiq.NumDoc;
                docTes.IdDocOrigem = docLiq.ID;
                docTes.ModuloOrigem = "M";
                docTes.TipoEntidade = docLiq.TipoEntidade;
                docTes.Entidade = docLiq.Entidade;
                docTes.Filial = docLiq.Filial;
                //ajusta valor de recebimento se cliente com retencao na fonte
                double vRec = docLiq.ValorRec;
                // By default withholding tax is subtracted from the received amount, e.g. ValorRec
                // 100 and ValorRetencao 25 post 75; ignoraRetencao true posts the full 100.
                if (!ignoraRetencao)
                    vRec = vRec - docLiq.ValorRetencao;

                Engine.BSO.Tesouraria.Documentos.AdicionaLinha(docTes, strMovimentoLiq, strContaTes, docTes.Moeda, vRec, docTes.TipoEntidade, docTes.Entidade, "", "", false, false);

                // The expense line is added only when an expense movement is given, and it posts
                // dblValorDesp as given, even 0.
                if (!string.IsNullOrEmpty(strMovDespesas))
                {
                    Engine.BSO.Tesouraria.Documentos.AdicionaLinha(docTes, strMovDespesas, strContaTes, docTes.Moeda, dblValorDesp, docTes.TipoEntidade, docTes.Entidade, "", "", false, false);
                }

                // Exchange rates are set on the first line only, after all lines exist, with
                // CambioMAlt fixed at 1; a second expense line keeps the values AdicionaLinha gave
                // it.
                docTes.Linhas.GetEdita(1).Cambio = docTes.Cambio;
                docTes.Linhas.GetEdita(1).CambioMAlt = 1;
                docTes.Linhas.GetEdita(1).CambioMBase = docTes.Cambio;

                Engine.BSO.Tesouraria.Documentos.Actualiza(docTes);
                Utils.Logger.WriteDebug($"Documento Tesouraria [{docTes.Tipodoc} {docTes.Serie}/{docTes.NumDoc}]");
                return docTes.ID;
            }
            catch (Exception ex)
            {
                Utils.Logger.WriteError(ex);
                strMsg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Records a payment as a pending current-account entry for entity strEntity, using the
        /// configured advance document type, the EUR currency and the advance tax code, with the
        /// payment date as due date. It returns false for a zero amount and true when the entry is
        /// created or already exists; other failures are rethrown.
        /// </summary>
        internal static bool CreateERPPendingbyValue(Entities.EasyPay config, Pagamentos pay, string strPaymentID, string strEntity, string strPayMethod, DateTime dtPayDate, double? dblValue)
        {
            try
            {
                if (Engine.PSO.Utils.FDbl(dblValue) == 0)
                {
                    return false;
                }

                // A Pendentes row already carrying this payment ID means it was recorded before,
                // so true is returned without creating a duplicate.
                if (Engine.PSO.Utils.FBool(ExecuteQueryReturnScalar("SELECT TOP 1 1 FROM Pendentes WHERE CDU_EasyPayPaymentID='" + strPaymentID?.Replace("'", "''") + "'")))
                {
                    return true;
                }

                // A separate PRImotor wrapper is opened on the same Engine.BSO company, to reach
                // the PendingCCT create, add-line and save calls.
                SLIM.Utils.PRI.PRImotor PRI = new SLIM.Utils.PRI.PRImotor();

                PRI.OpenCompanyBSO(Engine.BSO);

                string strTipodoc = SLIM.Utils.Conv.FStr(config.DocAdiantamento);
                string strSerie = "";
                DateTime dtVencimento = SLIM.Utils.Conv.FDate(dtPayDate);
                DateTime dtSistemaData = DateTime.Now;
                string tipoEntidade = "C"; //"C" - Clientes
                string strMoeda = SLIM.Utils.Conv.FStr("EUR");
                ModosPagamento modoPag = config.CollModosPagamentos.FirstOrDefault(x => x.EasyPayMethod == SLIM.Utils.Conv.FStr(strPayMethod));
                string strModoPag = SLIM.Utils.Conv.FStr(modoPag?.ModoPagamento);

                //Creates a BE
                CctBEPendente PBE = PRI.EngineGCP.PendingCCT.CreateBEO("M", "000", strTipodoc, strSerie.ToUpper(), "", tipoEntidade, strEntity, dtVencimento, dtSistemaData, null, strMoeda, 0, 0, 0, "", strModoPag, "", "", "", "", "", "", 1) as CctBEPendente;

                double valor = SLIM.Utils.Conv.FDbl(dblValue);
                string strTaxaIva = SLIM.Utils.Conv.FStr(config.DocAdiantamentoIva);

                PRI.EngineGCP.PendingCCT.AddLine(PBE, valor, strTaxaIva, "", "", "", "");

                // Ensure Serie and Tipodoc are uppercase
                PBE.Serie = PBE.Serie.ToUpper();
                PBE.Tipodoc = PBE.Tipodoc.ToUpper();

                // Stamping the payment ID is what lets the duplicate check above find this entry
                // on later calls.
                PBE.CamposUtil["CDU_EasyPayPaymentID"].Valor = strPaymentID;

                // Save to database
                PRI.EngineGCP.PendingCCT.Save(PBE, false, false);
                Utils.Logger.WriteDebug($"Documento liquidação [{PBE.Tipodoc} {PBE.Serie}/{PBE.NumDoc}]");

                // Stores the current-account history ID as the result, not a sales or liquidation
                // document ID.
                pay.IdDocResult = PBE.IDHistorico;

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        #endregion

        #region Funcoes especificas Easypay

        /// <summary>
        /// Reads the document type's Easypay configuration and, for enabled types whose document
        /// has no Easypay status yet, requests the payment methods the customer has enabled. Any
        /// error is logged and shown as a critical warning instead of reaching the caller.
        /// </summary>
        public static void GerarEasyPay(ErpBS100.ErpBS pBSO, VndBEDocumentoVenda DocumentoVenda)
        {
            Utils.Logger.WriteDebug("GerarEasyPay::");

            try
            {
                DocumentosVenda docConfig = Engine.Session.Query<DocumentosVenda>().FirstOrDefault(x => x.Documento == DocumentoVenda.Tipodoc);

                Utils.Logger.WriteDebug($"GerarEasyPay:: EasypayAtivo [{docConfig?.EasypayAtivo}]");

                // A missing configuration also exits: null?.EasypayAtivo is null, !null stays
                // null, and ?? true turns it into true.
                if (!docConfig?.EasypayAtivo ?? true)
                {
                    return;
                }

                // Runs only while CDU_EasypayStatus is empty, so a document already marked, e.g.
                // 'pending' by the frequent-reference path, is not sent again.
                if (string.IsNullOrEmpty(pBSO.DSO.Plat.Utils.FStr(DocumentoVenda.CamposUtil["CDU_EasypayStatus"].Valor)))
                {
                    ClientesBSO cli = new ClientesBSO(pBSO, DocumentoVenda.Entidade);

                    Utils.Logger.WriteDebug("GerarEasyPay:: TipoDocumento [" + docConfig?.TipoDocumento + "] + PagarReceber [" + docConfig.PagarReceber + "]");
                    // Only TipoDocumento "4" or "2" with PagarReceber "R" qualify; other types end
                    // here with nothing generated.
                    if ((docConfig.TipoDocumento == "4" || docConfig.TipoDocumento == "2" ) && docConfig.PagarReceber == "R")
                    {
                        // Direct debit wins: with DD enabled and a mandate ID, only the capture is
                        // requested, and the Multibanco, virtual IBAN and link branches are
                        // skipped.
                        if ((cli.DirectDebit ?? false) && !string.IsNullOrEmpty(cli.DirectDebitID))
                        {
                            Utils.Logger.WriteDebug("GerarEasyPay:: DirectDebitID [" + cli.DirectDebitID + "] + IBAN [" + cli.IBAN+ "]");
                            EasyPayFunctions.CreateDDCapture(docConfig.AccountId, docConfig.ApiKey, cli.DirectDebitID, DocumentoVenda.ID, pBSO.Contexto.IDNome, DocumentoVenda.DataVenc, DocumentoVenda.TotalDocumento);
                        }
                        else
                        {
                            if (cli.Multibanco ?? false)
                            {
                                // A frequent reference makes no Easypay call; the customer's fixed
                                // entity and reference are copied into the document and the status
                                // set to 'pending'.
                                if (cli.MBType.GetValueOrDefault() == EasyPayProxy.MBType.Frequente)
                                {
                                    Utils.Logger.WriteDebug("GerarEasyPay:: MBType=Frequente [" + cli.MBFreqEntidade + "] + MBFreqReferencia [" + cli.MBFreqReferencia + "]");
                                    ExecuteNonQuery(@"UPDATE CabecDoc
                                                        SET    
                                                        CDU_EasypayEntity='" + cli.MBFreqEntidade?.Replace("'", "''") + @"', 
                                                        CDU_EasypayReference='" + cli.MBFreqReferencia?.Replace("'", "''") + @"',   
                                                        CDU_EasypayStatus = 'pending'
                                               WHERE ID='" + DocumentoVenda.ID.ToUpperRemoveBrace() + "'");
                                }
                                else
                                {
                                    // The reference expires on the due date, plus ValidadeRefMB
                                    // days when positive, e.g. due 10 Jan with 5 gives 15 Jan.
                                    DateTime ExpireDate = DocumentoVenda.DataVenc;
                                    if (pBSO.DSO.Plat.Utils.FInt(docConfig.ValidadeRefMB) > 0)
                                    {
                                        ExpireDate = ExpireDate.AddDays(docConfig.ValidadeRefMB);
                                    }
                                    EasyPayFunctions.CreateMBRef(cli, docConfig.AccountId, docConfig.ApiKey, DocumentoVenda.ID, DocumentoVenda.TotalDocumento, ExpireDate);
                                }
                            }

                            // Virtual IBAN and payment link are checked separately from
                            // Multibanco, so a customer with several flags gets each method
                            // requested for the same document.
                            if (cli.VirtualIBAN ?? false)
                            {
                                EasyPayFunctions.CreateVI(cli, docConfig.AccountId, docConfig.ApiKey, DocumentoVenda.ID, DocumentoVenda.TotalDocumento);
                            }

                            if (cli.PayByLink ?? false)
                            {
                                // Its own catch shows a link-specific warning, so a link failure
                                // does not reach the outer catch or its generic message.
                                try
                                {
                                    EasyPayFunctions.CreateLink(cli, docConfig.AccountId, docConfig.ApiKey, DocumentoVenda.ID, DocumentoVenda.TotalDocumento, DocumentoVenda.DataVenc);
                                    
                                }
                                catch (Exception ex)
                                {
                                    Utils.Logger.WriteDebug("GerarEasyPay() PayByLink --> " + ex.Message + Environment.NewLine + ex.InnerException?.ToString() + Environment.NewLine);
                                    pBSO.DSO.Plat.MensagensDialogos.MostraAviso("[Easypay] Erro ao criar Pay by Link", StdBE100.StdBETipos.IconId.PRI_Informativo, ex.Message);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Inner exception details go only to the debug log; the user sees a generic
                // message with no detail.
                Utils.Logger.WriteDebug("GerarEasyPay() --> " + ex.Message + Environment.NewLine + ex.InnerException?.ToString() + Environment.NewLine);
                pBSO.DSO.Plat.MensagensDialogos.MostraAviso("Ocorreu um erro ao tratar operações Easypay.", StdBE100.StdBETipos.IconId.PRI_Critico, "");
            }
        }
        #endregion
    }
}
