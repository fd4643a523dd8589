/*
 * Alternate main-menu view with play and sandbox buttons. Besides connecting the buttons, Listen
 * shows an interstitial ad, replaces the banner and starts a coroutine that swaps the banner again
 * every 30 seconds. Sandbox availability is shown by switching between green and gray button
 * objects and by graying the image. Pressing Escape shows an exit interstitial and calls onExit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Survival.Widgets.UI.Button;
using Acme.Gui.Abstractions;

namespace MainScreen
{
    public class MainScreenWindow2 : AbstractWindowPrefab
    {
        [Header("Play panel")] [SerializeField]
        private UISimpleButton _playButton;

        [SerializeField] private Text _playButtonName;

        [Header("Sandbox Panel")] [SerializeField]
        private UISimpleButton _sandboxButton;

        [SerializeField] private GameObject _greenButton;
        [SerializeField] private GameObject _grayButton;
        [SerializeField] private Image _sandboxImage;
        [SerializeField] private Material _grayMaterial; 

        private Survival.Map.SidePanelManager _sidePanel;

        /// <summary>
        /// Each call to Listen starts another RefreshBanner coroutine. Unlisten does not stop it,
        /// so it runs until this object is deactivated or destroyed.
        /// </summary>
        public void Listen(Action onPlay, Action onSandbox)
        {
            _playButton.Listen(onPlay);
            _sandboxButton.Listen(onSandbox);
            Debug.LogError("intervalmainmenu");
            MyAdsManager.Instance.ShowAd(MyAdsTypes.AdsTypeInterstitial, "intervalmainmenu");

            Debug.LogError("bannergame");

            MyAdsManager.Instance.closeBanner();
            MyAdsManager.Instance.ShowAd(MyAdsTypes.AdsTypeBanner,"bannergame");
            StartCoroutine(RefreshBanner(30));
        }
        
        /// <summary>
        /// The loop never exits, and the first swap happens only after the first wait.
        /// </summary>
        IEnumerator RefreshBanner(int seconds)
        {
            while (true)
            {
                yield return new WaitForSeconds(seconds);

                Debug.LogError("bannergame");
                MyAdsManager.Instance.closeBanner();
                MyAdsManager.Instance.ShowAd(MyAdsTypes.AdsTypeBanner,"bannergame");
            }
        }
        
        public override void Unlisten()
        {
            _playButton.Unlisten();
            _sandboxButton.Unlisten();
        }

        public void EnableSandboxButton(bool enable)
        {
            // A null material makes the Image use the default UI material, and the gray material
            // is applied only while the sandbox is disabled.
            _sandboxImage.material = enable ? null : _grayMaterial;
            _greenButton.SetActive(enable);
            _grayButton.SetActive(!enable);
            
        }

        public void SetPlayButtonName(string name)
        {
            // The name is uppercased using the current culture, and a null name throws.
            _playButtonName.text = name.ToUpper();
        }
        
        public void SetSidePanel(Survival.Map.SidePanelManager sidePanel)
        {
            _sidePanel = sidePanel;
            
            BringSidePanel(false);
        }

        private void BringSidePanel(bool showWindow)
        {
            if (_sidePanel != null)
            {
                _sidePanel.SetSubling(showWindow);
            }
        }
        /// <summary>
        /// GetKeyUp fires on the frame the key is released, so one press triggers the ad and the
        /// exit call once.
        /// </summary>
        public void Update()
        {
            if(Input.GetKeyUp(KeyCode.Escape))
            {
                Debug.LogError("intervalexit");
                MyAdsManager.Instance.ShowAd(MyAdsTypes.AdsTypeInterstitial, "intervalexit");
                MyAdsManager.Instance.onExit();
            }
        }
    }
}
