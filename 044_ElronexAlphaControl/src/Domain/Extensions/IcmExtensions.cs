/*
 * Builds the display label and the sort key for an ICM device from its firefighter name, its seat
 * number and, for unnamed Scouts, its serial number.
 */
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Domain.Extensions
    {
    public static class IcmExtensions
        {
        public static string GetNameForDisplay(this IIcm icm)
            {
            string ffName = icm.FirefighterName;
            // With no name, the seat wins: seat "3" gives the Seat resource text followed by " 3".
            // A Scout's serial is shown only when it is non-zero.
            if (string.IsNullOrWhiteSpace(ffName))
                {
                if (HasSeat(icm))
                    {
                    ffName = Properties.Resources.Seat + " " + icm.SeatNumber;
                    }
                else
                    {
                    var scout = icm as IAlphaScout;
                    if (scout != null && scout.SerialNumber != 0)
                        {
                        // Display the serial number so the user knows hat were dealing with an unknown Scout
                        // e.g. not in database

                        ffName = scout.SerialNumber.ToHex().ToUpper();
                        }
                    }
                }
            else
                {
                if (HasSeat(icm))
                    {
                    // A named ICM with seat "3" and name "Smith" becomes "3 - Smith".
                    ffName = icm.SeatNumber + " - " + ffName;
                    }
                }
            // A result that is only whitespace, such as an unnamed, unseated device that is not a
            // Scout, gives null rather than an empty string.
            if (!string.IsNullOrWhiteSpace(ffName))
                {
                return ffName.Trim();
                }
            return null;
            }
        
        private static bool HasSeat(this IIcm icm)
            {
            return !string.IsNullOrWhiteSpace(icm.SeatNumber);
            }

        /// <summary>
        /// A missing seat returns an empty string instead of null, so sorting never meets a null
        /// key.
        /// </summary>
        public static string GetSeatForSort(this IIcm icm)
            {
            if (!string.IsNullOrWhiteSpace(icm.SeatNumber))
                {
                return icm.SeatNumber;
                }
            return string.Empty;
            }
        }
    }
