/*
 * Plain data classes that follow a snake_case field layout. A link reply nests a Customer and a
 * Payment, and the Payment in turn carries a PayMethod and a Capture. A report reply pairs
 * Metadata with Datum rows, whose money is held as text inside Amount objects. BaseResponse, Page,
 * Records and Links describe a paged listing. Only Capture has logic: its constructors fill a
 * Capture, and one of them turns a due date into the yyyy-MM-dd string that capture_date holds.
 */
using System;
using System.Collections.Generic;

namespace EasyPay.Data
{
    /// <summary>
    /// Times such as created_at and expiration_time are kept as raw strings here, unlike Datum,
    /// which types its timestamps as DateTime.
    /// </summary>
    public class LinkResponse
    {
        public string id { get; set; }
        public string created_at { get; set; }
        public string expiration_time { get; set; }
        public string type { get; set; }
        public object[] communication_channels { get; set; }
        public Customer customer { get; set; }
        public Payment payment { get; set; }
        public string url { get; set; }
        public string image { get; set; }
        public string status { get; set; }
        public string detail { get; set; }
    }

    public class Payment
    {
        public string id { get; set; }
        public string date { get; set; }
        public string expiration_time { get; set; }
        public string currency { get; set; }
        public Customer customer { get; set; }
        public string key { get; set; }
        /// <summary>
        /// Nullable, so a reply with no value stays distinct from one with zero.
        /// </summary>
        public double? value { get; set; }
        public string type { get; set; }
        public PayMethod method { get; set; }
        public string payment_status { get; set; }
        public string paid_at { get; set; }
        public string created_at { get; set; }
        public string[] methods { get; set; }
        public Single single { get; set; }
        public Capture capture { get; set; }
    }

    public class Single
    {
        /// <summary>
        /// Held as text, like the amounts in Amount, so converting it to a number is left to the
        /// caller.
        /// </summary>
        public string requested_amount { get; set; }
    }

    /// <summary>
    /// Pairs an array of Datum rows with Metadata, where next_cursor is kept as an opaque string
    /// and count as an integer.
    /// </summary>
    public class ReportData2
    {
        public Metadata metadata { get; set; }
        public Datum[] data { get; set; }
    }

    public class Metadata
    {
        public string next_cursor { get; set; }
        public int count { get; set; }
    }

    public class Datum
    {
        public string id { get; set; }
        public DateTime created_at { get; set; }
        public DateTime transaction_timestamp { get; set; }
        public string transaction_type { get; set; }
        public Amount_Details amount_details { get; set; }
        public string transfer_batch_date { get; set; }
        public string transfer_batch { get; set; }
        public string descriptive { get; set; }
        public Details details { get; set; }
        public Amount amount { get; set; }
    }

    /// <summary>
    /// requested_amount and payed_amount are held separately and can differ; fees is an array of
    /// Fee, each giving fixed, variable and VAT amounts.
    /// </summary>
    public class Amount_Details
    {
        public Amount requested_amount { get; set; }
        public Amount payed_amount { get; set; }
        public Fee[] fees { get; set; }
    }

    /// <summary>
    /// amount is text. Pagamentos parses payed_amount.amount with the invariant culture, so it
    /// expects a dot as the decimal separator, e.g. "12.50" becomes 12.5.
    /// </summary>
    public class Amount
    {
        public string amount { get; set; }
        public string currency { get; set; }
    }

    public class Fee
    {
        public Amount fixed_Amount { get; set; }
        public Amount variable_Amount { get; set; }
        public Amount vat_Amount { get; set; }
    }

    public class Details
    {
        public string operation_id { get; set; }
        public string operation_key { get; set; }
        public string method { get; set; }
        public string payment_id { get; set; }
        public string payment_type { get; set; }
        public string payment_key { get; set; }
    }

    public class Sdd_Mandate
    {
        public string id { get; set; }
        public string iban { get; set; }
        public string key { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string account_holder { get; set; }
        public string country_code { get; set; }
        public string max_num_debits { get; set; }
        public string reference_adc { get; set; }
        public string billing_entity { get; set; }
    }

    public class Customer
    {
        public string key { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string language { get; set; }
    }

    /// <summary>
    /// The payment method of a gateway reply: entity, reference and expiry for Multibanco, the
    /// IBAN for a virtual account, the mandate for direct debit.
    /// </summary>
    public class PayMethod
    {
        public string type { get; set; }
        public string entity { get; set; }
        public string reference { get; set; }
        public string expiration_date { get; set; }
        public string iban { get; set; }
        public Sdd_Mandate sdd_mandate { get; set; }
    }

    public class Split
    {
    }

    /// <summary>
    /// Paging envelope: Page gives the current and total values, Records gives the total and
    /// per_page counts, and Links gives the first, prev, next and last entries as strings.
    /// </summary>
    public class BaseResponse
    {
        public Page page { get; set; }
        public Records records { get; set; }
        public Links links { get; set; }
    }

    public class Page
    {
        public int current { get; set; }
        public int total { get; set; }
    }

    public class Records
    {
        public int total { get; set; }
        public int per_page { get; set; }
    }

    public class Links
    {
        public string first { get; set; }
        public string prev { get; set; }
        public string next { get; set; }
        public string last { get; set; }
    }


    public class Capture
    {
        /// <summary>
        /// Leaves every property null.
        /// </summary>
        public Capture() { }
        /// <summary>
        /// Sets only key and descriptive; transaction_key, capture_date and value stay null.
        /// </summary>
        public Capture(string strKey, string strDescription)
        {
            this.key = strKey;
            this.descriptive = strDescription;
        }
        /// <summary>
        /// Fills transaction_key (not key), descriptive and value. A default DateTime leaves
        /// capture_date null. A due date at or before the current moment is moved to one day from
        /// now, so a date-only value for today, being midnight, becomes tomorrow, while a time
        /// later today keeps today's date. The yyyy-MM-dd format then drops the time of day.
        /// </summary>
        public Capture(string key, DateTime dtVencimento, string strDescription, double dblValue)
        {
            transaction_key = key;
            if (dtVencimento != new DateTime())
            {
                if (dtVencimento <= DateTime.Now)
                {
                    dtVencimento = DateTime.Now.AddDays(1);
                }
                this.capture_date = dtVencimento.ToString("yyyy-MM-dd");
            }

            this.descriptive = strDescription;
            this.value = dblValue;

        }

        public string transaction_key { get; set; }
        public string capture_date { get; set; }
        public Account account { get; set; }
        public IEnumerable<Split> splits { get; set; }
        /// <summary>
        /// Nullable, so an unset flag stays distinct from false.
        /// </summary>
        public bool? force_3ds { get; set; }
        public string descriptive { get; set; }
        public double? value { get; set; }
        public string key { get; set; }

    }
}
