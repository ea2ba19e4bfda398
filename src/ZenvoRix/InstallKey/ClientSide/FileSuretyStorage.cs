using ZenvoRix.InstallKey.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ZenvoRix.InstallKey.ClientSide
{
  /// <summary>
  /// Abstract class for storing Surety data on the client machine
  /// </summary>
  public abstract class SuretyStorageStream : ISuretyStorage
  {
    private string m_keysetName = null;

    /// <summary>
    /// Overridable implementation for persisting a string to storage.
    /// </summary>
    /// <param name="surety">The serialized surety xml</param>
    protected abstract void OnPersistSurety(string surety);

    /// <summary>
    /// Overidable implementation for restoring the xml state of a surety from storage.
    /// </summary>
    /// <returns>Restored surety string</returns>
    protected abstract string OnRestoreSurety();

    /// <summary>
    /// Create a SuretyStorageStream 
    /// </summary>
    public SuretyStorageStream()
    {
    }

    #region ISuretyStorage Members

    /// <summary>
    /// Must be called before persist or restore, because the default file name is built from the
    /// keyset name stored here.
    /// </summary>
    public void Initialize(string keysetName)
    {
      this.m_keysetName = keysetName;
      // The name is stored first, so KeysetName is already readable inside OnInitialize.
      this.OnInitialize(keysetName);
    }

    /// <summary>
    /// Overridable hook called when the storage is initialized for a keyset.
    /// </summary>
    /// <param name="keysetName">The keyset name</param>
    protected virtual void OnInitialize(string keysetName)
    {
    }

    /// <summary>
    /// Write data to storage
    /// </summary>
    /// <param name="surety">The string to write</param>
    public void PersistSurety(string surety)
    {
      this.OnPersistSurety(surety);
    }


    /// <summary>
    /// Read data from storage
    /// </summary>
    /// <returns>Restored data</returns>
    public string RestoreSurety()
    {
      return this.OnRestoreSurety();
    }

    #endregion

    /// <summary>
    /// Gets the keyset name of this Surety.
    /// </summary>
    protected string KeysetName { get { return this.m_keysetName; } }


    /// <summary>
    /// Write the string to the stream
    /// </summary>
    /// <param name="stream">Stream to use</param>
    /// <param name="surety">String to write</param>
    protected void WriteSurety(Stream stream, string surety)
    {
      // Without an explicit encoding, StreamWriter writes UTF-8 with no byte order mark. Disposing
      // the writer also closes the stream passed in.
      using (StreamWriter writer = new StreamWriter(stream))
      {
        writer.Write(surety);
        writer.Flush();
        writer.Close();
      }
    }


    /// <summary>
    /// Reads all the contents of the stream until EOF.
    /// </summary>
    /// <param name="stream">What to Read</param>
    /// <returns>string contents of the data read</returns>
    protected string ReadSurety(Stream stream)
    {
      string surety;

      // StreamReader detects a byte order mark and otherwise assumes UTF-8. Disposing the reader
      // closes the stream.
      using (TextReader reader = new StreamReader(stream))
      {
        surety = reader.ReadToEnd();
        reader.Close();
      }

      return surety;
    }


    /// <summary>
    /// Get a valid filename based upon the common application data folder and the
    /// keyset.
    /// </summary>
    /// <returns>a full file path mapping to a keyset</returns>
    protected string GetSuretyFilename()
    {
      // Invalid characters are dropped, so "Key:Set" becomes "KeySet". Keysets that differ only in
      // dropped characters therefore share one file.
      List<char> invalid = new List<char>(System.IO.Path.GetInvalidFileNameChars());
      StringBuilder sb = new StringBuilder();
      string commonAppData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
      sb.Append(commonAppData).Append(Constants.CttPathChar);

      // A null keyset name throws here, so Initialize must run first with a non-null name.
      foreach (var c in this.KeysetName)
      {
        //omit w/o warning
        if (!invalid.Contains(c))
        {
          sb.Append(c);
        }
      }

      sb.Append(Constants.CttPtKeyExtension); //keyfile
      return sb.ToString();
    }
  }


  /// <summary>
  /// File-specific SuretyStorageStream.  Adds the ability to change and set the filepath to use.
  /// </summary>
  public class SuretyStorageFile : SuretyStorageStream
  {
    /// <summary>
    /// Local value of the file path to use
    /// </summary>
    private string m_filePath;

    /// <summary>
    /// Constructs a SuretyStorageFile with a FilePath property that resolves internally to a file based upon the
    /// keyset.  This can be changed by setting the FilePath property.
    /// </summary>
    public SuretyStorageFile()
    {
      // Null means the path is computed from the keyset on each persist and restore.
      this.m_filePath = null;
    }


    /// <summary>
    /// Constructs a SuretyStorageFile using a specific path for the surety file.
    /// </summary>
    /// <param name="filePath">The file path to use</param>
    public SuretyStorageFile(string filePath)
    {
      this.m_filePath = filePath;
    }


    /// <summary>
    /// Gets or sets the file path for the Surety.  If null, an internal checker will be used to generate
    /// a file path based upon the keyset.
    /// </summary>
    public string FilePath
    {
      get { return this.m_filePath; }
      set { this.m_filePath = value; }
    }


    /// <summary>
    /// Persist the data to the SuretyStorage.
    /// </summary>
    /// <param name="surety">The string to store</param>
    protected override void OnPersistSurety(string surety)
    {
      string path = this.FilePath;

      if (path == null)
      {
        path = this.GetSuretyFilename();
      }

      // FileMode.Create truncates any existing file, so each persist replaces the whole surety.
      using (FileStream fs = new FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write))
      {
        this.WriteSurety(fs, surety);
        fs.Close();
      }
    }


    /// <summary>
    /// Restore the surety.  If there is no persisted storage, then this method returns null and the
    /// returned object should be treated as a 'new' surety.
    /// </summary>
    /// <returns>Restored surety, or null</returns>
    protected override string OnRestoreSurety()
    {
      String surety;

      string path = this.FilePath;

      if (path == null)
      {
        path = this.GetSuretyFilename();
      }

      // A missing file returns null. LoadSurety passes that on, and IsLicensed reads it as not
      // licensed.
      if (!System.IO.File.Exists(path))
      {
        return null;
      }

      using (FileStream fs = new FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
      {
        surety = this.ReadSurety(fs);
        fs.Close();
      }

      return surety;
    }
  }
}
