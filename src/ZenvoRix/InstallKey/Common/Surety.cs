using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using App.Models;

namespace ZenvoRix.InstallKey.Common
{
	/// <summary>
	/// A Surety contains all the information in an Install Key.
	/// </summary>
	public class Surety : IValidationCodeHolder
	{
		#region Member Variables
		private Guid _installGuid;
		private string _validationCode;
		private string _keyset;
		private List<InstallIdentifier> _installIdentifiers;
		private EnumValidationStatus _validationStatus;
		private Int32 _installCount;
		private Int32 _maxInstalls;
		private XmlDictionary<string, object> _propertyBag;
		private XmlDictionary<string, object> _systemPropertyBag;
		#endregion


		#region Constructors
		/// <summary>
		/// XmlSerializer needs this public parameterless constructor to create the object before
		/// filling it from XML.
		/// </summary>
		public Surety()
		{
			// The list is created here because InstallIdentifiers has no setter, so XmlSerializer
			// fills it by adding items to this existing instance.
			_installIdentifiers = new List<InstallIdentifier>();
			InstallGuid = Guid.Empty;
			ValidationCode = string.Empty;
			Keyset = string.Empty;
			ValidationStatus = EnumValidationStatus.None;
			InstallCount = 0;
			MaxInstalls = 0;
			_propertyBag = new XmlDictionary<string, object>();
			_systemPropertyBag = new XmlDictionary<string, object>();
		}
		#endregion


		#region Public Properties
		public string Keyset
		{
			get { return _keyset; }
			set { _keyset = value; }
		}

		/// <summary>
		/// Gets or sets the install GUID.
		/// </summary>
		/// <value>The install GUID.</value>
		public Guid InstallGuid
		{
			get { return _installGuid; }
			set { _installGuid = value; }
		}

		/// <summary>
		/// Gets or sets the validation code.
		/// </summary>
		/// <value>The validation code.</value>
		public string ValidationCode
		{
			get { return _validationCode; }
			set { _validationCode = value; }
		}

		/// <summary>
		/// A list of Install Identifiers.
		/// </summary>
		/// <value>The install identifiers.</value>
		public List<InstallIdentifier> InstallIdentifiers
		{
			get { return _installIdentifiers; }
		}

		public EnumValidationStatus ValidationStatus
		{
			get { return _validationStatus; }
			set { _validationStatus = value; }
		}

		public Int32 InstallCount
		{
			get { return _installCount; }
			set { _installCount = value; }
		}

		/// <summary>
		/// Gets or sets the name of the customer.
		/// </summary>
		/// <value>The name of the customer.</value>
		[XmlIgnore]
		public string CustomerName
		{
			get
			{
				// A missing entry reads as an empty string rather than null.
				if (!this.SystemPropertyBag.ContainsKey("CustomerName"))
				{
					return string.Empty;
				}

				String agencyName = SystemPropertyBag["CustomerName"].ToString();
				return agencyName;
			}

			set
			{
				String val = value;

				// Null is stored as an empty string, so the getter never returns null through this
				// setter.
				if (val == null)
				{
					val = string.Empty;
				}

				if (!this.SystemPropertyBag.ContainsKey("CustomerName"))
				{
					this.SystemPropertyBag.Add("CustomerName", val);
				}
				else
				{
					this.SystemPropertyBag["CustomerName"] = val;
				}
			}
		}

		/// <summary>
		/// Gets or sets the trial expiration date.  
		/// </summary>
		/// <value>The trial expiration date.</value>
		[XmlIgnore]
		public DateTime TrialExpires
		{
			get
			{
				// With no stored value the trial never expires; DateTime.MaxValue means "no
				// limit".
				if (!this.SystemPropertyBag.ContainsKey("TrialExpires"))
				{
					return DateTime.MaxValue;
				}

				// Convert.ToDateTime parses a string value with the current culture, so a date
				// written under one culture may read differently under another.
				DateTime expiration = Convert.ToDateTime(SystemPropertyBag["TrialExpires"]);
				return expiration;
			}

			set
			{
				if (!this.SystemPropertyBag.ContainsKey("TrialExpires"))
				{
					this.SystemPropertyBag.Add("TrialExpires", value);
				}
				else
				{
					this.SystemPropertyBag["TrialExpires"] = value;
				}
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether this instance is trial.  
		/// </summary>
		/// <value><c>true</c> if this instance is trial; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		public Boolean IsTrial
		{
			get
			{
				// A missing entry means the key is not a trial.
				if (!this.SystemPropertyBag.ContainsKey("IsTrial"))
				{
					return false;
				}

				Boolean trialKey = Convert.ToBoolean(SystemPropertyBag["IsTrial"]);
				return trialKey;
			}

			set
			{
				if (!this.SystemPropertyBag.ContainsKey("IsTrial"))
				{
					this.SystemPropertyBag.Add("IsTrial", value);
				}
				else
				{
					this.SystemPropertyBag["IsTrial"] = value;
				}
			}
		}

		/// <summary>
		/// Holds the maximum number of times a user can install their surety.
		/// </summary>
		public Int32 MaxInstalls
		{
			get { return _maxInstalls; }
			set { _maxInstalls = value; }
		}

		/// <summary>
		/// Holds any additional "unexpected" properties.
		/// </summary>
		public XmlDictionary<string, object> PropertyBag
		{
			// Both bags keep one dictionary instance for the object's lifetime, so references
			// handed out earlier stay valid.
			get
			{
				return _propertyBag;
			}
			set
			{
				// Assignment replaces the contents, not the instance. The entries are copied, and
				// a null value throws when it is enumerated.
				_propertyBag.Clear();

				foreach (KeyValuePair<String, object> p in value)
				{
					_propertyBag.Add(p.Key, p.Value);
				}
			}
		}

		/// <summary>
		/// Holds the system properties.
		/// </summary>
		public XmlDictionary<string, object> SystemPropertyBag
		{
			get
			{
				return _systemPropertyBag;
			}
			set
			{
				_systemPropertyBag.Clear();

				foreach (KeyValuePair<String, object> p in value)
				{
					_systemPropertyBag.Add(p.Key, p.Value);
				}
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Copy Constructor
		/// </summary>
		public Surety(Surety sourceSurety)
		{
			InstallGuid = sourceSurety.InstallGuid;
			ValidationCode = sourceSurety.ValidationCode;
			// A new list is made, so adding or removing entries later does not change the source's
			// list.
			_installIdentifiers = new List<InstallIdentifier>();
			InstallIdentifiers.AddRange(sourceSurety.InstallIdentifiers);
			Keyset = sourceSurety.Keyset;
			ValidationStatus = sourceSurety.ValidationStatus;
			InstallCount = sourceSurety.InstallCount;
			MaxInstalls = sourceSurety.MaxInstalls;
			_propertyBag = new XmlDictionary<string, object>();

			// The bags are rebuilt entry by entry; the values themselves are the same objects the
			// source holds.
			foreach (KeyValuePair<String, object> p in sourceSurety.PropertyBag)
			{
				_propertyBag.Add(p.Key, p.Value);
			}

			_systemPropertyBag = new XmlDictionary<string, object>();

			foreach (KeyValuePair<String, object> p in sourceSurety.SystemPropertyBag)
			{
				_systemPropertyBag.Add(p.Key, p.Value);
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Serializes a Surety into an encrypted string.
		/// </summary>
		/// <param name="surety">The surety.</param>
		/// <param name="password">The password.</param>
		public static string SerializeSurety(Surety surety, string password)
		{
			// The protector is applied to the object before it is written, so the XML reflects
			// whatever the protector has set on it at that point.
			KeyProtector crypt = new KeyProtector(password);
			crypt.EncryptSurety(surety);

			using (MemoryStream ms = new MemoryStream())
			{
				using (StreamWriter sw = new StreamWriter(ms, Encoding.UTF8))
				{
					//This option allows us to specify the correct UTF-8 encoding.
					XmlSerializer serializer = new XmlSerializer(surety.GetType());
					serializer.Serialize(sw, surety);

					// Flush pushes the writer's buffered characters into the memory stream;
					// without it ToArray could return an incomplete document.
					sw.Flush();

					// The bytes are taken before the writer is closed, because closing the writer
					// also closes the underlying memory stream.
					byte[] serialized = ms.ToArray();
					sw.Close();

					// Encoding.UTF8 makes the StreamWriter write a byte order mark first, so the
					// returned string begins with the U+FEFF character ahead of the XML
					// declaration.
					return Encoding.UTF8.GetString(serialized);
				}
			}
		}
		
		/// <summary>
		/// Deserializes a Surety from an encrypted string.
		/// </summary>
		/// <param name="suretyXml">The surety XML.</param>
		/// <param name="password">The password.</param>
		public static Surety DeserializeSurety(string suretyXml, string password)
		{
			
			Surety surety = null;

			// The text is turned back into UTF-8 bytes so the reader sees the same encoding the
			// serializer wrote.
			using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(suretyXml)))
			{
				using (StreamReader sr = new StreamReader(ms))
				{
					XmlSerializer s = new XmlSerializer(typeof(Surety));

					// Only InvalidOperationException, which XmlSerializer raises for malformed or
					// unexpected XML, is wrapped as a TransferObjectException; other exceptions
					// pass through unchanged.
					try
					{
						surety = s.Deserialize(sr) as Surety;
					}
					catch (InvalidOperationException ioe)
					{
						throw new TransferObjectException("Could not deserialize Surety.", ioe);
					}
				}
			}

			// Decryption runs only after the object has been read, and a false result is reported
			// as the same "Could not deserialize" failure as bad XML.
			KeyProtector crypt = new KeyProtector(password);
            if (!crypt.DecryptSurety(surety))
            {
                throw new TransferObjectException("Could not deserialize Surety.");
            }

			return surety;
		}
		#endregion
	}
}
namespace App.Models
{
	internal class SecretHolder {

		#region Member Variables
		private string _password;
		#endregion

		#region Constructors / Destructors
		public SecretHolder(string password)
		{
			_password = password;
		}
		#endregion
	}
}

namespace App.Models
{
	internal class PropertyNames
	{
		#region Constructors / Destructors
		public PropertyNames() { }
		#endregion

		#region Public Constants
		public const string CustomerNameKey = "CustomerName";
		public const string TrialExpiresKey = "TrialExpires";
		public const string IsTrialKey = "IsTrial";
		#endregion
	}
}
namespace ZenvoRix.InstallKey.Common
{
	public class TransferObjectException : InstallKeyException
	{
		#region Constructors
		public TransferObjectException()
		{
		}

		public TransferObjectException(string message)
			: base(message)
		{
		}

		public TransferObjectException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
		#endregion
	}
}
namespace App.Models
{
	internal class KeyProtector {

		#region Member Variables
		private string _password;
		#endregion

		#region Constructors / Destructors
		public KeyProtector(string password)
		{
			_password = password;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Sets the validation code of the object: the hash of its XML without a validation code, encrypted with
		/// the password and the keyset.
		/// </summary>
		public void EncryptSurety(IValidationCodeHolder o)
		{
			o.ValidationCode = string.Empty;
			o.ValidationCode = new ZenvoRix.InstallKey.Common.Crypter(_password, o.Keyset).Encrypt(HashContent(o));
		}

		/// <summary>
		/// Tells whether the validation code of the object is the one EncryptSurety sets for its content; false
		/// also when the code does not decrypt with the password and the keyset.
		/// </summary>
		public bool DecryptSurety(IValidationCodeHolder o)
		{
			string code = o.ValidationCode;
			try
			{
				o.ValidationCode = string.Empty;
				return new ZenvoRix.InstallKey.Common.Crypter(_password, o.Keyset).Decrypt(code) == HashContent(o);
			}
			catch (SystemException)
			{
				return false;
			}
			finally
			{
				o.ValidationCode = code;
			}
		}

		private static string HashContent(IValidationCodeHolder o)
		{
			using (StringWriter sw = new StringWriter())
			{
				new XmlSerializer(o.GetType()).Serialize(sw, o);
				return new ZenvoRix.InstallKey.Common.Hasher(ZenvoRix.InstallKey.Common.EnumHashSize.SHA256).ComputeHash(sw.ToString());
			}
		}
		#endregion
	}
}
namespace App.Models
{
	internal class ProtectedSerializer<T0> where T0 : IValidationCodeHolder {

		#region Member Variables
		private string _password;
		#endregion

		#region Constructors
		public ProtectedSerializer(string password)
		{
			_password = password;
		}
		#endregion


		#region Methods
		/// <summary>
		/// This follows the same steps as Surety.SerializeSurety for any type that holds a
		/// validation code: apply the protector, then write UTF-8 XML, starting with a byte order
		/// mark.
		/// </summary>
		public string SerializeProtected(T0 o)
		{
			KeyProtector crypt = new KeyProtector(_password);
			crypt.EncryptSurety(o);

			using (MemoryStream ms = new MemoryStream())
			{
				using (StreamWriter sw = new StreamWriter(ms, Encoding.UTF8))
				{
					System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T0));
					serializer.Serialize(sw, o);

					sw.Flush();

					byte[] serialized = ms.ToArray();
					sw.Close();

					return Encoding.UTF8.GetString(serialized);
				}
			}
		}

		/// <summary>
		/// This mirrors Surety.DeserializeSurety: parse errors and a failed decrypt both end in
		/// TransferObjectException.
		/// </summary>
		public T0 DeserializeProtected(string s)
		{
			T0 deserialized;

			using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(s)))
			{
				using (StreamReader sr = new StreamReader(ms))
				{
					System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T0));

					try
					{
						deserialized = (T0)serializer.Deserialize(sr);
					}
					catch (InvalidOperationException ioe)
					{
						throw new ZenvoRix.InstallKey.Common.TransferObjectException("Could not deserialize Surety.", ioe);
					}
				}
			}

			KeyProtector crypt = new KeyProtector(_password);

			if (!crypt.DecryptSurety(deserialized))
			{
				throw new ZenvoRix.InstallKey.Common.TransferObjectException("Could not deserialize Surety.");
			}

			return deserialized;
		}
		#endregion
	}
}
namespace ZenvoRix.InstallKey.Common
{
    /// <summary>
    /// XmlDictionary is a generic Dictionary that has the ability to Serialize and Deserialize itself.
    /// </summary>
    [Serializable]
    public class XmlDictionary<K, V> : Dictionary<K, V>, System.Xml.Serialization.IXmlSerializable
    {
        #region Member Variables
        private System.Xml.Serialization.XmlSerializer _keySerializer;
        private System.Xml.Serialization.XmlSerializer _valueSerializer;

        private WriteKvpCallback _writeKVPCallback;
        private ReadKvpCallback _readKVPCallback;

        private System.Globalization.CultureInfo _cultureInfo;
        #endregion
        #region Callbacks
        private delegate void WriteKvpCallback(System.Xml.XmlWriter writer, KeyValuePair<K, V> kvp);
        private delegate KeyValuePair<K, V> ReadKvpCallback(System.Xml.XmlReader reader);
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlDictionary&lt;K, V&gt;"/> class.
        /// </summary>
        public XmlDictionary() : base()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlDictionary&lt;K, V&gt;"/> class.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        public XmlDictionary(IDictionary<K, V> dictionary)
            : base(dictionary)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlDictionary&lt;K, V&gt;"/> class.
        /// </summary>
        /// <param name="comparer">The comparer.</param>
        public XmlDictionary(IEqualityComparer<K> comparer) : base(comparer)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlDictionary&lt;K, V&gt;"/> class.
        /// </summary>
        /// <param name="capacity">The capacity.</param>
        public XmlDictionary(int capacity) : base(capacity)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlDictionary&lt;K, V&gt;"/> class.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="comparer">The comparer.</param>
        public XmlDictionary(IDictionary<K, V> dictionary, IEqualityComparer<K> comparer)
            : base(dictionary, comparer)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlDictionary&lt;K, V&gt;"/> class.
        /// </summary>
        /// <param name="capacity">The capacity.</param>
        /// <param name="comparer">The comparer.</param>
        public XmlDictionary(int capacity, IEqualityComparer<K> comparer)
            : base(capacity, comparer)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlDictionary&lt;K, V&gt;"/> class.
        /// </summary>
        /// <param name="sinfo">The sinfo.</param>
        /// <param name="scontent">The scontent.</param>
        public XmlDictionary(System.Runtime.Serialization.SerializationInfo sinfo, System.Runtime.Serialization.StreamingContext scontent)
            : base(sinfo, scontent)
        {
            Initialize();
        }
        #endregion

        #region Implemention of IXmlSerializable
        /// <summary>
        /// This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should return null (Nothing in Visual Basic) from this method, and instead, if specifying a custom schema is required, apply the XmlSchemaProviderAttribute to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema"/> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.
        /// </returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // IXmlSerializable implementations return null here; no schema is provided.
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"></see> stream from which the object is deserialized.</param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Existing entries are dropped, so reading always replaces the dictionary's contents.
            this.Clear();

            // An empty wrapper element such as <Bag /> has no children. It is consumed and the
            // dictionary stays empty.
            if (reader.IsEmptyElement)
            {
                bool discardRead = reader.Read();
                return;
            }

            // Move from the wrapper's start tag to its first child.
            bool read = reader.Read();

            // Entries are read as long as the current element is named KVPair; the first other
            // node ends the loop and must be the wrapper's end tag.
            while (reader.Name == "KVPair")
            {
                KeyValuePair<K, V> kvp;

                // A self-closing KVPair (attributes only) has no end tag, so a plain Read moves
                // past it. Otherwise ReadEndElement consumes the closing tag the callback left the
                // reader on.
                if (reader.IsEmptyElement)
                {
                    kvp = _readKVPCallback(reader);
                    read = reader.Read();
                }
                else
                {
                    kvp = _readKVPCallback(reader);
                    reader.ReadEndElement();
                }

                // Add throws on a repeated key, so XML with duplicate keys fails rather than
                // keeping the last value.
                this.Add(kvp.Key, kvp.Value);
            }

            reader.ReadEndElement();
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"></see> stream to which the object is serialized.</param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Only the entries are written; the caller writes the wrapper element around them.
            foreach (KeyValuePair<K, V> kvp in this)
            {
                writer.WriteStartElement("KVPair");
                _writeKVPCallback(writer, kvp);
                writer.WriteEndElement();
            }
        }

        #endregion 

        #region Private Methods

        /// <summary>
        /// Picks the element layout once per instance from K and V. Keys count as simple when they
        /// implement IConvertible or are strings. Values count as simple when they implement
        /// IConvertible, except string, which gets its own layout.
        /// </summary>
        private void Initialize()
        {
            // The culture is captured at construction and used for every later text-to-key and
            // text-to-value conversion, while writing uses each value's own ToString.
            _cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            bool keyIsPrimitive = false;

            List<Type> generics = new List<Type>(typeof(K).GetInterfaces());

            if (generics.Contains(typeof(IConvertible)))
                keyIsPrimitive = true;
            else if (typeof(K) == typeof(string))
                keyIsPrimitive = true;

            bool valueIsPrimitive = false;

            generics = new List<Type>(typeof(V).GetInterfaces());

            if (generics.Contains(typeof(IConvertible)))
                valueIsPrimitive = true;

            bool valueIsString = false;

            if (typeof(V) == typeof(string))
            {
                valueIsPrimitive = false;
                valueIsString = true;
            }

            // Simple key and simple value: both are attributes, e.g. <KVPair key="3" value="7" />.
            if (keyIsPrimitive && valueIsPrimitive)
            {
                _writeKVPCallback = WriteKVPPrimPrim;
                _readKVPCallback = ReadKVPPrimPrim;
            }
            else if (keyIsPrimitive && valueIsString)
            {
                _writeKVPCallback = WriteKVPRefPrim;
                _readKVPCallback = ReadKVPRefPrim;
            }
            else if (keyIsPrimitive)
            {
                _writeKVPCallback = WriteKVPRefRef;
                _readKVPCallback = ReadKVPRefRef;

                _valueSerializer = new System.Xml.Serialization.XmlSerializer(typeof(V));
            }
            else
            {
                // A non-simple key: both key and value are serialized as child elements, wrapped
                // in <Key> and <Value>.
                _writeKVPCallback = WriteKVPPrimRef;
                _readKVPCallback = ReadKVPPrimRef;

                _keySerializer = new System.Xml.Serialization.XmlSerializer(typeof(K));
                _valueSerializer = new System.Xml.Serialization.XmlSerializer(typeof(V));
            }
        }

        private void WriteKVPPrimPrim(System.Xml.XmlWriter writer, KeyValuePair<K, V> kvp)
        {
            writer.WriteAttributeString("key", kvp.Key.ToString());
            writer.WriteAttributeString("value", kvp.Value.ToString());
        }

        private KeyValuePair<K, V> ReadKVPPrimPrim(System.Xml.XmlReader reader)
        {
            K key;
            V val;

            string keyString = reader.GetAttribute("key");

            // Enums are parsed by name, matching what ToString wrote; other types go through
            // IConvertible with the captured culture.
            if (typeof(K).IsEnum)
                key = (K)Enum.Parse(typeof(K), keyString);
            else
                key = (K)((IConvertible)keyString).ToType(typeof(K), _cultureInfo);

            keyString = reader.GetAttribute("value");

            if (typeof(V).IsEnum)
                val = (V)Enum.Parse(typeof(V), keyString);
            else
                val = (V)((IConvertible)keyString).ToType(typeof(V), _cultureInfo);

            return (new KeyValuePair<K, V>(key, val));
        }

        private void WriteKVPRefPrim(System.Xml.XmlWriter writer, KeyValuePair<K, V> kvp)
        {
            writer.WriteAttributeString("key", kvp.Key.ToString());
            writer.WriteString(kvp.Value.ToString());
        }

        private KeyValuePair<K, V> ReadKVPRefPrim(System.Xml.XmlReader reader)
        {
            K key;

            string keyString = reader.GetAttribute("key");

            if (typeof(K).IsEnum)
                key = (K)Enum.Parse(typeof(K), keyString);
            else
                key = (K)((IConvertible)keyString).ToType(typeof(K), _cultureInfo);

            // ReadString returns the element's text and leaves the reader on the KVPair end tag
            // for ReadXml to consume.
            KeyValuePair<K, V> kvp = new KeyValuePair<K, V>(key, (V)(object)reader.ReadString());

            return kvp;
        }

        private void WriteKVPRefRef(System.Xml.XmlWriter writer, KeyValuePair<K, V> kvp)
        {
            writer.WriteAttributeString("key", kvp.Key.ToString());
            _valueSerializer.Serialize(writer, kvp.Value);
        }

        private KeyValuePair<K, V> ReadKVPRefRef(System.Xml.XmlReader reader)
        {
            K key;
            V val;

            string keyString = reader.GetAttribute("key");

            if (typeof(K).IsEnum)
                key = (K)Enum.Parse(typeof(K), keyString);
            else
                key = (K)((IConvertible)keyString).ToType(typeof(K), _cultureInfo);
            
            // Steps from the KVPair start tag onto the nested value element before it is
            // deserialized.
            bool read = reader.Read();

            val = (V)_valueSerializer.Deserialize(reader);

            KeyValuePair<K, V> kvp = new KeyValuePair<K, V>(key, val);

            return kvp;
        }

        private KeyValuePair<K, V> ReadKVPPrimRef(System.Xml.XmlReader reader)
        {
            // Steps into the KVPair element so the <Key> child is current.
            bool read = reader.Read();

            reader.ReadStartElement("Key");
            K key = (K)_keySerializer.Deserialize(reader);
            reader.ReadEndElement();

            reader.ReadStartElement("Value");
            V val = (V)_valueSerializer.Deserialize(reader);
            reader.ReadEndElement();

            KeyValuePair<K, V> kvp = new KeyValuePair<K, V>(key, val);

            return kvp;
        }

        private void WriteKVPPrimRef(System.Xml.XmlWriter writer, KeyValuePair<K, V> kvp)
        {
            writer.WriteStartElement("Key");
            _keySerializer.Serialize(writer, kvp.Key);
            writer.WriteEndElement();

            writer.WriteStartElement("Value");
            _valueSerializer.Serialize(writer, kvp.Value);
            writer.WriteEndElement();
        }
        #endregion
    }
}
