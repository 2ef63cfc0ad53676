/*
 * Downloads one file from the URL stored by seturl and saves it under
 * Application.persistentDataPath. seturl must be called before dl_on runs as a coroutine, and
 * dl_on prints the percent complete each frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class WWWLoader : MonoBehaviour
{

    public static string url_set;
    void Start()
    {

    }
    
    /// <summary> ダウンロードするファイルのアドレスを設定する </summary>
    public static void seturl(string geturl)
    {
        url_set = geturl;
    }

    public static IEnumerator dl_on()
    {

        Debug.Log("url");

        WWW www = new WWW(url_set);

        while (!www.isDone)
        {
            print(Mathf.CeilToInt(www.progress * 100f));
            yield return null;
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
            Debug.Log(www.error);
        }
        else
        {
            // Keeps only the URL's last path segment, so a URL ending in /files/data.bin is saved
            // as data.bin. An error writes no file.
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + Path.GetFileName(www.url), www.bytes);
        }

    }
}
