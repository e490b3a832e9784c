/*
 * Holds optional proxy server, port and credential strings and renders them in the formats that
 * different consumers need: a user:password@host:port string, two kinds of command-line switch
 * strings, and a System.Net WebProxy. Update merges another instance into this one field by field.
 * Each renderer returns an empty string, or null for the WebProxy, when Server is null or empty.
 * Credentials are included only when both User and Password are non-empty.
 */
using SydaVan.LL.Tasks;
using System;
using System.ComponentModel;
using System.Net;

namespace SydaVan.LL.Proxy
{
	[TypeConverter(typeof(ProxySettings))]
	[Category("Proxy Settings")]
	[Description("Expand to set proxy settings.")]
	[Browsable(true)]
	[Serializable]
	public class ProxySettings : ExpandableObjectConverter
	{
		public string Server { get; set; }

		public string Port { get; set; }

		public string User { get; set; }

		public string Password { get; set; }

		public string Domain { get; set; }

		/// <summary>
		/// Only non-null fields are copied, so an empty string still overwrites. Returns true if
		/// any field was copied, and false for null input or when every field is null.
		/// </summary>
		public bool Update(ProxySettings from)
		{
			if (from == null)
			{
				return false;
			}
			var burst = false;
			if (from.Server != null)
			{
				Server = from.Server;
				burst = true;
			}
			if (from.Port != null)
			{
				Port = from.Port;
				burst = true;
			}
			if (from.User != null)
			{
				User = from.User;
				burst = true;
			}
			if (from.Password != null)
			{
				Password = from.Password;
				burst = true;
			}
			if (from.Domain != null)
			{
				Domain = from.Domain;
				burst = true;
			}
			return burst;
		}

		public string LimeLm()
		{
			if (string.IsNullOrEmpty(Server))
			{
				return "";
			}
			// Example: Server "host", Port "8080", User "u" and Password "p" give "u:p@host:8080".
			// Domain is ignored in this format.
			var text = string.IsNullOrEmpty(Port) ? Server : string.Concat(Server, ":", Port);
			if (string.IsNullOrEmpty(User) || string.IsNullOrEmpty(Password))
			{
				return text;
			}
			return string.Concat(User, ":", Password, "@", text);
		}

		public string WyUpdate()
		{
			if (string.IsNullOrEmpty(Server))
			{
				return "";
			}
			// Each switch ends with a space. For example, Server "host", Port "8080", Domain "d"
			// and no credentials give "-shost:8080 -dd ".
			var text = string.IsNullOrEmpty(Port) ? string.Concat("-s", Server, " ") : string.Concat("-s", Server, ":", Port, " ");
			if (!string.IsNullOrEmpty(User) && !string.IsNullOrEmpty(Password))
			{
				text = string.Concat(text, "-u", User, ":", Password, " ");
			}
			if (!string.IsNullOrEmpty(Domain))
			{
				text = string.Concat(text, "-d", Domain, " ");
			}
			return text;
		}

		public WebProxy HttpClientWebProxy()
		{
			if (string.IsNullOrEmpty(Server))
			{
				return null;
			}
			var address = (!string.IsNullOrEmpty(Port)) ? string.Concat(Server, ":", Port) : Server;
			if (string.IsNullOrEmpty(User) || string.IsNullOrEmpty(Password))
			{
				// The true argument makes requests to local addresses bypass the proxy.
				return new WebProxy(address, true, null);
			}
			if (string.IsNullOrEmpty(Domain))
			{
				return new WebProxy(address, true, null, new NetworkCredential(User, Password));
			}
			return new WebProxy(address, true, null, new NetworkCredential(User, Password, Domain));
		}

		public string CommandLine()
		{
			if (string.IsNullOrEmpty(Server))
			{
				return "";
			}
			var text = string.Concat(PROXY, Server);
			if (!string.IsNullOrEmpty(Port))
			{
				text = string.Concat(text, _CommandLine.SPACE, PROXYPORT, Port);
			}
			if (!string.IsNullOrEmpty(User) && !string.IsNullOrEmpty(Password))
			{
				// The domain switch is emitted only together with credentials, and it is placed
				// before the user switch.
				return string.IsNullOrEmpty(Domain) ? string.Concat(text, _CommandLine.SPACE, PROXYUSER, User, _CommandLine.SPACE, PROXYPASS, Password) : string.Concat(text, _CommandLine.SPACE, PROXYD, Domain, _CommandLine.SPACE, PROXYUSER, User, _CommandLine.SPACE, PROXYPASS, Password);
			}
			return text;
		}

		public static readonly string PROXY = "proxy";

		public static readonly string PROXYPORT = "proxyport";

		public static readonly string PROXYPASS = "proxypass";

		public static readonly string PROXYUSER = "proxyuser";

		public static readonly string PROXYD = "proxyd";
	}
}
