using System.IO;
using Acme.Cloud.DataService.Interfaces;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Acme.Cloud.DataService
{
    /// <summary>
    /// The save: one JSON object (key, value) in save.json under the persistent data path, read
    /// when made and written at each set.
    /// </summary>
    public class DataService : IDataService
    {
        private readonly string _path = Path.Combine(Application.persistentDataPath, "save.json");
        private readonly JObject _data;

        public DataService()
        {
            _data = File.Exists(_path) ? JObject.Parse(File.ReadAllText(_path)) : new JObject();
        }

        public bool Has(string key)
        {
            return _data.ContainsKey(key);
        }

        public long GetLong(string key)
        {
            return GetObject<long>(key);
        }

        public void SetBool(string key, bool value)
        {
            _data[key] = value;
            File.WriteAllText(_path, _data.ToString());
        }

        public T GetObject<T>(string key)
        {
            return _data.TryGetValue(key, out var value) ? value.ToObject<T>() : default;
        }
    }
}
