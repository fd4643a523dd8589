/*
 * Reads the saved study through the data service and turns its stored end time, in ticks, into
 * whole seconds left. An end 90.5 s away gives Time 90; an end already past gives null.
 */
using System;
using Acme.Cloud.DataService.Interfaces;

namespace Survival.Controllers
{
    public class CraftStudiedInfoManager
    {
        private const string SAVE_STUDY_KEY = "save.timer.study";

        private readonly IDataService _dataService;

        public CraftStudiedInfoManager(IDataService dataService)
        {
            _dataService = dataService;
        }

        /// <summary>
        /// The study in progress, Time as the seconds left; null when none or finished.
        /// </summary>
        public StudyTimers GetStudyTimer()
        {
            var timer = _dataService.GetObject<StudyTimers>(SAVE_STUDY_KEY);

            if (timer == null)
                return null;

            // Integer division truncates toward zero, so less than one second left gives 0, which
            // counts as finished.
            timer.Time = (timer.Time - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;

            return timer.Time > 0 ? timer : null;
        }

        public class StudyTimers
        {
            public string Receipt;
            public long Time;
        }
    }
}
