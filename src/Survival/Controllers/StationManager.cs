/*
 * Loads the saved station list through the data service, turns each stored end time in ticks into
 * whole seconds left, and keeps only the stations with time left. A missing key gives an empty
 * list. Ends 30.4 s ahead and 5 s past give one station, with Time 30.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Cloud.DataService.Interfaces;
using LocalPushNotification.StationPush;

namespace Survival.Controllers
{
    public class StationManager
    {
        private const string SAVE_STATIONS_KEY = "save.stations";

        private readonly IDataService _dataService;

        public StationManager(IDataService dataService)
        {
            _dataService = dataService;
        }

        /// <summary>
        /// The stations still working, Time as the seconds left (the save keeps the end ticks).
        /// </summary>
        public List<StationPushListener.StationWithTime> GetStationTimes()
        {
            var stations = _dataService.GetObject<List<StationPushListener.StationWithTime>>(SAVE_STATIONS_KEY)
                           ?? new List<StationPushListener.StationWithTime>();

            foreach (var station in stations)
                station.Time = (station.Time - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;

            return stations.Where(station => station.Time > 0).ToList();
        }
    }
}
