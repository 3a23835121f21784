using System;
using BasBE100;
using ErpBS100;
using Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs;
using Xunit;

namespace EasyPay.Tests
{
    /// <summary>
    /// The checks before a customer is saved: the form editor (EditorClientes) cancels the save, the
    /// service (Clientes) leaves an exception. Each case breaks one rule of an otherwise valid customer.
    /// </summary>
    public class CustomerCheckTests
    {
        private const string Email = "cliente@empresa.pt";
        private const string Phone = "+351930000000";

        /// <summary>
        /// A customer (new unless stored) with the given user fields set.
        /// </summary>
        private static BasBECliente Customer(ErpBS bso, string code, params (string Campo, object Valor)[] campos)
        {
            BasBECliente cliente = bso.Base.Clientes.Edita(code);
            cliente.Nome = "Cliente " + code;
            foreach (var (campo, valor) in campos)
            {
                cliente.CamposUtil[campo].Valor = valor;
            }
            return cliente;
        }

        private static BasBECliente DirectDebit(ErpBS bso, string iban = "PT50000201231234567890154", string email = Email, string phone = Phone)
        {
            return Customer(bso, "DD1", ("CDU_EasyPay_DD", true), ("CDU_EasyPayIBAN", iban), ("CDU_EasyPayEmail", email), ("CDU_EasyPayTelefone", phone));
        }

        /// <summary>
        /// EditorClientes.AntesDeGravar, as the customer screen raises it: true when the save may go on.
        /// </summary>
        private static bool EditorAccepts(ErpBS bso, BasBECliente cliente)
        {
            bool cancel = false;
            new Editores.EditorClientes { BSO = bso, Cliente = cliente }.AntesDeGravar(ref cancel, new ExtensibilityEventArgs());
            return !cancel;
        }

        [Fact]
        public void DirectDebitNeedsIbanSenderEmailAndPhone()
        {
            ErpBS bso = Company.New();

            Assert.True(EditorAccepts(bso, DirectDebit(bso)));
            Assert.False(EditorAccepts(bso, DirectDebit(bso, iban: "")));
            Assert.False(EditorAccepts(bso, DirectDebit(bso, email: "")));
            Assert.False(EditorAccepts(bso, DirectDebit(bso, phone: "")));

            // The mandate e-mail needs a sender: the user's address, or else the platform's own.
            bso.Contexto.ObjUtilizador.Email = "";
            Assert.False(EditorAccepts(bso, DirectDebit(bso)));
            bso.DSO.Plat.Mail.EnderecoLocal = "erp@empresa.pt";
            Assert.True(EditorAccepts(bso, DirectDebit(bso)));
        }

        [Fact]
        public void FilledContactsMustBeValidForEveryMethodAndLinkNeedsMethods()
        {
            ErpBS bso = Company.New();

            Assert.True(EditorAccepts(bso, Customer(bso, "VI1", ("CDU_EasyPay_VI", true))));
            Assert.False(EditorAccepts(bso, Customer(bso, "VI1", ("CDU_EasyPay_VI", true), ("CDU_EasyPayEmail", "cliente@"))));
            Assert.False(EditorAccepts(bso, Customer(bso, "VI1", ("CDU_EasyPay_VI", true), ("CDU_EasyPayTelefone", "930000000"))));
            Assert.False(EditorAccepts(bso, Customer(bso, "LK1", ("CDU_EasyPay_PbLink", true), ("CDU_EasyPay_PbLinkMethods", "mb"), ("CDU_EasyPayTelefone", "+35193"))));
            Assert.False(EditorAccepts(bso, Customer(bso, "LK1", ("CDU_EasyPay_PbLink", true))));

            // The valid customer is saved (editor, service and store).
            BasBECliente link = Customer(bso, "LK1", ("CDU_EasyPay_PbLink", true), ("CDU_EasyPay_PbLinkMethods", "mb,cc"), ("CDU_EasyPayEmail", Email), ("CDU_EasyPayTelefone", Phone));
            Assert.True(ErpHost.Host.GravaCliente(bso, link));
            Assert.True(bso.Base.Clientes.Existe("LK1"));
        }

        [Fact]
        public void NewCustomerStartsWithFrequentReferenceOffAndCannotTakeAnothersReference()
        {
            ErpBS bso = Company.New();
            bso.Base.Clientes.Actualiza(Customer(bso, "MB1", ("CDU_EasyPay_MBFreqRef", "123456789"), ("CDU_EasyPay_MBFreqOn", true)));

            BasBECliente taken = Customer(bso, "MB2", ("CDU_EasyPay_MBFreqRef", "123456789"));
            Assert.False(EditorAccepts(bso, taken));

            BasBECliente fresh = Customer(bso, "MB2", ("CDU_EasyPay_MBFreqRef", "987654321"), ("CDU_EasyPay_MBFreqOn", true));
            Assert.True(EditorAccepts(bso, fresh));
            Assert.Equal(false, fresh.CamposUtil["CDU_EasyPay_MBFreqOn"].Valor);

            // The stored customer keeps its own reference and its flag.
            BasBECliente stored = bso.Base.Clientes.Edita("MB1");
            Assert.True(EditorAccepts(bso, stored));
            Assert.Equal(true, stored.CamposUtil["CDU_EasyPay_MBFreqOn"].Valor);
        }

        [Fact]
        public void ServiceLeavesTheMessageInTheEventArguments()
        {
            ErpBS bso = Company.New();
            ExtensibilityEventArgs e = new ExtensibilityEventArgs();

            new Editores.Clientes { BSO = bso }.AntesDeGravar(DirectDebit(bso, iban: ""), e);

            Assert.Contains("IBAN", Assert.Single(e.Exceptions).Message);
        }
    }
}
