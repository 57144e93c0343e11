using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads the ads XML at xml_url on start and holds the ad IDs, flags and house-ad icons that the
/// ad scripts read; the rewarded-video ID goes to player prefs.
/// </summary>
public class ReaderXMLController : MonoBehaviour
{
    public static ReaderXMLController instance = null;
    public string xml_url;

    public bool is_ParsingDone { get; set; }
    public bool Ads_Purchase { get; set; }
    public bool is_Available_adscallerobj { get; set; }

    public string FB_InterId { get; set; }
    public string FB_2InterId { get; set; }
    public string FB_3InterId { get; set; }
    public string FB_BannerId { get; set; }
    public bool checkAdIcon { get; set; }
    public bool fullinters_firstload { get; set; }
    public bool fullinters_iterate { get; set; }
    public string fullinters_linkKey { get; set; }
    public List<string> FullInst_list = new List<string>();

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(instance);
    }

    void Start()
    {
        StartCoroutine("Load_XML_Routine");
    }

    IEnumerator Load_XML_Routine()
    {
        WWW www = new WWW(xml_url);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("ads xml not loaded: " + www.error);
        }
        else
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(www.text);
            XmlElement ads = xml.DocumentElement;
            FB_InterId = ads["FB_InterId"].InnerText;
            FB_2InterId = ads["FB_2InterId"].InnerText;
            FB_3InterId = ads["FB_3InterId"].InnerText;
            FB_BannerId = ads["FB_BannerId"].InnerText;
            PlayerPrefs.SetString("FBVideo_ID", ads["FBVideo_ID"].InnerText);
            checkAdIcon = bool.Parse(ads["checkAdIcon"].InnerText);
            fullinters_firstload = bool.Parse(ads["fullinters_firstload"].InnerText);
            fullinters_iterate = bool.Parse(ads["fullinters_iterate"].InnerText);
            fullinters_linkKey = ads["fullinters_linkKey"].InnerText;
            foreach (XmlNode icon in ads["FullInst_list"].ChildNodes)
            {
                // An icon URL may be relative to the XML's own.
                FullInst_list.Add(new System.Uri(new System.Uri(xml_url), icon.InnerText).AbsoluteUri);
            }
            is_ParsingDone = true;
        }
        www.Dispose();
    }

    /// <summary>
    /// The file name after the last '/', up to the last separator: the icon's package.
    /// </summary>
    public string Get_package(string url, string separator)
    {
        string file = url.Substring(url.LastIndexOf('/') + 1);
        return file.Substring(0, file.LastIndexOf(separator));
    }

    public void start_adscallerobj()
    {
        new GameObject("Adscaller", typeof(FBEventHandler), typeof(Adscaller));
    }
}
