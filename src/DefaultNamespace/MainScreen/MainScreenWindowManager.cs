/*
 * Controller for the main-screen view. Show attaches the side panel, decides whether the sandbox
 * can start and refreshes the premium display before the base class shows the window. Listen
 * passes this class's handlers to the view. The sandbox is available when the saved player level
 * is at least 9 or when the purchase key exists in the data service. Play and sandbox both hide
 * the window, set SaveGameManager.SandboxEnabled and load the "Game" scene, and play passes
 * through the video player first.
 */
using Acme.Cloud.DataService.Interfaces;
using Acme.Gui.Abstractions;
using Acme.Market;
using Other;
using Save;
using Survival.Map;
using Survival.Models;
using UnityEngine;

namespace DefaultNamespace.MainScreen
{
    public class MainScreenWindowManager : AbstractWindowManager
    {
        /// <summary>
        /// The purchase counts as made as soon as this key exists, because IsSandboxBuy checks Has
        /// and never reads the stored value.
        /// </summary>
        private const string SAVE_SANDBOX_KEY = "save.sandbox.key"; 
        
        private readonly MainScreenWindow _view;
        private readonly SidePanelManager _sidePanel;
        private readonly MyVideoPlayer _videoPlayer;
        private readonly Loading _loading;
        private readonly IDataService _dataService;
        private readonly SubscriptionManager _subscriptionManager;

        public MainScreenWindowManager(MainScreenWindow view, SidePanelManager sidePanel,
            MyVideoPlayer videoPlayer, Loading loading, SubscriptionManager subscriptionManager, IDataService dataService) 
            : base(view)
        {
            _view = view;
            _sidePanel = sidePanel;
            _videoPlayer = videoPlayer;
            _loading = loading;
            _dataService = dataService;
            _subscriptionManager = subscriptionManager;
        }

        private void OnPremium()
        {
            _subscriptionManager.SubscribePremium(SubscriptionManager.SubscriptionPeriod.WEEK, OnPremiumBuySuccess);
            Debug.Log("Premium");
        }

        /// <summary>
        /// Only Response.OK closes the premium panel and refreshes it, and any other response
        /// leaves the panel as it is.
        /// </summary>
        private void OnPremiumBuySuccess(Acme.Market.Subscription subscription, Response response)
        {
            if (response != Response.OK)
            {
                return;
            }
            
            _view.ShowPremiumWindow(false);
            _view.PremiumRefresh();
        }

        /// <summary>
        /// The purchase flag is stored first, and the view is then switched to the start button, so
        /// later IsSandboxActivate checks return true.
        /// </summary>
        private void OnBuySandbox()
        {
            Debug.Log("Buy sandbox");
            
            OnSandboxBuySuccess();
            
            _view.ShowSandboxWindow(false);
            _view.EnableSandboxButton(true);
        }

        private void OnSandboxBuySuccess()
        {
            SetSandboxBuy();
        }
        
        /// <summary>
        /// The side panel is attached and handed to the view before base.Show, so the view can
        /// reset its sibling order before the window appears.
        /// </summary>
        public override void Show()
        {
            _sidePanel.Attach(_view.transform);
            _view.SetSidePanel(_sidePanel);
            _view.EnableSandboxButton(IsSandboxActivate());
            
            _view.PremiumRefresh();

            base.Show();
        }

        public override void Listen()
        {
            _view.Listen(OnPlay, OnSandbox, OnPremium, OnBuySandbox);
            _sidePanel.Listen();
        }

        /// <summary>
        /// Availability is checked again at click time because the button state is set only in
        /// Show.
        /// </summary>
        private void OnSandbox()
        {
            if (!IsSandboxActivate())
                return;
            
            Hide();
            SaveGameManager.SandboxEnabled = true;
            LoadGameLevel();
        }

        private void OnPlay()
        {
            Hide();
            SaveGameManager.SandboxEnabled = false;
            // LoadGameLevel is handed to ShowVideo as a callback rather than called here.
            _videoPlayer.ShowVideo(LoadGameLevel);
        }

        private void LoadGameLevel()
        {
            _loading.LoadScene("Game");
        }

        public override void Unlisten()
        {
            _view.Unlisten();
            _sidePanel.Unlisten();
        }

        private bool IsSandboxActivate()
        {
            // Example: a saved level of 9 returns true, while a level of 8 or a missing player
            // record returns true only if the purchase key exists.
            var player = _dataService.GetObject<Save.Models.PlayerJson>(SettingsPrefs.GetKey("Player"));
            return (player != null && player.Level >= 9) || IsSandboxBuy();
        }

        private bool IsSandboxBuy()
        {
            return _dataService.Has(SAVE_SANDBOX_KEY);
        }

        private void SetSandboxBuy()
        {
            _dataService.SetBool(SAVE_SANDBOX_KEY, true); 
        }
    }
}
