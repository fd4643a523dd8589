/*
 * Loads a scene by name directly through the scene manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Other
{
    public class Loading : MonoBehaviour
    {
        public void LoadScene(string name)
        {
            SceneManager.LoadScene(name);
        }
    }
}
