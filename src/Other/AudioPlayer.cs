/*
 * Plays each clip once through the serialized audio source, over any sound already playing.
 */
using UnityEngine;

namespace Other
{
    public class AudioPlayer : MonoBehaviour
    {
        [SerializeField] private AudioSource _audioSource;

        public void Play(AudioClip clip)
        {
            _audioSource.PlayOneShot(clip);
        }
    }
}
