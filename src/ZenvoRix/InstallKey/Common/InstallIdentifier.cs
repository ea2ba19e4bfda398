using System;

namespace ZenvoRix.InstallKey.Common
{
    /// <summary>
    /// The InstallIdentifier class is use to associate natural (i.e., human-readable) values and syntheticize
    /// identifiers.  The assumption here is that a surety can contain a virtually unlimited set of these
    /// objects both in terms of quantity and in terms of the natural/synthetic identifier pairs.  As a result,
    /// what constitures an identifier is completely open to the caller.
    /// </summary>
    public class InstallIdentifier
    {
        private string _id;     // synthetic identifier
        private string _v;      // hashed value
        private string _ov;     // unhashed value

        /// <summary>
        /// The default contructor for the InstallIdentifier class creates an instance with an empty identifier type
        /// and an empty hashed value.
        /// </summary>
        public InstallIdentifier()
        {
            // Assigns through the property setters, so the null and length checks apply.
            // OriginalValue stays null with this constructor.
            IdentifierType = string.Empty;
            HashedValue = string.Empty;
        }

        /// <summary>
        /// The constructor for the InstallIdentifier class allows the caller to explicitly create a new instance.
        /// </summary>
        /// <param name="identifierType">The IdentifierType used as a basis assumption for the InstallIdentifier</param>
        /// <param name="unhashedValue">The unhashedValue to be assoociated with an InstallIdentifier instance.</param>
        public InstallIdentifier(string identifierType, string unhashedValue)
        {
            // The type is validated first, so a null or overlong type throws before any hashing
            // happens.
            IdentifierType = identifierType;
            SetHashedValue(unhashedValue);

            _ov = unhashedValue;
        }

        /// <summary>
        /// The IdentifierType property of the InstallIdentifier class contains the synthetic identifier which can be displayed
        /// and serialized for filing purposes.
        /// </summary>
        public string IdentifierType
        {
            get { return _id; }
            set 
            {
                if (value == null)
                    throw new ArgumentNullException("null synthetic identifiers are not allowed");

                // Example: a 33-character type throws, while exactly 32 characters is accepted. An
                // empty string is allowed.
                if (value.Length > 32)
                    throw new ArgumentException("synthetic identifiers are limited to 32 characters");

                _id = value; 
            }
        }

        /// <summary>
        /// The HashedValue property of the InstallIdentifier class contains the base64encoded SHA256 hash of the
        /// associated natural value.  Being base64 encoded the length of the property value is a fixed 44 chars.
        /// </summary>
        public string HashedValue
        {
            get { return _v; }
            set 
            {
                if (value == null)
                    throw new ArgumentNullException("null hashed values are not allowed");

                // 44 is the base64 length of 32 bytes: ceil(32 / 3) * 4 = 44. An empty string
                // passes this check.
                if (value.Length > 44)
                    throw new ArgumentException("hashed values are limited to 44 characters");

                _v = value; 
            }
        }

        /// <summary>
        /// The OriginalValue property of the InstallIdentifier class allows the caller to read and write the original
        /// unhashedValue associated with the current instance.
        /// </summary>
        public string OriginalValue
        {
            get { return _ov; }
            // This field is independent of HashedValue. Setting either one never updates the
            // other.
            set { _ov = value; }
        }

        /// <summary>
        /// The SetHashedValue method of the InstallIdentifier class allows the caller to associate a new natural
        /// value with the current instance.
        /// </summary>
        /// <param name="unhashedValue">The natural value to be associated with the current instance.</param>
        public void SetHashedValue(string unhashedValue)
        {
            Hasher h = new Hasher(EnumHashSize.SHA256);

            // Goes through the HashedValue setter, so a hash longer than 44 characters throws
            // ArgumentException.
            HashedValue = h.ComputeHash(unhashedValue);
        }
    }
}
