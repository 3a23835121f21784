/*
 * Starts the program from one encrypted command-line argument: it decrypts it, splits it into
 * key/value switches and reads the company, platform type, user, password and instance from keys
 * E, L, U, P and I. A second argument containing "/LOG" turns on logging. An install folder is
 * taken from environment variables, and assembly-resolve handlers load missing DLLs from that
 * folder. Only after those handlers are registered are the company opened and the payments
 * validated.
 */
using EasyPay.Utils;
using Microsoft.Win32;
using SLIM.Utils.Mail;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace EasyPay
{
    internal static class Program
    {

        /// <summary>
        /// Install folder used by the resolver; it is set in Main before the handlers are
        /// registered.
        /// </summary>
        private static string _PathPrimaveraApl;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string Parametros = "";
            string DebugParameter = "";
            if (Environment.GetCommandLineArgs().Length > 1)
            {
                Parametros = Environment.GetCommandLineArgs()[1];
            }

            // Without a non-empty first argument the program ends silently.
            if (string.IsNullOrEmpty(Parametros))
                return;

            if (Environment.GetCommandLineArgs().Length > 2)
            {
                // This argument is only tested for containing "/LOG", so "x/LOGy" also enables
                // logging.
                DebugParameter = Environment.GetCommandLineArgs()[2];
            }

            Parametros = MailBoxManager.Decrypt(Parametros);

            Dictionary<string, string> values = new Dictionary<string, string>();
            // Decrypted text is split on the switches' " /", e.g. "/E=DEMO /L=1 /U=x" gives pairs E,
            // L and U, so a '/' inside a value (a password) is kept; a pair without '=' at position
            // one or later is skipped.
            List<string> arrParam = (" " + Parametros).Split(new[] { " /" }, StringSplitOptions.None).ToList();

            for (int i = 0; i < arrParam.Count; i++)
            {
                string strParam = arrParam[i];
                // The empty first piece, which comes from the added leading space, is dropped by
                // the length check below.
                strParam = strParam.TrimEnd(' ');

                if (strParam.Length > 0)
                {
                    int PosIgual = strParam.IndexOf("=");

                    // The split is at the first '=', so "P=a=b" gives key P and value "a=b"; a
                    // leading '=' (no key) is skipped.
                    if (PosIgual > 0)
                    {
                        string Chave = strParam.Substring(0, PosIgual);
                        string Valor = strParam.Substring(PosIgual + 1, strParam.Length - PosIgual - 1);

                        // Add throws ArgumentException if the same key appears twice.
                        values.Add(Chave, Valor);
                    }
                }
            }

            // Missing keys throw KeyNotFoundException, and a non-numeric L makes Convert.ToInt32
            // throw FormatException.
            string Empresa = values["E"];
            int TipoPLT = Convert.ToInt32(values["L"]);
            string Utilizador = values["U"];
            string Password = values["P"];
            string Instancia = values["I"];

            if (!string.IsNullOrEmpty(DebugParameter) && DebugParameter.Contains("/LOG"))
            {
                Logger.Ativo = true;
            }

            // The first non-empty variable wins, tried in the order GE, GP, GV.
            _PathPrimaveraApl = Environment.GetEnvironmentVariable("PERCURSOSGE100");
            if (string.IsNullOrEmpty(_PathPrimaveraApl))
            {
                _PathPrimaveraApl = Environment.GetEnvironmentVariable("PERCURSOSGP100");
            }

            if (string.IsNullOrEmpty(_PathPrimaveraApl))
            {
                _PathPrimaveraApl = Environment.GetEnvironmentVariable("PERCURSOSGV100");
            }

            Logger.WriteDebug("GetEnvironmentVariable: " + _PathPrimaveraApl);

            // Both events share one handler and are registered before ValidarPagamentos, so
            // assemblies needed there resolve from the install folder.
            AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            ValidarPagamentos(Empresa, TipoPLT, Utilizador, Password, Instancia);
        }

        private static void ValidarPagamentos(string Empresa, int TipoPLT, string Utilizador, string Password, string Instancia)
        {
            // The company is opened before the static validation call runs.
            new EasyPayFunctions().AbreEmpresaTrabalho(TipoPLT, Empresa, Utilizador, Password, Instancia);

            EasyPayFunctions.ValidateStatusPayments();
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Logger.WriteDebug("AssemblyResolve: " + args?.Name);

            string assemblyPath;

            AssemblyName myAssemblyName = new AssemblyName(args.Name);

            assemblyPath = Path.Combine(_PathPrimaveraApl, myAssemblyName.Name + ".dll");

            if (File.Exists(assemblyPath))
                return Assembly.LoadFile(assemblyPath);

            // Returning null leaves the load to fail as usual.
            return null;
        }
    }
}
