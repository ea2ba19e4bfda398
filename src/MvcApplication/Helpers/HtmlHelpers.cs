using System;
using System.Text;
using System.Web.Mvc;
using System.IO;
using System.Web;
using System.Xml.Linq;
using System.Xml.Serialization;
using ZenvoRix.InstallKey.ClientSide;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using App.Models;

namespace MvcApplication.Helpers
{
  /// <summary>
  /// Extends the HTML Helper with customized methods. This class handles the license of the software and
  /// the encrypted local file holding the registration date.
  /// </summary>
  public static class HtmlHelpers
  {
    /// <summary>
    /// Date of the last key update attempt, shared by all requests in the process. Its default
    /// value never equals today's date, so the first licensed check in a process attempts an
    /// update.
    /// </summary>
    public static DateTime dtDateX;
    /// <summary>
    /// Get the version of customized HTML Helper.
    /// </summary>
    /// <param name="html"></param>
    /// <returns></returns>
    public static string Version(this HtmlHelper html)
    {
      HttpApplication httpApplication = html.ViewContext.HttpContext.ApplicationInstance;
      // The runtime application instance is a generated subclass. Its base type is the
      // application's own class, whose assembly version is reported.
      Version version = httpApplication.GetType().BaseType.Assembly.GetName().Version;
      return version.ToString();
    }   // public static string Version(this HtmlHelper html)
    
    /// <summary>
    /// Static method to encrypt a object and serialize it.
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="path"></param>
    public static void EncryptAndSerialize(object obj, string path)
    {
      var ue = new UnicodeEncoding();
      // UTF-16 gives two bytes per character, so an 8-character string yields 16 bytes. That is
      // the IV size for the default 128-bit block.
      var bytes = ue.GetBytes(StringTable.je(1145));
      var aes = new RijndaelManaged();
      // FileMode.Create replaces any existing file.
      using( var fs = System.IO.File.Open(path, FileMode.Create))
      {
        using( var cs = new CryptoStream(fs, aes.CreateEncryptor(bytes, bytes), CryptoStreamMode.Write))
        {
          // A string argument serializes to a single XML element, which RegisteredDays parses and
          // reads back through its Value.
          var serializer = new XmlSerializer(obj.GetType());
          serializer.Serialize(cs, obj);
        }   // using
        fs.Close();
      }   // using
    }   // public static void EncryptAndSerialize(object obj, string path)
    
    /// <summary>
    /// Static method to get the proper registered date.
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    public static string DecryptAndDeserialize(string filename)
    {
      string s = string.Empty;
      try
      {
        // Must use the same bytes as EncryptAndSerialize. A missing file or a key mismatch throws
        // to the caller. Returns the decrypted XML text.
        byte[] inputBuffer = System.IO.File.ReadAllBytes(filename);
        var ue = new UnicodeEncoding();
        var key = ue.GetBytes(StringTable.je(1145));
        var iv = ue.GetBytes(StringTable.je(1145));
        using( var ms = new MemoryStream(inputBuffer.Length) )
        {
          var aes = new RijndaelManaged();
          var decryptor = aes.CreateDecryptor(key, iv);
          var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);
          ms.Write(inputBuffer, 0, inputBuffer.Length);
          // Rewind after filling the buffer, or the CryptoStream would start reading at the end
          // and return nothing.
          ms.Position = 0;
          s = new StreamReader(cs).ReadToEnd();
          cs.Close();
          ms.Dispose();
        }   // using
      }
      catch( Exception e )
      {
        throw e;
      }
      return s;
    }   // public static string DecryptAndDeserialize(string filename)

/// <summary>
/// HTML based string for the number of days of a license is available
/// </summary>
/// <param name="html"></param>
/// <returns></returns>
    public static string RegisteredDays(this HtmlHelper html)
    {
      string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
      folder += StringTable.je(1162);
      DateTime today = DateTime.Now.Date;
      string db = "";
      // Without the stored file, the last write time of a mapped application directory is saved as
      // the registration date, and this call reports 0 days.
      if( System.IO.File.Exists(folder) )
      {
        XElement xEle = XElement.Parse(DecryptAndDeserialize(folder));
        db = xEle.Value;
        if( db.Length > 0 )
        {
          // Parses with the current culture, matching the DateTime.ToString call that wrote the
          // value. An empty value leaves today's date, giving 0.
          today = Convert.ToDateTime(db);
        }
        today = today.Date;
      }
      else
      {
        string path = html.ViewContext.HttpContext.Server.MapPath(StringTable.je(1191));
        DirectoryInfo directoryInfo = new DirectoryInfo(path);
        DateTime dtDate = directoryInfo.LastWriteTime;
        EncryptAndSerialize(dtDate.ToString(), folder);
      }
      double dtDiff = 0.0;
      DateTime dtCur = DateTime.Now.Date;
      double dtX = dtCur.ToOADate();
      double dtY = today.Date.ToOADate();
      int iret = 0;
      // Both values are whole-day OLE dates. A date stored 10 days ago gives "10"; a date more
      // than 30 days back gives "0".
      if( !((dtX - dtY) > 30) )
      {
        dtDiff = dtX - dtY;
        iret = Convert.ToInt32(dtDiff);
      }
      return iret.ToString();
    }   // public static string RegisteredDays(this HtmlHelper html)
    
    /// <summary>
    /// HTML based string to get the registered license name.
    /// </summary>
    /// <param name="html"></param>
    /// <returns></returns>
    public static MvcHtmlString RegisteredName(this HtmlHelper html)
    {
      // Razor writes an MvcHtmlString as is, without HTML encoding.
      string sMe = LicenseKey();
      return new MvcHtmlString( sMe );
    }   // public static MvcHtmlString RegisteredName(this HtmlHelper html)
    
    /// <summary>
    /// HTML Extended method if a licence is available.
    /// </summary>
    /// <param name="html"></param>
    /// <returns></returns>
    public static bool HasLicenceKey(this HtmlHelper html)
    {
      return Registered();
    }   // public static bool HasLicenceKey(this HtmlHelper html)

    /// <summary>
    /// Check if the license is registered
    /// </summary>
    /// <returns></returns>
    public static bool Registered()
    {
      ClientLicense clientLicense = ConfigStrings.ii();
      if( clientLicense.IsLicensed)
      {
        // The date is recorded before the attempt, so a failing update is not retried until the
        // next day. Its exception is ignored and the current state is still returned.
        if( dtDateX != DateTime.Now.Date )
        {
          dtDateX = DateTime.Now.Date;
          try {
            clientLicense.UpdateKey();
          } catch ( Exception ) {
            ; // nop
          }
        }
      }   // if( clientLicense.IsLicensed )
      // Read after any update attempt rather than reused from before it.
      return clientLicense.IsLicensed;
    }   // public static bool Registered()

    /// <summary>
    /// Validates the product key against the license server.
    /// </summary>
    /// <param name="sLicense">The sLicense parameter</param>
    /// <returns></returns>
    public static string InstallLicense(string sLicense)
    {
      ClientLicense license = ConfigStrings.ii();
      ZenvoRix.InstallKey.Common.EnumValidationStatus validationResult = license.ValidateAgainstServer(sLicense);
      string sError = "";
      // Failed, InvalidKey and None share one message, and OK also returns a message. A status not
      // listed here yields an empty string.
      switch (validationResult)
      {
        case ZenvoRix.InstallKey.Common.EnumValidationStatus.Failed:
          sError = StringTable.je(1202);
          break;
        case ZenvoRix.InstallKey.Common.EnumValidationStatus.InvalidKey:
          sError = StringTable.je(1202);
          break;
        case ZenvoRix.InstallKey.Common.EnumValidationStatus.None:
          sError = StringTable.je(1202);
          break;
        case ZenvoRix.InstallKey.Common.EnumValidationStatus.OK:
          sError = StringTable.je(1366);
          break;
        case ZenvoRix.InstallKey.Common.EnumValidationStatus.Revoked:
          sError = StringTable.je(1510);
          break;
        case ZenvoRix.InstallKey.Common.EnumValidationStatus.Violation:
          sError = StringTable.je(1587);
          break;
        default:
          sError = string.Empty;
          break;
      }
      return sError;
    }   // public static string InstallLicense(string sLicense)
    
    /// <summary>
    /// Gets the value of the license key. 
    /// </summary>
    /// <returns></returns>
    public static string LicenseKey()
    {

      ClientLicense license = ConfigStrings.ii();
      string s58 = StringTable.je(1706);
      // An unlicensed installation gets the fixed text from StringTable instead of a customer
      // name.
      if (license.IsLicensed)
      {
        return license.CustomerName;
      }
      else
      {
        return s58;
      }
    }   // public static string LicenseKey()
  }   // public static class HtmlHelpers
}
