/*
 * Shows its object while the video plays. At the clip's end it hides the object, drops its end
 * handler and runs ShowVideo's callback once.
 */
using System;
using UnityEngine;
using UnityEngine.Video;

namespace Other
{
    public class MyVideoPlayer : MonoBehaviour
    {
        [SerializeField] private VideoPlayer _videoPlayer;

        private Action _onEnd;

        public void ShowVideo(Action onEnd)
        {
            _onEnd = onEnd;
            gameObject.SetActive(true);
            _videoPlayer.loopPointReached += OnEnd;
            _videoPlayer.Play();
        }

        private void OnEnd(VideoPlayer source)
        {
            _videoPlayer.loopPointReached -= OnEnd;
            gameObject.SetActive(false);
            _onEnd();
        }
    }
}
