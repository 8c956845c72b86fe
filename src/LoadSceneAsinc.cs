/*
 * Loads a scene asynchronously in a coroutine, waiting one frame at a time until loading finishes,
 * then destroys the object that ran it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadSceneAsinc : MonoBehaviour
    {
    public void LoadScene(string scene)
        {
        StartCoroutine(LoadAsync(scene));
        }
    IEnumerator LoadAsync(string scene)
        {
        AsyncOperation operation = SceneManager.LoadSceneAsync(scene);

        while (!operation.isDone)
            {
            yield return null;
            }
        Destroy(gameObject);
        }
    }
