/*
 * Passes UI button events to GPGManager.instance, which must already exist.
 */
using UnityEngine;


public class GPG_UIHandler : MonoBehaviour
{
    public void sign_in()
    {
         GPGManager.instance.Login();
    }

    public void show_Leaderboard()
    {
        GPGManager.instance.showLeadBoard();
    }

    public void show_Achievement()
    {
        GPGManager.instance.showAcheivement();
    }
}
