using UnityEngine;

public class Levelselectionprefab : MonoBehaviour
{
    
	/// <summary>
	/// Resets the time scale to 1 so a paused game runs again. If Adscaller exists, it requests the
	/// banner. Otherwise the flag makes sure the ad caller is started only once.
	/// </summary>
	void Start ()
    {
        Time.timeScale = 1.0f;

        if(Adscaller.instance != null)
        {
            Adscaller.instance.request_smartbanner();
            Adscaller.instance.on_levelselection();
        }
        else
        {
            if (!ReaderXMLController.instance.is_Available_adscallerobj)
            {
                ReaderXMLController.instance.is_Available_adscallerobj = true;
                ReaderXMLController.instance.start_adscallerobj();
            }
        }
    }
	
}
