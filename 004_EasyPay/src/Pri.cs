/*
 * Static helpers that connect Easypay payments with ERP sales documents through the shared Engine
 * objects. The generic helpers run raw SQL, create user fields and run embedded SQL scripts, and
 * BuildSelectDoc builds the query behind the Easypay document list. When a sales document is
 * saved, GerarEasyPay requests direct-debit, Multibanco, virtual IBAN or link payment instruments.
 * When a payment arrives, CreateERPPaymentExact settles the matching document by receipt or by
 * conversion, while CreateERPPendingbyValue records a pending advance; either can add a treasury
 * document through CreateDocTes. The shared state is CabecDoc.CDU_EasypayStatus, which these
 * methods and TrataLiquidacaoCC set to pending or paid and later read back as a filter and as a
 * guard.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ErpBS100;
using StdPlatBS100;
using StdBE100;
using CctBE100;
using VndBE100;
using TesBE100;
using BasBE100;
using System.Net.Sockets;
using EasyPay.Utils;
using SLIM.Utils;
using DevExpress.Xpo;
using EasyPay.Entities;
using EasyPay.Data;
using static EasyPay.EasyPayProxy;
using Newtonsoft.Json;

namespace EasyPay
{
    /// <summary>
    /// Has no instance state: every member is static and works through the shared Engine objects or
    /// a BSO that the caller passes in.
    /// </summary>
    public class Pri
    {
        public enum DateInterval
        {
            Horas,
            Dias,
            Semanas
        }

        /// <summary>
        /// Chooses how CreateERPPaymentExact settles a document: Recibo posts a current-account
        /// settlement, and any other value converts the document into the settlement sales document
        /// type.
        /// </summary>
        public enum eTipoLiquidacao
        {
            Fatura,
            Recibo
        }

        
        /// <summary>
        /// The member names pending and paid are the texts stored in CDU_EasypayStatus and compared
        /// through ToString(), so renaming a member changes the values written and queried. The
        /// Display names are only labels. all is a filter choice that adds no status condition.
        /// </summary>
        public enum eEasypayStatus
        {
            [Display(Name = "Todos")]
            all,

            [Display(Name = "Pendentes")]
            pending,

            [Display(Name = "Pagos")]
            paid
        }

        /// <summary>
        /// Runs the statement through the data layer and logs the affected-row count with the full
        /// SQL text; nothing is returned, so callers cannot tell whether any row matched.
        /// </summary>
        public static void ExecuteNonQuery(string query)
        {
            int t = Engine.BSO.DSO.ExecuteSQL(query);
            Logger.WriteDebug($"ExecuteNonQuery - [{t} rows affected] - {query}");
        }
        public static DataTable ExecuteQueryReturnDT(string query)
        {
            return Engine.BSO.ConsultaDataTable(query);
        }
        /// <summary>
        /// Returns the first column of the first row, or null when the query yields no rows; a
        /// database NULL in that cell comes back as the DataTable's DBNull value, not as null.
        /// </summary>
        public static object ExecuteQueryReturnScalar(string query)
        {
            DataTable table = Engine.BSO.ConsultaDataTable(query);
          
            if (table.Rows.Count > 0)
            {
                return table.Rows[0][0];
            }

            return null;
        }

        #region Capturar dados configuração ERP

        public static string DaPercursoAPL()
        {
            return Engine.PSO.RegistryPrimavera.DaPercursoAPL;
        }

        #endregion

        #region Functions

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal built by
        /// concatenation, for example O'Neil becomes O''Neil; null stays null and concatenates as
        /// empty text.
        /// </summary>
        private static string SqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Maps a one-letter module code to its document-type configuration table, for example V
        /// gives DocumentosVenda; an unknown or null code yields an empty string rather than an
        /// error.
        /// </summary>
        public static string GetConfigTable(string Module)
        {
            if (Module == "V") return "DocumentosVenda";
            if (Module == "C") return "DocumentosCompra";
            if (Module == "N") return "DocumentosInternos";
            if (Module == "L") return "DocumentosCBL";
            if (Module == "M") return "DocumentosCCT";
            if (Module == "B") return "DocumentosTesouraria";
            if (Module == "T") return "INV_DocumentosTransferencia";
            return "";
        }

        /// <summary>
        /// Uses the same module codes as GetConfigTable, mapped to the table that holds document
        /// headers, for example M gives Historico and T gives INV_CabecTransferencias; an unknown
        /// code also yields an empty string.
        /// </summary>
        public static string GetDocumentTable(string Module)
        {
            if (Module == "V") return "CabecDoc";
            if (Module == "C") return "CabecCompras";
            if (Module == "N") return "CabecInternos";
            if (Module == "L") return "CabecMovCBL";
            if (Module == "M") return "Historico";
            if (Module == "B") return "CabecTesouraria";
            if (Module == "T") return "INV_CabecTransferencias";
            return "";
        }

        /// <summary>
        /// Creates the user field through the platform procedure only when StdCamposVar has no row
        /// for that table and column, so a repeated call changes nothing. The column name is passed
        /// again as the description. The default is appended unquoted as an extra procedure
        /// argument, so a text default must already carry its own quotes.
        /// </summary>
        public static void CriaCDU(string Tabela, string Coluna, string Tipo, int Visivel, string DefaltValue = "")
        {
            string cmd = $@"
                IF NOT EXISTS(select 1 from StdCamposVar where Tabela='{Tabela}' and Campo='{Coluna}')
                EXEC USP_PLT_CREATE_CDU '{Tabela}', '{Coluna}', '{Tipo}', '{Coluna}', NULL, {Visivel}";
            // With no default, the argument list ends at the visibility flag.
            if (!String.IsNullOrEmpty(DefaltValue))
                cmd += ", " + DefaltValue;

            Pri.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Registers the field in StdCamposVar only, without altering the table, next after the
        /// current highest order of that table.
        /// </summary>
        public static void CriaCDU_StdCamposVar(string Tabela, string Coluna, string Tipo, int Visivel, string DefaltValue = "")
        {
            // Ordem is computed inside the insert from that table's existing rows; when the table
            // has no fields yet, MAX over no rows is NULL and so is the new Ordem. Unlike CriaCDU,
            // the default is always written as a quoted literal.
            string cmd = $@"
                IF NOT EXISTS(select 1 from StdCamposVar where Tabela='{Tabela}' and Campo='{Coluna}')
                INSERT INTO [dbo].[StdCamposVar]([Tabela],[Campo],[Descricao], [Texto], [Visivel],[Ordem],[ValorDefeito])  
	                VALUES( '{Tabela}', '{Coluna}', '{Coluna}',  '{Coluna}' , {Visivel}, (SELECT MAX(IsNull([Ordem],0)) + 1 FROM [StdCamposVar] WHERE ([Tabela]='{Tabela}')), '{DefaltValue}') ";

            Pri.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Loads the embedded resource named EasyPay.SQL. plus strFullName, splits it with
        /// Sql.SplitScriptSQL and runs every piece inside one transaction, so a failing piece rolls
        /// back the ones before it and the exception reaches the caller. A missing resource gives a
        /// null stream, and the StreamReader constructor throws before any transaction starts.
        /// </summary>
        public static void ExecutaScript(string strFullName)
        {
            Assembly _assembly = Assembly.GetExecutingAssembly();

            string strSql;

            string strNameSpace = "EasyPay.SQL.";
            using (Stream stream = _assembly.GetManifestResourceStream(strNameSpace + strFullName)){
                using (StreamReader reader = new StreamReader(stream))
                {
                    strSql = reader.ReadToEnd();
                }
            }

            try
            {
                // The transaction starts only after the whole script has been read, so a read
                // failure leaves the database untouched.
                Engine.BSO.DSO.IniciaTransaccao();

                foreach (string sq1 in Sql.SplitScriptSQL(strSql))
                {
                    // Empty pieces returned by the splitter are skipped rather than sent to the
                    // server.
                    if (sq1 != "")
                    {
                        Engine.BSO.DSO.ExecuteSQL(sq1);
                    }
                }
                Engine.BSO.DSO.TerminaTransaccao();
            }
            catch (Exception ex)
            {
                // Rolls back before rethrowing, so the data layer is not left inside an open
                // transaction.
                Engine.BSO.DSO.DesfazTransaccao();
                throw ex;
            }
        }

        /// <summary>
        /// Builds, but does not run, the SQL that lists sales documents of Easypay-active types
        /// with their customer and Easypay fields, filtered by whichever arguments are set. Text
        /// arguments pass through SqlText. A NumDoc of 0 or less and null dates add no filter. The
        /// method flags only narrow the list: true requires the customer flag to be 1, and false
        /// adds nothing.
        /// </summary>
        public static string BuildSelectDoc(string TipoDoc, string Serie, int NumDoc, DateTime? DataInicio, DateTime? DataFim, 
            string Entidade = null, eEasypayStatus eEstado = eEasypayStatus.all, bool blnMB = false, bool blnVI = false, bool blnLnk = false, bool blnDD = false)
        {
       
            // Each filter adds a fragment that starts with AND; the WHERE clause these fragments
            // attach to is added at the end, and only when at least one fragment exists.
            string where = "";

            if (!String.IsNullOrEmpty(TipoDoc))
            {
                where += " AND C.TipoDoc = '" + SqlText(TipoDoc) + "'";
            }
            if (!String.IsNullOrEmpty(Serie))
            {
                where += " AND C.Serie = '" + SqlText(Serie) + "'";
            }
            if (!String.IsNullOrEmpty(Entidade))
            {
                where += " AND C.Entidade = '" + SqlText(Entidade) + "'";
            }
            if (NumDoc > 0)
            {
                where += $" AND C.NumDoc = {NumDoc}";
            }
            // Dates become SQL literals through the platform converter, and both comparisons
            // include the bound, so equal start and end values keep only rows whose Data equals
            // that value.
            if (DataInicio != null)
            {
                where += " AND C.Data >= " + Engine.PSO.Sql.ConverteDataSQL(DataInicio.Value);
            }
            if (DataFim != null)
            {
                where += " AND C.Data <= " + Engine.PSO.Sql.ConverteDataSQL(DataFim.Value);
            }

            // paid keeps only rows whose stored text is 'paid'. pending keeps every other row,
            // including rows with no status at all. all adds nothing.
            if (eEstado == eEasypayStatus.paid)
            {
                where += $" AND C.CDU_EasypayStatus = 'paid'";
            }
            else if (eEstado == eEasypayStatus.pending)
            {
                where += $" AND ISNULL(C.CDU_EasypayStatus, '') <> 'paid'";
            }

            if (!String.IsNullOrEmpty(Entidade))
            {
                where += " AND C.Entidade = '" + SqlText(Entidade) + "'";
            }
          
            // Convert.ToInt32(true) is 1, so the fragment reads as the customer's MB flag equal to
            // 1, with a missing value counted as 0; the same holds for the three flags below.
            if (blnMB)
            {
                where += $" AND ISNULL(cl.CDU_EasyPay_MB, 0) = {Convert.ToInt32(blnMB) }";
            }

            if (blnVI)
            {
                where += $" AND ISNULL(cl.CDU_EasyPay_VI, 0) = {Convert.ToInt32(blnVI) }";
            }

            if (blnDD)
            {
                where += $" AND ISNULL(cl.CDU_EasyPay_DD, 0) = {Convert.ToInt32(blnDD) }";
            }

            if (blnLnk)
            {
                where += $" AND ISNULL(cl.CDU_EasyPay_PbLink, 0) = {Convert.ToInt32(blnLnk) }";
            }

            // DataVencimento is shifted by the document type's CDU_EasypayValRefMB days, with a
            // missing value counted as 0, so a due date with 5 becomes five days later. DocLiq
            // shows the sales document this one was converted into when there is one, and
            // otherwise the settlement found through LinhasLiq.
            string strQuery = $@"SELECT c.Id, c.TipoDoc, c.Serie, c.NumDoc, c.TotalDocumento, c.TipoEntidade, cl.Cliente, cl.Nome, ISNULL(cl.CDU_EasypayTelefone, '') Telefone, c.Data,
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

            // The inner join already keeps only active document types, so the repeated condition
            // here serves as the anchor that lets the AND fragments follow WHERE; with no filters
            // the query has no WHERE clause at all.
            if (where.Length > 0)
            {
                strQuery += $" WHERE ISNULL(dv.CDU_EasypayAtivo, 0)=1 {where}";
            }
            // Sorts by the first three selected columns: Id, TipoDoc and Serie.
            strQuery += $" ORDER BY 1, 2, 3 {Environment.NewLine}";

            return strQuery;
        }

        /// <summary>
        /// Lists the code and name of the entities of one type from V_Entidades, ordered by code,
        /// with the type escaped by SqlText.
        /// </summary>
        public static DataTable SelectEntidades(string TipoEntidade)
        {
            return ExecuteQueryReturnDT($"SELECT Entidade,Nome FROM V_Entidades Where TipoEntidade='{SqlText(TipoEntidade)}' ORDER BY Entidade");
        }

        public static DataTable SelectDocumentos(string Modulo)
        {
            // The list holds the code and description of every sales document type with
            // CDU_EasypayAtivo set, ordered by code.
            return ExecuteQueryReturnDT("SELECT Documento,Descricao FROM DocumentosVenda WHERE ISNULL(CDU_EasypayAtivo, 0)=1 ORDER BY Documento");
        }

        /// <summary>
        /// Settles one Easypay payment against a single sales document whose total equals the paid
        /// amount, and returns false when no document is found or the amounts differ. The lookup
        /// tries, in order: EasypayMBID; strKey read as a document Id; the oldest pending document
        /// of entity strKey with that total; and the oldest pending document with that link URL and
        /// total. The new ERP document's Id goes to pay.IdDocResult, and treasury errors are
        /// appended to pay.Message.
        /// </summary>
        public static bool CreateERPPaymentExact(EasyPay.Entities.EasyPay config, Pagamentos pay, string EasypayID, string strKey, 
            string strPayMethod, DateTime dtPayDate, double? dblValue, string strURLPLink = "", double dblDespesas = 0.0)
        {
            try
            {
                // An amount that FDbl turns into 0 is never matched, so the method returns false
                // before any lookup.
                if (Engine.PSO.Utils.FDbl(dblValue) == 0)
                    return false;
               
                CabecDoc doc = Engine.Session.Query<CabecDoc>().FirstOrDefault(x => x.EasypayMBID == EasypayID);
                if (doc == null)
                {
                    Logger.WriteDebug($"Documento Vendas não encontrado por EasypayMBID [{EasypayID}]");

                    // strKey may hold either a document Id or an entity code; text that does not
                    // parse as a Guid leaves IDKey empty and skips this lookup.
                    Guid IDKey = Guid.Empty;
                    Guid.TryParse(strKey, out IDKey);
                    if (IDKey != Guid.Empty)
                    {
                        doc = Engine.Session.Query<CabecDoc>().FirstOrDefault(x => x.ID == IDKey);
                    }
                }

                if (doc == null)
                {
                    // Ordering by Data before FirstOrDefault picks the oldest pending document.
                    // For example, if an entity has two pending invoices of 50.00, a payment of
                    // 50.00 settles the earlier-dated one. The comparison with the total is an
                    // exact equality of doubles.
                    doc = Engine.Session.Query<CabecDoc>().OrderBy(o => o.Data)
                            .FirstOrDefault(x => x.PaymentStatus == Pri.eEasypayStatus.pending.ToString() 
                                                && x.Entidade == strKey && x.TotalDocumento == Engine.PSO.Utils.FDbl(dblValue));
                }

                // This lookup runs only when a link URL was passed; the default empty URL skips
                // it.
                if (doc == null && strURLPLink.Length > 0)
                {
                    doc = Engine.Session.Query<CabecDoc>().OrderBy(o => o.Data)
                            .FirstOrDefault(x => x.PaymentStatus == Pri.eEasypayStatus.pending.ToString() 
                                                && x.EasypayQRLink == strURLPLink && x.TotalDocumento == Engine.PSO.Utils.FDbl(dblValue));
                }

                if (doc == null)
                {
                    Logger.WriteDebug($"Documento Vendas não encontrado por Entidade [{strKey}] e TotalDocumento [{dblValue}] ");
                    return false;
                }

                // The first two lookups do not compare totals, so this check rejects them when the
                // amounts differ. For example, a document found by MBID with a total of 100.00 and
                // a payment of 99.50 returns false and settles nothing.
                if (doc.TotalDocumento != Engine.PSO.Utils.FDbl(dblValue))
                {
                    Logger.WriteDebug($"Total do Documento [{doc?.TotalDocumento}] diferente do valor a liquidar [{dblValue}]");
                    return false;
                }

                // A document already marked paid returns true without creating anything, so a
                // repeated notification that finds the same document does not settle it twice.
                if (doc.PaymentStatus == Pri.eEasypayStatus.paid.ToString())
                    return true;

                DocumentosVenda objDocNatureza = Engine.Session.Query<DocumentosVenda>().FirstOrDefault(x => x.Documento == doc.TipoDoc);

                // The document type must name a settlement document type; otherwise this throws,
                // and the outer catch passes the exception on to the caller.
                if (String.IsNullOrEmpty(objDocNatureza?.DocLiquidacao))
                {
                    throw new Exception("Documento de Liquidação não configurado [" + doc.TipoDoc + "]");
                }
 
                // The whole document total is settled, and the value is passed by ref to
                // AdicionaLinha.
                double dblLiquida= doc.TotalDocumento;
                string strMovDespesas = "000";
                // The Easypay method name is matched case-insensitively against the configured
                // payment modes. With no match, MP is null; whenever codMP ends up empty, the
                // payment mode filled in by PreencheDadosRelacionados is kept.
                ModosPagamento MP = config.CollModosPagamentos.FirstOrDefault(x => string.Equals(x.EasyPayMethod, Conv.FStr(strPayMethod), StringComparison.OrdinalIgnoreCase));
                string codMP = Conv.FStr(MP?.ModoPagamento);

                // The Recibo path builds a current-account settlement for customer type C with one
                // line against the original sales document from module V, saves it, and may then
                // add a treasury document.
                if (objDocNatureza.TipoLiquidacao == eTipoLiquidacao.Recibo)
                {
                    CctBE100.CctBEDocumentoLiq objDocRec = new CctBE100.CctBEDocumentoLiq();

                    objDocRec.TipoEntidade = "C";
                    objDocRec.Entidade = doc.Entidade;
                    objDocRec.Tipodoc = objDocNatureza.DocLiquidacao;
                    Engine.BSO.PagamentosRecebimentos.Liquidacoes.PreencheDadosRelacionados(objDocRec);
                    // The payment's own date and mode are set after the related-data fill, so they
                    // are the values in effect when the settlement is saved.
                    objDocRec.DataDoc = dtPayDate;
                    if (!String.IsNullOrEmpty(codMP))
                        objDocRec.ModoPag = codMP;

                    Engine.BSO.PagamentosRecebimentos.Liquidacoes.AdicionaLinha(
                        objDocRec, strMovDespesas, "V", doc.TipoDoc, doc.Serie, (int)doc.NumDoc,
                        1, "PEN", 0, ref dblLiquida);

                    // The settlement Id and number used for the log, pay.IdDocResult and the
                    // treasury request are read from objDocRec only after Actualiza has saved it.
                    Engine.BSO.PagamentosRecebimentos.Liquidacoes.Actualiza(objDocRec);
                    Logger.WriteDebug($"Documento liquidação [{objDocRec.Tipodoc} {objDocRec.Serie}/{objDocRec.NumDoc}]");
                    pay.IdDocResult = objDocRec.ID;

                    // A treasury document is created only when the settlement type has
                    // LigacaoTesouraria set, and a null attribute counts as false. A failure there
                    // is caught inside CreateDocTes and only reported through pay.Message, so the
                    // settlement stays saved.
                    if (Engine.BSO.PagamentosRecebimentos.TabCCorrentes.DaValorAtributo(objDocNatureza.DocLiquidacao, "LigacaoTesouraria") ?? false)
                    {
                        ERPTesourariaRequest oTesourariaRequest = new ERPTesourariaRequest();
                        oTesourariaRequest.IdDocOrigem = objDocRec.ID;
                        oTesourariaRequest.Filial = objDocRec.Filial;
                        oTesourariaRequest.Tipodoc = objDocRec.Tipodoc;
                        oTesourariaRequest.Serie = objDocRec.Serie;
                        oTesourariaRequest.NumDoc = objDocRec.NumDoc;
                        oTesourariaRequest.DataDoc = objDocRec.DataDoc;
                        oTesourariaRequest.TipoEntidade = objDocRec.TipoEntidade;
                        oTesourariaRequest.Entidade = objDocRec.Entidade;
                        oTesourariaRequest.Valor = objDocRec.ValorRec;
                        oTesourariaRequest.ValorRetencao = objDocRec.ValorRetencao;
                        string strMsg = "";
                        // The treasury document type comes from the DocTesAGerar attribute of the
                        // settlement type.
                        string strTipoDocTes = Conv.FStr(Conv.FStr(Engine.BSO.PagamentosRecebimentos.TabCCorrentes.DaValorAtributo(objDocNatureza.DocLiquidacao, "DocTesAGerar")));
                        CreateDocTes(ref strMsg, oTesourariaRequest, strTipoDocTes, Conv.FStr(objDocNatureza?.ContaTes), Conv.FStr(MP?.MovimentoLiq), Conv.FStr(objDocNatureza?.MovDespesas), dblDespesas);
                        pay.Message += strMsg;
                    }
                           
                }
                else
                {
                    // The other path converts the original document into a new sales document of
                    // type DocLiquidacao; Serie starts as the original's series and is passed by
                    // ref to the conversion.
                    string Serie = doc.Serie;

                    VndBEDocumentoVenda objDocRec = new VndBEDocumentoVenda();
                    objDocRec.TipoEntidade = "C";
                    objDocRec.Entidade = doc.Entidade;
                    objDocRec.Tipodoc = objDocNatureza.DocLiquidacao;
                    Engine.BSO.Vendas.Documentos.PreencheDadosRelacionados(objDocRec);

                    // A payment condition left blank after the fill is set to "1", so the new
                    // document always has one.
                    if (String.IsNullOrEmpty(objDocRec.CondPag))
                        objDocRec.CondPag = "1";

                    if (!String.IsNullOrEmpty(codMP))
                        objDocRec.ModoPag = codMP;

                    objDocRec.DataDoc = dtPayDate;

                    Engine.BSO.Vendas.Documentos.AdicionaConversaoDocumento(objDocRec, doc.TipoDoc, (int)doc.NumDoc, ref strMovDespesas, ref Serie);

                    Engine.BSO.Vendas.Documentos.Actualiza(objDocRec);
                    Logger.WriteDebug($"Documento liquidação [{objDocRec.Tipodoc} {objDocRec.Serie}/{objDocRec.NumDoc}]");

                    pay.IdDocResult = objDocRec.ID;
                }

                // The status is written after the ERP document is saved; the guard on 'paid' keeps
                // an existing payment date from being overwritten. The date is written in the
                // sortable form, e.g. 2026-12-13T21:15:00, whatever the culture.
                Pri.ExecuteNonQuery($@"UPDATE CabecDoc 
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
        /// Creates and saves a treasury document in the base currency, linked to its origin
        /// document with ModuloOrigem M, with one line for the received amount and, optionally, an
        /// expenses line. Errors inside are not thrown: each one is logged, its message goes into
        /// strMsg and null is returned. On success the method returns the new Id.
        /// </summary>
        private static string CreateDocTes(ref string strMsg, ERPTesourariaRequest request, string strTipoDocTes, string strContaTes, string strMovimentoLiq, string strMovDespesas = "", double dblValorDesp = 0.0, bool ignoraRetencao = false)
        {
            try
            {
                TesBE100.TesBEDocumentoTesouraria objDocTes = new TesBE100.TesBEDocumentoTesouraria();
                objDocTes.AgrupaMovimentos = false;
                objDocTes.Data = request.DataDoc;
                objDocTes.Moeda = Engine.BSO.Contexto.MoedaBase;
                objDocTes.Cambio = Engine.BSO.Contexto.MBaseCambioCompra;
                objDocTes.CambioMAlt = Engine.BSO.Contexto.MAltCambioCompra;
                objDocTes.CambioMBase = Engine.BSO.Contexto.MBaseCambioCompra;
                objDocTes.Tipodoc = strTipoDocTes;
                // The series is the platform default for this treasury type in module B.
                objDocTes.Serie = Engine.BSO.Base.Series.DaSerieDefeito("B", objDocTes.Tipodoc, null);
                // The observation names the origin document as type, series/number, so the
                // treasury document can be traced back to it.
                objDocTes.Observacoes = "Documento de Liquidação: " + request.Tipodoc + " " + request.Serie + "/" + request.NumDoc;
                objDocTes.IdDocOrigem = request.IdDocOrigem;
                objDocTes.ModuloOrigem = "M";
                objDocTes.TipoEntidade = request.TipoEntidade;
                objDocTes.Entidade = request.Entidade;
                objDocTes.Filial = request.Filial;

                // The line amount is the absolute value less the absolute retention unless
                // ignoraRetencao is set; for example, a value of -120.00 with a retention of 20.00
                // gives 100.00.
                double dblValorMov = Math.Abs(request.Valor);
                if (!ignoraRetencao)
                    dblValorMov = dblValorMov - Math.Abs(request.ValorRetencao);

                Engine.BSO.Tesouraria.Documentos.AdicionaLinha(
                    objDocTes,
                    strMovimentoLiq,
                    strContaTes,
                    objDocTes.Moeda,
                    dblValorMov,
                    objDocTes.TipoEntidade,
                    objDocTes.Entidade);

                // The expenses line is added whenever a movement code is given, even when
                // dblValorDesp is 0.
                if (!String.IsNullOrEmpty(strMovDespesas))
                {
                    Engine.BSO.Tesouraria.Documentos.AdicionaLinha(
                        objDocTes,
                        strMovDespesas,
                        strContaTes,
                        objDocTes.Moeda,
                        dblValorDesp,
                        objDocTes.TipoEntidade,
                        objDocTes.Entidade);
                }

                objDocTes.Linhas.GetEdita(1).Cambio = objDocTes.Cambio;
                objDocTes.Linhas.GetEdita(1).CambioMAlt = 1.0;
                objDocTes.Linhas.GetEdita(1).CambioMBase = objDocTes.Cambio;

                Engine.BSO.Tesouraria.Documentos.Actualiza(objDocTes);
                Logger.WriteDebug($"Documento Tesouraria [{objDocTes.Tipodoc} {objDocTes.Serie}/{objDocTes.NumDoc}]");

                return objDocTes.ID;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                strMsg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Records a payment that has no known sales document as a pending current-account document
        /// of type config.DocAdiantamento for the entity, for the full amount. The Easypay payment
        /// id is stored in CDU_EasyPayPaymentID. As in CreateERPPaymentExact, a zero amount returns
        /// false, the new Id goes to pay.IdDocResult, a treasury document may follow, and other
        /// errors are rethrown.
        /// </summary>
        public static bool CreateERPPendingbyValue(EasyPay.Entities.EasyPay config, Pagamentos pay,
            string strPaymentID, string strEntity, string strPayMethod, DateTime dtPayDate, double? dblValue, double dblDespesas = 0.0)
        {
            try
            {
                if (Engine.PSO.Utils.FDbl(dblValue) == 0)
                    return false;

                Guid ID = Guid.Empty;

                // strEntity may be a document Id. If it parses as a Guid, that document's Entidade
                // replaces it; when the query yields an empty entity, the Guid text is kept as the
                // entity.
                if (Guid.TryParse(strEntity, out ID))
                {
                    Logger.WriteDebug("CreateERPPendingbyValue: Get Entity Document[" + strEntity + "]");
                    string strResult = Engine.PSO.Utils.FStr(Pri.ExecuteQueryReturnScalar("Select Entidade from CabecDoc where Id='" + strEntity + "'"));
                    if (!String.IsNullOrEmpty(strResult))
                        strEntity = strResult;
                    Logger.WriteDebug("CreateERPPendingbyValue: Entity Result[" + strEntity + "]");
                }

                // A separate SLIM engine wrapper is opened on the same company BSO, and the
                // pending document is built and saved through it.
                SLIM.Utils.PRI.PRImotor PRIEngine = new SLIM.Utils.PRI.PRImotor();

                PRIEngine.OpenCompanyBSO(Engine.BSO);

                string Tipodoc = Conv.FStr(config.DocAdiantamento);
                string Serie = "";
                DateTime DataDoc = Conv.FDate(dtPayDate);
                // DataVencimento holds the current time and is passed as the accounting date,
                // while the document date is the payment date.
                DateTime DataVencimento = DateTime.Now;
                string TipoEntidade = Conv.FStr("C");
                string Moeda = Conv.FStr("EUR");

                ModosPagamento MP = config.CollModosPagamentos.FirstOrDefault(x => string.Equals(x.EasyPayMethod, Conv.FStr(strPayMethod), StringComparison.OrdinalIgnoreCase));
                string codMP = Conv.FStr(MP?.ModoPagamento);

                CctBEPendente objDocumentoCC = (CctBEPendente)PRIEngine.EngineGCP.PendingCCT.CreateBEO(
                    TipoCCT: "M", Documento: "000", Natureza: Tipodoc, Serie: Serie.ToUpper(), NumDoc: "", TipoEntidade: TipoEntidade, Entidade: strEntity, Data: DataDoc,
                    DataContab: DataVencimento, DataVenc: null, Moeda: Moeda, Cambio: 0, CambioMAlt: 0, CambioMBase: 0, DescEntidade: "",
                    ModoPag: codMP, Observacoes: "", CondPag: "", CondPagDesc: "", ContaOrigem: "", DebitoCredito: "", NumDocInt: 1);

                double dblValPendente = Conv.FDbl(dblValue);
                string TipoIva = Conv.FStr(config.DocAdiantamentoIva);
                PRIEngine.EngineGCP.PendingCCT.AddLine(objDocumentoCC, dblValPendente, TipoIva, "", "", "", "");

                // Series and type are upper-cased again after AddLine, so whatever values the
                // engine filled in by then are stored in upper case.
                objDocumentoCC.Serie = objDocumentoCC.Serie.ToUpper();
                objDocumentoCC.Tipodoc = objDocumentoCC.Tipodoc.ToUpper();
                
                objDocumentoCC.CamposUtil["CDU_EasyPayPaymentID"].Valor = strPaymentID;

                PRIEngine.EngineGCP.PendingCCT.Save(objDocumentoCC, false);

                Logger.WriteDebug($"Documento liquidação [{objDocumentoCC.Tipodoc} {objDocumentoCC.Serie}/{objDocumentoCC.NumDoc}]");
                // IDHistorico is the value reported in pay.IdDocResult and used as the treasury
                // document's origin.
                pay.IdDocResult = objDocumentoCC.IDHistorico;

                // The treasury link is looked up on config.DocAdiantamento, and a null attribute
                // counts as false.
                if (Engine.BSO.PagamentosRecebimentos.TabCCorrentes.DaValorAtributo(config.DocAdiantamento, "LigacaoTesouraria") ?? false)
                {
                    string strMsg = "";
                    ERPTesourariaRequest oTesourariaRequest = new ERPTesourariaRequest();
                    oTesourariaRequest.IdDocOrigem = objDocumentoCC.IDHistorico;
                    oTesourariaRequest.Filial = objDocumentoCC.Filial;
                    oTesourariaRequest.Tipodoc = objDocumentoCC.Tipodoc;
                    oTesourariaRequest.Serie = objDocumentoCC.Serie;
                    oTesourariaRequest.NumDoc = objDocumentoCC.NumDoc;
                    oTesourariaRequest.DataDoc = objDocumentoCC.DataDoc;
                    oTesourariaRequest.TipoEntidade = objDocumentoCC.TipoEntidade;
                    oTesourariaRequest.Entidade = objDocumentoCC.Entidade;
                    oTesourariaRequest.Valor = objDocumentoCC.ValorTotal;
                    oTesourariaRequest.ValorRetencao = objDocumentoCC.ValorRetencao;


                    // The treasury type comes from DocTesAGerar of the pending document's type.
                    // The account and the expenses movement come from the advance settings in
                    // config, and the settlement movement comes from the matched payment mode.
                    string strTipoDocTes = Conv.FStr(Conv.FStr(Engine.BSO.PagamentosRecebimentos.TabCCorrentes.DaValorAtributo(objDocumentoCC.Tipodoc, "DocTesAGerar")));
                    CreateDocTes(ref strMsg, oTesourariaRequest, strTipoDocTes, Conv.FStr(config?.DocAdiantamentoContaTes), Conv.FStr(MP?.MovimentoLiq), Conv.FStr(config?.DocAdiantamentoMovDespesas), dblDespesas);
                    pay.Message += strMsg;
                }
                    
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Runs for a saved sales document and requests Easypay payment instruments when its type
        /// has Easypay active and the document has no Easypay status yet. Only types whose
        /// TipoDocumento is "4" or "2" and whose PagarReceber is "R" go further. A customer with
        /// direct debit and a debit id gets a debit capture; otherwise Multibanco, virtual IBAN and
        /// link are each requested when enabled for the customer. Errors inside are logged and
        /// shown as a notice instead of propagating.
        /// </summary>
        public static void GerarEasyPay(ErpBS100.ErpBS pBSO, VndBE100.VndBEDocumentoVenda DocumentoVenda)
        {
            Logger.WriteDebug($"GerarEasyPay::");

            try
            {
                DocumentosVenda objDocNatureza= Engine.Session.Query<DocumentosVenda>().FirstOrDefault(x => x.Documento == DocumentoVenda.Tipodoc);

                Logger.WriteDebug($"GerarEasyPay:: EasypayAtivo [{objDocNatureza?.EasypayAtivo}]");
                if (objDocNatureza == null || objDocNatureza.EasypayAtivo != true)
                    return;

                // Any existing status stops the method, so a document that already has one is not
                // sent to Easypay again when it is saved.
                if (!String.IsNullOrEmpty(pBSO.DSO.Plat.Utils.FStr(DocumentoVenda.CamposUtil["CDU_EasypayStatus"].Valor)))
                    return;

                EasyPay.Entities.ClientesBSO objCliente = new EasyPay.Entities.ClientesBSO(pBSO, DocumentoVenda.Entidade);
                Logger.WriteDebug($"GerarEasyPay:: TipoDocumento [{objDocNatureza?.TipoDocumento}] + PagarReceber [{objDocNatureza.PagarReceber}]");
                if (objDocNatureza.TipoDocumento == "4" || objDocNatureza.TipoDocumento == "2")
                {
                    if (objDocNatureza.PagarReceber == "R")
                    {
                        // Direct debit excludes the other methods: when it applies, the
                        // Multibanco, virtual IBAN and link branches are all skipped.
                        if (objCliente.DirectDebit == true && !string.IsNullOrEmpty(objCliente.DirectDebitID))
                        {
                            Logger.WriteDebug($"GerarEasyPay:: DirectDebitID [{objCliente.DirectDebitID}] + IBAN [{objCliente.IBAN}]");

                            EasyPayFunctions.CreateDDCapture(objDocNatureza.AccountId, objDocNatureza.ApiKey,
                                objCliente.DirectDebitID, DocumentoVenda.ID, pBSO.Contexto.IDNome, DocumentoVenda.DataVenc, DocumentoVenda.TotalDocumento);
                        }
                        else
                        {
                            if (objCliente.Multibanco == true)
                            {
                                // A frequent reference copies the customer's fixed entity and
                                // reference onto the document with status pending, without any
                                // call to Easypay; every other type requests a new reference.
                                if (objCliente.MBType == MBType.Frequente)
                                {
                                    Logger.WriteDebug($"GerarEasyPay:: MBType=Frequente [{objCliente.MBFreqEntidade}] + MBFreqReferencia [{objCliente.MBFreqReferencia}]");

                                    Pri.ExecuteNonQuery(@"UPDATE CabecDoc
                                                        SET    
                                                        CDU_EasypayEntity='" + SqlText(objCliente.MBFreqEntidade) + @"', 
                                                        CDU_EasypayReference='" + SqlText(objCliente.MBFreqReferencia) + @"',   
                                                        CDU_EasypayStatus = 'pending'
                                               WHERE ID='" + (DocumentoVenda.ID).ToUpperRemoveBrace() + "'");
                                }
                                else
                                {
                                    // The reference expires at the document's due date plus
                                    // ValidadeRefMB days when that number is positive; for
                                    // example, a validity of 10 gives an expiry ten days after the
                                    // due date, and 0 or less keeps the due date.
                                    DateTime refExpiryDate = DocumentoVenda.DataVenc;
                                    if (pBSO.DSO.Plat.Utils.FInt(objDocNatureza.ValidadeRefMB) > 0)
                                        refExpiryDate = refExpiryDate.AddDays(objDocNatureza.ValidadeRefMB);

                                    EasyPayFunctions.CreateMBRef(objCliente, objDocNatureza.AccountId, objDocNatureza.ApiKey, 
                                                DocumentoVenda.ID, DocumentoVenda.TotalDocumento, refExpiryDate);
                                        
                                }
                            }

                            // This is not an else, so a customer with both Multibanco and virtual
                            // IBAN gets both.
                            if (objCliente.VirtualIBAN == true)
                            {
                                EasyPayFunctions.CreateVI(objCliente, objDocNatureza.AccountId, objDocNatureza.ApiKey, DocumentoVenda.ID, DocumentoVenda.TotalDocumento);
                            }

                            if (objCliente.PayByLink == true)
                            {
                                // A link failure is reported here with its own error message and
                                // does not reach the outer handler; the MB and IBAN requests made
                                // before it are not undone by this code.
                                try
                                {
                                    EasyPayFunctions.CreateLink(objCliente, objDocNatureza.AccountId, objDocNatureza.ApiKey,
                                        DocumentoVenda.ID, DocumentoVenda.TotalDocumento, DocumentoVenda.DataVenc);
                                }
                                catch (Exception ex)
                                {
                                    Logger.WriteDebug("GerarEasyPay() PayByLink --> " + ex.Message + Environment.NewLine + ex.InnerException?.ToString() + Environment.NewLine);
                                    pBSO.DSO.Plat.MensagensDialogos.MostraAviso("[Easypay] Erro ao criar Pay by Link", StdPlatBS100.StdBSTipos.IconId.PRI_Erro, ex.Message);
                                }
                            }

                          }
                        }
                }
            }
            catch (Exception ex)
            {
                // Any other failure is only logged and shown as an informational notice, so the
                // exception does not propagate to the caller.
                Logger.WriteDebug("GerarEasyPay() --> " + ex.Message + Environment.NewLine + ex.InnerException?.ToString() + Environment.NewLine);
                pBSO.DSO.Plat.MensagensDialogos.MostraAviso("Ocorreu um erro ao tratar operações Easypay.", StdPlatBS100.StdBSTipos.IconId.PRI_Informativo);
            }

            return;
        }

        /// <summary>
        /// After a current-account settlement, marks a settled sales document paid when its
        /// settlement line has ValorPend of 0, matching the document by branch, type, series and
        /// number. Only rows whose status is currently 'pending' change, so documents with no
        /// Easypay status, or already paid, are left alone. A null settlement skips the loop, but
        /// the transaction check still runs.
        /// </summary>
        public static void TrataLiquidacaoCC(CctBEDocumentoLiq DocumentoLiquidacao)
        {
            if (DocumentoLiquidacao != null)
            {
                foreach (CctBELinhaLiq obj in DocumentoLiquidacao.LinhasLiquidacao.ToList())
                {
                    if (obj.ModuloOrig == "V")
                    {
                        string strFilialDocv = Engine.PSO.Utils.FStr(obj.FilialOrig);
                        string strTipoDocv = Engine.PSO.Utils.FStr(obj.TipoDocOrig);
                        string strSeriev = Engine.PSO.Utils.FStr(obj.SerieOrig);
                        // The number is appended to the SQL unquoted, as the text form of the
                        // original's internal number.
                        string strNumDocv = Engine.PSO.Utils.FStr(obj.NumDocOrigInt);

                        // Only lines with ValorPend exactly 0 update the document; any other value
                        // leaves its status unchanged.
                        if (obj.ValorPend == 0)
                        {
                            Pri.ExecuteNonQuery(@"UPDATE CabecDoc 
                                                    SET CDU_EasypayStatus = 'paid' 
                                                    WHERE CDU_EasypayStatus = 'pending' 
                                                    AND Filial='" + SqlText(strFilialDocv) + "' AND TipoDoc='" + SqlText(strTipoDocv) + "' AND Serie ='" + SqlText(strSeriev) + "' AND NumDoc=" + strNumDocv);
                        }
                    }
                }
            }

            // Commits any transaction that is open on the data layer when this runs, whether or
            // not this method changed anything.
            if (Engine.BSO.DSO.EmTransaccao())
                Engine.BSO.DSO.TerminaTransaccao();
        }

        /// <summary>
        /// Checks a customer's Easypay user fields, collects every problem into one message, shows
        /// it in an error dialog and returns false; returns true when nothing was found. Email and
        /// phone are checked for format whenever they are given and any of direct debit, virtual
        /// IBAN or link is on, but they are required only for direct debit.
        /// </summary>
        public static bool Cliente_ValidaEasyPay(BasBE100.BasBECliente Cliente, ErpBS100.ErpBS BSO)
        {
            string strErros = "";

            if (Cliente.EmModoEdicao == false)
            {
                // Outside edit mode the MB frequent flag is reset to false; the duplicate check
                // below excludes the current customer, so its own row does not count as a clash.
                Cliente.CamposUtil.UpsertCamposUtil("CDU_EasyPay_MBFreqOn", false);
                //Referencia Frequente so em criacao
                var entryValue = BSO.DSO.Plat.Utils.FStr(Cliente.CamposUtil["CDU_EasyPay_MBFreqRef"]?.Valor);
                if (!string.IsNullOrEmpty(entryValue) &&
                    BSO.Consulta($"SELECT 1 FROM CLIENTES WHERE CDU_EasyPay_MBFreqRef = '{SqlText(entryValue)}' AND CLIENTE <> '{SqlText(Cliente.Cliente)}'").NumLinhas() > 0)
                {
                    strErros += "Referência MB [Easypay] já existe associada a outra entidade." + Environment.NewLine;
                }

            }

            var blnDirectDebit = BSO.DSO.Plat.Utils.FBool(Cliente.CamposUtil["CDU_EasyPay_DD"]?.Valor);
            var blnVirtualIBAN = BSO.DSO.Plat.Utils.FBool(Cliente.CamposUtil["CDU_EasyPay_VI"]?.Valor);
            var blnPayByLink = BSO.DSO.Plat.Utils.FBool(Cliente.CamposUtil["CDU_EasyPay_PbLink"]?.Valor);

            // Direct debit also requires an IBAN, and an email either on the current user or as
            // the platform's local mail address.
            if (blnDirectDebit == true)
            {
                if (String.IsNullOrEmpty(BSO.DSO.Plat.Utils.FStr(Cliente.CamposUtil["CDU_EasyPayIBAN"].Valor)))
                {
                    strErros += "O IBAN [Easypay] é de preenchimento obrigatório." + Environment.NewLine;
                }

                if (String.IsNullOrEmpty(BSO.Contexto.ObjUtilizador.Email) && string.IsNullOrEmpty(BSO.DSO.Plat.Mail.EnderecoLocal))
                {
                    strErros += "O email do utilizador não se encontra configurado." + Environment.NewLine;
                }


            }

            if (blnDirectDebit == true || blnVirtualIBAN == true || blnPayByLink == true)
            {
                string strEmail = BSO.DSO.Plat.Utils.FStr(Cliente.CamposUtil["CDU_EasyPayEmail"].Valor);
                string strTel = BSO.DSO.Plat.Utils.FStr(Cliente.CamposUtil["CDU_EasyPayTelefone"].Valor);

                if (String.IsNullOrEmpty(strEmail))
                {
                    if (blnDirectDebit == true)
                    {
                        strErros += "O Email [Easypay] é de preenchimento obrigatório." + Environment.NewLine;
                    }
                }
                else
                {
                    if (!BSO.DSO.Plat.FuncoesGlobais.ValidaEmail(strEmail))
                    {
                        strErros += "O Email [Easypay] está incorreto." + Environment.NewLine;
                    }
                }

                if (String.IsNullOrEmpty(strTel))
                {
                    if (blnDirectDebit == true)
                    {
                        strErros += "O Telefone é de preenchimento obrigatório." + Environment.NewLine;
                    }
                }
                else
                {
                    if (!EasyPay.Utils.Util.TelefoneValido(strTel))
                    {
                        // Any phone that EasyPay.Utils.Util.TelefoneValido rejects is reported
                        // with an example of the expected international form.
                        strErros += "O Telefone com formato incorreto. Exemplo: [+351930000000]" + Environment.NewLine;
                    }

                }

            }

            // Pay by link needs at least one method chosen in CDU_EasyPay_PbLinkMethods, and an
            // empty value is rejected.
            if (blnPayByLink == true)
            {
                if (String.IsNullOrEmpty(BSO.DSO.Plat.Utils.FStr(Cliente.CamposUtil["CDU_EasyPay_PbLinkMethods"].Valor)))
                {
                    strErros += "Deve selecionar o(s) meios de pagamento [Link]." + Environment.NewLine;
                }
            }

            if (!string.IsNullOrEmpty(strErros))
            {
                BSO.DSO.Plat.MensagensDialogos.MostraErro("Dados incompletos!", StdPlatBS100.StdBSTipos.IconId.PRI_Critico, strErros);
                return false;
            }

            return true;
        }
        #endregion
    }
}
