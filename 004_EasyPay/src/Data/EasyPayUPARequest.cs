/*
 * Builds request bodies for a payment API and holds parts of its replies. Each CreateRequest
 * constructor fills a different subset of the same properties: customer data always, then fields
 * for one payment path, such as an expiration time, a direct-debit mandate, a Multibanco reference
 * or a multi-method payment block. Properties a constructor does not set stay null. Every
 * constructor throws when the client code is null or empty. CreateSingleResponse and
 * SingleResponse are shapes for parsed replies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EasyPay.Data
{
	
	public class CreateRequest
	{
		public CreateRequest(EasyPayProxy.PaymentMethod eMethod, string strKey, string strCliente, string strName, string strEmail, string strTelefone, double dblValor, DateTime dtVencimento = default(DateTime))
		{
			if (string.IsNullOrEmpty(strCliente))
			{
				throw new Exception("Código de Cliente é de preencimento obrigatório.");
			}
			this.customer = new Customer()
			{
				key = strCliente,
				name = strName,
				email = CreateRequest.NullIfEmpty(strEmail),
				phone = CreateRequest.NullIfEmpty(strTelefone)
			};
			this.method = eMethod.ToString();
			this.type = "sale";
			this.value = new double?(dblValor);
			this.key = strKey;
			// The expiration is set only for mb, and only when a date was passed. It is clamped to
			// the range from one day ahead to one day short of six months. For example, yesterday
			// becomes now plus one day, and eight months ahead becomes now plus six months minus a
			// day.
			if (eMethod == EasyPayProxy.PaymentMethod.mb && dtVencimento != default(DateTime))
			{
				if (dtVencimento <= DateTime.Now)
				{
					dtVencimento = DateTime.Now.AddDays(1.0);
				}
				if (dtVencimento > DateTime.Now.AddMonths(6))
				{
					dtVencimento = DateTime.Now.AddMonths(6).AddDays(-1.0);
				}
				this.expiration_time = dtVencimento.ToString("yyyy-MM-dd HH:mm");
			}
		}

		/// <summary>
		/// The mandate is built only when an IBAN is given. This overload never assigns value, so
		/// value stays null.
		/// </summary>
		public CreateRequest(EasyPayProxy.PaymentMethod eMethod, string strKey, string strCliente, string strName, string strEmail, string strTelefone, string strIBAN, string strPais)
		{
			if (string.IsNullOrEmpty(strCliente))
			{
				throw new Exception("Código de Cliente é de preencimento obrigatório.");
			}
			this.customer = new Customer()
			{
				key = strCliente,
				name = strName,
				email = CreateRequest.NullIfEmpty(strEmail),
				phone = CreateRequest.NullIfEmpty(strTelefone)
			};
			this.method = eMethod.ToString();
			this.type = "sale";
			this.key = strKey;
			if (!string.IsNullOrEmpty(strIBAN))
			{
				this.sdd_mandate = new Sdd_Mandate()
				{
					iban = strIBAN,
					name = strName,
					email = strEmail,
					phone = strTelefone,
					country_code = strPais,
					account_holder = strName
				};
			}
		}

		/// <summary>
		/// This overload assigns no request key. The mandate is keyed by strDDID and is built only
		/// when that ID is non-empty, even if an IBAN is supplied.
		/// </summary>
		public CreateRequest(EasyPayProxy.PaymentMethod eMethod, string strCliente, string strName, string strEmail, string strTelefone, string strDDID, string strIBAN, double dblValor)
		{
			if (string.IsNullOrEmpty(strCliente))
			{
				throw new Exception("Código de Cliente é de preencimento obrigatório.");
			}
			this.customer = new Customer()
			{
				key = strCliente,
				name = strName,
				email = CreateRequest.NullIfEmpty(strEmail),
				phone = CreateRequest.NullIfEmpty(strTelefone)
			};
			this.method = eMethod.ToString();
			this.type = "sale";
			if (!string.IsNullOrEmpty(strDDID))
			{
				this.sdd_mandate = new Sdd_Mandate()
				{
					key = strDDID,
					name = strName,
					phone = strTelefone,
					email = strEmail,
					iban = strIBAN,
					account_holder = strName
				};
			}
			this.value = new double?(dblValor);
		}

		public CreateRequest(string strPayMethods, string strCliente, string strName, string strEmail, string strTelefone, string strDocID, double dblValor, DateTime dtVencimento = default(DateTime))
		{
			// An omitted date is the default DateTime, which is always in the past, so it always
			// becomes tomorrow.
			if (dtVencimento <= DateTime.Now)
			{
				dtVencimento = DateTime.Now.AddDays(1.0);
			}
			// Trailing commas are trimmed so that Split yields no empty method. For example,
			// "mb,cc," becomes ["mb","cc"].
			strPayMethods = strPayMethods.TrimEnd(new char[]
			{
				','
			});
			// T and Z are not .NET format specifiers, so they are copied literally around the
			// local time.
			this.expiration_time = dtVencimento.ToString("yyyy-MM-ddTHH:mm:ssZ");
			this.type = "SINGLE";
			if (string.IsNullOrEmpty(strCliente))
			{
				throw new Exception("Código de Cliente é de preencimento obrigatório.");
			}
			// Unlike the other overloads, this customer gets no key and gets a fixed language.
			this.customer = new Customer()
			{
				name = strName,
				email = CreateRequest.NullIfEmpty(strEmail),
				phone = CreateRequest.NullIfEmpty(strTelefone),
				language = "PT"
			};
			this.payment = new Payment
			{
				methods = strPayMethods.Split(new char[]
				{
					','
				}),
				single = new Single
				{
					requested_amount = Math.Round(dblValor, 2).ToString().Replace(",", ".")
				},
				capture = new Capture(strDocID, strName),
				value = default(double?)
			};
			this.communication_channels = new string[0];
			this.value = default(double?);
			// Channels are appended EMAIL first, then SMS, each only for a non-empty input. If
			// neither is given, the array stays empty rather than null.
			if (!string.IsNullOrEmpty(strEmail))
			{
				this.communication_channels = Enumerable.Append<string>(this.communication_channels, "EMAIL").ToArray();
			}
			if (!string.IsNullOrEmpty(strTelefone))
			{
				this.communication_channels = Enumerable.Append<string>(this.communication_channels, "SMS").ToArray();
			}
		}

		public CreateRequest(EasyPayProxy.PaymentMethod eMethod, string strKey, string strCliente, string strName, string strEmail, string strTelefone, string strReference)
		{
			if (string.IsNullOrEmpty(strCliente))
			{
				throw new Exception("Código de Cliente é de preencimento obrigatório.");
			}
			this.customer = new Customer()
			{
				key = strCliente,
				name = strName,
				email = CreateRequest.NullIfEmpty(strEmail),
				phone = CreateRequest.NullIfEmpty(strTelefone)
			};
			this.method = eMethod.ToString();
			this.type = "sale";
			this.key = strKey;
			// The Multibanco block is created only when a reference is given.
			if (!string.IsNullOrEmpty(strReference))
			{
				this.multibanco = new Multibanco
				{
					reference = strReference
				};
			}
		}

		/// <summary>
		/// Whitespace-only input also returns null, so blank email or phone values are not set on
		/// the customer.
		/// </summary>
		private static string NullIfEmpty(string strValue)
		{
			if (!string.IsNullOrWhiteSpace(strValue))
			{
				return strValue;
			}
			return null;
		}

		public string type { get; set; }

		public string expiration_time { get; set; }

		public string currency { get; set; }

		public Customer customer { get; set; }

		public string key { get; set; }

		public double? value { get; set; }

		public string method { get; set; }

		public Capture capture { get; set; }

		public Sdd_Mandate sdd_mandate { get; set; }

		public Payment payment { get; set; }

		public string[] communication_channels { get; set; }

		public Multibanco multibanco { get; set; }
	}

	public class Account
	{
		public string id { get; set; }
	}

	public class Margin_Account
	{
		public string id { get; set; }
	}

	public class Multibanco
	{
		public string reference { get; set; }
	}

	public class CreateSingleResponse
	{
		public string status { get; set; }

		public string[] message { get; set; }

		public Capture capture { get; set; }

		public string id { get; set; }

		public PayMethod method { get; set; }

		public Customer customer { get; set; }

		/// <summary>
		/// Joins all message parts with no separator, so ["a","b"] gives "ab". Returns an empty
		/// string when the array is null or empty.
		/// </summary>
		public string getMessage()
		{
			if (this.message != null && this.message.Length != 0)
			{
				return string.Concat(this.message);
			}
			return "";
		}
	}

	/// <summary>
	/// Pairs a sequence of payments with a metadata block of type BaseResponse.
	/// </summary>
	public class SingleResponse
	{
		public IEnumerable<Payment> data { get; set; }

		public BaseResponse meta { get; set; }
	}
}
