// The example that plays the ERP for the add-in. Usage:
//   ErpHost.exe [-e COMPANY] [-u USER] [-p PASSWORD] [-m USER_EMAIL] [VERB ARGS...] [FEATURE=VSPAYMENTS]
// Every run raises the platform extension's start events first; then each verb is one host action.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BasBE100;
using ErpBS100;
using VndBE100;

namespace ErpHost
{
    internal static class Program
    {
        /// <summary>
        /// Each run needs the ERP session to be opened and started before any verb runs. The return
        /// value is the exit code: 0 on success, 1 when the customer save reports failure, and 2
        /// for an unknown verb. An argument that is missing or will not parse throws.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            // FEATURE= arguments are dropped here in any letter case, so they are never read as an
            // option, as the verb or as a verb argument.
            List<string> resto = args.Where(a => !a.StartsWith("FEATURE=", StringComparison.OrdinalIgnoreCase)).ToList();
            // Each Opcao call removes its flag and value from resto, so after these lines resto[0]
            // is the verb and resto[1] onward are its arguments. A flag that is not given yields
            // its default.
            string empresa = Opcao(resto, "-e", "DEMO"), utilizador = Opcao(resto, "-u", "admin"), password = Opcao(resto, "-p", "admin");
            string email = Opcao(resto, "-m", "");

            ErpBS bso = Host.Abre(empresa, utilizador, password);
            // The e-mail of the user's profile (the sender of the direct-debit mandate e-mail).
            bso.Contexto.ObjUtilizador.Email = email;
            Host.Arranca(bso);

            string verbo = resto.FirstOrDefault() ?? "";
            switch (verbo)
            {
                // With no verb, the ERP's main MDI form is shown, and the run blocks until it
                // closes.
                case "":
                    Application.Run(bso.DSO.Plat.mdiForm);
                    return 0;
                case "cliente":
                    BasBECliente cliente = bso.Base.Clientes.Edita(resto[1]);
                    cliente.Nome = resto[2];
                    // Each extra argument is split at its first '=' only, so "CDU_x=a=b" sets
                    // CDU_x to "a=b". Every such argument must contain '=', or par[1] is out of
                    // range.
                    foreach (string campo in resto.Skip(3))
                    {
                        string[] par = campo.Split(new[] { '=' }, 2);
                        cliente.CamposUtil[par[0]].Valor = par[1];
                    }
                    // Exit code 1 tells the caller that GravaCliente returned false.
                    return Host.GravaCliente(bso, cliente) ? 0 : 1;
                case "ficha":
                    EasyPay.UI.ClientesTabEasypay tab;
                    Application.Run(Host.Ficha(bso, resto[1], out tab));
                    return 0;
                case "documento":
                    // The total and the optional due date are parsed with the invariant culture,
                    // so "12.50" is twelve and a half on any locale. Without a fifth argument, the
                    // due date is null.
                    Host.GravaDocumento(bso, resto[1], resto[2], double.Parse(resto[3], CultureInfo.InvariantCulture),
                        resto.Count > 4 ? DateTime.Parse(resto[4], CultureInfo.InvariantCulture) : (DateTime?)null);
                    Mostra(bso, resto[1]);
                    return 0;
                case "converte":
                    // Converts document resto[1] number resto[2] into a document of type resto[3],
                    // then lists the documents of the target type.
                    VndBEDocumentoVenda convertido = Host.Converte(bso, resto[1], int.Parse(resto[2]), resto[3]);
                    Console.WriteLine("Documento " + convertido.Tipodoc + " " + convertido.Serie + "/" + convertido.NumDoc + " gerado.");
                    Mostra(bso, resto[3]);
                    return 0;
                case "duplica":
                    foreach (var campo in Host.Duplica(bso, resto[1], int.Parse(resto[2])).CamposUtil)
                    {
                        Console.WriteLine(campo.Nome + " = " + campo.Valor);
                    }
                    return 0;
                case "liquida":
                    // When the pending amount is omitted, 0 is passed.
                    Host.Liquida(bso, resto[1], int.Parse(resto[2]), resto.Count > 3 ? double.Parse(resto[3], CultureInfo.InvariantCulture) : 0);
                    Mostra(bso, resto[1]);
                    return 0;
                default:
                    Console.WriteLine("Verbos: cliente CODIGO NOME [CDU_x=valor ...] | ficha CODIGO | documento TIPO CLIENTE TOTAL [VENCIMENTO] | converte TIPO NUMERO TIPODESTINO | duplica TIPO NUMERO | liquida TIPO NUMERO [PENDENTE]");
                    return 2;
            }
        }

        /// <summary>
        /// Returns the value after the first occurrence of the flag and removes both entries from
        /// the list. For example, ["-e","ACME","cliente"] gives "ACME" and leaves ["cliente"]. A
        /// flag given as the last argument has no value, and args[i + 1] throws.
        /// </summary>
        private static string Opcao(List<string> args, string nome, string omissao)
        {
            int i = args.IndexOf(nome);
            if (i < 0)
            {
                return omissao;
            }
            string valor = args[i + 1];
            args.RemoveRange(i, 2);
            return valor;
        }

        /// <summary>
        /// Prints the gateway fields of the documents of that type, as the ERP's list would show them.
        /// </summary>
        private static void Mostra(ErpBS bso, string tipoDoc)
        {
            // The query reads the documents of every type, ordered by number. The type filter is
            // applied in code as an exact, case-sensitive string match.
            foreach (System.Data.DataRow row in bso.ConsultaDataTable("SELECT TipoDoc, Serie, NumDoc, Entidade, TotalDocumento, CDU_EasypayStatus, CDU_EasypayEntity, CDU_EasypayReference, CDU_EasypayIBAN, CDU_EasypayQRLink FROM CabecDoc ORDER BY NumDoc").Rows)
            {
                if (Convert.ToString(row["TipoDoc"]) == tipoDoc)
                {
                    // The fields are printed in the query's column order, separated by " | ".
                    Console.WriteLine(string.Join(" | ", row.ItemArray));
                }
            }
        }
    }
}
