/*
 * Loads the scene named by the LName pref in the background, turns Needle from 0 to 270 degrees as
 * loading progresses, and lets the scene activate once loading reaches 0.9.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadinng : MonoBehaviour
{

    public Transform Needle;

    void Start()
    {	    
        StartCoroutine(AsynchronousLoad(PlayerPrefs.GetString("LName")));
    }
    IEnumerator AsynchronousLoad(string scene)
    {
        // Waiting one frame lets the loading screen draw before the load starts.
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        // With activation held, Unity stops progress at 0.9, which is why the check below releases
        // it there.
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {	       
            // [0, 0.9] > [0, 1]
            float progress = Mathf.Clamp01(ao.progress / 0.9f);            
            Needle.transform.localEulerAngles = new Vector3(0, 0, progress * 270);
            if (ao.progress == 0.9f)
            {
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }
}
