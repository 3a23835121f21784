/*
 * Plain property containers for a payment report: ReportData pairs a BaseResponse header with an
 * array of ReportPayment entries, each keeping its amounts in a nested Values object and its
 * account in Payment_Account. They hold no logic, so parsing and checks happen wherever they are
 * filled.
 */
using System;

namespace EasyPay.Data
{
    public class ReportData
    {
        public BaseResponse meta { get; set; }
        public ReportPayment[] data { get; set; }
    }

    public class ReportPayment
    {
        public string id { get; set; }
        public string key { get; set; }
        public DateTime date { get; set; }
        public Values values { get; set; }
        /// <summary>
        /// As a non-nullable DateTime, this reads as default(DateTime) unless it is set.
        /// </summary>
        public DateTime transfer_date { get; set; }
        public string transfer_batch { get; set; }
        public string method { get; set; }
        public string document_number { get; set; }
        public string payment_type { get; set; }
        public string payment_id { get; set; }
        public Payment_Account payment_account { get; set; }
        public string payment_key { get; set; }
        public string payment_transaction_key { get; set; }
        public string descriptive { get; set; }
    }

    /// <summary>
    /// Amounts are double, so summing fees, tax and transfer can carry binary rounding error.
    /// </summary>
    public class Values
    {
        public double requested { get; set; }
        public double paid { get; set; }
        public double fixed_fee { get; set; }
        public double variable_fee { get; set; }
        public double tax { get; set; }
        public double transfer { get; set; }
    }

    public class Payment_Account
    {
        public string id { get; set; }
    }

}
