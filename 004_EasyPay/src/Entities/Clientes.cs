/*
 * Maps the customer table for DevExpress XPO, with Cliente as the key. Every EasyPay-specific
 * property is stored in a user-defined column named through a Persistent attribute, and Size sets
 * that column's length. Each property reads and writes through GetPropertyValue and
 * SetPropertyValue by its own name, so each string must match its property. The column names are
 * the same ones ClientesBSO reads through the ERP's CamposUtil. The nullable bool and enum
 * properties return null when a column holds no value.
 */
using DevExpress.Xpo;

namespace EasyPay.Entities
{
    /// <summary>
    /// As an XPLiteObject, the class gets no optimistic-lock or deferred-deletion columns. With no
    /// Persistent attribute on the class, XPO maps it to a table named after the class.
    /// </summary>
    public class Clientes : DevExpress.Xpo.XPLiteObject
    {
        /// <summary>
        /// Objects belong to the given Session, which loads and saves them.
        /// </summary>
        public Clientes(Session session) : base(session) { }

        /// <summary>
        /// The customer code is the primary key, so two objects with the same code refer to the
        /// same row.
        /// </summary>
        [DevExpress.Xpo.Key()]
        public string Cliente
        {
            set { SetPropertyValue("Cliente", value); }
            get { return GetPropertyValue<string>("Cliente"); }
        }

        /// <summary>
        /// Nome and NumContrib have no Persistent attribute, so they map to columns with the
        /// property's own name.
        /// </summary>
        public string Nome
        {
            set { SetPropertyValue("Nome", value); }
            get { return GetPropertyValue<string>("Nome"); }
        }

        public string NumContrib
        {
            set { SetPropertyValue("NumContrib", value); }
            get { return GetPropertyValue<string>("NumContrib"); }
        }

        /// <summary>
        /// Email and Telefone both allow up to 320 characters in their columns.
        /// </summary>
        [DevExpress.Xpo.Persistent("CDU_EasyPayEmail"), DevExpress.Xpo.Size(320)]
        public string Email
        {
            set { SetPropertyValue("Email", value); }
            get { return GetPropertyValue<string>("Email"); }
        }

        [DevExpress.Xpo.Persistent("CDU_EasyPayTelefone"), DevExpress.Xpo.Size(320)]
        public string Telefone
        {
            set { SetPropertyValue("Telefone", value); }
            get { return GetPropertyValue<string>("Telefone"); }
        }

        /// <summary>
        /// The four bool? flags (MB, VI, DD, PbLink) map to separate CDU_EasyPay_ columns.
        /// </summary>
        [DevExpress.Xpo.Persistent("CDU_EasyPay_MB")]
        public bool? Multibanco
        {
            set { SetPropertyValue("Multibanco", value); }
            get { return GetPropertyValue<bool?>("Multibanco"); }
        }

        [DevExpress.Xpo.Persistent("CDU_EasyPay_VI")]
        public bool? VirtualIBAN
        {
            set { SetPropertyValue("VirtualIBAN", value); }
            get { return GetPropertyValue<bool?>("VirtualIBAN"); }
        }

        [DevExpress.Xpo.Persistent("CDU_EasyPay_DD")]
        public bool? DirectDebit
        {
            set { SetPropertyValue("DirectDebit", value); }
            get { return GetPropertyValue<bool?>("DirectDebit"); }
        }

        [DevExpress.Xpo.Persistent("CDU_EasyPay_PbLink")]
        public bool? PayByLink
        {
            set { SetPropertyValue("PayByLink", value); }
            get { return GetPropertyValue<bool?>("PayByLink"); }
        }

        /// <summary>
        /// PbLinkMethods is a free string of up to 250 characters; no format is enforced here.
        /// </summary>
        [DevExpress.Xpo.Persistent("CDU_EasyPay_PbLinkMethods"), DevExpress.Xpo.Size(250)]
        public string PbLinkMethods
        {
            set { SetPropertyValue("PbLinkMethods", value); }
            get { return GetPropertyValue<string>("PbLinkMethods"); }
        }

        /// <summary>
        /// IBAN and VIBAN are stored in separate columns of up to 100 characters.
        /// </summary>
        [DevExpress.Xpo.Persistent("CDU_EasyPayIBAN"), DevExpress.Xpo.Size(100)]
        public string IBAN
        {
            set { SetPropertyValue("IBAN", value); }
            get { return GetPropertyValue<string>("IBAN"); }
        }

        [DevExpress.Xpo.Persistent("CDU_EasyPayVIBAN"), DevExpress.Xpo.Size(100)]
        public string VIBAN
        {
            set { SetPropertyValue("VIBAN", value); }
            get { return GetPropertyValue<string>("VIBAN"); }
        }

        /// <summary>
        /// The column name is spelled CDU_EasypayIBANID, with a lower-case p, and any rename must
        /// match it exactly.
        /// </summary>
        [DevExpress.Xpo.Persistent("CDU_EasypayIBANID"), DevExpress.Xpo.Size(40)]
        public string EasypayIBANID
        {
            set { SetPropertyValue("EasypayIBANID", value); }
            get { return GetPropertyValue<string>("EasypayIBANID"); }
        }

        /// <summary>
        /// The mandate id that CreateSingleDD reads through ClientesBSO.DirectDebitID.
        /// </summary>
        [DevExpress.Xpo.Persistent("CDU_EasyPayDDID"), DevExpress.Xpo.Size(40)]
        public string DirectDebitID
        {
            set { SetPropertyValue("DirectDebitID", value); }
            get { return GetPropertyValue<string>("DirectDebitID"); }
        }

        [DevExpress.Xpo.Persistent("CDU_EasyPayDDBillingEntity"), DevExpress.Xpo.Size(100)]
        public string DirectDebitBillingEntity
        {
            set { SetPropertyValue("DirectDebitBillingEntity", value); }
            get { return GetPropertyValue<string>("DirectDebitBillingEntity"); }
        }

        [DevExpress.Xpo.Persistent("CDU_EasyPayDDReferenceAdc"), DevExpress.Xpo.Size(100)]
        public string DirectDebitReferenceAdc
        {
            set { SetPropertyValue("DirectDebitReferenceAdc", value); }
            get { return GetPropertyValue<string>("DirectDebitReferenceAdc"); }
        }

        /// <summary>
        /// XPO stores the enum as its integer value, matching ClientesBSO, which reads the same
        /// column as int? and casts it.
        /// </summary>
        [DevExpress.Xpo.Persistent("CDU_EasyPay_MBType")]
        public EasyPayProxy.MBType? MBType
        {
            set { SetPropertyValue("MBType", value); }
            get { return GetPropertyValue<EasyPayProxy.MBType?>("MBType"); }
        }

        /// <summary>
        /// MBFreqAtiva, MBFreqEntidade and MBFreqReferencia hold the frequent MB settings in three
        /// separate columns.
        /// </summary>
        [DevExpress.Xpo.Persistent("CDU_EasyPay_MBFreqOn")]
        public bool? MBFreqAtiva
        {
            set { SetPropertyValue("MBFreqAtiva", value); }
            get { return GetPropertyValue<bool?>("MBFreqAtiva"); }
        }

        [DevExpress.Xpo.Persistent("CDU_EasyPay_MBFreqEnt"), DevExpress.Xpo.Size(100)]
        public string MBFreqEntidade
        {
            set { SetPropertyValue("MBFreqEntidade", value); }
            get { return GetPropertyValue<string>("MBFreqEntidade"); }
        }

        [DevExpress.Xpo.Persistent("CDU_EasyPay_MBFreqRef"), DevExpress.Xpo.Size(100)]
        public string MBFreqReferencia
        {
            set { SetPropertyValue("MBFreqReferencia", value); }
            get { return GetPropertyValue<string>("MBFreqReferencia"); }
        }
    }
}
