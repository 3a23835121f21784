/*
 * Creates payment instruments through EasyPayProxy for ERP sales documents, records what comes
 * back on the document or customer, and brings received payments back into the ERP as settlements.
 * Each Create method calls one proxy method and, on a success status, writes the returned data
 * into CabecDoc (or Clientes) with concatenated SQL, setting CDU_EasypayStatus to 'pending'.
 * ValidateStatusPayments reads each account/key pair and the last query time, fetches the payments
 * for that window and passes them to PaymentLiquidation. PaymentLiquidation records each new
 * operation and tries an exact ERP settlement before a pending-by-value one. The static members
 * reach the ERP through Engine, so Engine.BSO must exist and a company must be open, which the
 * constructor and AbreEmpresaTrabalho provide.
 */
using DevExpress.Xpo;
using EasyPay.Entities;
using EasyPay.Utils;
using ErpBS100;
using StdBE100;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using StdPlatBS100;
using System.IO.Ports;
using System.Linq;
using System.Net;
using SLIM.Utils;
using EasyPay.Data;

namespace EasyPay
{
    /// <summary>
    /// Only AbreEmpresaTrabalho needs an instance; every other member is static and uses the shared
    /// Engine state.
    /// </summary>
    public class EasyPayFunctions
    {
        public EasyPayFunctions()
        {
            // Replaces any ErpBS held by Engine, so all static members use this new instance from
            // now on; the cached Engine.Session is left as it is.
            Engine.BSO = new ErpBS();
        }

        /// <summary>
        /// Requests a Multibanco reference for the document amount and due date. Any exception is
        /// logged and shown as a warning dialog and is not rethrown, so the caller gets no signal
        /// of failure.
        /// </summary>
        public static void CreateMBRef(ClientesBSO cliente, string strAccountid, string strApiKey, string strDocID, double dblValor, DateTime dtDataVenc)
        {
            try
            {
                Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - Multibanco");
                CreateSingleResponse res = EasyPayProxy.CreateSingle(strAccountid, strApiKey, EasyPayProxy.PaymentMethod.mb, strDocID, cliente, dblValor, dtDataVenc);
                // A null response compares unequal to "ok", so the update is skipped and only the
                // status line is logged.
                if (res?.status == "ok")
                {
                    Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - Update MB[" + strDocID + "]");
                    // A field missing from the response is written as an empty string, because
                    // EscapeSql returns null for null and string concatenation treats null as
                    // empty. The ID is trimmed of braces and upper-cased to match the stored form,
                    // e.g. "{ab-12}" becomes "AB-12".
                    Pri.ExecuteNonQuery(@"UPDATE CabecDoc 
                                                    SET CDU_EasypayMBID='" + res?.id.EscapeSql() + @"', 
                                                        CDU_EasypayEntity='" + res?.method?.entity.EscapeSql() + @"', 
                                                        CDU_EasypayReference='" + res?.method?.reference.EscapeSql() + @"',                                                       
                                                        CDU_EasypayExpiration='" + res?.method?.expiration_date.EscapeSql() + @"',
                                                        CDU_EasypayStatus = 'pending'
                                               WHERE ID='" + strDocID.ToUpperRemoveBrace().EscapeSql() + @"'");
                }
                // Runs for every response, including non-ok ones, so the service's message is kept
                // in the debug log.
                Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - Status MB [" + res?.status + ": " + res?.getMessage() + "]");
            }
            catch (Exception ex)
            {
                Logger.WriteDebug("GerarEasyPay() MB --> " + ex.Message + Environment.NewLine + ex.InnerException?.ToString() + Environment.NewLine);
                Engine.PSO.MensagensDialogos.MostraAviso("[Easypay] Erro ao criar referência MB", StdPlatBS100.StdBSTipos.IconId.PRI_Informativo, ex.Message);
            }
        }

        /// <summary>
        /// Schedules a capture against an existing direct-debit mandate. On "ok" only the status is
        /// set; nothing from the response is stored on the document.
        /// </summary>
        public static void CreateDDCapture(string strAccountid, string strApiKey, string strDirectDebitID, string strDocID, string strEmpresaNome, DateTime dtDataVenc, double dblValor)
        {
            try
            {
                Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - DirectDebit");
                CreateSingleResponse res = EasyPayProxy.CreateCapture(strAccountid, strApiKey, strDirectDebitID, strDocID, strEmpresaNome, dtDataVenc, dblValor);
                if (res?.status == "ok")
                {
                    Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - Update[" + strDocID + "]");
                    Pri.ExecuteNonQuery(@"UPDATE CabecDoc 
                                                SET CDU_EasypayStatus = 'pending'
                                            WHERE ID='" + strDocID.ToUpperRemoveBrace().EscapeSql() + @"'");
                }
                Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - Status DD [" + res?.status + ": " + res?.getMessage() + "]");
            }
            catch (Exception ex)
            {
                Logger.WriteDebug("GerarEasyPay() DD --> " + ex.Message + Environment.NewLine + ex.InnerException?.ToString() + Environment.NewLine);
                Engine.PSO.MensagensDialogos.MostraAviso("[Easypay] Erro ao criar Débito Direto", StdPlatBS100.StdBSTipos.IconId.PRI_Informativo, ex.Message);
            }
        }

        /// <summary>
        /// Creates a virtual IBAN only when the customer has none yet, then links the document to
        /// the customer's IBAN and marks it pending.
        /// </summary>
        public static void CreateVI(ClientesBSO cliente, string strAccountid, string strApiKey, string strDocID, double dblValor)
        {
            // Starts from the customer's stored IBAN, so a customer who already has one skips
            // creation and still gets the document update below.
            string strVIBAN = cliente.VIBAN;
            //se o cliente ainda não tem IBAN Digital, integra
            if (string.IsNullOrEmpty(Engine.PSO.Utils.FStr(cliente.VIBAN)))
            {
                try
                {
                    Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - VirtualIBAN");
                    // Passes a default DateTime (year 1, Jan 1) as the due date, since a virtual
                    // IBAN is tied to the customer rather than to one due date.
                    CreateSingleResponse res = EasyPayProxy.CreateSingle(strAccountid, strApiKey, EasyPayProxy.PaymentMethod.vi, strDocID, cliente, dblValor, new DateTime());
                    if (res?.status == "ok")
                    {
                        Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - Update VI[" + strDocID + "]");
                        // Kept in the local variable so the document update below uses the new
                        // IBAN at once, without re-reading the customer.
                        strVIBAN = res?.method?.iban;
                        // Stored on the customer so later calls find it and reuse it; the customer
                        // code is upper-cased before matching.
                        Pri.ExecuteNonQuery(@"UPDATE Clientes 
                                            SET  CDU_EasyPayVIBAN='" + res?.method?.iban.EscapeSql() + @"'
                                       WHERE Cliente='" + cliente.Cliente.ToUpper().EscapeSql() + "'");
                    }
                    Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - VIBAN [" + res?.status + ": " + res?.getMessage() + "]");
                }
                catch (Exception ex)
                {
                    // After a failure strVIBAN is still empty for a customer without an IBAN, so
                    // the document is left untouched.
                    Logger.WriteDebug("GerarEasyPay() VI --> " + ex.Message + Environment.NewLine + ex.InnerException?.ToString() + Environment.NewLine);
                    Engine.PSO.MensagensDialogos.MostraAviso("[Easypay] Erro ao criar IBAN Digital", StdPlatBS100.StdBSTipos.IconId.PRI_Informativo, ex.Message);
                }
            }
            // The document gets the IBAN the customer holds, or the one created just above, and is
            // marked pending only when there is one to pay to.
            if (!string.IsNullOrEmpty(strVIBAN))
                Pri.ExecuteNonQuery(@"UPDATE CabecDoc 
                                                        SET CDU_EasypayIBAN='" + strVIBAN.EscapeSql() + @"',
                                                            CDU_EasypayStatus = 'pending'
                                                       WHERE ID='" + strDocID.ToUpperRemoveBrace().EscapeSql() + @"'");
        }

        /// <summary>
        /// Differs from the other Create methods: it throws when the customer has no link methods
        /// or when the status is not "ACTIVE", so the caller must handle errors. On success it
        /// downloads the QR image and stores it with the link and id.
        /// </summary>
        public static void CreateLink(ClientesBSO cliente, string strAccountid, string strApiKey, string strDocID, double dblValor, System.DateTime dtVenc)
        {
            Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - PayByLink");
            if (string.IsNullOrEmpty(cliente.PbLinkMethods))
            {
                throw new Exception("Cliente não tem PayByLink configurado.");
            }
            LinkResponse res = EasyPayProxy.CreateSingleLink(strAccountid, strApiKey, cliente.PbLinkMethods, cliente, strDocID, dblValor, dtVenc);
            if (res?.status == "ACTIVE")
            {
                Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - Update LINK[" + strDocID + "]");

                using WebClient wc = new WebClient();
                // Network errors from the download are not caught here and propagate to the
                // caller.
                byte[] bytImage = wc.DownloadData(res?.image);
                if (bytImage != null)
                {
                    // BitConverter gives "0A-FF" for bytes {0x0A, 0xFF}; removing the dashes and
                    // prefixing "0x" yields '0x0AFF', which CONVERT style 1 reads as hexadecimal
                    // into varbinary.
                    Pri.ExecuteNonQuery(@"UPDATE CabecDoc 
                            SET CDU_EasypayQR = CONVERT(varbinary(max), '0x" + BitConverter.ToString(bytImage).Replace("-", "") + @"', 1),
                                CDU_EasypayQRLink='" + res?.url.EscapeSql() + @"', 
                                CDU_EasypayQRID='" + res.id.EscapeSql() + @"',
                                CDU_EasypayStatus = 'pending'
                            WHERE ID='" + strDocID.ToUpperRemoveBrace().EscapeSql() + @"'");
                }
            }
            else
            {
                throw new Exception("ERRO: " + res?.status + " - " + res?.detail);
            }
            // Reached only for an ACTIVE link, because every other status has already thrown.
            Logger.WriteDebug("ValidateStatusPayments: GerarEasyPay() - LINK [" + res?.status + ": " + res?.detail + "]");
        }

        public void AbreEmpresaTrabalho(int Plataforma, string Empresa, string Utilizador, string Password, string Instancia)
        {
            // The password is masked in the log line while the other arguments are written out.
            Logger.WriteDebug($"ValidateStatusPayments: AbriEmpresa({Plataforma}, {Empresa}, {Utilizador}, ***, {Instancia})");

            try
            {
                Engine.BSO.AbreEmpresaTrabalho(Plataforma, Empresa, Utilizador, Password, null, Instancia, true);
                Logger.WriteDebug($"ValidateStatusPayments: Empresa Aberta");
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                // Logs and rethrows, so the caller still learns that the company did not open.
                throw ex;
            }
        }

        /// <summary>
        /// Polls payments for each account/key pair between the last query time and now, settles
        /// them, then advances the stored last-query time once all pairs were polled.
        /// </summary>
        public static void ValidateStatusPayments()
        {
            // Polls and settles payments (see summary); it returns without touching the watermark
            // when no configuration row exists.
            Logger.WriteDebug("ValidateStatusPayments: GetPayments()");
            try
            {
                // The first configuration record from the XPO session is passed to every
                // settlement below.
                EasyPay.Entities.EasyPay config = Engine.Session.Query<EasyPay.Entities.EasyPay>().FirstOrDefault();

                if (config == null)
                    return;

                // Each active sales document series can override the account and key, falling back
                // to the TDU_EasyPay values. The LEFT JOIN condition refers only to dv, so every
                // active series pairs with every TDU_EasyPay row and the GROUP BY leaves one row
                // per distinct pair. Style 120 cut to 16 characters gives "yyyy-mm-dd hh:mi" for
                // the last query time and the current UTC time.
                System.Data.DataTable dt = Pri.ExecuteQueryReturnDT(@"SELECT ISNULL(dv.CDU_EasypayAccountid, tsp.CDU_EasypayAccountid) Accountid, ISNULL(dv.CDU_EasypayApiKey, tsp.CDU_EasypayApiKey) ApiKey,
                                        CONVERT(nvarchar(16), tsp.CDU_UltimaConsulta, 120) minData, CONVERT(nvarchar(16), GETUTCDATE(), 120) maxData
                                FROM TDU_EasyPay tsp
                                LEFT JOIN DocumentosVenda dv 
                                    ON ISNULL(dv.CDU_EasypayAtivo, 0) = 1
                                GROUP BY dv.CDU_EasypayAccountid, dv.CDU_EasypayApiKey, tsp.CDU_EasypayAccountid, tsp.CDU_EasypayApiKey, tsp.CDU_UltimaConsulta");
                Logger.WriteDebug(string.Format("ValidateStatusPayments: Payments[{0}]", dt.Rows.Count));
                string maxData = null;
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    string strAccountid = row["Accountid"].ToString();
                    string strApiKey = row["ApiKey"].ToString();
                    string minData = Engine.PSO.Utils.FData(row["minData"], true).ToString("yyyy-MM-dd HH:mm");
                    // The stored watermark is five minutes before the window end, e.g. a 12:00 end
                    // is saved as 11:55, so the next run queries from 11:55 and overlaps this
                    // window; repeats are skipped by the operation-id check in PaymentLiquidation.
                    maxData = Engine.PSO.Utils.FData(row["maxData"], true).AddMinutes(-5).ToString("yyyy-MM-dd HH:mm");
                    DateTime dtMin = Engine.PSO.Utils.FData(row["minData"], true);
                    DateTime dtMax = Engine.PSO.Utils.FData(row["maxData"], true);
                    Logger.WriteDebug("ValidateStatusPayments: GetAllPayments(" + strAccountid + ", ***, " + minData + ", " + maxData + ")");
                    // Queries with the unshifted bounds, from the last query time up to the
                    // current UTC time.
                    List<Datum> lstPayments = EasyPayProxy.GetAllPayments(strAccountid, strApiKey, dtMin, dtMax);
                    PaymentLiquidation(config, lstPayments);
                }

                // This update has no WHERE clause, so every TDU_EasyPay row gets the same
                // watermark. It runs once every account was polled, so an account that failed is
                // read again from the same point on the next run.
                if (maxData != null)
                    Pri.ExecuteNonQuery(SQL.FormatSql("UPDATE TDU_EasyPay SET  CDU_UltimaConsulta=£1£ ", false, "£", true, Engine.PSO.Utils.FData(maxData, true)));
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Handles each payment whose operation_id has no Pagamentos row. The record is saved even
        /// when settlement throws, with the error text in Message.
        /// </summary>
        public static void PaymentLiquidation(EasyPay.Entities.EasyPay config, List<Datum> payments)
        {
            foreach (var payment in payments)
            {
                if (Engine.Session.Query<Pagamentos>().Count(x => x.PaymentId == payment.details.operation_id) <= 0)
                {
                    var pay = new Pagamentos(Engine.Session, payment);
                    try
                    {
                        Logger.WriteDebug("ValidateStatusPayments: GeraLiquidacao()");
                        // The service timestamp is read as UTC and converted to local time, e.g.
                        // 10:00 UTC becomes 11:00 under UTC+1.
                        var dataLq = System.TimeZoneInfo.ConvertTimeFromUtc(Engine.PSO.Utils.FData(payment.transaction_timestamp, true), System.TimeZoneInfo.Local);
                        pay.DtPayment = dataLq;
                        // The difference between the recorded value and the amount reported, e.g.
                        // 100 recorded and 80 reported gives 20.
                        var descoberto = pay.Value - Conv.FDbl(payment.amount?.amount);
                        // The exact settlement uses details.payment_id; only when it returns false
                        // is a pending entry created by value, keyed by pay.PaymentId.
                        if (!Pri.CreateERPPaymentExact(config, pay, payment.details.payment_id, pay.Key, pay.Method, dataLq, pay.Value, "", descoberto))
                        {
                            Pri.CreateERPPendingbyValue(config, pay, pay.PaymentId, pay.Key, pay.Method, dataLq, pay.Value, descoberto);
                        }
                    }
                    catch (Exception ex)
                    {
                        pay.Message = ex.Message + Environment.NewLine + ex.ToString();
                        Logger.WriteError(ex);
                    }
                    pay.Save();
                }
            }
        }
    }
}
