using System.Collections.Generic;

namespace ZenvoRix.InstallKey.Common
{
    /// <summary>
    /// The IIdentifierFinder interface is implemented by the classes that find the identifiers of this installation.
    /// </summary>
    public interface IIdentifierFinder
    {
        /// <summary>
        /// The name of the identifier, used as its type.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Finds and returns the identifiers.
        /// </summary>
        IList<InstallIdentifier> GetIdentifiers();
    }
}
