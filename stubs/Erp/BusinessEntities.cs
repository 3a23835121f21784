// Stand-in for the ERP's business entities (StdBE100, BasBE100, VndBE100, CctBE100, TesBE100):
// plain data holders with the members the add-in reads and writes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace StdBE100
{
    public class StdBECampo
    {
        public string Nome { get; set; }
        public object Valor { get; set; }
    }

    /// <summary>
    /// User fields (CDU_...). Names match ignoring case (columns read back from PostgreSQL are lower
    /// case); an unknown name gives null.
    /// </summary>
    public class StdBECampos : List<StdBECampo>
    {
        public StdBECampo this[string Nome]
        {
            get { return this.FirstOrDefault(c => string.Equals(c.Nome, Nome, StringComparison.OrdinalIgnoreCase)); }
        }

        public bool Existe(string Nome)
        {
            return this[Nome] != null;
        }
    }

    public class StdBELista
    {
        private readonly DataTable dados;

        public StdBELista(DataTable dados)
        {
            this.dados = dados;
        }

        public int NumLinhas()
        {
            return dados.Rows.Count;
        }
    }

    public class StdBEUtilizador
    {
        public bool Administrador { get; set; }
        public string Email { get; set; }
    }
}

namespace BasBE100
{
    public class BasBETiposGcp
    {
        public enum TE_DocCCorrentes
        {
            DOOutros
        }
    }

    public class BasBECliente
    {
        public string Cliente { get; set; }
        public string Nome { get; set; }
        public string NumContribuinte { get; set; }
        public string Pais { get; set; }
        public string Telefone { get; set; }
        public bool EmModoEdicao { get; set; }
        public StdBE100.StdBECampos CamposUtil { get; set; } = new StdBE100.StdBECampos();
    }
}

namespace VndBE100
{
    public class VndBEDocumentoVenda
    {
        public string ID { get; set; }
        public string Filial { get; set; }
        public string Tipodoc { get; set; }
        public string Serie { get; set; }
        public int NumDoc { get; set; }
        public string TipoEntidade { get; set; }
        public string Entidade { get; set; }
        public DateTime DataDoc { get; set; }
        public DateTime DataVenc { get; set; }
        public double TotalDocumento { get; set; }
        public string Moeda { get; set; }
        public string CondPag { get; set; }
        public string ModoPag { get; set; }
        public bool EmModoEdicao { get; set; }
        public StdBE100.StdBECampos CamposUtil { get; set; } = new StdBE100.StdBECampos();
        // The IDs of the documents it converts, linked when it is stored.
        internal List<string> Origens { get; } = new List<string>();
    }
}

namespace CctBE100
{
    public class CctBELinhaLiq
    {
        public string ModuloOrig { get; set; }
        public string FilialOrig { get; set; }
        public string TipoDocOrig { get; set; }
        public string SerieOrig { get; set; }
        public int NumDocOrigInt { get; set; }
        public double ValorRec { get; set; }
        public double ValorPend { get; set; }
    }

    public class CctBEDocumentoLiq
    {
        public string ID { get; set; }
        public string Filial { get; set; }
        public string Tipodoc { get; set; }
        public string Serie { get; set; }
        public string NumDoc { get; set; }
        public string TipoEntidade { get; set; }
        public string Entidade { get; set; }
        public DateTime DataDoc { get; set; }
        public string Moeda { get; set; }
        public string ModoPag { get; set; }
        public double ValorRec { get; set; }
        public double ValorRetencao { get; set; }
        public List<CctBELinhaLiq> LinhasLiquidacao { get; } = new List<CctBELinhaLiq>();
    }

    public class CctBEPendente
    {
        public string IDHistorico { get; set; }
        public string Modulo { get; set; }
        public string Filial { get; set; }
        public string Tipodoc { get; set; }
        public string Serie { get; set; }
        public string NumDoc { get; set; }
        public string TipoEntidade { get; set; }
        public string Entidade { get; set; }
        public DateTime DataDoc { get; set; }
        public string Moeda { get; set; }
        public string ModoPag { get; set; }
        public string CodIva { get; set; }
        public double ValorTotal { get; set; }
        public double ValorRetencao { get; set; }
        public StdBE100.StdBECampos CamposUtil { get; set; } = new StdBE100.StdBECampos();
    }
}

namespace TesBE100
{
    public class TesBELinhaDocTesouraria
    {
        public string Movimento { get; set; }
        public string Conta { get; set; }
        public string Moeda { get; set; }
        public double Valor { get; set; }
        public string TipoEntidade { get; set; }
        public string Entidade { get; set; }
        public double Cambio { get; set; }
        public double CambioMAlt { get; set; }
        public double CambioMBase { get; set; }
    }

    public class TesBELinhasDocTesouraria : List<TesBELinhaDocTesouraria>
    {
        /// <summary>
        /// The line at a 1-based position.
        /// </summary>
        public TesBELinhaDocTesouraria GetEdita(int Indice)
        {
            return this[Indice - 1];
        }
    }

    public class TesBEDocumentoTesouraria
    {
        public string ID { get; set; }
        public string Filial { get; set; }
        public string Tipodoc { get; set; }
        public string Serie { get; set; }
        public int NumDoc { get; set; }
        public DateTime Data { get; set; }
        public string Moeda { get; set; }
        public double Cambio { get; set; }
        public double CambioMAlt { get; set; }
        public double CambioMBase { get; set; }
        public bool AgrupaMovimentos { get; set; }
        public string Observacoes { get; set; }
        public string IdDocOrigem { get; set; }
        public string ModuloOrigem { get; set; }
        public string TipoEntidade { get; set; }
        public string Entidade { get; set; }
        public TesBELinhasDocTesouraria Linhas { get; } = new TesBELinhasDocTesouraria();
    }
}
