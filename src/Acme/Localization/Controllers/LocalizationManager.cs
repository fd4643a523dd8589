using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Acme.Localization.Controllers
{
    public class LocalizationManager
    {
        private readonly Dictionary<string, Dictionary<string, string>> _table;

        /// <summary>
        /// The table's JSON: section, then key, then text.
        /// </summary>
        public LocalizationManager(string json)
        {
            _table = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(json);
        }

        /// <summary>
        /// Returns "Exception" when the section or the key is missing; the miss is logged unless quiet.
        /// </summary>
        public string Get(string section, string key = "1", bool quiet = false)
        {
            if (_table.TryGetValue(section, out var texts) && texts.TryGetValue(key, out var text))
                return text;

            if (!quiet)
                Debug.LogError("No localization for " + section + " / " + key);

            return "Exception";
        }
    }
}
