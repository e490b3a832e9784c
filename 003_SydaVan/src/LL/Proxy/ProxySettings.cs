/*
 * Holds proxy server, port, credentials and domain as strings and renders them in several forms: a
 * user:password@host:port string, a URL built from string-table fragments, a System.Net.WebProxy,
 * and command-line switches. Each form comes out empty or null when Server is blank, and
 * credentials are added only when User and Password are both non-blank. Update merges one instance
 * into another field by field.
 */
using System;
using System.ComponentModel;

namespace SydaVan.LL.Proxy
{
  /// <summary>
  /// Deriving from ExpandableObjectConverter and naming itself as its own TypeConverter lets a
  /// property grid expand an instance into its properties.
  /// </summary>
  [Serializable]
  [Browsable(true)]
  [Description("Expand to set proxy settings.")]
  [Category("Proxy Settings")]
  [TypeConverter(typeof(ProxySettings))]
  public class ProxySettings : ExpandableObjectConverter
  {
    /// <summary>
    /// Switch names used by CommandLine, which appends each value directly after its name with no
    /// separator.
    /// </summary>
    public static readonly string PROXY = "proxy";
    public static readonly string PROXYPORT = "proxyport";
    public static readonly string PROXYPASS = "proxypass";
    public static readonly string PROXYUSER = "proxyuser";
    public static readonly string PROXYD = "proxyd";

    public string Server { get; set; }
    public string Port { get; set; }
    public string User { get; set; }
    public string Password { get; set; }
    public string Domain { get; set; }

    /// <summary>
    /// Only non-null fields of from overwrite this instance, so an empty string is still copied but
    /// null keeps the current value; returns true if at least one field was copied, and false for a
    /// null or all-null source.
    /// </summary>
    public bool Update(ProxySettings from)
    {
      if (from == null)
        return false;

      bool updated = false;

      if (from.Server != null)
      {
        Server = from.Server;
        updated = true;
      }
      if (from.Port != null)
      {
        Port = from.Port;
        updated = true;
      }
      if (from.User != null)
      {
        User = from.User;
        updated = true;
      }
      if (from.Password != null)
      {
        Password = from.Password;
        updated = true;
      }
      if (from.Domain != null)
      {
        Domain = from.Domain;
        updated = true;
      }

      return updated;
    } //end Update

    public string LimeLm()
    {
      if (String.IsNullOrWhiteSpace(Server))
        return "";

      string svr = String.IsNullOrWhiteSpace(Port) ? Server : (Server + @":" + Port);

      // For example, Server "host", Port "8080", User "u" and Password "p" give "u:p@host:8080"; a
      // user without a password gives just "host:8080".
      if (!String.IsNullOrWhiteSpace(User))
      {
        if (!String.IsNullOrWhiteSpace(Password))
          return User + @":" + Password + "@" + svr;
      }

      return svr;
    } //end LimeLm

    public string WyUpdate()
    {
      if (String.IsNullOrWhiteSpace(Server))
        return "";

      string ret = String.IsNullOrWhiteSpace(Port) ? "http://" + Server + StringTable.Lookup(32918) : "http://" + Server + ":" + Port + StringTable.Lookup(32918);

      if (!String.IsNullOrWhiteSpace(User)) //then we have a bounce credential...perhaps
      {
        if (!String.IsNullOrWhiteSpace(Password))
          ret = ret + StringTable.Lookup(32953) + Password + StringTable.Lookup(32844) + User + StringTable.Lookup(32918);
      }

      // Domain is appended even when no credentials were added above.
      if (!String.IsNullOrWhiteSpace(Domain))
        ret = ret + StringTable.Lookup(32848) + Domain + StringTable.Lookup(32918);

      return ret;
    } //end WyUpdate

    public System.Net.WebProxy HttpClientWebProxy()
    {
      if (String.IsNullOrWhiteSpace(Server))
        return null;

      string svr = String.IsNullOrWhiteSpace(Port) ? (Server ?? "") : (Server + @":" + Port);

      // The true argument sets bypass-on-local; any branch missing User or Password returns a
      // proxy without credentials.
      if (!String.IsNullOrWhiteSpace(User))
      {
        if (String.IsNullOrWhiteSpace(Password))
          return new System.Net.WebProxy(svr, true, null);
      }
      else //no supplied credentials from proxy settings
      {
        return new System.Net.WebProxy(svr, true, null);
      }

      // Reaching this point means User and Password are both non-blank; Domain only decides which
      // NetworkCredential constructor is used.
      if (String.IsNullOrWhiteSpace(Domain))
        return new System.Net.WebProxy(svr, true, null, new System.Net.NetworkCredential(User, Password));

      return new System.Net.WebProxy(svr, true, null, new System.Net.NetworkCredential(User, Password, Domain));
    } //end HttpClientWebProxy

    public string CommandLine()
    {
      if (String.IsNullOrWhiteSpace(Server))
        return "";

      string ret = PROXY + Server;
      if (!String.IsNullOrWhiteSpace(Port))
        ret = ret + @" " + PROXYPORT + Port;

      // Credentials are emitted only as a pair, and the domain switch goes ahead of them only when
      // Domain is also set.
      if (String.IsNullOrWhiteSpace(User))
        return ret;

      if (String.IsNullOrWhiteSpace(Password))
        return ret;

      if (String.IsNullOrWhiteSpace(Domain))
        return ret + @" " + PROXYUSER + User + @" " + PROXYPASS + Password;

      return ret + @" " + PROXYD + Domain + @" " + PROXYUSER + User + @" " + PROXYPASS + Password;
    } //end CommandLine
  }
} //end namespace
