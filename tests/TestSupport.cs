using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using EasyPay.Entities;
using ErpBS100;
using Xunit;

namespace EasyPay.Tests
{
    /// <summary>
    /// A new company for each test, started as the ERP starts it (the example's host), so what one
    /// test writes no other test reads.
    /// </summary>
    public static class Company
    {
        private static int count;

        public static ErpBS New()
        {
            ErpBS bso = ErpHost.Host.Abre("T" + Process.GetCurrentProcess().Id + "N" + (++count), "admin", "admin");
            bso.Contexto.ObjUtilizador.Email = "erp@empresa.pt";
            ErpHost.Host.Arranca(bso);
            return bso;
        }

        /// <summary>
        /// What the Configurations screen stores: the gateway account and one active document type
        /// settled by receipt.
        /// </summary>
        public static void Configure(string tipoDoc = "FA")
        {
            Entities.EasyPay config = Engine.Session.Query<Entities.EasyPay>().First();
            config.Accountid = "ACC";
            config.ApiKey = "KEY";
            config.DocAdiantamento = "ADC";
            config.DocAdiantamentoIva = "00";
            config.UltimaConsulta = DateTime.UtcNow.AddHours(-1);
            config.Save();

            DocumentosVenda doc = (DocumentosVenda)Engine.Session.GetObjectByKey(typeof(DocumentosVenda), tipoDoc);
            doc.EasypayAtivo = true;
            doc.AccountId = "ACC";
            doc.ApiKey = "KEY";
            doc.TipoLiquidacao = Pri.eTipoLiquidacao.Recibo;
            doc.DocLiquidacao = "RE";
            doc.Save();
        }
    }

    /// <summary>
    /// The add-in's screens, reached as the ERP reaches them: the internal Configurations form, and
    /// the private controls a user works.
    /// </summary>
    public static class Screens
    {
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// The Configurations screen of a user that is not elevated (the scheduling tab is off).
        /// </summary>
        public static Form Configurations()
        {
            Type type = typeof(Engine).Assembly.GetType("EasyPay.UI.Configurations");
            return (Form)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { false }, null);
        }
    }

    /// <summary>
    /// The gateway stand-in on a free loopback port, which the add-in finds through EASYPAY_URL.
    /// </summary>
    public sealed class GatewayFixture : IDisposable
    {
        public Gateway.GatewayServer Server { get; }

        public GatewayFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new Gateway.GatewayServer(port);
            Server.Start();
            Environment.SetEnvironmentVariable("EASYPAY_URL", Server.BaseUrl);
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    [CollectionDefinition("Gateway")]
    public class GatewayCollection : ICollectionFixture<GatewayFixture>
    {
    }
}
