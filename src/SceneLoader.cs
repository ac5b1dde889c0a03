/*
 * Loading screen that starts an asynchronous load of the scene named in the static sceneToBeLoaded
 * and copies the load progress into a slider each frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    /// <summary>
    /// Static so a caller can set it before switching to the loader scene; it must be set before
    /// Start runs.
    /// </summary>
    public static string sceneToBeLoaded;
    AsyncOperation _async;

    public Slider sldProgress;
    public Text txtTip;

    private float _runTime = 0;

    private void Awake()
    {
    }

    void Start()
    {
        StartCoroutine(LoadScne());
    }

    private void Update()
    {
        if (_async != null)
        {
            sldProgress.value = _async.progress;		// scene loads to 0.9 then scene switches ... 
        }
    }

    IEnumerator LoadScne()
    {
        sldProgress.value = 0;

        _async = SceneManager.LoadSceneAsync(sceneToBeLoaded); 

        yield return _async;
    }

}
