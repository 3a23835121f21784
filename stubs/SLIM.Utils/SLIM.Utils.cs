// Stand-in for the SLIM.Utils library: conversions (Conv), splitting a T-SQL script on GO lines (Sql),
// the scheduled task's argument encoding (Mail.MailBoxManager) and the ERP helper that stores
// current-account pending entries (PRI.PRImotor).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CctBE100;
using ErpBS100;
using StdPlatBS100;

namespace SLIM.Utils
{
    public static class Conv
    {
        private static readonly StdBSUtils utils = new StdBSUtils();

        public static string FStr(object Valor)
        {
            return utils.FStr(Valor);
        }

        public static double FDbl(object Valor)
        {
            return utils.FDbl(Valor);
        }

        public static DateTime FDate(object Valor)
        {
            return utils.FData(Valor, true);
        }
    }

    public static class Sql
    {
        /// <summary>
        /// The batches of a script, split on lines that hold only GO (trimmed; may be empty).
        /// </summary>
        public static string[] SplitScriptSQL(string Script)
        {
            return Regex.Split(Script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Select(s => s.Trim()).ToArray();
        }
    }
}

namespace SLIM.Utils.Mail
{
    /// <summary>
    /// A reversible encoding (Base64 of UTF-8): Decrypt(Encrypt(x)) == x.
    /// </summary>
    public static class MailBoxManager
    {
        public static string Encrypt(string Texto)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(Texto));
        }

        public static string Decrypt(string Texto)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(Texto));
        }
    }
}

namespace SLIM.Utils.PRI
{
    public class PRImotor
    {
        public PRIEngineGCP EngineGCP { get; private set; }

        public void OpenCompanyBSO(ErpBS BSO)
        {
            EngineGCP = new PRIEngineGCP(BSO);
        }
    }

    public class PRIEngineGCP
    {
        internal PRIEngineGCP(ErpBS bso)
        {
            PendingCCT = new PRIPendingCCT(bso);
        }

        public PRIPendingCCT PendingCCT { get; }
    }

    /// <summary>
    /// Current-account pending entries: each is a Historico row plus a Pendentes row with the same id.
    /// </summary>
    public class PRIPendingCCT
    {
        private readonly ErpBS bso;

        internal PRIPendingCCT(ErpBS bso)
        {
            this.bso = bso;
        }

        /// <summary>
        /// A new entry: module TipoCCT, filial Documento, document type Natureza, the default series
        /// when Serie is empty; CamposUtil holds every CDU_ column of Pendentes.
        /// </summary>
        public CctBEPendente CreateBEO(string TipoCCT, string Documento, string Natureza, string Serie, string NumDoc, string TipoEntidade, string Entidade,
            DateTime Data, DateTime DataContab, DateTime? DataVenc, string Moeda, double Cambio, double CambioMAlt, double CambioMBase, string DescEntidade,
            string ModoPag, string Observacoes, string CondPag, string CondPagDesc, string ContaOrigem, string DebitoCredito, int NumDocInt)
        {
            return new CctBEPendente
            {
                Modulo = TipoCCT,
                Filial = Documento,
                Tipodoc = Natureza,
                Serie = string.IsNullOrEmpty(Serie) ? bso.Base.Series.DaSerieDefeito("M", Natureza, Data) : Serie,
                NumDoc = NumDoc,
                TipoEntidade = TipoEntidade,
                Entidade = Entidade,
                DataDoc = Data,
                Moeda = Moeda,
                ModoPag = ModoPag,
                CamposUtil = bso.Db.Completa(null, "Pendentes")
            };
        }

        public void AddLine(CctBEPendente Pendente, double Valor, string CodIva, string Descricao, string CentroCusto, string Funcional, string Analitica)
        {
            Pendente.ValorTotal += Valor;
            Pendente.CodIva = CodIva;
        }

        /// <summary>
        /// Stores the entry; it gets IDHistorico and the next number of its type and series.
        /// </summary>
        public void Save(CctBEPendente Pendente, bool Transaccao)
        {
            Pendente.IDHistorico = Guid.NewGuid().ToString();
            Pendente.NumDoc = bso.Db.Next("Historico", Pendente.Tipodoc, Pendente.Serie).ToString();
            var values = new Dictionary<string, object>
            {
                ["filial"] = Pendente.Filial,
                ["modulo"] = Pendente.Modulo,
                ["tipodoc"] = Pendente.Tipodoc,
                ["serie"] = Pendente.Serie,
                ["numdoc"] = Pendente.NumDoc,
                ["tipoentidade"] = Pendente.TipoEntidade,
                ["entidade"] = Pendente.Entidade,
                ["datadoc"] = Pendente.DataDoc,
                ["moeda"] = Pendente.Moeda,
                ["modopag"] = Pendente.ModoPag,
                ["valortotal"] = Pendente.ValorTotal
            };
            ErpDb.Junta(values, Pendente.CamposUtil);
            bso.Db.Save("Historico", "id", new Dictionary<string, object>(values) { ["id"] = Pendente.IDHistorico });
            values["idhistorico"] = Pendente.IDHistorico;
            values["codiva"] = Pendente.CodIva;
            values["valorpendente"] = Pendente.ValorTotal;
            bso.Db.Save("Pendentes", "idhistorico", values);
        }
    }
}
