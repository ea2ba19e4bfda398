using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using App.Models;
using CustomIdentifiers;
using ZenvoRix.InstallKey.Common;

namespace ZenvoRix.InstallKey.ClientSide
{
	/// <summary>
	/// A subsystem that can control licensing of an application to a user/client based on a specific installation of the application.  It supports persistence of a surety (certificate)
	/// so that it can be validated at a future time without the need to connect back to a server.  Having a local copy of a surety allows an application to know if an installkey is valid even
	/// when not connected to the internet.  
	/// </summary>
	public class ClientLicense
	{
		private string m_validatorUrl = null;
		private Surety m_surety = null;

		private string m_keysetName = null;
		private int m_timeOut = 0;
		private Dictionary<string, object> m_propertyBag = null;
		private string m_keysetVector = null;
		private string m_keysetCryptoKey = null;
		private string m_keysetHashSalt = null;
		ISuretyStorage m_suretyStorage = null;
		private Boolean m_encryptLocalSurety = true;
		ITimeProvider m_timeProvider = null;
    ClientLicenseMonitor m_checkExpired = null;
    IList<IIdentifierFinder> m_identifierFinders;
    IClientIdentifierMatch m_clientIdentifierMatch;

    /// <summary>
    /// Initializes a new instance of the ClientLicense class.
    /// </summary>
    /// <param name="password">
    /// The password that the keyset was encrypted with.
    /// </param>
    /// <param name="keysetFactorXml">
    /// The keyset factor (retrieved from the server or elsewhere) in Xml form.
    /// </param>
		public ClientLicense(string password, string keysetFactorXml)
		{
      // A missing tag yields null. A null validation code then surfaces from Init as an
      // ArgumentException naming the password.
      string keysetName = ExtractInnerXml(keysetFactorXml, Constants.CttKeysetName);
      string validationCode = ExtractInnerXml(keysetFactorXml, Constants.CttValidationCode);
      string factorCode = ExtractInnerXml(keysetFactorXml, Constants.CttFactorCode);

      //call the shared initialization
      this.Init(password, keysetName, validationCode, factorCode);
		}

    /// <summary>
    /// Initializes a new instance of the ClientLicense class.
    /// </summary>
    /// <param name="password">
    /// The password that the keyset was encrypted with.
    /// </param>
    /// <param name="keysetName">
    /// The name of the registered keyset.
    /// </param>
    /// <param name="validationCode">
    /// The encrypted form of a known GUID that validates a correct password.  It
    /// usually comes from a server side registration based upon a keyset.
    /// </param>
    /// <param name="factorCode">
    /// The encrypted factoring vector created from the validation code.  This value
    /// is encrypted in the installKey based upon the installbase, creating essentially
    /// a two-factor key.
    /// </param>
    public ClientLicense(string password, string keysetName, string validationCode, string factorCode)
    {
      this.Init(password, keysetName, validationCode, factorCode);
    }

    /// <summary>
		/// For creating a surety from data initially retrieved from the server
		/// </summary>
		/// <param name="password"></param>
		/// <param name="keysetName"></param>
		/// <param name="validationCode"></param>
		/// <param name="factorCode"></param>
    private void Init(string password, string keysetName, string validationCode, string factorCode)
    {
      m_timeProvider = null;
      m_checkExpired = new ClientLicenseMonitor(this);
      m_identifierFinders = null;

      // Builds the list when it is null, then fills it with exactly the five default finders.
      GenerateIdentifierFindersDefaultSet();
      // At least three current identifiers must match those in a stored surety, so some hardware
      // can change without failing the match.
      this.m_clientIdentifierMatch = new MinCountClientIdentifierMatch(3);
      this.m_encryptLocalSurety = true;

      // The proxy is created only to read its configured Url and Timeout as defaults, and it is
      // disposed at once.
      using (ZenvoRix.InstallKey.ClientSide.InstallKeyValidator.Validator validator = new ZenvoRix.InstallKey.ClientSide.InstallKeyValidator.Validator())
      {
        this.m_validatorUrl = validator.Url;
        this.m_timeOut = validator.Timeout;
      }

      this.m_surety = null;
      this.m_keysetName = keysetName;
      this.m_keysetCryptoKey = validationCode;
      this.m_keysetVector = factorCode;
      // The password serves as the Crypter key and as the salt for surety serialization, so every
      // stored surety depends on it.
      this.m_keysetHashSalt = password;

      //PHASE 0 - PASSWORD
      //https://www.owasp.org/index.php/Password_Storage_Cheat_Sheet
      Hasher hasher = new Hasher(EnumHashSize.SHA256);
      Boolean b;

      // The validation code is two halves: the first hashes the password and the second the keyset
      // name. For a 128-character code these are characters 0-63 and 64-127.
      try
      {
        //check the keyset name against the second half of the validation code
        b = hasher.IsHashWithSaltMatch(this.m_keysetName, validationCode.Substring(validationCode.Length / 2));
      }
      catch (SystemException ex)
      {
        // Any system failure in the check, including a null code, is reported as an
        // ArgumentException rather than propagated.
        throw new ArgumentException("Password is invalid.", "password", ex);
      }

      if (b == false)
      {
        throw new ArgumentException("Password is invalid.", "password");
      }

      //check the password against the first half of the validation code
      try
      {
        b = hasher.IsHashWithSaltMatch(this.m_keysetHashSalt, validationCode.Substring(0, validationCode.Length / 2));
      }
      catch (SystemException ex)
      {
        throw new ArgumentException("Factor Code is invalid.  To create a ClientLicense from an existing secured surety, use the constructor that takes the security surety xml.", "factorCode", ex);
      }

      if (b == false)
      {
        throw new ArgumentException("Factor Code is invalid.  To create a ClientLicense from an existing secured surety, use the constructor that takes the security surety xml.", "factorCode");
      }

      // Decrypting the factor code with the password shows the two belong together. The decrypted
      // value is discarded.
      try
      {
        //see if the decryption works.  usually indicates the password is invalid
        string guidNull = DecryptVectorString();
      }
      catch (SystemException ex)
      {
        throw new ArgumentException("Keyset Factor is invalid.  This usually indicates that the password is incorrect.", "keysetVector", ex);
      }

      // Used only while unlicensed; once licensed, PropertyBag returns the surety's own bag
      // instead.
      this.m_propertyBag = new Dictionary<string, object>();
      this.m_suretyStorage = null;
    }

		/// <summary>
		/// Gets or sets an ITimeProvider.  If not set, a ServerTimeProvider is used.
		/// </summary>
		public ITimeProvider TimeProvider
		{
			get
			{
				// Created on first use. The default provider asks the validator service for the
				// time and checks the reply with the password.
				if (m_timeProvider == null)
				{
					m_timeProvider = new ServerTimeProvider(this, this.m_keysetHashSalt);
				}

				return this.m_timeProvider;
			}

			set
			{
				// Assigning the same provider again keeps the monitor's cached result.
				if (this.m_timeProvider == value)
				{
					return;
				}

				this.m_timeProvider = value;
				this.m_checkExpired.Reset(); //to kill the cached response from the prior provider 
			}
		}

    public IClientIdentifierMatch ClientIdentifierMatch
    {
      get { return this.m_clientIdentifierMatch; }
      set { this.m_clientIdentifierMatch = value; }
    }

    /// <summary>
    /// Returns the inner XML of the last element named tagName, or null when there is none. Inner
    /// XML is raw, so escaped characters such as &amp;amp; stay escaped.
    /// </summary>
    private String ExtractInnerXml(string xmlStr, string tagName)
    {
      string val = null;

      using (MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xmlStr)))
      {
        using (XmlTextReader reader = new XmlTextReader(ms))
        {
          // A DOCTYPE is skipped rather than rejected, so parsing still continues.
          reader.DtdProcessing = DtdProcessing.Ignore;

          while (reader.Read())
          {
            if (reader.IsStartElement(tagName))
            {
              val = reader.ReadInnerXml();
            }
          }

          reader.Close();
        }

        ms.Close();
      }

      return val;
    }

    /// <summary>
    /// Throws when the password does not fit the factor code. Init relies on this throw.
    /// </summary>
    private string DecryptVectorString()
    {
      Crypter crypter = new Crypter(m_keysetHashSalt, KeysetFactor.KeysetVector); //SECURITY ALERT: Vector normally private
      return crypter.Decrypt(m_keysetVector);
    }

		/// <summary>
		/// Gets or sets the Url for the validator web service.  This only needs to
		/// be set when the service or keyset is hosted in a different location than the
		/// client application.
		/// </summary>
		public string ValidatorUrl
		{
			get { return this.m_validatorUrl; }
			set { this.m_validatorUrl = value; }
		}

    /// <summary>
    /// Gets or sets the time, in seconds, before a request times out.
    /// </summary>
    public int Timeout
    {
      get { return this.m_timeOut; }
      set { this.m_timeOut = value; }
    }

		/// <summary>
		/// Gets the name of the keyset this surety was created upon.
		/// </summary>
		public string KeysetName
		{
			get { return this.m_keysetName; }
		}

		/// <summary>
		/// Verifies if an installkey matches any client in the keyset (and it not cryptographically validated)
		/// </summary>
		/// <param name="installKey"></param>
		/// <returns>returns true if the installkey is found to decrypt.</returns>
		public bool DoesInstallKeyMatchKeyset(string installKey)
		{
			// Only a format error means no match. Other exceptions, such as one from decrypting
			// the vector, propagate.
			KeysetFactor factor = new KeysetFactor(DecryptVectorString());

			try
			{
				Guid tempGuid = factor.ConvertFromInstallKey(installKey);
			}
			catch (InstallKeyFormatException)
			{
				return false;
			}


			return true; //if no error in decryption, the installkey is correctly formed
		}


		/// <summary>
		/// Validate one installkey against the keyset, by calling the special web service able do to such.
		/// </summary>
		/// <param name="installKey">The key to validate, obtained from the client</param>
		/// <returns>Validation result</returns>
		public EnumValidationStatus ValidateAgainstServer(string installKey)
		{
			ZenvoRix.InstallKey.ClientSide.InstallKeyValidator.Validator validator;
			// The surety is built before any network call, so a malformed install key throws
			// without contacting the server.
			string suretyInput = GetUnvalidatedSurety(installKey);

			ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(ValidateServerCertificate);
			this.ValidatorUrl = @"https://www.velsalor.com/ws_validator.asmx";

			validator = new ZenvoRix.InstallKey.ClientSide.InstallKeyValidator.Validator();
			using (validator)
			{
				if (!string.IsNullOrEmpty(this.ValidatorUrl))
				{
					validator.Url = this.ValidatorUrl;
				}

        validator.Timeout = this.Timeout;
        string validatedSurety = validator.ValidateSurety(suretyInput);
        // The result is persisted whatever its status. UpdateKey, by contrast, persists only OK,
        // Revoked or Violation.
        m_surety = Surety.DeserializeSurety(validatedSurety, this.m_keysetHashSalt);
        this.PersistSuretyData(Common.Surety.SerializeSurety(m_surety, this.m_keysetHashSalt)); //adds entropy to installkey
			}

      return m_surety.ValidationStatus;
		}


		/// <summary>
		/// Revalidate the locally stored surety with the webservice, and cache the new status
		/// </summary>
		/// <returns>
		/// Validation result.  In the event of an error in decryption, this could return EnumValidationStatus.Failed.
		/// </returns>
    public EnumValidationStatus UpdateKey()
    {
      ZenvoRix.InstallKey.ClientSide.InstallKeyValidator.Validator validator;
      string key = LoadSurety();

      ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(ValidateServerCertificate);
      this.ValidatorUrl = @"https://www.velsalor.com/ws_validator.asmx";

			validator = new ZenvoRix.InstallKey.ClientSide.InstallKeyValidator.Validator();
			using (validator)
			{
				if (!string.IsNullOrEmpty(this.ValidatorUrl))
				{
					validator.Url = this.ValidatorUrl;
				}

        validator.Timeout = this.Timeout;

        //result is always serialized
        string validatedSurety = validator.ValidateSurety(key);
        // m_surety is replaced in memory whatever status the service returns.
        m_surety = Surety.DeserializeSurety(validatedSurety, this.m_keysetHashSalt);
			}


			//the webservice returned a package that is trust-worthy and says all is well, OR
			if (m_surety.ValidationStatus == EnumValidationStatus.OK ||
				  m_surety.ValidationStatus == EnumValidationStatus.Revoked ||
				  m_surety.ValidationStatus == EnumValidationStatus.Violation)
			{
				// Keeping Revoked and Violation on disk makes IsLicensed stay false offline. Any
				// other status leaves the earlier stored surety in place.
				PersistSuretyData(Common.Surety.SerializeSurety(m_surety, this.m_keysetHashSalt)); //adds entropy to installkey
			}

			return m_surety.ValidationStatus;
		}


		/// <summary>
		/// Produce a signed, validated surety from an installKey and set the surety up for local checking to avoid server connections.
		/// </summary>
		/// <param name="installKey">The InstallKey to stamp the surety with</param>
		/// <returns>An unvalidated surety to be sent back for check by the server.</returns>
		public string GetUnvalidatedSurety(string installKey)
		{
			//with a sure-fire key, create an unverified surety
			string ret = CreateUnvalidatedSurety(installKey);

			return ret;
		}


		/// <summary>
		/// Apply a surety validated by the server for the given installKey and persist it locally.
		/// </summary>
		/// <param name="installKey"></param>
		/// <param name="suretyXml"></param>
		/// <returns></returns>
		public EnumValidationStatus ApplyValidatedSurety(string installKey, string suretyXml)
		{
      //This keyset name could contain special characters and therefore needs special serialization rules, but this is handled
      //in the Surety class, which re-encodes the data.
      Surety surety = Surety.DeserializeSurety(suretyXml, this.m_keysetHashSalt);

      // Each early return leaves m_surety and the stored file unchanged. Only an OK surety for
      // this keyset, key and machine is kept.
      if (m_keysetName != surety.Keyset)
      {
        return EnumValidationStatus.Failed;
      }

      KeysetFactor factor = new KeysetFactor(DecryptVectorString());

      // A malformed install key throws here instead of returning Failed.
      if (factor.ConvertFromInstallKey(installKey) != surety.InstallGuid)
      {
        return EnumValidationStatus.Failed;
      }

      if (this.DoesSuretyIdentifierSetMatch(surety) == false)
      {
        return EnumValidationStatus.Failed;
      }

      // A non-OK status is returned to the caller but is neither kept nor persisted.
      if (surety.ValidationStatus != EnumValidationStatus.OK)
      {
        return surety.ValidationStatus;
      }

			//finally, the surety is in good shape, and was generated for this installKey

			this.m_surety = surety;
			PersistSuretyData(ZenvoRix.InstallKey.Common.Surety.SerializeSurety(m_surety, this.m_keysetHashSalt)); //adds entropy to installkey

			return m_surety.ValidationStatus;
		}

		string CreateUnvalidatedSurety(string installKey)
		{
			KeysetFactor factor = new KeysetFactor(DecryptVectorString());

			Surety surety = new Surety();
			surety.InstallGuid = factor.ConvertFromInstallKey(installKey);

			surety.Keyset = this.m_keysetName;

      IdentifierFinderBase finders = new IdentifierCollector(this.IdentifierFinders);
      finders.FindIdentifiers();
			surety.InstallIdentifiers.AddRange(finders.IdentifierList);

			// Reading PropertyBag goes through IsLicensed, which may load the stored surety. When
			// licensed, it is that surety's bag that gets copied.
			foreach (var kv in this.PropertyBag)
			{
				surety.PropertyBag.Add(kv.Key, kv.Value);
			}

			return Surety.SerializeSurety(surety, this.m_keysetHashSalt);
		}

    /// <summary>
    /// Return a reference to the identifier finders used by this surety.  Typically, you could change these at any time prior to
    /// storing and using a surety.  While changing the finders after a surety is stored works from a programmatic point of view,
    /// the validation against them will always fail, as the signature is generated from hashed values of the identifiers, not 
    /// from the finders themselves.  Thus, invalidating all surety data already stored.  The default set holds five finders, the last being the Machine Name.
    /// </summary>
    public IList<IIdentifierFinder> IdentifierFinders { get { return this.m_identifierFinders; } }

    private void GenerateIdentifierFindersDefaultSet()
    {
      if (this.m_identifierFinders == null)
      {
        this.m_identifierFinders = new List<IIdentifierFinder>();
      }

      // Clearing first means a repeat call leaves exactly the five defaults.
      this.m_identifierFinders.Clear();
      this.m_identifierFinders.Add(new NetworkIdentifierFinder());
      this.m_identifierFinders.Add(new SystemIdentifierFinder());
      this.m_identifierFinders.Add(new VolumeIdentifierFinder());
      this.m_identifierFinders.Add(new DiskIdentifierFinder());
      this.m_identifierFinders.Add(new MachineNameFinder());
    }


		/// <summary>
    /// Validate current surety data to determine if there is a valid working product license.
    /// </summary>
    public Boolean IsLicensed
    {
      get 
      {
        // A loaded surety is cached only after it passes the identifier match. Later calls skip
        // loading and check only the status.
        if (m_surety == null)
        {
          string surety;

          try
          {
            surety = LoadSurety();
          }
          catch (Exception)
          {
            // Any storage, XML or decryption error counts as not licensed.
            return false;
          }

          if (surety == null)
          {
            return false;
          }

          //load the data (which tests for all the secured checkpoints)
          Surety trialSurety;

          try
          {
            // Only TransferObjectException means not licensed; other deserialization errors
            // propagate.
            trialSurety = Surety.DeserializeSurety(surety, this.m_keysetHashSalt);
          }
          catch (TransferObjectException)
          {
            return false;
          }

          if (!this.DoesSuretyIdentifierSetMatch(trialSurety))
          {
            return false;
          }

          //success, hopefully, and a rebuilt surety
          this.m_surety = trialSurety;
        }

        //double check this after the deserialization processes
        if (m_surety.ValidationStatus != EnumValidationStatus.OK)
        {
          // This also applies to a surety cached by UpdateKey or ValidateAgainstServer, so a
          // Revoked or Violation result ends licensing at once.
          return false;
        }

        return true;
      }
    }

    /// <summary>
    /// Gets a value indicating whether the current license is a trial license.  Call IsLicensed first as an exception is thrown if the current instance is not licensed.
    /// </summary>
    public Boolean IsTrial
    {
      get 
      {
        if (this.IsLicensed == false)
        {
          throw new NotLicensedException("The current ClientLicense is not licensed.");
        }

        return this.m_surety.IsTrial;
      }
    }

    /// <summary>
    /// Gets the time at which the trial period expires.  This value is invalid if the
    /// license is full and non-trial.  Call IsLicensed first as an exception is thrown if the current instance is not licensed.
    /// </summary>
    public DateTime TrialExpires
    {
      get
      {
        if (this.IsLicensed == false)
        {
          throw new NotLicensedException("The current ClientLicense is not licensed.");
        }

        return this.m_surety.TrialExpires;
      }
    }

    /// <summary>
    /// Gets a value indicating whether the duration of the trial period has expired.
    /// Will always return false for a non-trial license.  Call IsLicensed first as an exception is thrown if the current instance is not licensed.
    /// </summary>
    public Boolean IsTrialExpired()
    {
      if (this.IsLicensed == false)
      {
        throw new NotLicensedException("The current ClientLicense is not licensed.");
      }

      if (!this.IsTrial)
      {
        return false;
      }

      // The monitor decides expiry. Its cached answer is reset whenever TimeProvider changes.
      return m_checkExpired.IsExpired();
    }

    /// <summary>
    /// Gets the current InstallKey.  Call IsLicensed first as an exception is thrown if the current instance is not licensed.
    /// </summary>
    public string InstallKey
    {
      get 
      {
        if (this.IsLicensed == false)
        {
          throw new NotLicensedException("The current ClientLicense is not licensed.");
        }

        // The key is rebuilt from the surety's GUID on each read and is never stored.
        KeysetFactor factor = new KeysetFactor(DecryptVectorString());
        return factor.ConvertToInstallKey(this.m_surety.InstallGuid);
      }
    }


    /// <summary>
    /// Gets the number of installations for this install key; this is the count of the number of GUIDs having been validated.  Call IsLicensed first as an exception is thrown if the current instance is not licensed.
    /// </summary>
    public int InstallCount
    {
      get 
      {
        if (this.IsLicensed == false)
        {
          throw new NotLicensedException("The current ClientLicense is not licensed.");
        }

        return this.m_surety.InstallCount;
      }
    }


    /// <summary>
    /// Gets the Max number of installations for this installKey.  A value of 0 or -1 indicates unlimited installations of this key[set]. Call IsLicensed first as an exception is thrown if the current instance is not licensed.
    /// </summary>
    public int MaxInstalls
    {
      get 
      {
        if (this.IsLicensed == false)
        {
          throw new NotLicensedException("The current ClientLicense is not licensed.");
        }

        return this.m_surety.MaxInstalls;
      }
    }


    /// <summary>
    /// Gets the Name of the customer registered to this installKey.  Call IsLicensed first as an exception is thrown if the current instance is not licensed.
    /// </summary>
    public string CustomerName
    {
      get 
      {
        if (this.IsLicensed == false)
        {
          throw new NotLicensedException("The current ClientLicense is not licensed.");
        }

        return this.m_surety.CustomerName;
      }
    }


    /// <summary>
    /// Property bag that can be used to store custom and generalized data per keyset.
    /// </summary>
    public Dictionary<string, object> PropertyBag
    {
      get
      {
        //if not licensed, the local property bag is returned.
        if (!this.IsLicensed)
        {
          // Values added here before licensing go into new unvalidated sureties. Once licensed,
          // the surety's bag is returned and this local bag is no longer reachable.
          return this.m_propertyBag;
        }

        return this.m_surety.PropertyBag;
      }
    }

		/// <summary>
		/// Validates the identifiers of a surety against the identifiers currently found on this machine.
		/// </summary>
		/// <returns></returns>
		private bool DoesSuretyIdentifierSetMatch(Surety surety)
		{
      // The finders run on every call, so hardware identifiers are read fresh each time.
      IdentifierFinderBase finders = new IdentifierCollector(this.IdentifierFinders);
      finders.FindIdentifiers();
      bool ret = ClientIdentifierMatch.IsMatch(
        surety.InstallIdentifiers,
        finders.IdentifierList
        );

			return ret;
		}


		/// <summary>
		/// This affects writing only. Reading decrypts whenever the protected element is present,
		/// so both kinds of file load.
		/// </summary>
		public Boolean EncryptLocalSurety
		{
			get { return this.m_encryptLocalSurety; }
			set { this.m_encryptLocalSurety = value; }
		}

		private string LoadSurety()
		{
			// A custom storage replaces the default file entirely. Either one is initialized with
			// the keyset name before each use.
			if (m_suretyStorage != null)
			{
				m_suretyStorage.Initialize(this.KeysetName);
				return DecryptSuretyData(m_suretyStorage.RestoreSurety());
			}

			// The default file lives under the common application data folder and is named from
			// the keyset.
			SuretyStorageFile fileStorage = new SuretyStorageFile();
			fileStorage.Initialize(this.KeysetName);
			return DecryptSuretyData(fileStorage.RestoreSurety());
		}

		private void PersistSuretyData(string surety)
		{
			if (m_suretyStorage != null)
			{
				m_suretyStorage.Initialize(this.KeysetName);
				m_suretyStorage.PersistSurety(EncryptSuretyData(surety));
				return;
			}

			SuretyStorageFile fileStorage = new SuretyStorageFile();
			fileStorage.Initialize(this.KeysetName);
			fileStorage.PersistSurety(EncryptSuretyData(surety));
		}


		/// <summary>
		/// Protects the serialized surety on the client by encrypting it into an xml element.
		/// </summary>
		/// <param name="suretyString"></param>
		/// <returns></returns>
		private string EncryptSuretyData(string suretyString)
		{
			string encrypText = suretyString;

			if (this.EncryptLocalSurety == false)
			{
				return encrypText;
			}

			// The ciphertext is written as the text of a single element. DecryptSuretyData
			// recognizes that element by its name.
			Crypter crypter = new Crypter(this.m_keysetHashSalt, KeysetFactor.KeysetVector); //SECURITY ALERT: Vector also used to protect keycache

			using (MemoryStream ms = new MemoryStream())
			{
				using (StreamWriter sw = new StreamWriter(ms, Encoding.UTF8))
				{
					using (XmlWriter writer = XmlWriter.Create(sw))
					{
						writer.WriteStartDocument();
						writer.WriteStartElement(Constants.CttLocalSuretyElementName);
						writer.WriteString(crypter.Encrypt(suretyString));
						writer.WriteEndElement();
						writer.WriteEndDocument();
						writer.Flush();
						writer.Close();
					}

					sw.Flush();
					sw.Close();
				}

				// The bytes are read only after the writers are closed, so the whole document has
				// been flushed into the stream.
				encrypText = Encoding.UTF8.GetString(ms.ToArray());
			}

			return encrypText;
		}


		/// <summary>
		/// Restores the surety data, decrypting it when it is stored in the protected element.
		/// </summary>
		/// <param name="suretyData"></param>
		/// <returns></returns>
		private string DecryptSuretyData(string suretyData)
		{
			// Null means nothing is stored and is passed through unchanged.
			if (suretyData == null)
			{
				return null;
			}

			string rawData = suretyData;

			using (MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(suretyData)))
			{
				using (XmlReader reader = XmlReader.Create(ms))
				{
					XmlNodeType nType = reader.MoveToContent();

					// Data not wrapped in the protected element is returned as is, so unencrypted
					// sureties still load. Input that is not XML throws from the reader.
					if (nType == XmlNodeType.Element)
					{
						if (reader.Name == Constants.CttLocalSuretyElementName)
						{
							Crypter crypter = new Crypter(this.m_keysetHashSalt, KeysetFactor.KeysetVector); //SECURITY ALERT: Vector normally private
							rawData = crypter.Decrypt(reader.ReadElementContentAsString());
						}
					}

					reader.Close();
				}

				ms.Close();
			}

			return rawData;
		}


		/// <summary>
		/// Validates the server certificate for https access
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="certificate"></param>
		/// <param name="chain"></param>
		/// <param name="sslPolicyErrors"></param>
		/// <returns></returns>
		private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
		{
			// Only certificates with no SSL policy errors are accepted. Registered on
			// ServicePointManager, this applies to every HTTPS request in the application domain.
			return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
		}
	}
}
