/*
 * Creates Easypay payment requests for sales documents and reconciles paid ones back into the ERP.
 * The Create methods each call EasyPayProxy for one payment method. When the gateway accepts the
 * request, they write the returned data onto the document header (CabecDoc) or the customer row,
 * either through SQL built with SqlText or through the XPO session in Engine.
 * ValidateStatusPayments reads credentials and the last query time from TDU_EasyPay and asks the
 * gateway for payments in that time window. It hands each payment to Pri to settle or leave
 * pending, saving a Pagamentos record for each one. Everything goes through the static Engine.BSO
 * and Engine.Session, so a company must be open, through the platform or AbreEmpresaTrabalho,
 * before these methods run.
 */
using System;
using System.Net;
using System.Data;
using System.Windows.Forms;

using System.Linq;
using Newtonsoft.Json;
using Primavera;
using SLIM.Utils;
using System.Collections.Generic;
using Primavera.Extensibility.Base;
using Primavera.Extensibility.Sales;
using Primavera.Extensibility.Integration;
using StdBE100;
using DevExpress.Xpo;
using EasyPay.Data;
using EasyPay.Entities;

namespace EasyPay
{
    public class EasyPayFunctions
    {
        /// <summary>
        /// Replaces the shared static Engine.BSO with a new ERP business object, so every later
        /// call through Engine, including Engine.PSO, uses it; a company still has to be opened on
        /// it with AbreEmpresaTrabalho.
        /// </summary>
        public EasyPayFunctions()
        {
            Engine.BSO = new ErpBS100.ErpBS();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: O'Neil
        /// becomes O''Neil. Null returns null, which the callers' string concatenation writes as
        /// nothing, giving an empty literal.
        /// </summary>
        private static string SqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Requests a Multibanco reference for the document. When the gateway answers ok, it stores
        /// the reference's id, entity, reference and expiration on the CabecDoc row and marks it
        /// pending. Any exception is logged and shown to the user as a warning, not rethrown, so
        /// the caller continues either way.
        /// </summary>
        public static void CreateMBRef(ClientesBSO cliente, string strAccountid, string strApiKey, string strDocID, double dblValor, DateTime dtDataVenc)
        {
            try
            {
                Utils.Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - Multibanco");
                CreateSingleResponse response = EasyPayProxy.CreateSingle(strAccountid,
                                                                                strApiKey,
                                                                                EasyPayProxy.PaymentMethod.mb,
                                                                                strDocID,
                                                                                cliente,
                                                                                dblValor,
                                                                                dtDataVenc);
                // A null response or any status other than ok leaves the document untouched; the
                // status and message are still logged below.
                if (response?.status == "ok")
                {
                    Utils.Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - Update MB[" + strDocID + "]");
                    // The row is located by strDocID passed through ToUpperRemoveBrace; when no
                    // row matches, the UPDATE simply changes nothing.
                    Pri.ExecuteNonQuery(@"UPDATE CabecDoc 
                                                    SET CDU_EasypayMBID='" + SqlText(response?.id) + @"', 
                                                        CDU_EasypayEntity='" + SqlText(response?.method?.entity) + @"', 
                                                        CDU_EasypayReference='" + SqlText(response?.method?.reference) + @"',                                                       
                                                        CDU_EasypayExpiration='" + SqlText(response?.method?.expiration_date) + @"',
                                                        CDU_EasypayStatus = 'pending'
                                               WHERE ID='" + SqlText(strDocID.ToUpperRemoveBrace()) + @"'");
                }
                Utils.Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - Status MB [" + response?.status + ": " + response?.getMessage() + "]");
            }
            catch (Exception ex)
            {
                Utils.Logger.WriteDebug("GerarEasyPay() MB --> " + ex.Message + Environment.NewLine + ex.InnerException?.ToString() + Environment.NewLine);
                Engine.PSO.MensagensDialogos.MostraAviso("[Easypay] Erro ao criar referência MB", StdBE100.StdBETipos.IconId.PRI_Critico, ex.Message);
            }
        }

        /// <summary>
        /// Asks the gateway for a capture against an existing direct debit (strDirectDebitID) for
        /// the given amount and date. Unlike the Multibanco case, only the status column is set on
        /// success; no payment data is copied onto the document. Failures are logged and shown, not
        /// rethrown.
        /// </summary>
        public static void CreateDDCapture(string strAccountid, string strApiKey, string strDirectDebitID, string strDocID, string strEmpresaNome, DateTime dtDataVenc, double dblValor)
        {
            try
            {
                Utils.Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - DirectDebit");
                CreateSingleResponse response = EasyPayProxy.CreateCapture(strAccountid,
                                                                                strApiKey,
                                                                                strDirectDebitID,
                                                                                strDocID,
                                                                                strEmpresaNome,
                                                                                dtDataVenc,
                                                                                dblValor);
                if (response?.status == "ok")
                {
                    Utils.Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - Update[" + strDocID + "]");
                    Pri.ExecuteNonQuery(@"UPDATE CabecDoc 
                                                SET CDU_EasypayStatus = 'pending'
                                            WHERE ID='" + SqlText(strDocID.ToUpperRemoveBrace()) + @"'");
                }
                Utils.Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - Status DD [" + response?.status + ": " + response?.getMessage() + "]");
            }
            catch (Exception ex)
            {
                Utils.Logger.WriteDebug("GerarEasyPay() DD --> " + ex.Message + Environment.NewLine + ex.InnerException?.ToString() + Environment.NewLine);
                Engine.PSO.MensagensDialogos.MostraAviso("[Easypay] Erro ao criar Débito Direto", StdBE100.StdBETipos.IconId.PRI_Critico, ex.Message);
            }
        }

        /// <summary>
        /// Gives the document a virtual IBAN to pay to. A customer who already has one in VIBAN
        /// reuses it and no gateway call is made. Otherwise one is requested and, on an ok answer,
        /// saved on the Clientes row so later documents reuse it.
        /// </summary>
        public static void CreateVI(ClientesBSO cliente, string strAccountid, string strApiKey, string strDocID, double dblValor)
        {
            string strVIBAN = cliente.VIBAN;
            if (string.IsNullOrEmpty(Engine.PSO.Utils.FStr(cliente.VIBAN)))
            {
                try
                {
                    Utils.Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - VirtualIBAN");
                    CreateSingleResponse response = EasyPayProxy.CreateSingle(strAccountid,
                                                                                strApiKey,
                                                                                EasyPayProxy.PaymentMethod.vi,
                                                                                strDocID,
                                                                                cliente,
                                                                                dblValor);
                    if (response?.status == "ok")
                    {
                        Utils.Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - Update VI[" + strDocID + "]");
                        // strVIBAN takes the new IBAN only on success; after a non-ok answer or an
                        // exception it keeps the customer's original empty value.
                        strVIBAN = response?.method?.iban;
                        Pri.ExecuteNonQuery(@"UPDATE Clientes 
                                            SET  CDU_EasyPayVIBAN='" + SqlText(response?.method?.iban) + @"'
                                       WHERE Cliente='" + SqlText(cliente.Cliente.ToUpper()) + @"'");
                    }
                    Utils.Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - VIBAN [" + response?.status + ": " + response?.getMessage() + "]");
                }
                catch (Exception ex)
                {
                    // The error is not rethrown; control falls through to the document update
                    // below, which then finds no IBAN.
                    Utils.Logger.WriteDebug("GerarEasyPay() VI --> " + ex.Message + Environment.NewLine + ex.InnerException?.ToString() + Environment.NewLine);
                    Engine.PSO.MensagensDialogos.MostraAviso("[Easypay] Erro ao criar IBAN Digital", StdBE100.StdBETipos.IconId.PRI_Critico, ex.Message);
                }
            }

            // The document gets the customer's IBAN, or the one created just above, and is marked
            // pending only when there is one to pay to.
            if (!string.IsNullOrEmpty(strVIBAN))
                Pri.ExecuteNonQuery(@"UPDATE CabecDoc 
                                                        SET CDU_EasypayIBAN='" + SqlText(strVIBAN) + @"',
                                                            CDU_EasypayStatus = 'pending'
                                                       WHERE ID='" + SqlText(strDocID.ToUpperRemoveBrace()) + @"'");
        }

        /// <summary>
        /// Creates a pay-by-link request limited to the customer's configured methods and stores
        /// the link's QR image, URL and id on the document through the XPO session. Unlike the
        /// other Create methods it has no catch. A customer without PbLinkMethods, a status other
        /// than ACTIVE, or a download or save failure throws to the caller.
        /// </summary>
        public static void CreateLink(ClientesBSO cliente, string strAccountid, string strApiKey, string strDocID, double dblValor, DateTime dtVenc)
        {
            Utils.Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - PayByLink");
            if (string.IsNullOrEmpty(cliente.PbLinkMethods))
            {
                throw new Exception("Cliente não tem PayByLink configurado.");
            }

            LinkResponse response = EasyPayProxy.CreateSingleLink(strAccountid,
                                                                        strApiKey,
                                                                        cliente.PbLinkMethods,
                                                                        cliente,
                                                                        strDocID,
                                                                        dblValor,
                                                                        dtVenc);

            // Success here is the ACTIVE status, not the ok used by the single-payment calls.
            if (response?.status == "ACTIVE")
            {
                Utils.Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - Update LINK[" + strDocID + "]");
                using WebClient webClient = new WebClient();
                // The QR image is fetched from the URL in response.image; the WebClient is
                // disposed when the enclosing block ends.
                byte[] imageBytes = webClient.DownloadData(response?.image);
                if (imageBytes != null)
                {
                    // Guid.Parse needs strDocID in a GUID format or throws FormatException; the
                    // document is then changed as an XPO object rather than through SQL.
                    var doc = Engine.Session.Query<CabecDoc>().FirstOrDefault(x => x.ID == Guid.Parse(strDocID));
                    doc.EasypayQR = imageBytes;
                    doc.PaymentStatus = "pending";
                    doc.EasypayQRLink = response?.url;
                    doc.EasypayQRID = response.id;
                    doc.Save();
                }
            }
            else
            {
                // With a null response the message has both parts empty, as "ERRO:  - ".
                throw new Exception("ERRO: " + response?.status + " - " + response?.detail);
            }
            Utils.Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - LINK [" + response?.status + ": " + response?.detail + "]");
        }

        /// <summary>
        /// Opens the company on the Engine.BSO created by the constructor, for runs outside the ERP
        /// shell. The password is masked as *** in the log. Errors are logged and rethrown to the
        /// caller.
        /// </summary>
        public void AbreEmpresaTrabalho(int Plataforma, string Empresa, string Utilizador, string Password, string Instancia)
        {
            Utils.Logger.WriteDebug(string.Format("ValidateStatusPayments: AbriEmpresa({0}, {1}, {2}, {3}, {4})"
                , Plataforma, Empresa, Utilizador, "***", Instancia));
            try
            {
                Engine.BSO.AbreEmpresaTrabalho(Plataforma, Empresa, Utilizador, Password, null, Instancia, true);
                Utils.Logger.WriteDebug("ValidateStatusPayments: Empresa Aberta");
            }
            catch (Exception ex)
            {
                Utils.Logger.WriteError(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reconciles payments reported by Easypay since the last run and does nothing when no
        /// EasyPay configuration record exists. An error inside one payment is stored on that
        /// payment's Pagamentos record. Any other error is logged and rethrown, and the last-query
        /// time is then left as it was.
        /// </summary>
        public static void ValidateStatusPayments()
        {
            Utils.Logger.WriteDebug("ValidateStatusPayments: GetPayments()");
            try
            {
                var config = Engine.Session.Query<EasyPay.Entities.EasyPay>().FirstOrDefault();
                if (config == null)
                    return;

                // Yields one row per credential pair. The join condition only tests
                // CDU_EasypayAtivo, so every active sales series joins every TDU_EasyPay row;
                // ISNULL falls back to the TDU_EasyPay credentials where a series has none, and
                // GROUP BY removes duplicates. With no active series, the LEFT JOIN still yields
                // each TDU_EasyPay row with its own credentials. minData is the last query time
                // and maxData the current UTC time, both cut to minutes by style 120 into
                // nvarchar(16).
                var dtsPay = Pri.ExecuteQueryReturnDT(@"SELECT ISNULL(dv.CDU_EasypayAccountid, tsp.CDU_EasypayAccountid) Accountid, ISNULL(dv.CDU_EasypayApiKey, tsp.CDU_EasypayApiKey) ApiKey,
                                        CONVERT(nvarchar(16), tsp.CDU_UltimaConsulta, 120) minData, CONVERT(nvarchar(16), GETUTCDATE(), 120) maxData
                                FROM TDU_EasyPay tsp
                                LEFT JOIN DocumentosVenda dv 
                                    ON ISNULL(dv.CDU_EasypayAtivo, 0) = 1
                                GROUP BY dv.CDU_EasypayAccountid, dv.CDU_EasypayApiKey, tsp.CDU_EasypayAccountid, tsp.CDU_EasypayApiKey, tsp.CDU_UltimaConsulta");

                Utils.Logger.WriteDebug(string.Format("ValidateStatusPayments: Payments[{0}]", dtsPay.Rows.Count));
                // Stays null when the query returns no rows, which skips the final update.
                string strMaxData = null;
                foreach (DataRow dr in dtsPay.Rows)
                {
                    string strAccountid = dr["Accountid"].ToString();
                    string strApiKey = dr["ApiKey"].ToString();
                    string strMinData;
                    strMinData = Engine.PSO.Utils.FData(dr["minData"], true).ToString("yyyy-MM-dd HH:mm");
                    // The window ends five minutes before the current UTC time: a maxData of 10:32
                    // gives 10:27. That end becomes the next run's start, so consecutive windows
                    // join without a gap.
                    strMaxData = Engine.PSO.Utils.FData(dr["maxData"], true).AddMinutes(-5).ToString("yyyy-MM-dd HH:mm");

                    Utils.Logger.WriteDebug("ValidateStatusPayments: GetAllPayments(" + strAccountid + ", ***, " + strMinData + ", " + strMaxData + ")");

                    List<ReportPayment> lst = EasyPayProxy.GetAllPayments(strAccountid, strApiKey, strMinData, strMaxData);
                    foreach (var p in lst)
                    {
                        // Built from the report entry before any matching, so the record exists
                        // even if settlement throws.
                        var mbp = new EasyPay.Entities.Pagamentos(Engine.Session, p);
                        try
                        {
                            Utils.Logger.WriteDebug("ValidateStatusPayments: GeraLiquidacao()");
                            // The gateway date is treated as UTC and converted to local time
                            // before settlement.
                            DateTime dtPay = TimeZoneInfo.ConvertTimeFromUtc(p.date, TimeZoneInfo.Local);
                            mbp.DtPayment = dtPay;

                            //Get coimissão
                            double dblCom = p.values.paid - Conv.FDbl(p.values.transfer);
                            // The commission is paid minus transfer: paid 10.00 and transfer 9.65
                            // give 0.35. An exact match against a document is tried first; only
                            // when it returns false is the payment recorded as pending by value.
                            if (!Pri.CreateERPPaymentExact(config, mbp, p.payment_id, p.key, p.method, dtPay, p.values.paid, "", dblCom))
                            {
                                Pri.CreateERPPendingbyValue(config, mbp, p.payment_id, p.key, p.method, dtPay, p.values.paid);
                            }
                        }
                        catch (Exception ex)
                        {
                            mbp.Message = ex.Message + Environment.NewLine + ex.ToString();
                            Utils.Logger.WriteError(ex);
                        }
                        // Runs after success and failure alike, so each reported payment leaves
                        // one Pagamentos record, with Message set when settlement threw.
                        mbp.Save();
                    }
                }

                // The UPDATE has no WHERE clause, so every TDU_EasyPay row gets the window end. It
                // runs once every account was processed, so an account that failed is read again
                // from the same point on the next run.
                if (strMaxData != null)
                    Pri.ExecuteNonQuery(Utils.SQL.FormatSql("UPDATE TDU_EasyPay SET  CDU_UltimaConsulta=£1£ ", false, "£", true, Engine.PSO.Utils.FData(strMaxData, true)));
            }
            catch (Exception ex)
            {
                Utils.Logger.WriteError(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Pay-by-link variant that uses the configuration's own account and returns early unless
        /// GetPaymentPbLink is set. It lists every payment link and, for each FINALIZED one,
        /// fetches the payment, fills a Pagamentos record field by field and tries an exact
        /// settlement using the link URL. Links in other states get no record.
        /// </summary>
        internal static void ValidateStatusPaymentsPaybyLink_OLD()
        {
            Utils.Logger.WriteDebug("ValidateStatusPaymentsPaybyLink_OLD: GetPayments()");
            try
            {
                var config = Engine.Session.Query<EasyPay.Entities.EasyPay>().FirstOrDefault();
                if (config == null)
                    return;
                if (!config.GetPaymentPbLink)
                    return;

                List<ReportDataLink> lst = EasyPayProxy.GetAllPaymentLinks(config.Accountid, config.ApiKey);

                Utils.Logger.WriteDebug(string.Format("ValidateStatusPaymentsPaybyLink_OLD: Payments[{0}]", lst.Count));

                foreach (var p in lst)
                {
                    if (p.status == "FINALIZED")
                    {
                        Payment cPag = EasyPayProxy.GetPayment(config.Accountid, config.ApiKey, p.payment.id);

                        var mbp = new EasyPay.Entities.Pagamentos(Engine.Session);
                        try
                        {
                            mbp.Method = cPag.method.type;
                            mbp.PaymentId = cPag.id;
                            mbp.Key = cPag.key;
                            mbp.Value = Engine.PSO.Utils.FDbl(cPag?.value);
                            Utils.Logger.WriteDebug("ValidateStatusPaymentsPaybyLink_OLD: GeraLiquidacao()");
                            // paid_at is parsed with Convert.ToDateTime and then handled as UTC,
                            // like the report date in ValidateStatusPayments.
                            DateTime dtPay = TimeZoneInfo.ConvertTimeFromUtc(Convert.ToDateTime(cPag.paid_at), TimeZoneInfo.Local);
                            mbp.DtPayment = dtPay;
                            if (!Pri.CreateERPPaymentExact(config, mbp, cPag.id, cPag.key, cPag.method.type, dtPay, cPag.value, p.url))
                            {
                                // There is no pending fallback here: an unmatched payment is only
                                // saved with this message.
                                mbp.Message = "Não foi possível encontrar o documento do Link [" + p.id + "]";
                            }
                        }
                        catch (Exception ex)
                        {
                            mbp.Message = ex.Message + Environment.NewLine + ex.ToString();
                            Utils.Logger.WriteError(ex);
                        }
                        mbp.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.Logger.WriteError(ex);
                throw ex;
            }
        }
    }
}
