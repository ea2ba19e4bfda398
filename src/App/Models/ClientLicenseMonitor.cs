using System;
using System.Diagnostics;
using ZenvoRix.InstallKey.ClientSide;

namespace App.Models
{
    /// <summary>
    /// The ClientLicenseMonitor class tracks the validation timing associated with a client license.
    /// </summary>
    internal class ClientLicenseMonitor
    {
        private ClientLicense _CL;

        private DateTime? _LastValidationTime;
        private Stopwatch _LockOutWatch;

        /// <summary>
        /// Constructs a ClientLicenseMonitor for the passed client license.
        /// </summary>
        /// <param name="license">The client license to be monitored.</param>
        public ClientLicenseMonitor(ClientLicense license)
        {
            _CL = license;
            DateHelper.SetDateTimeToZero(ref _LastValidationTime);
            _LockOutWatch = new Stopwatch();
        }
    }
}
