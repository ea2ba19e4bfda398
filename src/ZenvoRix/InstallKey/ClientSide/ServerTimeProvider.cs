/*
 * Supplies the current UTC time by asking the validator web service for it, using the owning
 * ClientLicense's URL, timeout and keyset name, then decoding the reply with the password.
 */
using System;
using System.Linq;
using ZenvoRix.InstallKey.Common;

namespace ZenvoRix.InstallKey.ClientSide
{
	/// <summary>
	/// ITimeProvider that gets it's time from the Surety Network server specific to the keysetname and password (used to sign the DateTimeTransferObject).
	/// </summary>
	public class ServerTimeProvider : ITimeProvider
	{
		private ClientLicense m_clientLicense;
		private string m_password;

		public ServerTimeProvider(ClientLicense clientLicense, string password)
		{
			this.m_clientLicense = clientLicense;
			this.m_password = password;
		}

		#region ITimeProvider Members

    public DateTime GetUtcNow()
    {
      ZenvoRix.InstallKey.ClientSide.InstallKeyValidator.Validator validator;

      validator = new ZenvoRix.InstallKey.ClientSide.InstallKeyValidator.Validator();
      using (validator)
      {
        // The validator keeps its own default URL unless the license holds a non-empty one.
        if (!string.IsNullOrEmpty(this.m_clientLicense.ValidatorUrl))
				{
					validator.Url = this.m_clientLicense.ValidatorUrl;
				}

        validator.Timeout = this.m_clientLicense.Timeout;
        string time = validator.GetUtcDateTime(this.m_clientLicense.KeysetName);
        // The reply is decoded with the password given at construction, which ClientLicense passes
        // from its keyset password.
        DateTimeTransferObject dtTransfer = DateTimeTransferObject.Deserialize(time, m_password);
        return dtTransfer.Value;  
      }
    }

		#endregion
	}
}
