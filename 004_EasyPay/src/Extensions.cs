using DevExpress.Xpo;
using System;
using System.Linq;
using System.Net.Mail;

using Primavera = StdBE100;

namespace EasyPay
{
    public static class Extensions
    {
        /// <summary>
        /// Turns a GUID such as "{ab-1}" into "AB-1", the form used in CabecDoc.ID comparisons.
        /// </summary>
        public static string ToUpperRemoveBrace(this string str)
        {
            return str.Trim(new char[] { '{', '}' }).ToUpper();
        }

        /// <summary>
        /// Método de extensão que duplica as plicas de um valor a incluir numa instrução SQL.
        /// </summary>
        /// <param name="str">O valor a escapar</param>
        /// <returns>O valor pronto a incluir entre plicas</returns>
        public static string EscapeSql(this string str)
        {
            // A null input returns null rather than throwing.
            return str?.Replace("'", "''");
        }

        /// <summary>
        /// Método de extensão que adiciona um parâmetro à string da url.
        /// </summary>
        /// <param name="strURL">A string a ter o texto adicionado</param>
        /// <param name="strParamName">O nome do parâmetro a adicionar-se à URL</param>
        /// <param name="oParamValue">Valor do parâmetro a adicionar à URL</param>
        /// <returns>URL em formato de string</returns>
        public static string AddUrlParams(this string strURL, string strParamName, object oParamValue)
        {
            // The first parameter is added with "?" and later ones with "&". The value is appended
            // without URL encoding, and a null value throws.
            if (!strURL.Contains("?"))
            {
                strURL += "?";
            }
            else
            {
                strURL += "&";
            }
            strURL += strParamName + "=" + oParamValue.ToString();
            return strURL;
        }

        /// <summary>
        /// Método de extensão que converte o valor para o tipo indicado, devolvendo o valor por omissão quando é nulo ou DBNull.
        /// </summary>
        public static T ToNullableType<T>(this object value)
        {
            // Null and DBNull both become default(T). Any other value is cast directly, so a
            // mismatched boxed type throws InvalidCastException.
            if ((value == null) || (value.GetType() == typeof(DBNull)))
                return default(T);

            return (T)value;
        }

        /// <summary>
        /// Método de extensão que tenta obter o valor de um campo de utilizador
        /// </summary>
        public static T TryGetValue<T>(this Primavera::StdBECampos camposUtil, string campo)
        {
            if (!camposUtil.Existe(campo))
                return default(T);

            return camposUtil[campo].Valor.ToNullableType<T>();
        }

        /// <summary>
        /// Método de extensão que adiciona ou atualiza um campo de utilizador
        /// </summary>
        public static void UpsertCamposUtil(this Primavera::StdBECampos camposUtils, string Nome, object Valor)
        {
            // Names are matched ignoring case, so an existing field is updated instead of being
            // added a second time.
            var campo = camposUtils.FirstOrDefault(c => c.Nome?.ToLower() == Nome?.ToLower());

            if (campo != null)
            {
                campo.Valor = Valor;
            }
            else
            {
                camposUtils.Add(new Primavera::StdBECampo { Nome = Nome, Valor = Valor });
            }
        }
    }
}
