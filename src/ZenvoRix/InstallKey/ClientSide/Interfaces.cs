using System;
using System.Collections.Generic;
using ZenvoRix.InstallKey.Common;

namespace ZenvoRix.InstallKey.ClientSide
{
    /// <summary>
    /// The ITimeProvider interface gives the current time to check a trial against.
    /// </summary>
    public interface ITimeProvider
    {
        DateTime GetUtcNow();
    }

    /// <summary>
    /// The IClientIdentifierMatch interface decides whether the identifiers found now match those of a surety.
    /// </summary>
    public interface IClientIdentifierMatch
    {
        bool IsMatch(IList<InstallIdentifier> suretyIdentifierSet, IList<InstallIdentifier> currentIdentifierSet);
    }

    /// <summary>
    /// The ISuretyStorage interface stores and restores the surety of a keyset on the client.
    /// </summary>
    public interface ISuretyStorage
    {
        void Initialize(string keysetName);

        void PersistSurety(string surety);

        string RestoreSurety();
    }
}
