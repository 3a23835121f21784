/*
 * Wraps the payment service's REST API as static methods. Each one builds a URL from easyPayURL,
 * sends it through HttpRequestMessage with the AccountId and ApiKey headers, reads the whole body
 * and deserializes it with Json.NET. Reads expect 200 OK and throw with the status and body
 * otherwise. Creates expect 201 Created, but they also deserialize a body sent with another
 * status. Public Create* methods turn a ClientesBSO or loose client fields into a CreateRequest or
 * Capture and hand it to a private poster for /single, /link, /frequent or /capture. The two
 * GetAll* methods page through listings, by page number for transactions and by cursor for links,
 * and join the pages into one list.
 */
using EasyPay.Data;
using EasyPay.Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using EasyPay.Utils;
using System.ComponentModel;
using Newtonsoft.Json.Serialization;
using System.Text;

namespace EasyPay
{
    public class EasyPayProxy
    {
        /// <summary>
        /// Base address that every request path in this class is appended to; no call takes a
        /// different host.
        /// </summary>
        internal static string easyPayURL
        {
            get
            {
                return "https://api.prod.easypay.pt/2.0";
            }
        }

        #region "ENUMs"

        /// <summary>
        /// Member names are the short method codes, and the DevExpress.Xpo DisplayName attributes
        /// carry the readable label for each.
        /// </summary>
        public enum PaymentMethod
        {
            [DevExpress.Xpo.DisplayName("Multibanco Reference")]
            mb,
            [DevExpress.Xpo.DisplayName("MBWay")]
            mbw,
            [DevExpress.Xpo.DisplayName("SEPA Direct Debit")]
            dd,
            [DevExpress.Xpo.DisplayName("Boleto")]
            bb,
            [DevExpress.Xpo.DisplayName("Visa & Mastercard")]
            cc,
            [DevExpress.Xpo.DisplayName("Santander Consumer")]
            sc,
            [DevExpress.Xpo.DisplayName("Universo Flex")]
            uf,
            [DevExpress.Xpo.DisplayName("Virtual IBAN")]
            vi,
            [DevExpress.Xpo.DisplayName("PayByLink")]
            link
        }

        public enum MBType
        {
            [DevExpress.Xpo.DisplayName("Pontual")]
            Pontual,
            [DevExpress.Xpo.DisplayName("Frequente")]
            Frequente
        }

        #endregion

        #region "Listing Functions"

        /// <summary>
        /// Collects every transaction between strDtStart and strDtEnd by reading the first page,
        /// then requesting each remaining page number reported in its metadata. Any failure, from
        /// the HTTP layer or from a null field in a response, is rethrown as a plain Exception
        /// whose message starts with the method name, so callers get either the whole list or an
        /// exception, never part of it.
        /// </summary>
        public static List<ReportPayment> GetAllPayments(string strAccountId, string strApiKey, string strDtStart, string strDtEnd)
        {
            List<ReportPayment> report = new List<ReportPayment>();

            try
            {
                
                int currentPage = 0;
                
                // Page 0 makes GetReportTarnsaction leave out the page parameter, so the server
                // returns its default first page.
                ReportData transaction = GetReportTarnsaction(strAccountId, strApiKey, strDtStart, strDtEnd, 0);
                
                report = transaction.data.ToList();
               
                // Continues from the page after the one the server says it returned. With current
                // 1 and total 3, the loop fetches pages 2 and 3; when total equals current, no
                // further request is made.
                currentPage = transaction.meta.page.current + 1;

                // The bound comes from the first response only; totals reported by later pages are
                // not read.
                while (currentPage <= transaction.meta.page.total)
                {
                    ReportData Payments_ = GetReportTarnsaction(strAccountId, strApiKey, strDtStart, strDtEnd, currentPage);

                    report.AddRange(Payments_?.data);

                    currentPage++;
                }


            }
            catch (Exception ex)
            {
                throw new Exception("GetAllPayments: Erro(" + ex?.Message + ")");
            }

            return report;
        }

        /// <summary>
        /// Lists single payments. created_at and page are added only when set, so the defaults send
        /// a bare /single request.
        /// </summary>
        private static SingleResponse GetPayments(string strAccountId, string strApiKey, string created_at = "", int page = 0)
        {
            string request = easyPayURL + "/single";

            if (page > 0)
            {
                request = request.AddUrlParams("page", page);
            }

            if (!string.IsNullOrEmpty(created_at))
            {
                request = request.AddUrlParams("created_at", created_at);
            }

            using HttpWebResponse HttpWebResponse_ = HttpRequestMessage(request, "GET", strAccountId, strApiKey);
            // The body is read before the status is checked so that it can go into the exception
            // message.
            string strStreamResponse = new StreamReader(HttpWebResponse_.GetResponseStream()).ReadToEnd();

            if (HttpWebResponse_.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<SingleResponse>(strStreamResponse);
            }
            else
            {
                throw new Exception(HttpWebResponse_.StatusDescription + Environment.NewLine + strStreamResponse.ToString());
            }
        }

        /// <summary>
        /// Fetches one page of the transaction report. start_date and end_date are always sent,
        /// even when empty, while page is sent only above 0.
        /// </summary>
        private static ReportData GetReportTarnsaction(string strAccountId, string strApiKey, string strDtStart, string strDtEnd, int page = 0)
        {
            string request = easyPayURL + "/report/transactions";

            if (page > 0)
            {
                request = request.AddUrlParams("page", page);
            }

            request = request.AddUrlParams("start_date", strDtStart);
            request = request.AddUrlParams("end_date", strDtEnd);
            
            using HttpWebResponse HttpWebResponse_ = HttpRequestMessage(request, "GET", strAccountId, strApiKey);
            string strStreamResponse = new StreamReader(HttpWebResponse_.GetResponseStream()).ReadToEnd();

            // The raw body is logged before the status check, so failed responses are recorded too
            // while logging is on.
            Logger.WriteDebug("GetReportTarnsaction: response(" + strStreamResponse + ")");

            

            if (HttpWebResponse_.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<ReportData>(strStreamResponse);
            }
            else
            {
                throw new Exception(HttpWebResponse_.StatusDescription + Environment.NewLine + strStreamResponse.ToString());
            }
        }

        #endregion

        #region "Details, Create"

        /// <summary>
        /// Fetches one payment by id; PaymentId is appended to the path exactly as given.
        /// </summary>
        public static Payment GetPayment(string strAccountId, string strApiKey, string PaymentId)
        {
            using HttpWebResponse HttpWebResponse_ = HttpRequestMessage(easyPayURL + "/single/" + PaymentId, "GET", strAccountId, strApiKey);
            string strStreamResponse = new StreamReader(HttpWebResponse_.GetResponseStream()).ReadToEnd();

            if (HttpWebResponse_.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<Payment>(strStreamResponse);
            }
            else
            {
                throw new Exception(HttpWebResponse_.StatusDescription + Environment.NewLine + strStreamResponse.ToString());
            }
           
        }

        /// <summary>
        /// Same pattern as GetPayment, applied to a payment link through /link/{sId}.
        /// </summary>
        public static LinkResponse GetLinkDetail(string strAccountId, string strApiKey, string sId)
        {
            using HttpWebResponse HttpWebResponse_ = HttpRequestMessage(easyPayURL + "/link/" + sId, "GET", strAccountId, strApiKey);
            string strStreamResponse = new StreamReader(HttpWebResponse_.GetResponseStream()).ReadToEnd();

            if (HttpWebResponse_.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<LinkResponse>(strStreamResponse);
            }
            else
            {
                throw new Exception(HttpWebResponse_.StatusDescription + Environment.NewLine + strStreamResponse.ToString());
            }

        }

        #endregion

        #region "Listing Functions"

        /// <summary>
        /// Follows next_cursor until the server returns an empty or null cursor. As in
        /// GetAllPayments, an error is logged and thrown, so no partial list is returned.
        /// </summary>
        public static List<ReportDataLink> GetAllPaymentLinks(string AccountId, string ApiKey)
        {
            List<ReportDataLink> report = new List<ReportDataLink>();

            try
            {
                string iNextCursor = "";

                // The first call passes no cursor, so the server starts from the beginning of the
                // list.
                ReportLink transaction = GetPaymentLinks(AccountId , ApiKey);

                iNextCursor = transaction.metadata.next_cursor;

                report = transaction.data.ToList();

                // A null or empty next_cursor ends the loop; each pass replaces the cursor with
                // the one from the page just read.
                while (!string.IsNullOrEmpty(iNextCursor))
                {
                    ReportLink Payments_ = GetPaymentLinks(AccountId, ApiKey, iNextCursor);

                    report.AddRange(Payments_?.data);

                    iNextCursor = Payments_.metadata.next_cursor;                        
                }

            }
            catch (Exception ex)
            {
                Logger.WriteDebug("GetAllPayments: Erro(" + ex?.Message + ")");
                throw new Exception("GetAllPaymentLinks: Erro(" + ex?.Message + ")");
            }

            return report;
        }

        /// <summary>
        /// Reads one page of payment links. limit is added only when positive and cursor only when
        /// non-empty; GetAllPaymentLinks never passes a limit, so the server's default page size
        /// applies.
        /// </summary>
        private static ReportLink GetPaymentLinks(string strAccountId, string strApiKey, string strCursor = "", int iLimit = 0)
        {
            string request = easyPayURL + "/link";

            if (iLimit > 0)
            {
                request = request.AddUrlParams("limit", iLimit);
            }

            if (!string.IsNullOrEmpty(strCursor))
            {
                request = request.AddUrlParams("cursor", strCursor);
            }

            using HttpWebResponse HttpWebResponse_ = HttpRequestMessage(request, "GET", strAccountId, strApiKey);
            string strStreamResponse = new StreamReader(HttpWebResponse_.GetResponseStream()).ReadToEnd();

            Logger.WriteDebug("GetPaymentLinks: response(" + strStreamResponse + ")");
            
            if (HttpWebResponse_.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<ReportLink>(strStreamResponse);
            }
            else
            {
                throw new Exception(HttpWebResponse_.StatusDescription + Environment.NewLine + strStreamResponse);
            }
        }

        #endregion

        #region "Create"

        /// <summary>
        /// Posts a new single payment. Only 201 Created counts as success, but another status that
        /// still arrives with a body is deserialized into the same type, so the caller receives
        /// whatever the server sent. Only an empty body raises an exception, which carries the
        /// status description. Error statuses that HttpWebRequest reports as WebException never
        /// reach this check, because HttpRequestMessage throws first.
        /// </summary>
        private static CreateSingleResponse CreateSinglePayment(string strAccountId, string strApiKey, CreateRequest singleRequest)
        {
            using HttpWebResponse HttpWebResponse_ = HttpRequestMessage(easyPayURL + "/single", "POST", strAccountId, strApiKey, singleRequest);

            string strStreamResponse = new StreamReader(HttpWebResponse_.GetResponseStream()).ReadToEnd();

            if (HttpWebResponse_.StatusCode == HttpStatusCode.Created)
            {
                return JsonConvert.DeserializeObject<CreateSingleResponse>(strStreamResponse);
            }
            else
            {
                if (!string.IsNullOrEmpty(strStreamResponse))
                {
                    return JsonConvert.DeserializeObject<CreateSingleResponse>(strStreamResponse);
                }
                else
                {
                    throw new Exception(HttpWebResponse_.StatusDescription.ToString());
                }
            }
        }

        /// <summary>
        /// Sends one request and returns the open response, which the caller must dispose; every
        /// caller here does so with a using declaration. Method is set before the body is written
        /// because GetRequestStream depends on it. The writer is disposed before GetResponse so the
        /// request stream is closed first.
        /// </summary>
        private static HttpWebResponse HttpRequestMessage(string strURL, string strMethod, string strAccountId, string strApiKey, object objRequest = null)
        {
            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
                // Credentials travel as custom AccountId and ApiKey headers on every request, not
                // in the URL.
                httpWebRequest.Headers.Add("AccountId", strAccountId);
                httpWebRequest.Headers.Add("ApiKey", strApiKey);
                httpWebRequest.Accept = "application/json";
                httpWebRequest.Method = strMethod;

                if (objRequest != null)
                {
                    // Null properties are left out of the JSON, so optional fields of
                    // CreateRequest or Capture that were never set are not sent at all.
                    var jsonValue = JsonConvert.SerializeObject(objRequest, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        streamWriter.Write(jsonValue);
                    }
                }

                return (HttpWebResponse)httpWebRequest.GetResponse();
            }
            catch (WebException wex)
            {
                // A WebException with a response means the server answered with an error status.
                // Its body, read as UTF-8, becomes the exception message, so callers see the
                // service's error text. Without a response, for example on a timeout or a failed
                // name lookup, the original exception is rethrown.
                if (wex.Response != null)
                {
                    using (StreamReader objeStreamR = new StreamReader(((HttpWebResponse)wex.Response).GetResponseStream(), System.Text.Encoding.UTF8))
                    {
                        throw new Exception(objeStreamR.ReadToEnd());
                    }
                }
                else
                {
                    throw wex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Posts a new payment link to /link, with the same status handling as CreateSinglePayment.
        /// </summary>
        private static LinkResponse CreateSingleLink(string strAccountId, string strApiKey, CreateRequest singleRequest)
        {
            using HttpWebResponse HttpWebResponse_ = HttpRequestMessage(easyPayURL + "/link", "POST", strAccountId, strApiKey, singleRequest);

            string StreamResponse = new StreamReader(HttpWebResponse_.GetResponseStream()).ReadToEnd();

            if (HttpWebResponse_.StatusCode == HttpStatusCode.Created)
            {
                return JsonConvert.DeserializeObject<LinkResponse>(StreamResponse);
            }
            else
            {
                if (!string.IsNullOrEmpty(StreamResponse))
                {
                    return JsonConvert.DeserializeObject<LinkResponse>(StreamResponse);
                }
                else
                {
                    throw new Exception(HttpWebResponse_.StatusDescription.ToString());
                }
            }
        }
        /// <summary>
        /// Posts a frequent payment to /frequent, with the same status handling as
        /// CreateSinglePayment.
        /// </summary>
        private static CreateSingleResponse CreateFrequentPayment(string strAccountId, string strApiKey, CreateRequest singleRequest)
        {
            using HttpWebResponse HttpWebResponse_ = HttpRequestMessage(easyPayURL + "/frequent", "POST", strAccountId, strApiKey, singleRequest);

            string strStreamResponse = new StreamReader(HttpWebResponse_.GetResponseStream()).ReadToEnd();

            if (HttpWebResponse_.StatusCode == HttpStatusCode.Created)
            {
                return JsonConvert.DeserializeObject<CreateSingleResponse>(strStreamResponse);
            }
            else
            {
                if (!string.IsNullOrEmpty(strStreamResponse))
                {
                    return JsonConvert.DeserializeObject<CreateSingleResponse>(strStreamResponse);
                }
                else
                {
                    throw new Exception(HttpWebResponse_.StatusDescription.ToString());
                }
            }
        }

        /// <summary>
        /// Posts a capture against an existing mandate. strMandateID becomes the last path segment
        /// after /capture, and the result is handled like CreateSinglePayment.
        /// </summary>
        private static CreateSingleResponse CreateFrequentCapture(string strAccountId, string strApiKey, string strMandateID, Capture captureRequest)
        {
            using HttpWebResponse HttpWebResponse_ = HttpRequestMessage(easyPayURL + "/capture/" + strMandateID, "POST", strAccountId, strApiKey, captureRequest);

            string strStreamResponse = new StreamReader(HttpWebResponse_.GetResponseStream()).ReadToEnd();

            if (HttpWebResponse_.StatusCode == HttpStatusCode.Created)
            {
                return JsonConvert.DeserializeObject<CreateSingleResponse>(strStreamResponse);
            }
            else
            {
                if (!string.IsNullOrEmpty(strStreamResponse))
                {
                    return JsonConvert.DeserializeObject<CreateSingleResponse>(strStreamResponse);
                }
                else
                {
                    throw new Exception(HttpWebResponse_.StatusDescription.ToString());
                }
            }
        }

        #endregion

        #region "Payment Methods"

        /// <summary>
        /// Reads the account configuration from /config; a non-200 status throws with the status
        /// description and the body.
        /// </summary>
        public static ConfigResponse GetPaymentMethods(string strAccountId, string strApiKey)
        {
            using HttpWebResponse HttpWebResponse_ = HttpRequestMessage(easyPayURL + "/config", "GET", strAccountId, strApiKey);
            string strStreamResponse = new StreamReader(HttpWebResponse_.GetResponseStream()).ReadToEnd();

            if (HttpWebResponse_.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<ConfigResponse>(strStreamResponse);
            }
            else
            {
                throw new Exception(HttpWebResponse_.StatusDescription + Environment.NewLine + strStreamResponse.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Maps the client's code, name, email and phone onto a CreateRequest. When the caller
        /// gives no dtVencimento, default(DateTime) is passed through unchanged, and CreateRequest
        /// decides what it means.
        /// </summary>
        public static CreateSingleResponse CreateSingle(string strAccountId, string strApiKey, PaymentMethod type, string strKey, ClientesBSO cliente, double dblValor, DateTime dtVencimento = default(DateTime))
        {
            CreateRequest singleRequest = new CreateRequest(type, strKey, cliente.Cliente, cliente.Nome, cliente.Email, cliente.Telefone, dblValor, dtVencimento);
            return CreateSinglePayment(strAccountId, strApiKey, singleRequest);
            
        }

        /// <summary>
        /// The mandate and IBAN come from the client record. strKey is the payment's key.
        /// </summary>
        public static CreateSingleResponse CreateSingleDD(string strAccountId, string strApiKey, string strKey, ClientesBSO cliente ,double dblValor)
        {
            // key is set by the object initializer after the constructor runs, so any value the
            // constructor gave it is replaced by strKey.
            CreateRequest singleRequest = new CreateRequest(PaymentMethod.dd, cliente.Cliente, cliente.Nome, cliente.Email, cliente.Telefone, cliente.DirectDebitID,cliente.IBAN ,dblValor) { key = strKey };
            return CreateSinglePayment(strAccountId, strApiKey, singleRequest);
        }

        /// <summary>
        /// Unlike CreateSingle, the payment method is a free string rather than a PaymentMethod,
        /// and strDocID is passed into the request.
        /// </summary>
        public static LinkResponse CreateSingleLink(string strAccountId, string strApiKey, string strPaymentMethod, ClientesBSO cliente, string strDocID, double dblValor, DateTime dtVencimento = default(DateTime))
        {
            CreateRequest singleRequest = new CreateRequest(strPaymentMethod, cliente.Cliente, cliente.Nome, cliente.Email, cliente.Telefone, strDocID, dblValor, dtVencimento);
            return CreateSingleLink(strAccountId, strApiKey,  singleRequest);
        }

        public static CreateSingleResponse CreateFrequent(string strAccountId, string strApiKey, PaymentMethod type, string strKey, ClientesBSO cliente)
        {
            // Passes empty IBAN and country strings. Because cliente is a ClientesBSO, overload
            // resolution picks the ClientesBSO overload below, not the one taking loose strings.
            return CreateFrequent(strAccountId, strApiKey, type, strKey, cliente, "", "");
        }
        public static CreateSingleResponse CreateFrequent(string strAccountId, string strApiKey, PaymentMethod type, string CodCliente, string Nome, string Email, string Telefone, string strIBAN = "", string strPais = "")
        {
            // CodCliente is passed twice, filling both the key slot and the client-code slot of
            // the request.
            CreateRequest frequentRequest = new CreateRequest(type, CodCliente, CodCliente, Nome, Email, Telefone, strIBAN, strPais);
            return CreateFrequentPayment(strAccountId, strApiKey, frequentRequest);
        }

        public static CreateSingleResponse CreateFrequent(string strAccountId, string strApiKey, PaymentMethod type, string strKey, ClientesBSO cliente, string strIBAN = "", string strPais = "")
        {           
            CreateRequest frequentRequest = new CreateRequest(type, strKey, cliente.Cliente, cliente.Nome, cliente.Email, cliente.Telefone, strIBAN, strPais);
            return CreateFrequentPayment(strAccountId, strApiKey, frequentRequest);
        }

        /// <summary>
        /// Unpacks the client's fields and delegates to the string-based overload.
        /// </summary>
        public static CreateSingleResponse CreateFrequentMB(string strAccountId, string strApiKey, PaymentMethod type, string strKey, ClientesBSO cliente, string strReference)
        {
            return CreateFrequentMB(strAccountId, strApiKey, type, strKey, cliente.Cliente, cliente.Nome, cliente.Email, cliente.Telefone, strReference);
        }

        public static CreateSingleResponse CreateFrequentMB(string strAccountId, string strApiKey, PaymentMethod type, string strKey, string CodCliente, string Nome, string Email, string Telefone, string strReference)
        {
            // Uses the CreateRequest constructor that takes strReference, where the other frequent
            // overloads pass an IBAN and a country.
            CreateRequest frequentRequest = new CreateRequest(type, strKey, CodCliente, Nome, Email, Telefone, strReference);
            return CreateFrequentPayment(strAccountId, strApiKey, frequentRequest);
        }

        /// <summary>
        /// Wraps the key, due date, description and amount in a Capture and posts it for the given
        /// mandate.
        /// </summary>
        public static CreateSingleResponse CreateCapture(string strAccountId, string strApiKey, string strMandateID, string strKey, string strDescription, DateTime dtVenc, double dblValor)
        {
            Capture captureRequest = new Capture(strKey, dtVenc, strDescription, dblValor);
            return CreateFrequentCapture(strAccountId, strApiKey, strMandateID, captureRequest);
        }

    }
}
