using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

public class TsSceneLoaderSGT : TsMonoSingleton<TsSceneLoaderSGT> {
    bool loadScene = false;

    [SerializeField] int scene;
    [SerializeField] string sceneName;

    /// <summary>
    /// Every enable starts a new load, so re-enabling the object loads the scene again.
    /// </summary>
    void OnEnable() {
        StartCoroutine(LoadNewScene());
    }

    void OnDisable() {
    }

    // ...the LoadNewScene IEnumerator allows us to wait for four seconds before loading the next level...
    IEnumerator LoadNewScene() {
        // ...yield on a new YieldInstruction that waits for 4 seconds...
        yield return new WaitForSeconds(4);
        // ...Additive async loading example...
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

        while (!async.isDone) {
            yield return null;
        }
        // SetActiveScene needs the scene fully loaded, hence the wait above. The "Loading" scene
        // is then unloaded by build index.
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));
        Scene sceneInfo = SceneManager.GetSceneByName("Loading");
        SceneManager.UnloadScene(sceneInfo.buildIndex);
    }
}
