using System;
using System.Linq;

namespace ZenvoRix.InstallKey.ClientSide
{
	/// <summary>
	/// Simple ITimeProvider implementation that gets the time from the local computer.
	/// </summary>
	public class LocalTimeProvider : ITimeProvider
	{
		#region ITimeProvider Members

    public DateTime GetUtcNow()
    {
      // Reads the local clock with no server call, so it follows any change to the system time.
      return System.DateTime.UtcNow;
    }

		#endregion
	}
}
