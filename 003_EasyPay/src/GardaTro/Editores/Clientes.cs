/*
 * Validates a customer's EasyPay user fields before saving and, after saving, requests payment
 * artefacts from the gateway for whichever methods are switched on. AntesDeGravar gathers every
 * problem into one message, then reports it both as an extensibility exception and in a dialog.
 * DepoisDeGravar loads the single configuration row and calls EasyPayProxy for a virtual IBAN, a
 * direct-debit mandate or a frequent MB reference as needed. It then writes the returned
 * identifiers back into the Clientes row with direct SQL. Stored identifiers and flags act as
 * guards, so each artefact is requested only while its field is still empty or off.
 */
using Primavera.Extensibility.BusinessEntities;
using Primavera.Extensibility.Base.Services;
using System;
using BasBE100;
using StdPlatBS100;
using System.Linq;
using DevExpress.Xpo;
using EasyPay.Utils;
using EasyPay.Entities;

namespace EasyPay.Editores
{
    public class Clientes : BasBSClientes
    {
        /// <summary>
        /// Runs the base validation first, then adds the EasyPay checks, with the three flags
        /// deciding which fields are required.
        /// </summary>
        public override void AntesDeGravar(BasBECliente Cliente, Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs.ExtensibilityEventArgs e)
        {
            base.AntesDeGravar(Cliente, e);

            // Each failed check appends one line, so the user sees every problem at once instead
            // of only the first.
            String Msg = "";
            try
            {
                Boolean GardaTroAtivo = PSO.Utils.FBool(Cliente.CamposUtil["CDU_EasyPay_DD"]?.Valor);
                Boolean GardaTroVirtual = PSO.Utils.FBool(Cliente.CamposUtil["CDU_EasyPay_VI"]?.Valor);
                Boolean GardaTroPbLink = PSO.Utils.FBool(Cliente.CamposUtil["CDU_EasyPay_PbLink"]?.Valor);

                // The IBAN and a sender email, either the user's or the platform's local address,
                // are required only for direct debit.
                if (GardaTroAtivo)
                {
                    
                    if (string.IsNullOrEmpty(PSO.Utils.FStr(Cliente.CamposUtil["CDU_EasyPayIBAN"].Valor)))
                        Msg += "O IBAN [Easypay] é de preenchimento obrigatório." + Environment.NewLine;

                    if (string.IsNullOrEmpty(BSO.Contexto.ObjUtilizador.Email) && string.IsNullOrEmpty(PSO.Mail.EnderecoLocal))
                        Msg += "O email do utilizador não se encontra configurado." + Environment.NewLine;
                }

                // Email and phone are checked for any of the three methods, but only direct debit
                // makes them mandatory. For a virtual IBAN or a payment link, an empty value
                // passes and only a filled value is format-checked.
                if (GardaTroAtivo || GardaTroVirtual || GardaTroPbLink)
                {
                    string emailEmpresa = PSO.Utils.FStr(Cliente.CamposUtil["CDU_EasyPayEmail"].Valor);
                    string telefoneEmpresa = PSO.Utils.FStr(Cliente.CamposUtil["CDU_EasyPayTelefone"].Valor);

                    if (string.IsNullOrEmpty(emailEmpresa))
                    {
                        if (GardaTroAtivo)
                            Msg += "O Email [Easypay] é de preenchimento obrigatório." + Environment.NewLine;
                    }
                    else if (!PSO.FuncoesGlobais.ValidaEmail(emailEmpresa))
                        Msg += "O Email [Easypay] está incorreto." + Environment.NewLine;

                    if (string.IsNullOrEmpty(telefoneEmpresa))
                    {
                        if (GardaTroAtivo)
                            Msg += "O Telefone é de preenchimento obrigatório." + Environment.NewLine;
                    }
                    else if (!Util.TelefoneValido(telefoneEmpresa))
                        Msg += "O Telefone com formato incorreto. Exemplo: [+351930000000]" + Environment.NewLine;
                }

                // A payment link also needs a non-empty selection in CDU_EasyPay_PbLinkMethods.
                if (GardaTroPbLink)
                {
                    if (string.IsNullOrEmpty(PSO.Utils.FStr(Cliente.CamposUtil["CDU_EasyPay_PbLinkMethods"].Valor)))
                        Msg += "Deve selecionar o(s) meios de pagamento [Link]." + Environment.NewLine;
                }

                // An empty message means every check passed and the event is left untouched.
                // Otherwise the message is attached to e.Exceptions and also shown in a dialog.
                if (!string.IsNullOrEmpty(Msg))
                {
                    e.Handled = false;
                    e.HandleExceptions = false;
                    e.Exceptions.Add(new Primavera.Extensibility.BusinessEntities.ExtensibilityService.ExtensibilityException(new Exception(Msg)));

                    PSO.MensagensDialogos.MostraErro("Dados incompletos!", StdBSTipos.IconId.PRI_Exclama, Msg);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Runs after the base save, reads the flags again and requests from the gateway only what
        /// the customer still lacks.
        /// </summary>
        public override void DepoisDeGravar(BasBECliente Cliente, Primavera.Extensibility.BusinessEntities.ExtensibilityService.EventArgs.ExtensibilityEventArgs e)
        {
            base.DepoisDeGravar(Cliente, e);

            try
            {
                Logger.WriteDebug($"DepoisDeGravar: GerarGardaTro()");
                EasyPay.Entities.EasyPay gardaTro = null;
                var cliGardaTroVI = PSO.Utils.FBool(Cliente.CamposUtil["CDU_EasyPay_VI"]?.Valor);
                var cliGardaTroDD = PSO.Utils.FBool(Cliente.CamposUtil["CDU_EasyPay_DD"]?.Valor);
                var cliEmailGardaTro = PSO.Utils.FStr(Cliente.CamposUtil["CDU_EasyPayEmail"]?.Valor);
                var cliIBANGardaTro = PSO.Utils.FStr(Cliente.CamposUtil["CDU_EasyPayIBAN"]?.Valor);
                var cliTelefoneGardaTro = PSO.Utils.FStr(Cliente.CamposUtil["CDU_EasyPayTelefone"]?.Valor);

                EasyPayProxy.MBType MBType = EasyPayProxy.MBType.Pontual;
                // A null field parses as "0". If parsing fails, TryParse sets MBType to the enum's
                // zero value rather than keeping the initial Pontual.
                Enum.TryParse<EasyPayProxy.MBType>(((object)Cliente.CamposUtil["CDU_EasyPay_MBType"]?.Valor ?? "0").ToString(), out MBType);

                // The configuration is loaded only when a gateway call may follow. Without a
                // configuration row the handler returns, which keeps gardaTro non-null in the
                // three branches below.
                if (cliGardaTroVI || cliGardaTroDD || MBType == EasyPayProxy.MBType.Frequente)
                {
                    // Engine.BSO is filled from this handler only when it is empty, before the
                    // query on Engine.Session runs.
                    if (Engine.BSO == null)
                        Engine.BSO = this.BSO;

                    gardaTro = Engine.Session.Query<EasyPay.Entities.EasyPay>().FirstOrDefault();
                    Logger.WriteDebug($"DepoisDeGravar: GerarGardaTro() - Carrega configurações: {gardaTro != null}");

                    if (gardaTro == null)
                        return;
                }

                if (cliGardaTroVI)
                {
                    Logger.WriteDebug($"DepoisDeGravar: GerarGardaTro() - CDU_EasyPayVIBAN: {PSO.Utils.FStr(Cliente.CamposUtil["CDU_EasyPayVIBAN"]?.Valor)}");
                    // An empty CDU_EasyPayVIBAN means no virtual IBAN has been issued yet. Once
                    // one is stored, later saves skip the request.
                    if (string.IsNullOrEmpty(PSO.Utils.FStr(Cliente.CamposUtil["CDU_EasyPayVIBAN"]?.Valor)))
                    {
                        var responseVI = EasyPayProxy.CreateFrequent(gardaTro.Accountid, gardaTro.ApiKey, EasyPayProxy.PaymentMethod.vi,
                            Cliente.Cliente, Cliente.Nome, Email: cliEmailGardaTro, Telefone: cliTelefoneGardaTro, strIBAN: cliIBANGardaTro, strPais: Cliente.Pais);

                        if (responseVI?.status == "ok")
                        {
                            // The row is updated by SQL rather than through the entity. The key is
                            // upper-cased and every value passes through SqlText.
                            Pri.ExecuteNonQuery($@"UPDATE Clientes 
                                            SET  CDU_EasyPayVIBAN='{SqlText(responseVI?.method?.iban)}',
                                                CDU_EasypayIBANID='{SqlText(responseVI?.id)}'
                                       WHERE Cliente='{SqlText(Cliente.Cliente.ToUpper())}'");

                            Logger.WriteDebug($"DepoisDeGravar: GerarGardaTro() - VIBAN [{responseVI?.status}]");
                        }
                        else
                        {
                            // A failed request is only logged, so the virtual IBAN stays empty and
                            // the next save retries it.
                            Logger.WriteDebug($"DepoisDeGravar: GerarGardaTro() - VIBAN [{responseVI?.status}: {responseVI?.getMessage()}]");
                        }
                    }
                }
                if (cliGardaTroDD)
                {
                    Logger.WriteDebug($"DepoisDeGravar: GerarGardaTro() - CDU_EasyPayDDID: {PSO.Utils.FStr(Cliente.CamposUtil["CDU_EasyPayDDID"]?.Valor)}");
                    // The mandate is requested only while CDU_EasyPayDDID is empty, and this same
                    // update fills that field.
                    if (string.IsNullOrEmpty(PSO.Utils.FStr(Cliente.CamposUtil["CDU_EasyPayDDID"]?.Valor)))
                    {
                        var responseDD = EasyPayProxy.CreateFrequent(gardaTro.Accountid, gardaTro.ApiKey, EasyPayProxy.PaymentMethod.dd,
                            Cliente.Cliente, Cliente.Nome, Email: cliEmailGardaTro, Telefone: cliTelefoneGardaTro, strIBAN: cliIBANGardaTro, strPais: Cliente.Pais);
                        if (responseDD?.status == "ok")
                        {
                            Pri.ExecuteNonQuery($@"UPDATE Clientes 
                                            SET  CDU_EasyPayDDID='{SqlText(responseDD?.id)}',
                                                 CDU_EasyPayDDBillingEntity='{SqlText(responseDD?.method?.sdd_mandate?.billing_entity)}',   
                                                 CDU_EasyPayDDReferenceAdc='{SqlText(responseDD?.method?.sdd_mandate?.reference_adc)}'
                                            WHERE Cliente='{SqlText(Cliente.Cliente.ToUpper())}'");

                            // The message template comes from the configuration row;
                            // {reference_adc} and {account_holder} are replaced with mandate
                            // values from the response.
                            string emailDD = gardaTro.EmailDD_Msg;
                            emailDD = emailDD.Replace("{reference_adc}", responseDD?.method?.sdd_mandate?.reference_adc);
                            emailDD = emailDD.Replace("{account_holder}", responseDD?.method?.sdd_mandate?.account_holder);

                            // The email is queued as a row in MensagensEmail in the database named
                            // by DaNomeBDdoPRIEMPRE. It is sent from the current user's email to
                            // the customer's EasyPay email, with the configured subject.
                            var Db = BSO.DSO.Plat.BaseDados.DaNomeBDdoPRIEMPRE();
                            Pri.ExecuteNonQuery(string.Format(@"INSERT INTO {0}.dbo.MensagensEmail
                                                   SELECT NEWID(), GETDATE(), '{1}', '{2}', null, null, '{3}', '{4}', null, 0, '{5}', 0, 0",
                                                Db, SqlText(BSO.Contexto.ObjUtilizador.Email), SqlText(cliEmailGardaTro), SqlText(gardaTro.EmailDD_Assunto), SqlText(emailDD), SqlText(BSO.Contexto.UtilizadorActual)));
                        }
                        else
                        {
                            // As with the virtual IBAN, a failure is only logged and the mandate
                            // is requested again on the next save.
                            Logger.WriteDebug($"DepoisDeGravar: GerarGardaTro() - DD [{responseDD?.status}: {responseDD?.getMessage()}]");
                        }
                    }
                }
                if (MBType == EasyPayProxy.MBType.Frequente)
                {
                    Logger.WriteDebug($"DepoisDeGravar: GerarGardaTro() - CDU_EasyPay_MBFreqOn: {PSO.Utils.FStr(Cliente.CamposUtil["CDU_EasyPay_MBFreqOn"]?.Valor)}");
                    // CDU_EasyPay_MBFreqOn works as the guard: the request runs while it is off,
                    // and both updates below set it to 1.
                    if (!PSO.Utils.FBool(Cliente.CamposUtil["CDU_EasyPay_MBFreqOn"]?.Valor))
                    {
                        // Any value already in CDU_EasyPay_MBFreqRef is passed to the proxy as
                        // PhoneNumber.
                        var PhoneNumber = PSO.Utils.FStr(Cliente.CamposUtil["CDU_EasyPay_MBFreqRef"]?.Valor);

                        var response = EasyPayProxy.CreateFrequentMB(gardaTro.Accountid, gardaTro.ApiKey, EasyPayProxy.PaymentMethod.mb,
                            Cliente.Cliente, Cliente.Cliente, Cliente.Nome, cliEmailGardaTro, cliTelefoneGardaTro, PhoneNumber);

                        if (response?.status == "ok")
                        {
                            // When no reference was sent, both the returned entity and reference
                            // are stored. When one was sent, only the entity is stored and the
                            // existing reference is kept.
                            if (string.IsNullOrEmpty(PhoneNumber))
                                Pri.ExecuteNonQuery($@"UPDATE Clientes 
                                            SET  CDU_EasyPay_MBFreqEnt='{SqlText(response?.method.entity)}',
                                                 CDU_EasyPay_MBFreqRef='{SqlText(response?.method.reference)}',
                                                 CDU_EasyPay_MBFreqOn = 1
                                            WHERE Cliente='{SqlText(Cliente.Cliente.ToUpper())}'");
                            else
                                Pri.ExecuteNonQuery($@"UPDATE Clientes 
                                            SET  CDU_EasyPay_MBFreqEnt='{SqlText(response?.method.entity)}',
                                                 CDU_EasyPay_MBFreqOn = 1
                                            WHERE Cliente='{SqlText(Cliente.Cliente.ToUpper())}'");
                        }
                        else
                        {
                            // Mensagem de Erro
                            PSO.MensagensDialogos.MostraErro("Erro no Pedido MB Frequente", Erro: response?.getMessage());
                        }
                    }
                }

            }
            catch (Exception err)
            {
                // Errors are logged and shown instead of rethrown, so nothing propagates out of
                // this post-save handler.
                EasyPay.Utils.Logger.WriteDebug(err.Message);
                PSO.MensagensDialogos.MostraErro("Erro ao tratar GardaTro", Excepcao: err);
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a SQL string literal, e.g. O'Neil
        /// becomes O''Neil. A null stays null and interpolates as empty text.
        /// </summary>
        private static string SqlText(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
