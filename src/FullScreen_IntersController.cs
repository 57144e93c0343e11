/*
 * Runs the full-screen self-promotion scene: it shows an icon image from a URL list and links to a
 * store page. OnEnable hides the image, then either unloads the "FullScrenInstertitial" scene or
 * picks an icon. It closes the scene when parsing is not finished, checkAdIcon is off, or ads were
 * bought. The chosen URL and its package name are kept in the two properties, which the load
 * coroutine and the click handler share. Images are cached under persistentDataPath, so only the
 * first showing downloads them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class FullScreen_IntersController : MonoBehaviour
{
    public string temp_addpackage { get; set; }
    public string temp_iconurl { get; set; }

    void OnEnable()
    {
        // The image stays hidden until a texture has loaded, so an empty RawImage is never shown.
        if (GetComponent(typeof(RawImage)) != null)
        {
            GetComponent<RawImage>().enabled = false;
        }

        
        if (ReaderXMLController.instance.is_ParsingDone && ReaderXMLController.instance.checkAdIcon)
        {
            //stop ads
            if (ReaderXMLController.instance.Ads_Purchase)
            {
                SceneManager.UnloadSceneAsync("FullScrenInstertitial");
            }
            else
            {
                icon_Controller();
            }
        }
        else
        {
            SceneManager.UnloadSceneAsync("FullScrenInstertitial");
        }
        
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            on_CloseButton();
        }
    }

    private void icon_Controller()
    {
        if (ReaderXMLController.instance.fullinters_firstload && ReaderXMLController.instance.fullinters_iterate)
        {
            // With iteration on, a random entry is picked. Random.Range excludes the upper bound,
            // so with 3 URLs the index is 0, 1 or 2. The list is assumed to be non-empty.
            temp_iconurl = ReaderXMLController.instance.FullInst_list[Random.Range(0, ReaderXMLController.instance.FullInst_list.Count)];
            temp_addpackage = ReaderXMLController.instance.Get_package(temp_iconurl, ".");
            // Started by name, so renaming LoadSave_Icon_Routine breaks this call without a
            // compile error.
            StartCoroutine("LoadSave_Icon_Routine");
        }
        else if(ReaderXMLController.instance.fullinters_firstload)
        {
            temp_iconurl = ReaderXMLController.instance.FullInst_list[0];
            temp_addpackage = ReaderXMLController.instance.Get_package(temp_iconurl, ".");
            StartCoroutine("LoadSave_Icon_Routine");
        }
    }

    IEnumerator LoadSave_Icon_Routine()
    {
        // The size is only a starting value, because LoadImage resizes the texture to match the
        // decoded image.
        Texture2D tex = new Texture2D(250, 250);
        // The cache file name is the package plus fullinters_linkKey plus ".png". The same path is
        // built again at the write below, so the two must stay in sync.
        if (File.Exists(Application.persistentDataPath + "/" + temp_addpackage + ReaderXMLController.instance.fullinters_linkKey + ".png"))
        {
            byte[] bytes_tex = File.ReadAllBytes(Application.persistentDataPath + "/" + temp_addpackage + ReaderXMLController.instance.fullinters_linkKey + ".png");
            tex.LoadImage(bytes_tex);
            if (GetComponent(typeof(RawImage)) != null)
            {
                GetComponent<RawImage>().enabled = true;
                GetComponent<RawImage>().texture = tex;
            }

        }
        else
        {
            WWW www = new WWW(temp_iconurl);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("icon not find");
                // A failed download deactivates the object and leaves the scene loaded; nothing is
                // cached.
                gameObject.SetActive(false);
            }
            else
            {
                tex.LoadImage(www.bytes);
                if (GetComponent(typeof(RawImage)) != null)
                {
                    GetComponent<RawImage>().enabled = true;
                    GetComponent<RawImage>().texture = tex;
                }
                File.WriteAllBytes(Application.persistentDataPath + "/" + temp_addpackage + ReaderXMLController.instance.fullinters_linkKey + ".png", www.bytes);
            }
            www.Dispose();
        }
    }

    public void on_CloseButton()
    {
        // Closing asks for the banner before the scene is unloaded.
        Adscaller.instance.request_smartbanner();
        SceneManager.UnloadSceneAsync("FullScrenInstertitial");
    }

    public void on_ClickAdButton()
    {
        // Opens the store page by package id through the market URL scheme, using the package
        // picked in icon_Controller.
        Application.OpenURL("market://details?id=" + temp_addpackage);
    }
}
