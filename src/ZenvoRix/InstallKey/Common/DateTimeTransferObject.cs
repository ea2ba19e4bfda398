using System;
using System.Linq;
using App.Models;

namespace ZenvoRix.InstallKey.Common
{
    /// <summary>
    /// The DateTimeTransferObject class provides support for exchanging a DateTime value between a remote
    /// InstallKey service and a client.
    /// </summary>
    public class DateTimeTransferObject : IValidationCodeHolder
    {
        private DateTime _Value;
        private string   _vc;
        private string   _keyset;


        /// <summary>
        /// Leaves Value at DateTime.MinValue and Keyset and ValidationCode null until they are set.
        /// </summary>
        public DateTimeTransferObject()
        {
        }

        public string Keyset
        {
            get { return _keyset; }
            set { _keyset = value; }
        }

        /// <summary>
        /// The Value property of the DateTimeTransferObject class contains the primary payload (i.e., the date/time).
        /// </summary>
        public DateTime Value
        {
            // The DateTime, including its Kind, is stored exactly as the caller passes it. Nothing
            // here converts it to UTC.
            get { return _Value; }
            set { _Value = value; }
        }

        /// <summary>
        /// The ValidationCode property of the DateTimeTransferObject class contains the optional payload for validation
        /// code purposes.
        /// </summary>
        public string ValidationCode
        {
            get { return _vc; }
            set { _vc = value; }
        }

        /// <summary>
        /// The Serialize method of the DateTimeTransferObject class can be used to serialize a DateTimeTransferObject
        /// instance into its XML representation.  Note that this method does not modify the passed instance.
        /// </summary>
        /// <param name="dtto">The DateTimeTransferObject to serialize in the return value.</param>
        /// <param name="password">The password used to encrypt the serialization.</param>
        /// <returns>The XML serialization of the passed DateTimeTransferObject encrypted using the passed password.</returns>
        public static string Serialize(DateTimeTransferObject dtto, string password)
        {
            // A new serializer is built from the password on every call. Deserialize must be given
            // the same password that was used here.
            ProtectedSerializer<DateTimeTransferObject> s = new ProtectedSerializer<DateTimeTransferObject>(password);
            return s.SerializeProtected(dtto);
        }

        /// <summary>
        /// The Deserialize method of the DateTimeTransferObject class can be used to create a fully-initialized
        /// instance of a DateTimeTransferObject from the corresponding XML serialization.
        /// </summary>
        /// <param name="dttoXml">The XML serialization of a DateTimeTransferObject</param>
        /// <param name="password">The password used to encrypt the serialization.</param>
        /// <returns>A fully-initialized instance of DateTimeTransferObject.</returns>
        public static DateTimeTransferObject Deserialize(string dttoXml, string password)
        {
            // The password must match the one passed to Serialize for this text. Each call builds
            // its own serializer, so no state is shared between calls.
            ProtectedSerializer<DateTimeTransferObject> s = new ProtectedSerializer<DateTimeTransferObject>(password);
            return s.DeserializeProtected(dttoXml);
        }
    }
}
