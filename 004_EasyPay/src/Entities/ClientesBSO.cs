/*
 * Gives a read-only view of one ERP customer, loaded through the business-services engine when the
 * object is built. Name, code and tax number come from the ERP customer's own properties. The
 * EasyPay fields are read from its CamposUtil user fields under the same CDU_ names that Clientes
 * maps. No property has a setter, and every getter reads the copy loaded in the constructor, so
 * later changes in the ERP are not seen.
 */
using BasBE100;
using ErpBS100;
using DevExpress.Xpo;
using EasyPay;

namespace EasyPay.Entities
{
    public class ClientesBSO
    {
        private ErpBS BSO;
        /// <summary>
        /// The customer record loaded once in the constructor; every getter reads from it.
        /// </summary>
        private BasBE100.BasBECliente objCliente;
        
        public ClientesBSO(ErpBS _BSO, string sCliente)
        {
            BSO = _BSO;
            // Edita loads the customer by code, and nothing reloads it afterwards.
            objCliente = _BSO.Base.Clientes.Edita(sCliente);
        }

        public string Cliente
        {
            get { return (objCliente.Cliente); }
        }
        public string Nome
        {
            get { return (objCliente.Nome); }
        }
        public string NumContrib
        {
            get { return (objCliente.NumContribuinte); }
        }
        public string Email
        {
            // Each CDU_ getter reads the user field by name through TryGetValue with the type the
            // property returns.
            get { return(objCliente.CamposUtil.TryGetValue<string>("CDU_EasyPayEmail")); }
        }

        public string Telefone
        {
            get { return (objCliente.CamposUtil.TryGetValue<string>("CDU_EasyPayTelefone")); }

        }

        public bool? Multibanco
        {
            get { return (objCliente.CamposUtil.TryGetValue<bool?>("CDU_EasyPay_MB")); }
        }

        public bool? VirtualIBAN
        {
            get { return (objCliente.CamposUtil.TryGetValue<bool?>("CDU_EasyPay_VI")); }
        }

        public bool? DirectDebit
        {
            get { return (objCliente.CamposUtil.TryGetValue<bool?>("CDU_EasyPay_DD")); }
        }

        public bool? PayByLink
        {
            get { return (objCliente.CamposUtil.TryGetValue<bool?>("CDU_EasyPay_PbLink")); }
        }

        public string PbLinkMethods
        {
            get { return (objCliente.CamposUtil.TryGetValue<string>("CDU_EasyPay_PbLinkMethods")); }
        }

        public string IBAN
        {
            get { return (objCliente.CamposUtil.TryGetValue<string>("CDU_EasyPayIBAN")); }

        }

        public string VIBAN
        {
            get { return (objCliente.CamposUtil.TryGetValue<string>("CDU_EasyPayVIBAN")); }

        }

        public string EasypayIBANID
        {
            get { return (objCliente.CamposUtil.TryGetValue<string>("CDU_EasypayIBANID")); }

        }

        public string DirectDebitID
        {
            get { return (objCliente.CamposUtil.TryGetValue<string>("CDU_EasyPayDDID")); }

        }

        public string DirectDebitBillingEntity
        {
            get { return (objCliente.CamposUtil.TryGetValue<string>("CDU_EasyPayDDBillingEntity")); }

        }

        public string DirectDebitReferenceAdc
        {
            get { return (objCliente.CamposUtil.TryGetValue<string>("CDU_EasyPayDDReferenceAdc")); }
        }

        /// <summary>
        /// The stored int is cast to the enum: null stays null, 0 gives Pontual and 1 gives
        /// Frequente. Any other integer is cast without error into a value that matches no member.
        /// </summary>
        public EasyPayProxy.MBType? MBType
        {
            get { return (EasyPayProxy.MBType?)(objCliente.CamposUtil.TryGetValue<int?>("CDU_EasyPay_MBType")); }
        }

        public bool? MBFreqAtiva
        {
            get { return (objCliente.CamposUtil.TryGetValue<bool?>("CDU_EasyPay_MBFreqOn")); }
        }

        public string MBFreqEntidade
        {
            get { return (objCliente.CamposUtil.TryGetValue<string>("CDU_EasyPay_MBFreqEnt")); }
        }

        public string MBFreqReferencia
        {
            get { return (objCliente.CamposUtil.TryGetValue<string>("CDU_EasyPay_MBFreqRef")); }
        }
    }
}
