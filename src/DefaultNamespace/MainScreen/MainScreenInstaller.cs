/*
 * Fills the scene's dependency container with the save data service, the localization table, the
 * store, the ad flag, the push service, the subscription manager, the three managers that read
 * saved timers, and the scene's own objects. At Start it builds the main screen's window manager
 * from these and shows it. Order matters: each Container.Instantiate builds its object at once
 * from what is already bound, so the data service and the store must be bound above the managers
 * that take them.
 */
using Acme.Cloud.DataService.Interfaces;
using Acme.Localization.Controllers;
using Acme.Market;
using Other;
using Push.Local;
using Survival.Controllers;
using Survival.GlobalMap;
using Survival.Map;
using Survival.Models;
using Survival.Windows.Panels;
using UnityEngine;
using Zenject;

namespace DefaultNamespace.MainScreen
{
    /// <summary>
    /// The main scene's bindings; at Start it shows the main screen.
    /// </summary>
    public class MainScreenInstaller : MonoInstaller
    {
        [SerializeField] private MainScreenWindow _window;
        [SerializeField] private SidePanelManager _sidePanel;
        [SerializeField] private MyVideoPlayer _videoPlayer;
        [SerializeField] private Loading _loading;
        [SerializeField] private AudioPlayer _audioPlayer;
        [SerializeField] private TextAsset _localization;

        public override void InstallBindings()
        {
            Container.BindInstance<IDataService>(new Acme.Cloud.DataService.DataService());
            // The serialized localization asset is parsed during installation, so it must be set
            // beforehand.
            Container.BindInstance(new LocalizationManager(_localization.text));
            Container.BindInstance(new Store());
            Container.BindInstance(Container.Instantiate<SubscriptionManager>());
            Container.BindInstance(new AdvertiseShow());
            Container.BindInstance(new PushManager());
            Container.BindInstance(Container.Instantiate<StationManager>());
            Container.BindInstance(Container.Instantiate<CraftStudiedInfoManager>());
            Container.BindInstance(Container.Instantiate<JourneyManager>());
            Container.BindInstance(_audioPlayer);
            Container.BindInstance(_window);
            Container.BindInstance(_sidePanel);
            Container.BindInstance(_videoPlayer);
            Container.BindInstance(_loading);
        }

        private void Start()
        {
            // The window manager is not bound itself; it is made here, after installation.
            Container.Instantiate<MainScreenWindowManager>().Show();
        }
    }
}
