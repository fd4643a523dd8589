/*
 * Sets a RectTransform's height to a base transform's height plus a given delta, keeping its
 * width, after waiting for the end of the frame.
 */
using System.Collections;
using UnityEngine;

public class NewInventorySizeFitter : MonoBehaviour {
    [SerializeField] private RectTransform _baseTransform;
    [SerializeField] private RectTransform _transform;

    private float _width;

    public void Refresh(float delta) {
        StartCoroutine(CheckSize(delta));
    }

    private IEnumerator CheckSize(float delta) {
        // The sizes are read only once the current frame has finished, not at the moment Refresh
        // is called.
        yield return new WaitForEndOfFrame();
        _width = _transform.sizeDelta.x;
        _transform.sizeDelta = new Vector2(_width, _baseTransform.sizeDelta.y + delta);
    }
}
