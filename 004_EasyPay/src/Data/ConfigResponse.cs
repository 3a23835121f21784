/*
 * Two plain property bags with no behaviour. The first holds a set of string settings plus a list
 * of payment methods. The second describes a source document by its id, branch, type, series,
 * number and date, and adds its entity and two amounts.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Newtonsoft.Json;
using VndBE100;
using EasyPay;

namespace EasyPay.Data
{
    public class ConfigResponse
    {
        public string generic { get; set; }
        public string authorisation { get; set; }
        public string transaction { get; set; }
        public string visa_fwd { get; set; }
        public string visa_detail { get; set; }
        public string account { get; set; }
        public string[] payment_methods { get; set; }
    }
   
    public class ERPTesourariaRequest
    {
        public string IdDocOrigem { get; set; }
        public string Filial { get; set; }
        public string Tipodoc { get; set; } 

        public string Serie { get; set; } 
        public string NumDoc { get; set; } 
        
        public DateTime DataDoc { get; set; }
        
        public string TipoEntidade { get; set; }
        public string Entidade { get; set; }
        
        /// <summary>
        /// Both amounts are double, so they carry binary floating-point rounding, not exact decimal
        /// cents.
        /// </summary>
        public double Valor { get; set; }
        public double ValorRetencao { get; set; }

    }
}
