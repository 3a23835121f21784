/*
 * Holds the process-wide ERP access: the ErpBS instance that callers set, the platform public
 * interface read through it, and a lazily built XPO session on the company database. The session
 * is created on first access from the open company's connection string, so a company must be open
 * by then, and it is kept for the rest of the process even if BSO is later replaced.
 * DatabaseAndSchema lets XPO create the database and the tables for its mapped classes.
 */
using DevExpress.Xpo;
using ErpBS100;
using StdPlatBS100;

namespace EasyPay
{
    public static class Engine
    {
        // Classe que encapsula o acesso à BSO
        public static ErpBS100.ErpBS BSO { get; set; }

        // Classe que encapsula o acesso a classe de interface publica (PSO) do PRIMAVERAsession = interface publica.
        public static StdPlatBS100.StdBSInterfPub PSO { get { return BSO.DSO.Plat.InterfacePublico; } }

        // Classe que encapsula o acesso a base de dados primavera
        public static DevExpress.Xpo.Session _Session;

        public static Session Session
        {
            get
            {
                if (_Session == null)
                {
                    // Built once and cached in _Session; later company changes do not rebuild it.
                    _Session = new Session(DevExpress.Xpo.XpoDefault.GetDataLayer(PrimaveraConnection().ConnectionString, DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema));
                }

                return _Session;
            }
        }

        private static System.Data.SqlClient.SqlConnectionStringBuilder PrimaveraConnection()
        {
            System.Data.SqlClient.SqlConnectionStringBuilder sqlBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(Engine.BSO.DSO.Plat.BaseDados.DaConnectionStringNET(Engine.BSO.Contexto.CodEmp, Engine.BSO.Contexto.Instancia));

            // Prefixes "PRI" unless the catalog already starts with it in any case, e.g. "DEMO"
            // becomes "PRIDEMO" while "priDEMO" is kept.
            if (!sqlBuilder.InitialCatalog.ToUpper().StartsWith("PRI"))
            {
                sqlBuilder.InitialCatalog = "PRI" + sqlBuilder.InitialCatalog;
            }
            return sqlBuilder;
        }

        public static class Constants
        {
            public const string cIDTAB = "EASYPAY";
            public const string cIDGROUP = "EASYPAY_Group";
            public const string Btn_Configuracao = "EASYPAY_Config";
            public const string Btn_Setup = "EASYPAY_Setup";
            public const string Btn_DocumentExplorer = "PAYGD_DocumentExplorer";

            public const string CodigoAplicacao = "EASYPAY";
            public const string NomeAplicacao = "Integração EASYPAY com Primavera";
            public const string Versao = "8.0";
        }
    }
}
