/*
 * Holds small helpers: regex checks for phone and IBAN formats, a file logger that stays off until
 * Logger.Ativo is set, and a builder that splices values into SQL text as literals. The logger
 * writes into a folder under the temp path and keeps the file name it picks on first use for the
 * rest of the process. FormatSql relies on FormatFieldToSql to turn each parameter into its SQL
 * text form.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace EasyPay.Utils
{
    public static class Util
    {

        /// <summary>
        /// Requires a leading +, then four groups of three digits. Each group after the first may
        /// be preceded by a dash, dot or space, and the first may sit in parentheses. For example,
        /// +123 456 789 012 matches, while the same digits without the + do not.
        /// </summary>
        public const string expressTel = @"^\+\(?([0-9]{3})\)?[-. ]?([0-9]{3})[-. ]?([0-9]{3})[-. ]?([0-9]{3})$";
        /// <summary>
        /// Two capital letters and two check digits, then 20 to 22 more digits with no spaces, so
        /// accepted values are 24 to 26 characters long; letters after the country code are
        /// rejected.
        /// </summary>
        public const string expressIBAN = @"^[A-Z]{2}\d{2}(?:\d{4}){4}\d{4}(?:\d\d?)?$";

        public static bool TelefoneValido(string numero)
        {
            // A null number is reported invalid rather than passed to Regex.IsMatch, which throws
            // on null.
            if (numero == null)
                return false;

            Regex regex = new Regex(expressTel);

            return regex.IsMatch(numero);
        }

        public static bool IBANValido(string iban)
        {
            if (iban == null)
                return false;

            Regex regex = new Regex(expressIBAN);

            return regex.IsMatch(iban);
        }
    }
    public class Logger
    {
        static string _nomeFicheiro = null;

        public static string AppFolder
        {
            get
            {
                // Temp path, plus a backslash only when the path lacks one, then the Easypay
                // folder name.
                return System.IO.Path.GetTempPath() + (System.IO.Path.GetTempPath().EndsWith(@"\") ? "" : @"\") + "Easypay";
            }
        }

        public static bool Ativo = false;

        /// <summary>
        /// Does nothing unless Ativo is true. The file name, built from the product name and the
        /// current day, is fixed on the first write, so a long-running process keeps appending to
        /// that first day's file. Any write error is shown in a message box instead of being
        /// thrown.
        /// </summary>
        static void Log(string message)
        {
            if (!Logger.Ativo)
                return;


            try
            {
                if (string.IsNullOrEmpty(_nomeFicheiro))
                {
                    if (!System.IO.Directory.Exists(AppFolder))
                        System.IO.Directory.CreateDirectory(AppFolder);

                    _nomeFicheiro = AppFolder + string.Format(@"\{0}.{1}{2}{3}.log", Application.ProductName, DateTime.Now.ToString("yyyy"), DateTime.Now.ToString("MM"), DateTime.Now.ToString("dd"));
                }
                System.IO.File.AppendAllText(_nomeFicheiro, DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss") + " :: " + message + Environment.NewLine);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao gravar log" + Environment.NewLine + ex.ToString()); ;
            }
        }

        public static void WriteTraceBegin(string functionName)
        {
            Log("TRC :: BEGIN :: " + functionName);
        }

        public static void WriteTraceEnd(string functionName)
        {
            Log("TRC :: END :: " + functionName);
        }
        public static void WriteDebug(string message)
        {
            Log("DBG :: " + message);
        }



        internal static void WriteError(Exception ex)
        {
            Log("ERR :: " + ex.ToString());
        }
    }

    public static class SQL
    {
        /// <summary>
        /// Replaces each placeholder, made of strEscapeChar, a 1-based index and strEscapeChar
        /// again, with the matching parameter's SQL literal. Indexes run from last to first, so
        /// with an empty escape character the text 10 is replaced before 1 could match its first
        /// digit. Unicode prefixing is always off here.
        /// </summary>
        public static string FormatSql(String strSQL, bool blnEncodeStr, String strEscapeChar, bool blnDateTime, params object[] Params)
        {
            { var withBlock = Params;
                for (int i = withBlock.GetUpperBound(0); i >= 0; i += -1)
                {
                    string strParam = strEscapeChar + (i + 1).ToString() + strEscapeChar;
                    string strValue = FormatFieldToSql(Params[i], blnEncodeStr, blnDateTime, false);
                    strSQL = strSQL.Replace(strParam, strValue);
                }
            }
            return strSQL;
        }

        /// <summary>
        /// Picks the literal form by the runtime type name. null, DBNull and Guid.Empty become
        /// NULL, and booleans become 1 or 0. Strings are quoted, with single quotes doubled, only
        /// when blnEncodeStr is set; otherwise they are inserted raw.
        /// </summary>
        public static string FormatFieldToSql(Object Value, bool blnEncodeStr, bool blnDateTime = false, bool blnUniCode = false)
        {
            if (Value == null)
                return "NULL";
            DateTime oDate;
            string strValue;

            string strUniCode = "";
            if (blnUniCode)
                strUniCode = "N";


            switch (Value.GetType().ToString())
            {

                case "System.Guid":
                    if (Value.Equals(Guid.Empty))
                        return "NULL";
                    return String.Format("'{0}'", Value);

                //Numerica
                case "System.Byte":
                case "System.Decimal":
                case "System.Int64":
                case "System.Int32":
                case "System.Int16":
                    // Integers and decimals use invariant culture, so 1234.5m gives 1234.5 with no
                    // group separator.
                    return Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);

                case "System.Char":
                case "System.String":
                    var aux = Convert.ToString(Value);
                    if (blnEncodeStr)
                        return strUniCode + String.Format("'{0}'", aux.Replace("'", "''"));
                    else
                        return strUniCode + aux;

                case "System.DateTime":
                    oDate = Convert.ToDateTime(Value);
                    // Day, month and year are written in that order without zero padding, matching
                    // style 105 of CONVERT; blnDateTime adds the time with three-digit
                    // milliseconds.
                    if (blnDateTime)
                        strValue = String.Format("{0}-{1}-{2} {3}:{4}:{5}.{6:000}", oDate.Day, oDate.Month, oDate.Year, oDate.Hour, oDate.Minute, oDate.Second, oDate.Millisecond);
                    else
                        strValue = String.Format("{0}-{1}-{2}", oDate.Day, oDate.Month, oDate.Year);
                    return String.Format("CONVERT(DATETIME,'{0}',105)", strValue);

                case "System.Date":
                    oDate = Convert.ToDateTime(Value);
                    strValue = String.Format("{0}-{1}-{2}", oDate.Day, oDate.Month, oDate.Year);
                    return String.Format("CONVERT(DATETIME,'{0}',105)", strValue);

                //Vírgula flutuante
                case "System.Double":
                case "System.Single":
                    // Formats with the current culture, then swaps commas for dots, so 1,5 under a
                    // comma-decimal culture becomes 1.5.
                    return Value.ToString().Replace(",", ".");

                case "System.Boolean":
                    if (Convert.ToBoolean(Value))
                        return "1";
                    return "0";

                case "System.DBNull":
                    return "NULL";

                default:
                    // Types not listed, such as unsigned integers, throw instead of producing a
                    // literal.
                    throw new System.ArgumentException("Unhandled Type:" + Value.GetType().ToString());
            }
        }
    }
}
