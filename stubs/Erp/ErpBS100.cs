// Stand-in for the ERP business layer (ErpBS100): opening a company, running SQL on its database,
// and the business engines the add-in calls (customers, sales documents, settlements, current-account
// attributes, treasury documents, series, extension folder), each plain bookkeeping on PostgreSQL.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Npgsql;
using StdBE100;
using StdPlatBS100;
using BasBE100;
using VndBE100;
using CctBE100;
using TesBE100;

namespace ErpBS100
{
    public enum EnumTipoPlataforma
    {
        PrimaveraExecutive = 0,
        PrimaveraProfessional = 1
    }

    public class ErpBS
    {
        /// <summary>
        /// Every statement PostgreSQL rejected (T-SQL only), in the order they were tried.
        /// </summary>
        public static List<string> NotRunHere = new List<string>();

        internal ErpDb Db;

        public ErpBS()
        {
            DSO = new ErpDSO(this);
            Base = new ErpBase(this);
            Vendas = new ErpVendas(this);
            PagamentosRecebimentos = new ErpPagamentosRecebimentos(this);
            Tesouraria = new ErpTesouraria(this);
        }

        public ErpContexto Contexto { get; } = new ErpContexto();
        public ErpDSO DSO { get; }
        public ErpBase Base { get; }
        public ErpVendas Vendas { get; }
        public ErpPagamentosRecebimentos PagamentosRecebimentos { get; }
        public ErpTesouraria Tesouraria { get; }
        public ErpExtensibility Extensibility { get; } = new ErpExtensibility();

        /// <summary>
        /// Opens the company: its database pri&lt;company&gt; is created on first open.
        /// </summary>
        public void AbreEmpresaTrabalho(int TipoPlataforma, string Empresa, string Utilizador, string Password, object Transaccao, string Instancia, bool Silencioso)
        {
            // Utilizador and Password are only stored here, and Transaccao and Silencioso are
            // ignored, so no login is checked and any user opens the company; the ERP's own
            // business layer validates the user when it opens a company.
            Db = ErpDb.OpenCompany(Empresa);
            Contexto.CodEmp = Empresa;
            Contexto.IDNome = Empresa;
            Contexto.TipoPlataforma = (EnumTipoPlataforma)TipoPlataforma;
            Contexto.UtilizadorActual = Utilizador;
            Contexto.PasswordUtilizadorActual = Password;
            Contexto.Instancia = Instancia;
        }

        public DataTable ConsultaDataTable(string Sql)
        {
            return DSO.Corre(Sql, sql => Db.Query(sql), () => new DataTable());
        }

        public StdBELista Consulta(string Sql)
        {
            return new StdBELista(ConsultaDataTable(Sql));
        }
    }

    public class ErpContexto
    {
        public string CodEmp { get; set; }
        public string IDNome { get; set; }
        public string UtilizadorActual { get; set; }
        public string PasswordUtilizadorActual { get; set; }
        public string Instancia { get; set; }
        public EnumTipoPlataforma TipoPlataforma { get; set; }
        /// <summary>
        /// These are fixed values. Every session runs as an administrator with an empty e-mail, a
        /// euro base currency and exchange rates of 1, while the real context takes the user and
        /// currency settings from the company that was opened.
        /// </summary>
        public StdBEUtilizador ObjUtilizador { get; set; } = new StdBEUtilizador { Administrador = true, Email = "" };
        public string MoedaBase { get; set; } = "EUR";
        public double MBaseCambioCompra { get; set; } = 1;
        public double MAltCambioCompra { get; set; } = 1;
    }

    public class ErpDSO
    {
        private readonly ErpBS bso;
        private bool emTransaccao;

        internal ErpDSO(ErpBS bso)
        {
            this.bso = bso;
            Plat = new StdPlatBS(bso);
        }

        public StdPlatBS Plat { get; }

        /// <summary>
        /// Runs the text on the company database and returns the rows affected; 0 when PostgreSQL rejects it.
        /// </summary>
        public int ExecuteSQL(string Sql)
        {
            return Corre(Sql, sql => bso.Db.Execute(sql), () => 0);
        }

        // The SQL Server-only forms of the add-in's statements, in PostgreSQL's terms (the schema
        // adds dateadd and a text + operator).
        private static readonly Tuple<Regex, string>[] FormasSqlServer =
        {
            Tuple.Create(new Regex(@"\s+WITH\s*\(\s*NOLOCK\s*\)", RegexOptions.IgnoreCase), ""),
            Tuple.Create(new Regex(@"\bDATEADD\s*\(\s*d\s*,", RegexOptions.IgnoreCase), "dateadd('1 day',"),
            Tuple.Create(new Regex(@"\bCONVERT\s*\(\s*varbinary\s*\(\s*max\s*\)\s*,\s*'0x([0-9A-F]*)'\s*,\s*1\s*\)", RegexOptions.IgnoreCase), "decode('$1', 'hex')"),
            Tuple.Create(new Regex(@"\bCONVERT\s*\(\s*DATETIME\s*,\s*('[^']*')\s*,\s*105\s*\)", RegexOptions.IgnoreCase), "to_timestamp($1, 'DD-MM-YYYY HH24:MI:SS.MS')::timestamp"),
            Tuple.Create(new Regex(@"\b\w+\.dbo\.", RegexOptions.IgnoreCase), "")
        };

        // A statement the server rejects is logged as not run here; a lost connection throws.
        internal T Corre<T>(string sql, Func<string, T> run, Func<T> notRun)
        {
            // A statement the server rejects yields notRun's value (an empty table or 0) instead
            // of an exception, so ExecuteSQL, ConsultaDataTable and Consulta carry on after bad
            // SQL, unlike the real calls, which raise the database error. Only failures other than
            // PostgresException, such as a lost connection, reach the caller.
            try
            {
                return run(FormasSqlServer.Aggregate(sql, (texto, forma) => forma.Item1.Replace(texto, forma.Item2)));
            }
            catch (PostgresException ex)
            {
                ErpBS.NotRunHere.Add(sql);
                Console.WriteLine("[not run here] " + sql.Trim() + Environment.NewLine + "    (" + ex.SqlState + ": " + ex.MessageText + ")");
                return notRun();
            }
        }

        /// <summary>
        /// The transaction calls only toggle the flag that EmTransaccao reports. Each statement
        /// runs on its own connection and commits at once, so DesfazTransaccao undoes nothing,
        /// whereas the real DSO begins, commits and rolls back a database transaction around the
        /// work.
        /// </summary>
        public void IniciaTransaccao()
        {
            emTransaccao = true;
        }

        public void TerminaTransaccao()
        {
            emTransaccao = false;
        }

        public void DesfazTransaccao()
        {
            emTransaccao = false;
        }

        public bool EmTransaccao()
        {
            return emTransaccao;
        }
    }

    public class ErpBase
    {
        internal ErpBase(ErpBS bso)
        {
            Clientes = new ErpClientes(bso);
        }

        public ErpClientes Clientes { get; }
        public ErpSeries Series { get; } = new ErpSeries();
    }

    public class ErpSeries
    {
        /// <summary>
        /// A company has one series per year, named by the year (of the date, or of today).
        /// </summary>
        public string DaSerieDefeito(string Modulo, string TipoDoc, DateTime? Data = null)
        {
            // Modulo and TipoDoc are ignored and no series table is read, so every module and
            // document type gets the year, e.g. a date in 2024 gives "2024". The real
            // DaSerieDefeito returns the series set as default for that module and document type.
            return (Data ?? DateTime.Today).Year.ToString();
        }
    }

    public class ErpClientes
    {
        private readonly ErpBS bso;

        internal ErpClientes(ErpBS bso)
        {
            this.bso = bso;
        }

        public bool Existe(string Cliente)
        {
            return bso.Db.Scalar("SELECT 1 FROM Clientes WHERE Cliente = @p0", Cliente.ToUpper()) != null;
        }

        /// <summary>
        /// The stored customer (EmModoEdicao true), or, for an unknown code, a new one (EmModoEdicao
        /// false); either way CamposUtil holds every CDU_ column of Clientes.
        /// </summary>
        public BasBECliente Edita(string Cliente)
        {
            Dictionary<string, object> row = bso.Db.Row("Clientes", "Cliente = @p0", Cliente.ToUpper());
            var cliente = new BasBECliente { Cliente = Cliente.ToUpper() };
            if (row != null)
            {
                cliente.Nome = (string)row["nome"];
                cliente.NumContribuinte = (string)row["numcontrib"];
                cliente.Pais = (string)row["pais"];
                cliente.Telefone = (string)row["telefone"];
                cliente.EmModoEdicao = true;
                cliente.CamposUtil = ErpDb.Campos(row);
            }
            cliente.CamposUtil = bso.Db.Completa(cliente.CamposUtil, "Clientes");
            return cliente;
        }

        /// <summary>
        /// Stores the customer (code in upper case) with its user fields.
        /// </summary>
        public void Actualiza(BasBECliente Cliente)
        {
            Cliente.Cliente = Cliente.Cliente.ToUpper();
            var values = new Dictionary<string, object>
            {
                ["cliente"] = Cliente.Cliente,
                ["nome"] = Cliente.Nome,
                ["numcontrib"] = Cliente.NumContribuinte,
                ["pais"] = Cliente.Pais,
                ["telefone"] = Cliente.Telefone
            };
            bso.Db.Save("Clientes", "cliente", ErpDb.Junta(values, Cliente.CamposUtil));
            Cliente.EmModoEdicao = true;
        }
    }

    public class ErpVendas
    {
        internal ErpVendas(ErpBS bso)
        {
            Documentos = new ErpDocumentosVenda(bso);
        }

        public ErpDocumentosVenda Documentos { get; }
    }

    public class ErpDocumentosVenda
    {
        private readonly ErpBS bso;

        internal ErpDocumentosVenda(ErpBS bso)
        {
            this.bso = bso;
        }

        private Dictionary<string, object> Linha(string Filial, string TipoDoc, string Serie, int NumDoc)
        {
            Dictionary<string, object> row = bso.Db.Row("CabecDoc", "Filial = @p0 AND TipoDoc = @p1 AND Serie = @p2 AND NumDoc = @p3", Filial, TipoDoc, Serie, NumDoc);
            if (row == null)
            {
                throw new Exception("O documento " + TipoDoc + " " + Serie + "/" + NumDoc + " não existe.");
            }
            return row;
        }

        public VndBEDocumentoVenda Edita(string Filial, string TipoDoc, string Serie, int NumDoc)
        {
            Dictionary<string, object> row = Linha(Filial, TipoDoc, Serie, NumDoc);
            var documento = new VndBEDocumentoVenda
            {
                ID = row["id"].ToString(),
                Filial = (string)row["filial"],
                Tipodoc = (string)row["tipodoc"],
                Serie = (string)row["serie"],
                NumDoc = (int)row["numdoc"],
                TipoEntidade = (string)row["tipoentidade"],
                Entidade = (string)row["entidade"],
                DataDoc = (DateTime?)row["data"] ?? default(DateTime),
                DataVenc = (DateTime?)row["datavencimento"] ?? default(DateTime),
                TotalDocumento = (double?)row["totaldocumento"] ?? 0,
                Moeda = (string)row["moeda"],
                CondPag = (string)row["condpag"],
                ModoPag = (string)row["modopag"],
                EmModoEdicao = true,
                CamposUtil = ErpDb.Campos(row)
            };
            documento.CamposUtil = bso.Db.Completa(documento.CamposUtil, "CabecDoc");
            return documento;
        }

        /// <summary>
        /// Fills what is still empty: filial 000, entity type C, default series, today's date, due
        /// date = date, base currency, and every CDU_ column of CabecDoc in CamposUtil.
        /// </summary>
        public void PreencheDadosRelacionados(VndBEDocumentoVenda Documento)
        {
            if (string.IsNullOrEmpty(Documento.Filial))
                Documento.Filial = "000";
            if (string.IsNullOrEmpty(Documento.TipoEntidade))
                Documento.TipoEntidade = "C";
            if (string.IsNullOrEmpty(Documento.Serie))
                Documento.Serie = bso.Base.Series.DaSerieDefeito("V", Documento.Tipodoc, null);
            if (Documento.DataDoc == default(DateTime))
                Documento.DataDoc = DateTime.Today;
            if (Documento.DataVenc == default(DateTime))
                Documento.DataVenc = Documento.DataDoc;
            if (string.IsNullOrEmpty(Documento.Moeda))
                Documento.Moeda = bso.Contexto.MoedaBase;
            Documento.CamposUtil = bso.Db.Completa(Documento.CamposUtil, "CabecDoc");
        }

        /// <summary>
        /// The document converts the source document: it takes the source's total (and entity, if it
        /// has none); its store links the two.
        /// </summary>
        public void AdicionaConversaoDocumento(VndBEDocumentoVenda Documento, string TipoDocOrigem, int NumDocOrigem, ref string FilialOrigem, ref string SerieOrigem)
        {
            Dictionary<string, object> row = Linha(FilialOrigem, TipoDocOrigem, SerieOrigem, NumDocOrigem);
            Documento.Origens.Add(row["id"].ToString());
            Documento.TotalDocumento += (double?)row["totaldocumento"] ?? 0;
            if (string.IsNullOrEmpty(Documento.Entidade))
                Documento.Entidade = (string)row["entidade"];
        }

        /// <summary>
        /// Stores the document; a new one gets its ID (a Guid) and the next number of its type and series.
        /// </summary>
        public void Actualiza(VndBEDocumentoVenda Documento)
        {
            PreencheDadosRelacionados(Documento);
            if (string.IsNullOrEmpty(Documento.ID))
                Documento.ID = Guid.NewGuid().ToString();
            if (Documento.NumDoc == 0)
                Documento.NumDoc = bso.Db.Next("CabecDoc", Documento.Tipodoc, Documento.Serie);
            var values = new Dictionary<string, object>
            {
                ["id"] = Documento.ID,
                ["filial"] = Documento.Filial,
                ["tipodoc"] = Documento.Tipodoc,
                ["serie"] = Documento.Serie,
                ["numdoc"] = Documento.NumDoc,
                ["tipoentidade"] = Documento.TipoEntidade,
                ["entidade"] = Documento.Entidade,
                ["data"] = Documento.DataDoc,
                ["datavencimento"] = Documento.DataVenc,
                ["totaldocumento"] = Documento.TotalDocumento,
                ["moeda"] = Documento.Moeda,
                ["condpag"] = Documento.CondPag,
                ["modopag"] = Documento.ModoPag
            };
            bso.Db.Save("CabecDoc", "id", ErpDb.Junta(values, Documento.CamposUtil));
            // A converted document: a line of its own and one of the source, linked as a transformation.
            foreach (string origem in Documento.Origens)
            {
                bso.Db.Execute("INSERT INTO LinhasDoc VALUES (@p0, @p1), (@p2, @p3); INSERT INTO LinhasDocTrans VALUES (@p0, @p2)",
                    Guid.NewGuid(), Guid.Parse(Documento.ID), Guid.NewGuid(), Guid.Parse(origem));
            }
            Documento.Origens.Clear();
            Documento.EmModoEdicao = true;
        }
    }

    public class ErpPagamentosRecebimentos
    {
        internal ErpPagamentosRecebimentos(ErpBS bso)
        {
            Liquidacoes = new ErpLiquidacoes(bso);
            TabCCorrentes = new ErpTabCCorrentes(bso);
        }

        public ErpLiquidacoes Liquidacoes { get; }
        public ErpTabCCorrentes TabCCorrentes { get; }
    }

    public class ErpLiquidacoes
    {
        private readonly ErpBS bso;

        internal ErpLiquidacoes(ErpBS bso)
        {
            this.bso = bso;
        }

        public void PreencheDadosRelacionados(CctBEDocumentoLiq Documento)
        {
            if (string.IsNullOrEmpty(Documento.Filial))
                Documento.Filial = "000";
            if (string.IsNullOrEmpty(Documento.Serie))
                Documento.Serie = bso.Base.Series.DaSerieDefeito("M", Documento.Tipodoc, null);
            if (Documento.DataDoc == default(DateTime))
                Documento.DataDoc = DateTime.Today;
            if (string.IsNullOrEmpty(Documento.Moeda))
                Documento.Moeda = bso.Contexto.MoedaBase;
        }

        /// <summary>
        /// Adds a line settling a sales document: ValorRec is cut to what is still pending (its total
        /// less what earlier settlements received); the line keeps what stays pending after it.
        /// </summary>
        public void AdicionaLinha(CctBEDocumentoLiq Documento, string Filial, string Modulo, string TipoDoc, string Serie, int NumDoc,
            int NumPrestacao, string Estado, int NumTransferencia, ref double ValorRec)
        {
            object total = bso.Db.Scalar("SELECT TotalDocumento FROM CabecDoc WHERE Filial = @p0 AND TipoDoc = @p1 AND Serie = @p2 AND NumDoc = @p3", Filial, TipoDoc, Serie, NumDoc);
            if (total == null)
            {
                throw new Exception("O documento " + TipoDoc + " " + Serie + "/" + NumDoc + " não existe.");
            }
            double recebido = Convert.ToDouble(bso.Db.Scalar("SELECT coalesce(sum(ValorRec), 0) FROM LinhasLiq WHERE ModuloOrig = @p0 AND FilialOrig = @p1 AND TipoDocOrig = @p2 AND SerieOrig = @p3 AND NumDocOrigInt = @p4",
                Modulo, Filial, TipoDoc, Serie, NumDoc));
            double pendente = Math.Round(Convert.ToDouble(total) - recebido - Documento.LinhasLiquidacao.Where(l => l.ModuloOrig == Modulo && l.FilialOrig == Filial && l.TipoDocOrig == TipoDoc && l.SerieOrig == Serie && l.NumDocOrigInt == NumDoc).Sum(l => l.ValorRec), 2);
            ValorRec = Math.Min(ValorRec, pendente);
            Documento.LinhasLiquidacao.Add(new CctBELinhaLiq
            {
                ModuloOrig = Modulo,
                FilialOrig = Filial,
                TipoDocOrig = TipoDoc,
                SerieOrig = Serie,
                NumDocOrigInt = NumDoc,
                ValorRec = ValorRec,
                ValorPend = Math.Round(pendente - ValorRec, 2)
            });
            Documento.ValorRec = Documento.LinhasLiquidacao.Sum(l => l.ValorRec);
        }

        /// <summary>
        /// Stores the settlement (a Historico row and its LinhasLiq); it gets its ID and number.
        /// </summary>
        public void Actualiza(CctBEDocumentoLiq Documento)
        {
            PreencheDadosRelacionados(Documento);
            Documento.ID = Guid.NewGuid().ToString();
            Documento.NumDoc = bso.Db.Next("Historico", Documento.Tipodoc, Documento.Serie).ToString();
            bso.Db.Save("Historico", "id", new Dictionary<string, object>
            {
                ["id"] = Documento.ID,
                ["filial"] = Documento.Filial,
                ["modulo"] = "M",
                ["tipodoc"] = Documento.Tipodoc,
                ["serie"] = Documento.Serie,
                ["numdoc"] = Documento.NumDoc,
                ["tipoentidade"] = Documento.TipoEntidade,
                ["entidade"] = Documento.Entidade,
                ["datadoc"] = Documento.DataDoc,
                ["moeda"] = Documento.Moeda,
                ["modopag"] = Documento.ModoPag,
                ["valortotal"] = Documento.ValorRec
            });
            int numLinha = 0;
            foreach (CctBELinhaLiq linha in Documento.LinhasLiquidacao)
            {
                bso.Db.Execute("INSERT INTO LinhasLiq VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)",
                    Guid.Parse(Documento.ID), ++numLinha, Documento.Tipodoc, Documento.Serie, int.Parse(Documento.NumDoc),
                    linha.ModuloOrig, linha.FilialOrig, linha.TipoDocOrig, linha.SerieOrig, linha.NumDocOrigInt, linha.ValorRec, linha.ValorPend);
            }
        }
    }

    public class ErpTabCCorrentes
    {
        private readonly ErpBS bso;

        internal ErpTabCCorrentes(ErpBS bso)
        {
            this.bso = bso;
        }

        /// <summary>
        /// The attribute (a DocumentosCCT column) of a current-account document type: flags as bool;
        /// null when the type or attribute does not exist or the value is empty.
        /// </summary>
        public dynamic DaValorAtributo(string Documento, string Atributo)
        {
            if (!bso.Db.Columns("DocumentosCCT").ContainsKey(Atributo.ToLowerInvariant()))
            {
                return null;
            }
            Dictionary<string, object> row = bso.Db.Row("DocumentosCCT", "Documento = @p0", Documento);
            return row?[Atributo.ToLowerInvariant()];
        }
    }

    public class ErpTesouraria
    {
        internal ErpTesouraria(ErpBS bso)
        {
            Documentos = new ErpDocumentosTesouraria(bso);
        }

        public ErpDocumentosTesouraria Documentos { get; }
    }

    public class ErpDocumentosTesouraria
    {
        private readonly ErpBS bso;

        internal ErpDocumentosTesouraria(ErpBS bso)
        {
            this.bso = bso;
        }

        public void AdicionaLinha(TesBEDocumentoTesouraria Documento, string Movimento, string Conta, string Moeda, double Valor, string TipoEntidade, string Entidade)
        {
            Documento.Linhas.Add(new TesBELinhaDocTesouraria
            {
                Movimento = Movimento,
                Conta = Conta,
                Moeda = Moeda,
                Valor = Valor,
                TipoEntidade = TipoEntidade,
                Entidade = Entidade,
                Cambio = Documento.Cambio,
                CambioMAlt = Documento.CambioMAlt,
                CambioMBase = Documento.CambioMBase
            });
        }

        /// <summary>
        /// Stores the treasury document (CabecTesouraria and LinhasTesouraria); it gets its ID and number.
        /// </summary>
        public void Actualiza(TesBEDocumentoTesouraria Documento)
        {
            if (string.IsNullOrEmpty(Documento.Filial))
                Documento.Filial = "000";
            if (string.IsNullOrEmpty(Documento.Serie))
                Documento.Serie = bso.Base.Series.DaSerieDefeito("B", Documento.Tipodoc, null);
            Documento.ID = Guid.NewGuid().ToString();
            Documento.NumDoc = bso.Db.Next("CabecTesouraria", Documento.Tipodoc, Documento.Serie);
            bso.Db.Save("CabecTesouraria", "id", new Dictionary<string, object>
            {
                ["id"] = Documento.ID,
                ["filial"] = Documento.Filial,
                ["tipodoc"] = Documento.Tipodoc,
                ["serie"] = Documento.Serie,
                ["numdoc"] = Documento.NumDoc,
                ["data"] = Documento.Data,
                ["moeda"] = Documento.Moeda,
                ["cambio"] = Documento.Cambio,
                ["tipoentidade"] = Documento.TipoEntidade,
                ["entidade"] = Documento.Entidade,
                ["moduloorigem"] = Documento.ModuloOrigem,
                ["iddocorigem"] = Documento.IdDocOrigem,
                ["observacoes"] = Documento.Observacoes
            });
            int numLinha = 0;
            foreach (TesBELinhaDocTesouraria linha in Documento.Linhas)
            {
                bso.Db.Execute("INSERT INTO LinhasTesouraria VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                    Guid.Parse(Documento.ID), ++numLinha, linha.Movimento, linha.Conta, linha.Moeda, linha.Valor, linha.Cambio, linha.TipoEntidade, linha.Entidade);
            }
        }
    }

    public class ErpExtensibility
    {
        public ErpExtensibilityConfiguration Configuration { get; } = new ErpExtensibilityConfiguration();
    }

    public class ErpExtensibilityConfiguration
    {
        /// <summary>
        /// The folder of the loaded extension assembly of that name (else the application's folder).
        /// </summary>
        public string ExtensionFolder(string Nome)
        {
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == Nome);
            return assembly != null ? Path.GetDirectoryName(assembly.Location) : AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }
    }
}
