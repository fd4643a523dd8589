/*
 * Main-menu view that connects its buttons to caller-supplied actions and shows two overlay
 * panels, sandbox and premium, through Animator triggers. Listen must run before the buttons do
 * anything, and Unlisten detaches every button that Listen attached. The open and close buttons
 * call ShowSandboxWindow and ShowPremiumWindow, which record the open state in _isSandboxOpen and
 * _isPremiumOpen so that neither panel can open while the other is shown. When a side panel has
 * been supplied through SetSidePanel, its sibling order is switched each time a panel opens or
 * closes. PremiumRefresh shows either the expiry text or the open-premium button, depending on the
 * static subscription flag.
 */
using Acme.Gui.Abstractions;
using Acme.Helpers;
using Acme.Localization.Controllers;
using Survival.Models;
using Survival.Widgets.UI.Button;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace DefaultNamespace.MainScreen
{
    public class MainScreenWindow : AbstractWindowPrefab
    {
        [SerializeField] private UISimpleButton _playButton;
        
        [Header("Песочница")]
        [SerializeField] private UISimpleButton _startSandboxButton;
        [SerializeField] private UISimpleButton _openSandboxButton;
        [SerializeField] private UISimpleButton[] _closeSandboxButton;
        [SerializeField] private UISimpleButton _buySandboxButton;
        [SerializeField] private Animator _sandboxAnimator;
        
        [Header("Премиум")]
        [SerializeField] private Animator _premiumAnimator;
        [SerializeField] private UISimpleButton _openPremiumButton;
        [SerializeField] private UISimpleButton[] _closePremiumButton;
        [SerializeField] private UISimpleButton _premiumButton;
        [SerializeField] private Text _expiredText;
        
        private Survival.Map.SidePanelManager _sidePanel;

        private bool _isPremium;
        /// <summary>
        /// Both flags hold the last state requested through the Show methods. They are read only to
        /// refuse opening one panel while the other is open, and closing is never refused.
        /// </summary>
        private bool _isSandboxOpen;
        private bool _isPremiumOpen;

        [Inject] private SubscriptionManager _subscription;
        [Inject] private LocalizationManager _localization;

        /// <summary>
        /// Play, start-sandbox, buy-sandbox and premium clicks go to the caller, while panel open
        /// and close clicks stay inside this view. Every element of each close array gets the same
        /// close action, so any of those buttons closes its panel.
        /// </summary>
        public void Listen(System.Action onPlay, System.Action onSandbox, System.Action onPremium, System.Action onBuySandbox)
        {
            _playButton.Listen(onPlay);
            
            _startSandboxButton.Listen(onSandbox);
            
            _buySandboxButton.Listen(onBuySandbox); 
            _openSandboxButton.Listen(()=>ShowSandboxWindow(true));

            for (int i = 0; i < _closeSandboxButton.Length; i++)
            {
                _closeSandboxButton[i].Listen(()=>ShowSandboxWindow(false));
            }

            _openPremiumButton.Listen(()=>ShowPremiumWindow(true));
            
            for (int i = 0; i < _closePremiumButton.Length; i++)
            {
                _closePremiumButton[i].Listen(()=>ShowPremiumWindow(false));
            }

            _premiumButton.Listen(onPremium);
        }

        public override void Unlisten()
        {
            _playButton.Unlisten();
            _startSandboxButton.Unlisten();
            _openSandboxButton.Unlisten();
            _buySandboxButton.Unlisten();
            
            for (int i = 0; i < _closeSandboxButton.Length; i++)
            {
                _closeSandboxButton[i].Unlisten();
            }
            
            _openPremiumButton.Unlisten();
            
            for (int i = 0; i < _closePremiumButton.Length; i++)
            {
                _closePremiumButton[i].Unlisten();
            }
            
            _premiumButton.Unlisten();
        }

        /// <summary>
        /// Exactly one of the two sandbox buttons is active: true shows the start button, and false
        /// shows the button that opens the sandbox panel.
        /// </summary>
        public void EnableSandboxButton(bool enable)
        {
            _startSandboxButton.gameObject.SetActive(enable);
            _openSandboxButton.gameObject.SetActive(!enable);
        }

        /// <summary>
        /// The side panel is reset to its closed-window order as soon as it is assigned.
        /// </summary>
        public void SetSidePanel(Survival.Map.SidePanelManager sidePanel)
        {
            _sidePanel = sidePanel;
            
            BringSidePanel(false);
        }

        /// <summary>
        /// The null check lets the Show methods run before SetSidePanel has been called.
        /// </summary>
        private void BringSidePanel(bool showWindow)
        {
            if (_sidePanel == null)
                return;
            
            _sidePanel.SetSubling(showWindow);
        }

        public void ShowPremiumWindow(bool show)
        {
            // This runs before the open check, so the expiry text and button are refreshed even
            // when the open request is refused.
            PremiumRefresh();

            // Only opening is blocked while the sandbox panel is open, so a close request always
            // goes through.
            if (show && _isSandboxOpen)
                return;
            
            // Moving the panel to last sibling makes it draw above the other children of its
            // parent.
            _premiumAnimator.gameObject.transform.SetAsLastSibling();
            BringSidePanel(show);
            
            // The trigger names must match the parameters defined in the panel's Animator
            // controller.
            _premiumAnimator.SetTrigger(!show? "Hide" : "Show");

            _isPremiumOpen = show;
        }

        public void PremiumRefresh()
        {
            // Premium status is read from a static property, but the expiry date comes from the
            // injected instance.
            if (SubscriptionManager.IsPremium)
            {
                _expiredText.Activate();

                // The expiry is converted to local time and formatted with the "G" (general date
                // and long time) pattern of the installed UI culture.
                string date = _subscription.GetPremiumExpired().ToLocalTime()
                    .ToString("G", System.Globalization.CultureInfo.InstalledUICulture);
                
                _expiredText.text = _localization.Get("Subscription.Premium.Expired") + "\r\n" + date;
                
                _openPremiumButton.Deactivate();
            }
            else
            {
                _expiredText.Deactivate();
                _openPremiumButton.Activate();
            }
        }

        public void ShowSandboxWindow(bool show)
        {
            // This mirrors the premium check: the sandbox panel will not open over an open premium
            // panel, but it can always be closed.
            if (show && _isPremiumOpen)
                return;
            
            _sandboxAnimator.gameObject.transform.SetAsLastSibling();
            BringSidePanel(show);
            
            _sandboxAnimator.SetTrigger(!show? "Hide" : "Show");

            _isSandboxOpen = show;
        }
    }
}
