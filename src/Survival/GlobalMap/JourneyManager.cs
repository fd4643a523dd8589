/*
 * Gives the seconds left before the saved trip end, read in ticks from the data service. No saved
 * trip, or an end already past, gives 0, and any fraction of a second is dropped.
 */
using System;
using Acme.Cloud.DataService.Interfaces;

namespace Survival.GlobalMap
{
    public class JourneyManager
    {
        private const string SAVE_TRIP_KEY = "save.timer.trip";

        private readonly IDataService _dataService;

        public JourneyManager(IDataService dataService)
        {
            _dataService = dataService;
        }

        /// <summary>
        /// Seconds left of the trip; 0 when there is none.
        /// </summary>
        public int GetTripRemainingTime()
        {
            if (!_dataService.Has(SAVE_TRIP_KEY))
                return 0;

            return (int)Math.Max(0, (_dataService.GetLong(SAVE_TRIP_KEY) - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond);
        }
    }
}
