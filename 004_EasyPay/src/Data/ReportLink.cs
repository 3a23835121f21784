/*
 * Property containers for a list of payment links: ReportLink holds an array of ReportDataLink
 * entries plus a Metadata object. Each entry joins a Customer, a Payment, the url and the status
 * string.
 */
using System;

namespace EasyPay.Data
{
    public class ReportLink
    {
        public ReportDataLink[] data { get; set; }
        public Metadata metadata { get; set; }
    }

    public class ReportDataLink
    {
        public string id { get; set; }
        public DateTime expiration_time { get; set; }
        public string type { get; set; }
        public Customer customer { get; set; }
        public string[] communication_channels { get; set; }
        public Payment payment { get; set; }
        public string url { get; set; }
        public string image { get; set; }
        public string status { get; set; }
    }
}
