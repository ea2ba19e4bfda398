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

        /// <summary>
        /// Forgets the time read from the time provider, so that the next check asks it again.
        /// </summary>
        public void Reset()
        {
            DateHelper.SetDateTimeToZero(ref _LastValidationTime);
            // Stopwatch.Reset also stops the watch, which makes the next IsExpired call read the
            // provider again.
            _LockOutWatch.Reset();
        }

        /// <summary>
        /// Tells whether the trial of the license has expired. The time provider is asked once; later checks add
        /// the time measured on the watch since then.
        /// </summary>
        public bool IsExpired()
        {
            // The watch runs only after a successful read from the time provider. While it is
            // stopped, each check asks the provider again and restarts the watch, so an exception
            // from GetUtcNow leaves it stopped.
            if (!_LockOutWatch.IsRunning)
            {
                _LastValidationTime = _CL.TimeProvider.GetUtcNow();
                _LockOutWatch.Restart();
            }

            // Example: the provider returned 10:00 and the watch shows 2 hours, so 12:00 is
            // compared against TrialExpires.
            return _LastValidationTime.Value + _LockOutWatch.Elapsed > _CL.TrialExpires;
        }
    }
}
