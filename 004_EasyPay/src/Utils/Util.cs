/*
 * Holds regex patterns for phone numbers and IBANs. TelefoneValido treats null as invalid and
 * requires a plus sign followed by four groups of three digits.
 */
using System.Text.RegularExpressions;


namespace EasyPay.Utils
{
    public static class Util
    {       
        public const string expressTel = @"^\+\(?([0-9]{3})\)?[-. ]?([0-9]{3})[-. ]?([0-9]{3})[-. ]?([0-9]{3})$";
        public const string expressIBAN = @"^[A-Z]{2}\d{2}(?:\d{4}){4}\d{4}(?:\d\d?)?$";

        public static bool TelefoneValido(string numero)
        {
            return numero != null && Regex.IsMatch(numero, expressTel);
        }


    }


}
