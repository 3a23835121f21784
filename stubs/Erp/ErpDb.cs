// Stand-in for the ERP's SQL Server company database: one PostgreSQL database per company
// (pri<company>), created on first open with the tables, views, reference rows and SQL Server
// built-ins the add-in reads. Used by the ERP engines and (through InternalsVisibleTo) by SLIM.Utils.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Npgsql;
using StdBE100;

[assembly: InternalsVisibleTo("SLIM.Utils")]

namespace ErpBS100
{
    internal class ErpDb
    {
        public static string Host => Env("PGHOST", "localhost");
        public static string Port => Env("PGPORT", "5432");
        public static string User => Env("PGUSER", "postgres");
        public static string Password => Env("PGPASSWORD", "postgres");

        private readonly string connectionString;

        public ErpDb(string database)
        {
            connectionString = new NpgsqlConnectionStringBuilder
            {
                Host = Host,
                Port = int.Parse(Port),
                Username = User,
                Password = Password,
                Database = database
            }.ConnectionString;
        }

        private static string Env(string name, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>
        /// Opens the company database, creating it (and its ERP schema) when it is missing.
        /// </summary>
        public static ErpDb OpenCompany(string company)
        {
            string name = "pri" + company.ToLowerInvariant();
            var server = new ErpDb("postgres");
            if (server.Scalar("SELECT 1 FROM pg_database WHERE datname = @p0", name) == null)
            {
                server.Execute("CREATE DATABASE \"" + name + "\"");
            }

            var db = new ErpDb(name);
            if (db.Scalar("SELECT to_regclass('documentoscct')::text") == null)
            {
                using (var connection = db.Connect())
                using (var transaction = connection.BeginTransaction())
                {
                    new NpgsqlCommand(Schema, connection, transaction).ExecuteNonQuery();
                    transaction.Commit();
                }
            }
            return db;
        }

        private NpgsqlConnection Connect()
        {
            var connection = new NpgsqlConnection(connectionString);
            connection.Open();
            return connection;
        }

        private static NpgsqlCommand Command(NpgsqlConnection connection, string sql, object[] args)
        {
            var command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
            {
                command.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            }
            return command;
        }

        public int Execute(string sql, params object[] args)
        {
            using (var connection = Connect())
            {
                return Command(connection, sql, args).ExecuteNonQuery();
            }
        }

        public DataTable Query(string sql, params object[] args)
        {
            using (var connection = Connect())
            {
                var table = new DataTable();
                new NpgsqlDataAdapter(Command(connection, sql, args)).Fill(table);
                return table;
            }
        }

        public object Scalar(string sql, params object[] args)
        {
            using (var connection = Connect())
            {
                object value = Command(connection, sql, args).ExecuteScalar();
                // A NULL value and a missing row both come back as null, whereas ExecuteScalar
                // itself gives DBNull.Value for a NULL and null only when there is no row. A
                // caller such as Existe therefore cannot tell the two apart.
                return value is DBNull ? null : value;
            }
        }

        /// <summary>
        /// Column name (lower case) -> type ("flag" for the flag domain, else the data type).
        /// </summary>
        public Dictionary<string, string> Columns(string table)
        {
            return Query("SELECT column_name, coalesce(domain_name, data_type) FROM information_schema.columns " +
                         "WHERE table_schema = 'public' AND table_name = @p0", table.ToLowerInvariant())
                .Rows.Cast<DataRow>().ToDictionary(r => (string)r[0], r => (string)r[1]);
        }

        /// <summary>
        /// One row as column -> value (flag -> bool, NULL -> null), or null when there is none.
        /// </summary>
        public Dictionary<string, object> Row(string table, string where, params object[] args)
        {
            Dictionary<string, string> columns = Columns(table);
            DataTable data = Query("SELECT * FROM " + table + " WHERE " + where, args);
            if (data.Rows.Count == 0)
            {
                return null;
            }
            var row = new Dictionary<string, object>();
            foreach (DataColumn column in data.Columns)
            {
                object value = data.Rows[0][column];
                if (value is DBNull)
                {
                    value = null;
                }
                else if (columns[column.ColumnName] == "flag")
                {
                    value = Convert.ToInt32(value) != 0;
                }
                row[column.ColumnName] = value;
            }
            return row;
        }

        /// <summary>
        /// Updates the row with the key's value, or inserts it; only names that are columns are written.
        /// </summary>
        public void Save(string table, string key, Dictionary<string, object> values)
        {
            Dictionary<string, string> columns = Columns(table);
            var names = values.Keys.Select(k => k.ToLowerInvariant()).Where(columns.ContainsKey).Distinct().ToList();
            object[] args = names.Select(n => ToDb(values.First(v => v.Key.ToLowerInvariant() == n).Value, columns[n])).ToArray();
            int keyIndex = names.IndexOf(key);
            string set = string.Join(", ", names.Select((n, i) => n + " = @p" + i));
            if (Execute("UPDATE " + table + " SET " + set + " WHERE " + key + " = @p" + keyIndex, args) == 0)
            {
                Execute("INSERT INTO " + table + " (" + string.Join(", ", names) + ") VALUES (" +
                        string.Join(", ", names.Select((n, i) => "@p" + i)) + ")", args);
            }
        }

        /// <summary>
        /// The next document number of a type and series.
        /// </summary>
        public int Next(string table, string tipoDoc, string serie)
        {
            return Convert.ToInt32(Scalar("SELECT coalesce(max(numdoc), 0) + 1 FROM " + table + " WHERE tipodoc = @p0 AND serie = @p1", tipoDoc, serie));
        }

        private static object ToDb(object value, string type)
        {
            var u = new StdPlatBS100.StdBSUtils();
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }
            switch (type)
            {
                case "flag": return u.FBool(value) ? 1 : 0;
                case "integer": return u.FInt(value);
                case "bigint": return Convert.ToInt64(value);
                case "double precision": return u.FDbl(value);
                case "timestamp without time zone": return u.FData(value, true);
                case "uuid": return value is Guid ? value : Guid.Parse(value.ToString());
                case "character varying":
                case "text": return u.FStr(value);
                default: return value;
            }
        }

        /// <summary>
        /// The CDU_ columns of a row as user fields.
        /// </summary>
        public static StdBECampos Campos(Dictionary<string, object> row)
        {
            var campos = new StdBECampos();
            foreach (var pair in row.Where(p => p.Key.StartsWith("cdu_")))
            {
                campos.Add(new StdBECampo { Nome = pair.Key, Valor = pair.Value });
            }
            return campos;
        }

        /// <summary>
        /// Adds every CDU_ column of the table that the user fields lack, with no value.
        /// </summary>
        public StdBECampos Completa(StdBECampos campos, string table)
        {
            campos = campos ?? new StdBECampos();
            foreach (string column in Columns(table).Keys.Where(c => c.StartsWith("cdu_")))
            {
                if (!campos.Existe(column))
                {
                    campos.Add(new StdBECampo { Nome = column });
                }
            }
            return campos;
        }

        /// <summary>
        /// Copies the user fields into a column -> value set.
        /// </summary>
        public static Dictionary<string, object> Junta(Dictionary<string, object> values, StdBECampos campos)
        {
            foreach (StdBECampo campo in campos ?? new StdBECampos())
            {
                values[campo.Nome.ToLowerInvariant()] = campo.Valor;
            }
            return values;
        }

        // The ERP schema of a fresh company. Idempotent, run in one transaction.
        private const string Schema = @"
DO $$ BEGIN CREATE DOMAIN flag AS integer; EXCEPTION WHEN duplicate_object THEN NULL; END $$;

CREATE OR REPLACE FUNCTION isnull(anycompatible, anycompatible) RETURNS anycompatible LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';
CREATE OR REPLACE FUNCTION getutcdate() RETURNS timestamp LANGUAGE sql AS $f$SELECT (now() AT TIME ZONE 'utc')::timestamp$f$;
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp LANGUAGE sql AS 'SELECT localtimestamp::timestamp';
CREATE OR REPLACE FUNCTION newid() RETURNS uuid LANGUAGE sql AS 'SELECT gen_random_uuid()';
CREATE OR REPLACE FUNCTION nvarchar(integer) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT $1';
CREATE OR REPLACE FUNCTION convert(integer, timestamp, integer) RETURNS text LANGUAGE sql IMMUTABLE
    AS $f$SELECT CASE WHEN $3 = 120 THEN left(to_char($2, 'YYYY-MM-DD HH24:MI:SS'), $1) END$f$;
CREATE OR REPLACE FUNCTION dateadd(interval, integer, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $3 + $2 * $1';
DO $$ BEGIN CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
    EXCEPTION WHEN duplicate_function THEN NULL; END $$;

CREATE TABLE IF NOT EXISTS Clientes (Cliente varchar(12) PRIMARY KEY, Nome varchar(100), NumContrib varchar(20),
    Pais varchar(2), Telefone varchar(20));
CREATE TABLE IF NOT EXISTS CabecDoc (ID uuid PRIMARY KEY, Filial varchar(3), TipoDoc varchar(5), Serie varchar(5), NumDoc integer,
    TipoEntidade varchar(1), Entidade varchar(12), Data timestamp, DataVencimento timestamp, TotalDocumento double precision,
    Moeda varchar(3), CondPag varchar(2), ModoPag varchar(5));
CREATE TABLE IF NOT EXISTS LinhasDoc (Id uuid PRIMARY KEY, IdCabecDoc uuid);
CREATE TABLE IF NOT EXISTS LinhasDocTrans (IdLinhasDoc uuid, IdLinhasDocOrigem uuid);
CREATE TABLE IF NOT EXISTS DocumentosVenda (Documento varchar(5) PRIMARY KEY, Descricao varchar(50), TipoDocumento varchar(1),
    PagarReceber varchar(1));
CREATE TABLE IF NOT EXISTS DocumentosCCT (Documento varchar(5) PRIMARY KEY, Descricao varchar(50), Clientes flag,
    TipoDocumento integer, Natureza varchar(1), LigacaoTesouraria flag, DocTesAGerar varchar(5));
CREATE TABLE IF NOT EXISTS Iva (Iva varchar(2) PRIMARY KEY, Descricao varchar(50), Taxa double precision);
CREATE TABLE IF NOT EXISTS DocumentosBancos (Movim varchar(5) PRIMARY KEY, Descricao varchar(50), ModoPag flag);
CREATE TABLE IF NOT EXISTS StdCamposVar (Tabela varchar(50), Campo varchar(50), Descricao varchar(100), Texto varchar(100),
    Visivel flag, Ordem integer, ValorDefeito varchar(100), PRIMARY KEY (Tabela, Campo));
CREATE TABLE IF NOT EXISTS Historico (Id uuid PRIMARY KEY, Filial varchar(3), Modulo varchar(1), TipoDoc varchar(5), Serie varchar(5),
    NumDoc integer, TipoEntidade varchar(1), Entidade varchar(12), DataDoc timestamp, Moeda varchar(3), ModoPag varchar(5),
    ValorTotal double precision, CDU_EasyPayPaymentID varchar(40));
CREATE TABLE IF NOT EXISTS Pendentes (IdHistorico uuid PRIMARY KEY, Filial varchar(3), Modulo varchar(1), TipoDoc varchar(5),
    Serie varchar(5), NumDoc integer, TipoEntidade varchar(1), Entidade varchar(12), DataDoc timestamp, Moeda varchar(3),
    ModoPag varchar(5), CodIva varchar(2), ValorTotal double precision, ValorPendente double precision, CDU_EasyPayPaymentID varchar(40));
CREATE TABLE IF NOT EXISTS MensagensEmail (Id uuid PRIMARY KEY, Data timestamp, Remetente varchar(255), Destinatarios varchar(255),
    CC varchar(255), BCC varchar(255), Assunto varchar(255), Mensagem text, Anexos text, Enviada flag, Utilizador varchar(50),
    Tentativas integer, Prioridade integer);
CREATE TABLE IF NOT EXISTS LinhasLiq (IdHistorico uuid, NumLinha integer, TipoDoc varchar(5), Serie varchar(5), NumDoc integer,
    ModuloOrig varchar(1), FilialOrig varchar(3), TipoDocOrig varchar(5), SerieOrig varchar(5), NumDocOrigInt integer,
    ValorRec double precision, ValorPend double precision, PRIMARY KEY (IdHistorico, NumLinha));
CREATE TABLE IF NOT EXISTS CabecTesouraria (Id uuid PRIMARY KEY, Filial varchar(3), TipoDoc varchar(5), Serie varchar(5), NumDoc integer,
    Data timestamp, Moeda varchar(3), Cambio double precision, TipoEntidade varchar(1), Entidade varchar(12), ModuloOrigem varchar(1),
    IdDocOrigem varchar(40), Observacoes varchar(250));
CREATE TABLE IF NOT EXISTS LinhasTesouraria (IdCabecTesouraria uuid, NumLinha integer, Movim varchar(5), Conta varchar(50),
    Moeda varchar(3), Valor double precision, Cambio double precision, TipoEntidade varchar(1), Entidade varchar(12),
    PRIMARY KEY (IdCabecTesouraria, NumLinha));

CREATE OR REPLACE VIEW V_Entidades AS SELECT 'C'::varchar(1) AS TipoEntidade, Cliente AS Entidade, Nome FROM Clientes;
CREATE SCHEMA IF NOT EXISTS sys;
CREATE OR REPLACE VIEW sys.objects AS
    SELECT c.relname::varchar AS name, (CASE c.relkind WHEN 'r' THEN 'U' ELSE 'V' END)::varchar(2) AS type
    FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace WHERE n.nspname = 'public' AND c.relkind IN ('r', 'v')
    UNION ALL
    SELECT p.proname::varchar, (CASE p.prokind WHEN 'p' THEN 'P' ELSE 'FN' END)::varchar(2)
    FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace WHERE n.nspname = 'public';

INSERT INTO DocumentosVenda VALUES ('ECL', 'Encomenda de Cliente', '2', 'R'), ('FA', 'Fatura', '4', 'R'),
    ('FR', 'Fatura-Recibo', '4', 'R'), ('NC', 'Nota de Crédito', '7', 'P') ON CONFLICT DO NOTHING;
INSERT INTO DocumentosCCT VALUES ('ADC', 'Adiantamento de Cliente', 1, 2, 'D', 1, 'REC'), ('RE', 'Recibo', 1, 3, 'D', 1, 'REC'),
    ('ADF', 'Adiantamento a Fornecedor', 0, 2, 'C', 1, 'PAG') ON CONFLICT DO NOTHING;
INSERT INTO Iva VALUES ('00', 'Isento', 0), ('06', 'Taxa Reduzida', 6), ('13', 'Taxa Intermédia', 13), ('23', 'Taxa Normal', 23)
    ON CONFLICT DO NOTHING;
INSERT INTO DocumentosBancos VALUES ('NUM', 'Numerário', 1), ('TRF', 'Transferência Bancária', 1), ('MB', 'Multibanco', 1),
    ('DEP', 'Depósito', 0) ON CONFLICT DO NOTHING;
";
    }
}
