/*
 * Schedules local push notifications when the app pauses or quits, and cancels all pending ones
 * when it resumes. CreatePushes builds each kind in turn: station production, research, radar,
 * journey, free coins, return reminders and the timed box. Each builder cancels its id before
 * sending, so scheduling again replaces a notification instead of adding a duplicate. A localized
 * string equal to "Exception" is treated as missing text, and the affected push is skipped. Delays
 * computed here from ticks are in seconds.
 */
using System;
using System.Linq;
using Acme.Cloud.DataService.Interfaces;
using Acme.Localization.Controllers;
using DefaultNamespace;
using JetBrains.Annotations;
using Push.Local;
using Survival.Controllers;
using Survival.GlobalMap;
using Survival.Map;
using Survival.Windows.Panels;
using UnityEngine;
using Zenject;

namespace LocalPushNotification.StationPush
{
	public class StationPushListener : MonoBehaviour
	{
		/// <summary>
		/// The id ranges stay apart: stations use 100 to 109 (at most ten pushes), free coins use
		/// 114, 116, 118, 120 and 122, and return reminders use 200 to 210.
		/// </summary>
		private const int STATION_PUSH_ID = 100;
		private const int STUDY_PUSH_ID = 110;
		private const int RADAR_PUSH_ID = 111;
		private const int JOURNEY_PUSH_ID = 113;
		private const int FREE_COINS_PUSH_ID = 114;
		private const int BACK_PUSH_ID = 200;
		private const int GATCH_BOX_PUSH_ID = 250;
		private const int PUSH_COUNT = 5;
		private const int PUSH_REPEAT_COUNT = 2;

		[Inject] private StationManager _stationManager;
		[Inject] private CraftStudiedInfoManager _craftStudied;
		[Inject] private JourneyManager _journeyManager;
		[Inject] private PushManager _pushController;
		[Inject] private LocalizationManager _localization;
		[Inject] private AdvertiseShow _advertiseShow;
		[Inject] private IDataService _dataService;

		private void OnApplicationPause(bool pauseStatus)
		{
			if (pauseStatus)
			{
				OnPause();
				return;
			}

			// On resume every scheduled push is cancelled and the advert flag is cleared.
			_pushController.Controller.CancelAllPush();
			_advertiseShow.IsAdvertiseShowNow = false;
		}

		private void OnApplicationQuit()
		{
			CreatePushes();
		}

		private void OnPause()
		{
			_pushController.Controller.CancelAllPush();

			// A pause that happens while an advert is showing schedules nothing, and the pushes
			// cancelled just above stay cancelled.
			if (_advertiseShow.IsAdvertiseShowNow)
				return;
			
			CreatePushes();
		}

		private void CreatePushes()
		{
			CreateStationsPush();
			CreateStudyPush();
			CreateJourneyPush();
			CreateFreeCoinsPush();
			CreateBackPushes();
			CreateGatchBoxPush();
		}
		
		private void CreateStationsPush()
		{
			if (_stationManager == null || _pushController == null)
				return;

			var stationsStatus = _stationManager.GetStationTimes();

			if (stationsStatus == null || stationsStatus.Count == 0)
				return;

			int id = STATION_PUSH_ID;

			// Only the first ten entries are read, and a "Radar" entry goes to its own push
			// without using up a station id.
			for (int i = 0, iMax = Mathf.Min(10, stationsStatus.Count); i < iMax; i++)
			{
				if (stationsStatus[i].StationName == "Radar")
				{
					CreateRadarPush(stationsStatus[i].Time);
					continue;
				}
				
				// The station-specific text is tried first, and if it is missing the push falls
				// back to the receipt's name plus a generic suffix.
				string pushText = _localization.Get("StationPush." + stationsStatus[i].StationName, "1", true);

				if (pushText != "Exception")
				{
					_pushController.Controller.CancelPush(id);

					_pushController.Controller.SendPush(id,
						_localization.Get("Station.Manufacture", stationsStatus[i].StationName, false),
						pushText, stationsStatus[i].Time);

					id++;
				}
				else
				{
					var receiptKey = stationsStatus[i].Receipt;

					if (string.IsNullOrEmpty(receiptKey))
						continue;

					var text = _localization.Get(receiptKey, "Name", false);

					if (text != "Exception")
					{
						_pushController.Controller.CancelPush(id);

						_pushController.Controller.SendPush(id,
							_localization.Get("Station.Manufacture", stationsStatus[i].StationName, false),
							text + " - " + _localization.Get("StationPush.Other", "1", false), stationsStatus[i].Time);

						id++;
					}
				}
			}
		}

		private void CreateStudyPush()
		{
			CraftStudiedInfoManager.StudyTimers studyTimer = _craftStudied.GetStudyTimer();

			if (studyTimer == null)
				return;

			string title = _localization.Get("Craft", "StudyInProgress", false);

			if (title == "Exception")
				return;

			_pushController.Controller.CancelPush(STUDY_PUSH_ID);

			string receiptName = _localization.Get(studyTimer.Receipt, "Name", false);

			_pushController.Controller.SendPush(STUDY_PUSH_ID,
				title, receiptName + " - " + _localization.Get("StudyPush", "1", false),
				studyTimer.Time);
		}

		private void CreateRadarPush(long time)
		{
			var text = _localization.Get("Map", "Name", false);

			if (text == "Exception")
				return;
			
			_pushController.Controller.CancelPush(RADAR_PUSH_ID);

			_pushController.Controller.SendPush(RADAR_PUSH_ID,
				text, _localization.Get("MapResearchPush", "1", false), time);
		}

		private void CreateJourneyPush()
		{
			int time = _journeyManager.GetTripRemainingTime();

			if (time <= 0)
				return;

			string message = _localization.Get("MapWindow", "SwimAnchorWindow", false);

			if (message == "Exception")
				return;
			
			_pushController.Controller.CancelPush(JOURNEY_PUSH_ID);

			_pushController.Controller.SendPush(JOURNEY_PUSH_ID,
				message, _localization.Get("TripFinishPush", "1", false), time);
		}

		private void CreateFreeCoinsPush()
		{
			for (int i = 0; i < PUSH_COUNT; i++)
			{
				// The ids step by PUSH_REPEAT_COUNT; for example, i = 2 gives 114 + 4 = 118, due
				// at 19:00 three days from today.
				_pushController.Controller.CancelPush(FREE_COINS_PUSH_ID + i * PUSH_REPEAT_COUNT);

				_pushController.Controller.SendPush(FREE_COINS_PUSH_ID + i * PUSH_REPEAT_COUNT,
					Application.productName,
					_localization.Get("LocalPush", "FreeCoins", false), GetTime(i + 1, 19));
			}
		}

		private void CreateBackPushes()
		{
			// The starting message rotates with the day of the year; for example, day 37 gives 2,
			// so i runs from 2 to 6 and i % 5 visits 2, 3, 4, 0, 1.
			int firstMessage = DateTime.Today.DayOfYear % PUSH_COUNT;

			for (int i = firstMessage; i < firstMessage + PUSH_COUNT; i++)
			{
				string message = _localization.Get("LocalPush.Message", i.ToString());
				string title = _localization.Get("LocalPush.Title", i.ToString());

				// A missing title stops all remaining reminders, not only this message.
				if (title == "Exception")
				{
					return;
				}

				for (int j = 0; j < PUSH_REPEAT_COUNT; j++)
				{
					// The code is used as both the id offset and the day offset, so j = 0 covers
					// days 0 to 4 and j = 1 covers days 5 to 9. From 18:00 onward every code
					// shifts by one, because today's 18:00 has passed. For example, i = 7 and j =
					// 1 give code 7, which after 18:00 becomes 8: id 208, at 18:00 eight days from
					// today.
					int code = i % PUSH_COUNT + PUSH_COUNT * j;

					if (DateTime.Now.Ticks >= DateTime.Today.AddHours(18).Ticks)
						code++;

					_pushController.Controller.CancelPush(BACK_PUSH_ID + code);

					_pushController.Controller.SendPush(BACK_PUSH_ID + code,
						title, message,
						GetTime(code, 18));
				}
			}
		}
		
		private void CreateGatchBoxPush()
		{
			// A missing key or a zero value means that no box timer is running.
			if (!_dataService.Has("save.timer.superbox"))
				return;

			long time = _dataService.GetLong("save.timer.superbox");

			if (time == 0)
				return;

			// The stored value is an absolute time in ticks and becomes the number of whole
			// seconds left from now.
			var remainingTime = (time - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;

			if (remainingTime <= 0)
				return;
			
			var message = _localization.Get("GatchBoxPush.Message");
			var title = _localization.Get("GatchBoxPush.Title");

			if (title == "Exception")
				return;
			
			_pushController.Controller.CancelPush(GATCH_BOX_PUSH_ID);

			_pushController.Controller.SendPush(GATCH_BOX_PUSH_ID,
				title, message,
				remainingTime);
		}

		/// <summary>
		/// Returns the seconds from now until the given hour on the day that is day days after
		/// today. For example, at 10:00 GetTime(1, 19) gives 33 hours, or 118800 seconds. The
		/// result is negative if that moment has already passed.
		/// </summary>
		private long GetTime(int day, float hour)
		{
			long time = (DateTime.Today + TimeSpan.FromDays(day) + TimeSpan.FromHours(hour)).Ticks -
			            DateTime.Now.Ticks;
			time /= TimeSpan.TicksPerSecond;

			return time;
		}

		[UsedImplicitly]
		public class StationWithTime
		{
			[UsedImplicitly] public string StationName;
			[UsedImplicitly] public long Time;
			[UsedImplicitly] public string Receipt;

			public StationWithTime(string stationName, long time)
			{
				StationName = stationName;
				Time = time;
			}
		}
	}
}
