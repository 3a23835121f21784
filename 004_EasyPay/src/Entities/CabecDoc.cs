/*
 * An XPO persistent object for a document record. It is identified by a Guid and holds type,
 * series, number, entity, entity type, total and date, plus a set of payment fields stored in
 * CDU_-prefixed columns. Every property reads and writes through GetPropertyValue and
 * SetPropertyValue by name, so changes are tracked by the Session passed to the constructor and
 * are saved with it.
 */
using System;
using DevExpress.Xpo;

namespace EasyPay.Entities
{
    public class CabecDoc:XPLiteObject
        {
            public CabecDoc(Session session) : base(session) { }

            /// <summary>
            /// A key without auto-generation: XPO loads the stored ID for existing rows, and a new
            /// object needs its ID assigned before it is saved.
            /// </summary>
            [Key]
            public Guid ID
            {
                get => (Guid)GetPropertyValue<Guid>(nameof(ID));
                set => SetPropertyValue(nameof(ID), value);

            }
            /// <summary>
            /// Properties without a Persistent attribute map to a column of the same name.
            /// </summary>
            public string TipoDoc
            {
                get => GetPropertyValue<string>(nameof(TipoDoc));
                set => SetPropertyValue(nameof(TipoDoc), value);
            }
            public string Serie
            {
                get => GetPropertyValue<string>(nameof(Serie));
                set => SetPropertyValue(nameof(Serie), value);
            }
            public long NumDoc
            {
                get => GetPropertyValue<long>(nameof(NumDoc));
                set => SetPropertyValue(nameof(NumDoc), value);
            }
            public string Entidade
            {
                get => GetPropertyValue<string>(nameof(Entidade));
                set => SetPropertyValue(nameof(Entidade), value);
            }
            public string TipoEntidade
            {
                get => GetPropertyValue<string>(nameof(TipoEntidade));
                set => SetPropertyValue(nameof(TipoEntidade), value);
            }
            public double TotalDocumento
            {
                get => GetPropertyValue<double>(nameof(TotalDocumento));
                set => SetPropertyValue(nameof(TotalDocumento), value);
            }
            public DateTime Data
            {
                get => GetPropertyValue<DateTime>(nameof(Data));
                set => SetPropertyValue(nameof(Data), value);
            }
            /// <summary>
            /// Persistent sets the column name while the property keeps its own name, and XPO
            /// criteria use the property name, e.g. PaymentStatus, not CDU_EasypayStatus. Size sets
            /// the column length, here 40 characters.
            /// </summary>
            [Persistent("CDU_EasypayMBID"), Size(40)]
            public string EasypayMBID
            {
                get => GetPropertyValue<string>(nameof(EasypayMBID));
                set => SetPropertyValue(nameof(EasypayMBID), value);
            }
            [Persistent("CDU_EasypayEntity"), Size(10)]
            public string EasypayEntity
            {
                get => GetPropertyValue<string>(nameof(EasypayEntity));
                set => SetPropertyValue(nameof(EasypayEntity), value);
            }
            [Persistent("CDU_EasypayReference"), Size(20)]
            public string EasypayReference
            {
                get => GetPropertyValue<string>(nameof(EasypayReference));
                set => SetPropertyValue(nameof(EasypayReference), value);
            }
            [Persistent("CDU_EasypayIBAN"), Size(100)]
            public string EasypayIBAN
            {
                get => GetPropertyValue<string>(nameof(EasypayIBAN));
                set => SetPropertyValue(nameof(EasypayIBAN), value);
            }
            [Persistent("CDU_EasypayQR"), Size(100)]
            public byte[] EasypayQR
            {
                get => GetPropertyValue<byte[]>(nameof(EasypayQR));
                set => SetPropertyValue(nameof(EasypayQR), value);
            }
            /// <summary>
            /// Kept as a string, like PaymentDate, so whatever text the caller writes is stored as
            /// is, with no date parsing. With no Size attribute, XPO's default string length
            /// applies.
            /// </summary>
            [Persistent("CDU_EasypayExpiration")]
            public string EasypayExpiration
            {
                get => GetPropertyValue<string>(nameof(EasypayExpiration));
                set => SetPropertyValue(nameof(EasypayExpiration), value);
            }
            /// <summary>
            /// Mapped to CDU_EasypayStatus with room for 10 characters.
            /// </summary>
            [Persistent("CDU_EasypayStatus"), Size(10)]
            public string PaymentStatus
            {
                get => GetPropertyValue<string>(nameof(PaymentStatus));
                set => SetPropertyValue(nameof(PaymentStatus), value);
            }
            [Persistent("CDU_EasypayPaymentDate")]
            public string PaymentDate
            {
                get => GetPropertyValue<string>(nameof(PaymentDate));
                set => SetPropertyValue(nameof(PaymentDate), value);
            }
            /// <summary>
            /// There is no Size attribute, so the default string length applies here and to
            /// EasypayQRID.
            /// </summary>
            [Persistent("CDU_EasypayQRLink")]
            public string EasypayQRLink
            {
                get => GetPropertyValue<string>(nameof(EasypayQRLink));
                set => SetPropertyValue(nameof(EasypayQRLink), value);
            }
            [Persistent("CDU_EasypayQRID")]
            public string EasypayQRID
            {
                get => GetPropertyValue<string>(nameof(EasypayQRID));
                set => SetPropertyValue(nameof(EasypayQRID), value);
            }
        }
        
    }
