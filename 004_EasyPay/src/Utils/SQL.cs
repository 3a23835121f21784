using System;
using System.Net.NetworkInformation;

namespace EasyPay.Utils
{
    /// <summary>
    /// Builds SQL text by substituting literals into placeholders.
    /// </summary>
    public static class SQL
    {
        #region SERIALIZACAO PARA SQL

        /// <summary>
        /// Executa a substituição de campos numa SQL. Os campos no texto SQL estão referenciados por {1}, {2}, ... e correspondem aos valores guardados no argumento Params do método
        /// </summary>
        /// <param name="strSQL">Texto SQL com os campos da view</param>
        /// <param name="blnEncodeStr">Define o modo de encrpytação de valores string</param>
        /// <param name="strEscapeChar">Caracter de encapsulamento dos campos</param>
        /// <param name="blnDateTime">Flag para definir o tipo de formatação da data</param>
        /// <param name="Params">Parametros para substituição SQL </param>
        /// <remarks></remarks>
        public static string FormatSql(string strSQL, bool blnEncodeStr, string strEscapeChar, bool blnDateTime, params object[] Params)
        {
            // Placeholders are 1-based: Params[0] replaces "#1#" when strEscapeChar is "#". Going
            // from the highest index down replaces "10" before "1" when strEscapeChar is empty.
            for (int i = Params.GetUpperBound(0); i >= 0; i += -1)
            {
                string ParamRef = strEscapeChar + Convert.ToString((i + 1)) + strEscapeChar;
                string strValueSql = FormatFieldToSql(Params[i], blnEncodeStr, blnDateTime);
                strSQL = strSQL.Replace(ParamRef, strValueSql);
            }
            return strSQL;
        }

        /// <summary>
        /// blnUniCode prefixes string literals with N. Null, DBNull and Guid.Empty all become NULL.
        /// </summary>
        public static string FormatFieldToSql(object Value, bool blnEncodeStr, bool blnDateTime = false, bool blnUniCode = false)
        {
            string strUniCode = "";
            if (blnUniCode == true)
                strUniCode = "N";

            if (Value == null)
            {
                return "NULL";
            }
            string strValue;
            // Matches the exact runtime type name. Types not listed, such as enums, UInt32 or
            // SByte, throw ArgumentException.
            switch (Value.GetType().ToString())
            {
                case "System.Guid":
                    if (Value.Equals(Guid.Empty))
                    {
                        return "NULL";
                    }
                    else
                    {
                        return string.Format("'{0}'", Value);
                    }
                case "System.Byte":
                case "System.Decimal":
                case "System.Int64":
                case "System.Int32":
                case "System.Int16":
                    // Invariant, so a decimal is written with a point whatever the culture.
                    return Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);

                case "System.Char":
                case "System.String":
                    string Value2 = Convert.ToString(Value);
                    // Single quotes are doubled, so O'Neil becomes 'O''Neil'. Without blnEncodeStr
                    // the text is inserted as it is, unquoted.
                    if (blnEncodeStr)
                        return strUniCode + string.Format("'{0}'", Value2.Replace("'", "''"));
                    else
                        return strUniCode + Value2;

                case "System.DateTime":
                    DateTime Value3 = Convert.ToDateTime(Value);
                    // CONVERT style 105 reads day-month-year. The parts are not zero-padded, but the
                    // milliseconds are, so 7 ms is written .007 and not read as .7.
                    if (blnDateTime)
                        strValue = string.Format("{0}-{1}-{2} {3}:{4}:{5}.{6:000}", Value3.Day, Value3.Month, Value3.Year, Value3.Hour, Value3.Minute, Value3.Second, Value3.Millisecond);
                    else
                        strValue = string.Format("{0}-{1}-{2}", Value3.Day, Value3.Month, Value3.Year);
                    return string.Format("CONVERT(DATETIME,'{0}',105)", strValue);

                case "System.Date": // Não existe em C# Nem em VB
                    DateTime Value5 = Convert.ToDateTime(Value);
                    strValue = string.Format("{0}-{1}-{2}", Value5.Day, Value5.Month, Value5.Year);
                    return string.Format("CONVERT(DATETIME,'{0}',105)", strValue);

                case "System.Double":
                case "System.Single":
                    // Turns a culture's decimal comma into a point, e.g. 12,5 becomes 12.5.
                    return Value.ToString().Replace(",", ".");

                case "System.Boolean":
                    // Booleans become the bit literals 1 and 0.
                    if (Convert.ToBoolean(Value))
                    {
                        return "1";
                    }
                    else
                    {
                        return "0";
                    }

                case "System.DBNull":
                    return "NULL";

                default:
                    throw new ArgumentException("Unhandled Type:" + Value.GetType().ToString());
            }
        }

        #endregion
    }
}
