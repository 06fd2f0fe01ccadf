using UnityEngine;
using UnityEngine.SceneManagement;

public class waitndisable : MonoBehaviour {

    private float timer;
	// Use this for initialization
	void OnEnable () {
        // Reset on every enable, so each activation stays visible for six seconds.
        timer = 6;
    }
	
	// Update is called once per frame
	void Update () {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        else
        {
            gameObject.SetActive(false);
        }
	}
}
