/*
 * A panel showing a count and a shop button, animated with Show and Hide triggers, that passes
 * listen calls on to the button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Widgets.UI.Button {
public class UIDublonView : MonoBehaviour
{
    [SerializeField] private Animator _animator;
	[SerializeField] private UISimpleButton _shop;
    [SerializeField] private Text _dublonCount;

	public void Listen(System.Action onShop)
	{
		_shop.Listen(onShop);
	}

	public void Unlisten()
	{
		_shop.Unlisten();
	}

	public void Show() {
        // Show sets the IsEnabled bool along with its trigger; Hide only fires its trigger.
        _animator.SetBool("IsEnabled", true);
        _animator.SetTrigger("Show");
    }

    public void Hide() {
        _animator.SetTrigger("Hide");
    }

    public void SetDublon(int count) {
        // The count is shown as plain integer text.
        _dublonCount.text = count.ToString();
    }
}
}
