/*
 * Shows and hides a window's view object, subscribing the window's listeners after activating it
 * and removing them before deactivating it; subclasses supply Listen and Unlisten.
 */
namespace Acme.Gui.Abstractions
{
    public abstract class AbstractWindowManager
    {
        private readonly AbstractWindowPrefab _view;

        protected AbstractWindowManager(AbstractWindowPrefab view)
        {
            _view = view;
        }

        public virtual void Show()
        {
            _view.gameObject.SetActive(true);
            Listen();
        }

        public void Hide()
        {
            Unlisten();
            _view.gameObject.SetActive(false);
        }

        public abstract void Listen();

        public abstract void Unlisten();
    }
}
