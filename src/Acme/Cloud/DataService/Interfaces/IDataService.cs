namespace Acme.Cloud.DataService.Interfaces
{
    public interface IDataService
    {
        bool Has(string key);
        long GetLong(string key);
        void SetBool(string key, bool value);

        /// <summary>
        /// The default of T when the key is missing.
        /// </summary>
        T GetObject<T>(string key);
    }
}
