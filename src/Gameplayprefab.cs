/*
 * On Awake, asks for a smart banner if the ad caller exists.
 */
using UnityEngine;

public class Gameplayprefab : MonoBehaviour
{
    void Awake()
    {
        if(Adscaller.instance != null)
        {
            Adscaller.instance.request_smartbanner();
        }
    }
}
