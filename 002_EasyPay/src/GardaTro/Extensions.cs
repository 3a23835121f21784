/*
 * Provides extension helpers for trimming braces, building query strings, and reading or writing
 * fields in a StdBECampos collection. TryGetValue passes a field's value through ToNullableType,
 * and UpsertCamposUtil updates a field with a matching name or adds a new one.
 */
namespace GardaTro
{
    using StdBE100;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class Extensions
    {
        public static string ToUpperRemoveBrace(this string str)
        {
            // Only leading and trailing braces are removed, so "{ab-1}" becomes "AB-1".
            return str.Trim(new char[] { '{', '}' }).ToUpper();
        }

        public static string AddUrlParams(this string strURL, string strParamName, object oParamValue)
        {
            // A "?" already present means parameters exist, so "x?a=1" with b=2 gives "x?a=1&b=2".
            if (!strURL.Contains("?"))
            {
                strURL += "?";
            }
            else
            {
                strURL += "&";
            }
            strURL = strURL + strParamName + "=" + oParamValue.ToString();
            return strURL;
        }

        public static T ToNullableType<T>(this object value)
        {
            // Null and DBNull give default(T); any other value is cast directly, which throws when
            // its runtime type does not match T.
            if (value == null || value.GetType() == typeof(DBNull))
            {
                return default(T);
            }
            return (T)value;
        }

        public static T TryGetValue<T>(this StdBE100.StdBECampos camposUtil, string campo)
        {
            if (!camposUtil.Existe(campo))
                return default(T);
            var lookupCampo = camposUtil[campo];
            return ((object)lookupCampo.Valor).ToNullableType<T>();
        }

        public static void UpsertCamposUtil(this StdBECampos camposUtils, string Nome, object Valor)
        {
            // Names compare ignoring case, and a null name matches only another null name.
            var existe = ((IEnumerable<StdBECampo>)camposUtils).FirstOrDefault(c => c.Nome?.ToLower() == Nome?.ToLower());
            if (existe != null)
            {
                existe.Valor = Valor;
                return;
            }

            camposUtils.Add(new StdBE100.StdBECampo
            {
                Nome = Nome,
                Valor = Valor
            });
        }
    }
}
