/*
 * Reports an achievement as complete and flags its id in PlayerPrefs, but only for a signed-in
 * user.
 */
using UnityEngine;


public class InGameAchivementer : MonoBehaviour
{

    public static void UnlockAchievement(string id)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(id, 100, success => { });
            PlayerPrefs.SetInt(id, 1);
        }
    }

}
