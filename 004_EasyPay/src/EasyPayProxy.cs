/*
 * Wraps the EasyPay REST gateway in static calls. Each public Create method copies customer data
 * from a ClientesBSO, or from plain strings, into a Data.CreateRequest or Data.Capture. It then
 * hands that object to a private helper that POSTs it to /single, /link, /frequent or
 * /capture/{mandate}. Every HTTP call goes through HttpRequestMessage, which adds the AccountId
 * and ApiKey headers and turns an error response that has a body into an Exception carrying that
 * body. GetAllPayments reads the ledger report in windows of at most 30 days and follows the
 * paging cursor inside each window. The class keeps no state of its own; the base URL is read from
 * the environment on every access.
 */
using BSP = ErpBS100;
using System;
using System.Collections.Generic;
using System.Net;
using EasyPay.Utils;
using System.IO;
using EasyPay.Data;
using Newtonsoft.Json;
using EasyPay.Entities;

namespace EasyPay
{
    public class EasyPayProxy
    {
        /// <summary>
        /// Base for every endpoint path built in this class; each call appends its own path such as
        /// /single or /report/ledger. The setting EASYPAY_URL (environment variable), when set,
        /// replaces the gateway's production host.
        /// </summary>
        internal static string easyPayURL
        {
            // The variable is read again on each call, so changing it takes effect on the next
            // request. The ?? operator replaces only null, so a variable that is set but empty
            // yields an empty base.
            get { return Environment.GetEnvironmentVariable("EASYPAY_URL") ?? "https://api.prod.easypay.pt/2.0"; }
        }
        /// <summary>
        /// Values 0 and 1 matter because ClientesBSO reads the stored customer field as an int and
        /// casts it to this enum.
        /// </summary>
        public enum MBType
        {
            [DevExpress.Xpo.DisplayName("Pontual")]
            Pontual = 0,
            [DevExpress.Xpo.DisplayName("Frequente")]
            Frequente = 1
        }
        /// <summary>
        /// The DisplayName attributes give the labels DevExpress shows; the value itself is handed
        /// to the Data.CreateRequest constructors.
        /// </summary>
        public enum PaymentMethod
        {
            [DevExpress.Xpo.DisplayName("Multibanco Reference")]
            mb = 0,
            [DevExpress.Xpo.DisplayName("MBWay")]
            mbw = 1,
            [DevExpress.Xpo.DisplayName("SEPA Direct Debit")]
            dd = 2,
            [DevExpress.Xpo.DisplayName("Boleto")]
            bb = 3,
            [DevExpress.Xpo.DisplayName("Visa & Mastercard")]
            cc = 4,
            [DevExpress.Xpo.DisplayName("Santander Consumer")]
            sc = 5,
            [DevExpress.Xpo.DisplayName("Universo Flex")]
            uf = 6,
            [DevExpress.Xpo.DisplayName("Virtual IBAN")]
            vi = 7,
            [DevExpress.Xpo.DisplayName("PayByLink")]
            link = 8
        }
        /// <summary>
        /// Splits the range so that no single ledger query spans more than 30 days. Example: from
        /// day 0 to day 45 it queries day 0 to day 30, then day 30 plus one minute to day 45, and
        /// then stops. If dtBeginAll is after dtEndAll, the first window is clipped to dtEndAll and
        /// one query is still made.
        /// </summary>
        public static List<Data.Datum> GetAllPayments(string strAccountId, string strApiKey, DateTime dtBeginAll, DateTime dtEndAll)
        {
            List<Data.Datum> result = new List<Data.Datum>();
            try
            {
                DateTime dtBegin = dtBeginAll, dtEnd;
                do
                {
                    // A window ends 30 days after its start, or at dtEndAll if that comes first.
                    dtEnd = dtBegin.AddDays(30);
                    if (dtEnd > dtEndAll)
                        dtEnd = dtEndAll;
                    // The cursor starts empty in each window; GetReportTransactions2 then leaves
                    // out the cursor parameter and returns the first page.
                    string strCursor = "";
                    do
                    {
                        Data.ReportData2 lstLedger = GetReportTransactions2(strAccountId, strApiKey, dtBegin, dtEnd, strCursor);
                        if (lstLedger?.data != null)
                        {
                            result.AddRange(lstLedger.data);
                        }
                        // A null response or missing metadata gives a null cursor, which ends
                        // paging for this window just as an empty cursor does.
                        strCursor = lstLedger?.metadata?.next_cursor;
                    }
                    while (!String.IsNullOrEmpty(strCursor));
                    // Stops once a window has reached the overall end; otherwise the loop would go
                    // on forever.
                    if (dtEnd >= dtEndAll)
                        break;
                    // The next window starts one minute later, matching the minute precision of
                    // the created_at filter.
                    dtBegin = dtEnd.AddMinutes(1);
                }
                while (true);
            }
            catch (Exception ex)
            {
                // Any failure, including an HTTP error raised further down, discards the pages
                // already collected. It is rethrown with only the message text; the original
                // exception is not attached.
                throw (new Exception("GetAllPayments: Erro(" + ex?.Message + ")"));
            }
            return result;
        }
        /// <summary>
        /// strCursor must not be null, because its Length is read. Each page asks for up to 100
        /// ledger entries whose created_at falls in the interval, filtered to transaction_type CP.
        /// </summary>
        public static Data.ReportData2 GetReportTransactions2(string strAccountId, string strApiKey, DateTime dtBegin, DateTime dtEnd, string strCursor = "")
        {
            string strURL = easyPayURL + "/report/ledger";
            if (strCursor.Length > 0)
                strURL = strURL.AddUrlParams("cursor", strCursor);
            strURL = strURL.AddUrlParams("limit", "100");
            // Times are formatted to the minute, so 10:15:42 is sent as 10:15 and the seconds are
            // dropped.
            strURL = strURL.AddUrlParams("created_at", "interval(" + dtBegin.ToString("yyyy-MM-dd HH:mm") + "," + dtEnd.ToString("yyyy-MM-dd HH:mm") + ")");
            strURL = strURL.AddUrlParams("transaction_type", "CP");
            EasyPay.Utils.Logger.WriteDebug("GetReportTarnsaction: URL:" + strURL);
            using HttpWebResponse response = HttpRequestMessage(strURL, "GET", strAccountId, strApiKey);
            using var streamReader = new StreamReader(response.GetResponseStream());
            var responseString = streamReader.ReadToEnd();
            EasyPay.Utils.Logger.WriteDebug("GetReportTarnsaction: response(" + responseString + ")");
            // Error statuses usually never reach this point, because GetResponse throws a
            // WebException for them. This branch covers other non-200 answers.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<Data.ReportData2>(responseString);
            }
            else
            {
                throw new Exception(response.StatusDescription + Environment.NewLine + responseString.ToString());
            }
        }

        /// <summary>
        /// A 201 Created answer is deserialized. Any other status that still returns a body is
        /// deserialized into the same type, so callers must inspect the returned object. An empty
        /// body raises an exception with the status description.
        /// </summary>
        private static Data.CreateSingleResponse CreateSinglePayment(string strAccountId, string strApiKey, Data.CreateRequest singleRequest)
        {
            using var response = HttpRequestMessage(easyPayURL + "/single", "POST", strAccountId, strApiKey, singleRequest);
            using var streamReader = new StreamReader(response.GetResponseStream());
            var responseString = streamReader.ReadToEnd();

            if (response.StatusCode == HttpStatusCode.Created)
            {
                return JsonConvert.DeserializeObject<Data.CreateSingleResponse>(responseString);
            }
            else
            {
                if (!string.IsNullOrEmpty(responseString))
                    return JsonConvert.DeserializeObject<Data.CreateSingleResponse>(responseString);
                else
                {
                    throw new Exception(response.StatusDescription.ToString());
                }
            }
        }

        /// <summary>
        /// The caller owns the returned response and must dispose it, as every caller here does
        /// with using. The debug log records the URL and the JSON body, but not the headers.
        /// </summary>
        private static HttpWebResponse HttpRequestMessage(string strURL, string strMethod, string strAccountId, string strApiKey, object objRequest = null)
        {
            string inputJson = string.Empty;
            try
            {
                HttpWebRequest request = WebRequest.Create(strURL) as HttpWebRequest;
                request.Headers.Add("AccountId", strAccountId);
                request.Headers.Add("ApiKey", strApiKey);
                request.Accept = "application/json";
                request.Method = strMethod;
                // GET calls pass no object, so they send no body and no Content-Type.
                if (objRequest != null)
                {
                    request.ContentType = "application/json";
                    // Null properties are left out of the JSON instead of being sent as null.
                    inputJson = JsonConvert.SerializeObject(objRequest, new JsonSerializerSettings()
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                    // The writer is disposed before GetResponse so that the request stream is
                    // closed and the body is complete.
                    using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
                    {
                        streamWriter.Write(inputJson);
                    }
                }
                EasyPay.Utils.Logger.WriteDebug(strURL + " - " + inputJson);
                return request.GetResponse() as HttpWebResponse;
            }
            catch (WebException ex)
            {
                // A response exists when the server answered with an error status. Its body
                // becomes the exception message, and the status code is not kept.
                if (ex.Response != null)
                {
                    using (var stream = new System.IO.StreamReader(ex.Response.GetResponseStream()))
                    {
                        throw new Exception(stream.ReadToEnd());
                    }
                }
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Follows the same pattern as CreateSinglePayment, but posts to /link and deserializes a
        /// LinkResponse.
        /// </summary>
        private static LinkResponse CreateSingleLink(string strAccountId, string strApiKey, Data.CreateRequest singleRequest)
        {
            using var response = HttpRequestMessage(easyPayURL + "/link", "POST", strAccountId, strApiKey, singleRequest);
            using var streamReader = new StreamReader(response.GetResponseStream());
            var responseString = streamReader.ReadToEnd();

            if (response.StatusCode == HttpStatusCode.Created)
            {
                return JsonConvert.DeserializeObject<Data.LinkResponse>(responseString);
            }
            else
            {
                if (!string.IsNullOrEmpty(responseString))
                    return JsonConvert.DeserializeObject<LinkResponse>(responseString);
                else
                {
                    throw new Exception(response.StatusDescription.ToString());
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as CreateSinglePayment, but posts to /frequent.
        /// </summary>
        private static Data.CreateSingleResponse CreateFrequentPayment(string strAccountId, string strApiKey, Data.CreateRequest singleRequest)
        {
            using var response = HttpRequestMessage(easyPayURL + "/frequent", "POST", strAccountId, strApiKey, singleRequest);
            using var streamReader = new StreamReader(response.GetResponseStream());
            var responseString = streamReader.ReadToEnd();

            if (response.StatusCode == HttpStatusCode.Created)
            {
                return JsonConvert.DeserializeObject<Data.CreateSingleResponse>(responseString);
            }
            else
            {
                if (!string.IsNullOrEmpty(responseString))
                    return JsonConvert.DeserializeObject<Data.CreateSingleResponse>(responseString);
                else
                {
                    throw new Exception(response.StatusDescription.ToString());
                }
            }
        }

        /// <summary>
        /// Appends the mandate id directly to the path, /capture/{id}, and posts the capture body.
        /// A 201 answer, or any body, is deserialized.
        /// </summary>
        private static Data.CreateSingleResponse CreateFrequentCapture(string strAccountId, string strApiKey, string strMandateID, Data.Capture captureRequest)
        {
            using var response = HttpRequestMessage(easyPayURL + "/capture/" + strMandateID, "POST", strAccountId, strApiKey, captureRequest);
            using var streamReader = new StreamReader(response.GetResponseStream());
            var responseString = streamReader.ReadToEnd();

            if (response.StatusCode == HttpStatusCode.Created)
            {
                return JsonConvert.DeserializeObject<Data.CreateSingleResponse>(responseString);
            }
            else
            {
                if (!string.IsNullOrEmpty(responseString))
                    return JsonConvert.DeserializeObject<Data.CreateSingleResponse>(responseString);
                else
                {
                    throw new Exception(response.StatusDescription.ToString());
                }
            }
        }

        /// <summary>
        /// Requires 200 OK; any other status raises an exception with the status description and
        /// the body.
        /// </summary>
        public static Data.ConfigResponse GetPaymentMethods(string strAccountId, string strApiKey)
        {
            using var response = HttpRequestMessage(easyPayURL + "/config", "GET", strAccountId, strApiKey);
            using var streamReader = new StreamReader(response.GetResponseStream());
            var responseString = streamReader.ReadToEnd();
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<Data.ConfigResponse>(responseString);
            }
            else
            {
                throw new Exception(response.StatusDescription + Environment.NewLine + responseString.ToString());
            }
        }

        /// <summary>
        /// When no due date is given, default(DateTime) is passed to CreateRequest unchanged.
        /// </summary>
        public static Data.CreateSingleResponse CreateSingle(string strAccountId, string strApiKey, EasyPayProxy.PaymentMethod type, string strKey, Entities.ClientesBSO cliente, double dblValor, DateTime dtVencimento = default(DateTime))
        {
            Data.CreateRequest singleRequest = new Data.CreateRequest(type, strKey, cliente.Cliente, cliente.Nome, cliente.Email, cliente.Telefone, dblValor, dtVencimento);
            return CreateSinglePayment(strAccountId, strApiKey, singleRequest);
        }

        /// <summary>
        /// Uses the mandate id and IBAN stored on the customer (DirectDebitID, IBAN); strKey is the
        /// payment's key.
        /// </summary>
        public static Data.CreateSingleResponse CreateSingleDD(string strAccountId, string strApiKey, string strKey, Entities.ClientesBSO cliente, double dblValor)
        {
            // The mandate id and IBAN come from the customer's DirectDebitID and IBAN fields. The
            // key is set after construction through the object initializer.
            Data.CreateRequest singleRequest = new Data.CreateRequest(PaymentMethod.dd, cliente.Cliente, cliente.Nome, cliente.Email, cliente.Telefone, cliente.DirectDebitID, cliente.IBAN, dblValor) { key = strKey };
            return CreateSinglePayment(strAccountId, strApiKey, singleRequest);
        }

        /// <summary>
        /// The payment method is a string here rather than the enum, and strDocID goes into the
        /// request along with the customer fields.
        /// </summary>
        public static Data.LinkResponse CreateSingleLink(string strAccountId, string strApiKey, string strPaymentMethod, Entities.ClientesBSO cliente, string strDocID, double dblValor, DateTime dtVencimento = default(DateTime))
        {
            Data.CreateRequest singleRequest = new Data.CreateRequest(strPaymentMethod, cliente.Cliente, cliente.Nome, cliente.Email, cliente.Telefone, strDocID, dblValor, dtVencimento);
            return CreateSingleLink(strAccountId, strApiKey, singleRequest);
        }

        public static Data.CreateSingleResponse CreateFrequent(string strAccountId, string strApiKey, EasyPayProxy.PaymentMethod type, string strKey, Entities.ClientesBSO cliente)
        {
            // Resolves to the ClientesBSO overload below, with an empty IBAN and an empty country.
            return CreateFrequent(strAccountId, strApiKey, type, strKey, cliente, "", "");
        }

        public static Data.CreateSingleResponse CreateFrequent(string strAccountId, string strApiKey, EasyPayProxy.PaymentMethod type, string CodCliente, string Nome, string Email, string Telefone, string strIBAN = "", string strPais = "")
        {
            // CodCliente is passed twice, in both the key position and the customer-code position
            // of the constructor.
            Data.CreateRequest singleRequest = new Data.CreateRequest(type, CodCliente, CodCliente, Nome, Email, Telefone, strIBAN, strPais);
            return CreateFrequentPayment(strAccountId, strApiKey, singleRequest);
        }

        public static Data.CreateSingleResponse CreateFrequent(string strAccountId, string strApiKey, EasyPayProxy.PaymentMethod type, string strKey, Entities.ClientesBSO cliente, string strIBAN = "", string strPais = "")
        {
            Data.CreateRequest singleRequest = new Data.CreateRequest(type, strKey, cliente.Cliente, cliente.Nome, cliente.Email, cliente.Telefone, strIBAN, strPais);
            return CreateFrequentPayment(strAccountId, strApiKey, singleRequest);
        }

        public static Data.CreateSingleResponse CreateFrequentMB(string strAccountId, string strApiKey, EasyPayProxy.PaymentMethod type, string strKey, Entities.ClientesBSO cliente, string strReference)
        {
            // Unpacks the customer's code, name, email and phone into the string overload.
            return CreateFrequentMB(strAccountId, strApiKey, type, strKey, cliente.Cliente, cliente.Nome, cliente.Email, cliente.Telefone, strReference);
        }

        public static Data.CreateSingleResponse CreateFrequentMB(string strAccountId, string strApiKey, EasyPayProxy.PaymentMethod type, string strKey, string CodCliente, string Nome, string Email, string Telefone, string strReference)
        {
            // strReference goes into the seven-argument CreateRequest constructor, which is used
            // for frequent MB requests.
            Data.CreateRequest singleRequest = new Data.CreateRequest(type, strKey, CodCliente, Nome, Email, Telefone, strReference);
            return CreateFrequentPayment(strAccountId, strApiKey, singleRequest);
        }

        public static Data.CreateSingleResponse CreateCapture(string strAccountId, string strApiKey, string strMandateID, string strKey, string strDescription, DateTime dtVenc, double dblValor)
        {
            // The capture carries its own key, due date, description and amount; strMandateID only
            // selects the path.
            Data.Capture captureRequest = new Data.Capture(strKey, dtVenc, strDescription, dblValor);
            return CreateFrequentCapture(strAccountId, strApiKey, strMandateID, captureRequest);
        }

    }
}
