using System;

namespace ZenvoRix.InstallKey.Common
{
    /// <summary>
    /// The InstallKeyException class is the base exception class for the InstallKey assembly and provides all
    /// public exceptions raised by the InstallKey assembly.
    /// </summary>
    public abstract class InstallKeyException : Exception
    {
        /// <summary>
        /// Contructs an instance of InstallKeyExcpetion
        /// </summary>
        public InstallKeyException()
        {
        }

        /// <summary>
        /// Constructs an instance of InstallKeyException
        /// </summary>
        /// <param name="message">The message to be associated with the constructed instance.</param>
        public InstallKeyException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructs an instance of InstallKeyException
        /// </summary>
        /// <param name="message">The message to be associated with the constructed instance</param>
        /// <param name="innerException">The inner exception to be associated with the constructed instance.</param>
        public InstallKeyException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The InstallKeyFormatException class indicates that some InstallKey provided by the client could not be parsed.
    /// This exception can also be raised if the InstallKeyValidatorService encounters a grossly mal-formatted
    /// DateTimeTransferObject or detailed report.
    /// </summary>
    public class InstallKeyFormatException : InstallKeyException
    {
        /// <summary>
        /// These constructors match the three base overloads, so the message and inner exception
        /// pass through unchanged.
        /// </summary>
        public InstallKeyFormatException()
        {
        }

        public InstallKeyFormatException(string message)
            : base(message)
        {
        }

        public InstallKeyFormatException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The InvalidRequestException class indicates that the InstallKeyValidatorService could not process a client's
    /// request as is stands, but does not necessarily indicate an operating environment error.  This exception would be
    /// raised, for example, if the InstallKeyValidatorService was unable to determine the requested keyset or if the
    /// service was running in trial mode and the requested service was not a trial allowed request.
    /// </summary>
    public class InvalidRequestException : InstallKeyException
    {
        /// <summary>
        /// The parameterless form leaves the message to the default text that Exception supplies.
        /// </summary>
        public InvalidRequestException()
        {
        }

        public InvalidRequestException(string message)
            : base(message)
        {
        }

        public InvalidRequestException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The LicenseViolationException class signifies that some client, in the event of a lapsed validation retry
    /// period, was unable to contact the installKeyValidatorService for the purpose of revalidating their
    /// Surety.
    /// </summary>
    public class LicenseViolationException : InstallKeyException
    {
        /// <summary>
        /// Derives from the abstract InstallKeyException, so a single catch of that type also
        /// handles this exception.
        /// </summary>
        public LicenseViolationException()
        {
        }

        public LicenseViolationException(string message)
            : base(message)
        {
        }

        public LicenseViolationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The NotLicensedException class signifies that some client was unable to obtain a surety.  This exception
    /// is raised if the client either never attempets a validation or otherwise gets rejected by the service.
    /// </summary>
    public class NotLicensedException : InstallKeyException
    {
        /// <summary>
        /// Follows the same three-overload pattern as the other InstallKey exceptions, so callers
        /// can pass an inner exception when they rethrow.
        /// </summary>
        public NotLicensedException()
        {
        }

        public NotLicensedException(string message) : base(message)
        {
        }

        public NotLicensedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
