/*
 * A persisted record of one received payment, stored in table TDU_EasyPayPagamentos and created
 * either empty or from a report Datum row. Its fields hold the method, operation id, key, value,
 * payment date, a free-text message and a result document id. Each field maps to a CDU_ column,
 * with a length limit where one is set.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.CompilerServices;
using EasyPay.Data;

using VndBE100;
using CctBE100;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;




namespace EasyPay.Entities
{
    [PersistentAttribute("TDU_EasyPayPagamentos")]
    public class Pagamentos:XPLiteObject
    {

        public Pagamentos(Session session) : base(session) { }

        /// <summary>
        /// Copies method, operation_id and payment_key from details, then parses
        /// payed_amount.amount with the invariant culture, e.g. "12.50" gives 12.5. DtPayment is
        /// not set and keeps DateTime's default. A null details, amount_details, payed_amount or
        /// amount makes the constructor throw.
        /// </summary>
        public Pagamentos(Session session, Datum payment) : base(session) 
        {
            Method = payment.details.method;
            PaymentId = payment.details.operation_id;
            Key= payment.details.payment_key;
            Value= double.Parse(payment?.amount_details?.payed_amount.amount, System.Globalization.CultureInfo.InvariantCulture);

        }

        /// <summary>
        /// With Key(true), XPO generates the Guid, and the unique index enforces one row per ID.
        /// </summary>
        [Persistent("CDU_ID"), Key(true), Indexed(Unique = true)]
        public Guid ID
        {
            get => (Guid)GetPropertyValue<Guid>(nameof(ID));
            set => SetPropertyValue(nameof(ID), value);
        }

        [Persistent("CDU_Method"), Size(5)]
        public string Method
        {
            get => GetPropertyValue<string>(nameof(Method));
            set => SetPropertyValue(nameof(Method), value);
        }
        [Persistent("CDU_PaymentId"), Size(40)]
        public string PaymentId
        {
            get => GetPropertyValue<string>(nameof(PaymentId));
            set => SetPropertyValue(nameof(PaymentId), value);
        }

        [Persistent("CDU_Key"), Size(40)]
        public string Key
        {
            get => GetPropertyValue<string>(nameof(Key));
            set => SetPropertyValue(nameof(Key), value);
        }

        [Persistent("CDU_DtPayment")]
        public DateTime DtPayment
        {
            get => GetPropertyValue<DateTime>(nameof(DtPayment));
            set => SetPropertyValue(nameof(DtPayment), value);
        }


        [Persistent("CDU_Value")]
        public double Value
        {
            get => GetPropertyValue<double>(nameof(Value));
            set => SetPropertyValue(nameof(Value), value);
        }

        /// <summary>
        /// Size(-1) asks XPO for an unlimited-length text column.
        /// </summary>
        [Persistent("CDU_Message"), Size(-1)]
        public string Message
        {
            get => GetPropertyValue<string>(nameof(Message));
            set => SetPropertyValue(nameof(Message), value);
        }

        [Persistent("CDU_IdDocResult"), Size(40)]
        public string IdDocResult
        {
            get => GetPropertyValue<string>(nameof(IdDocResult));
            set => SetPropertyValue(nameof(IdDocResult), value);
        }


        protected override void OnSaving()
        {
            base.OnSaving();


        }
    }

    
}
