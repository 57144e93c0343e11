// The example start: it plays Unity's part for the scripts, on the stand-ins in stubs/.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Build(args[0]);
        GameObject.RunFrame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Act(line);
        }
    }

    // The first scene, and what the house-ad scene holds when it is loaded.
    public static void Build(string xmlUrl)
    {
        new GameObject("ReaderXMLController", typeof(ReaderXMLController)).GetComponent<ReaderXMLController>().xml_url = xmlUrl;
        new GameObject("GPGManager", typeof(GPGManager), typeof(GPG_UIHandler));
        SceneManager.sceneBuilder = scene => new GameObject(scene, typeof(RawImage), typeof(FullScreen_IntersController));
    }

    // A script's name opens that screen, Escape releases the back key, any other word is a button
    // press with the number that may follow it. Then a frame runs.
    public static void Act(string line)
    {
        string[] words = line.Trim().Split(' ');
        Type screen = words[0] == "" ? null : typeof(Levelselectionprefab).Assembly.GetType(words[0]);
        if (screen != null)
        {
            new GameObject(words[0], screen);
        }
        else if (words[0] != "Escape")
        {
            foreach (GameObject gameObject in GameObject.all.ToArray())
            {
                gameObject.SendMessage(words[0], words.Length > 1 ? int.Parse(words[1]) : null);
            }
        }
        GameObject.RunFrame(words[0] == "Escape" ? KeyCode.Escape : KeyCode.None);
    }
}
