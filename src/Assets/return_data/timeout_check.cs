/*
 * Records URL and post-body pairs passed to time_outdata and shows the correspondence panel while
 * any are recorded. Start sizes the panel, its two texts and its retry button from the screen
 * size, and switches the texts to English when la_chenge is 1. Update shows the panel once,
 * guarded by co_flag, and setup_url sets time_checkon and hides it. Serialize and Deserialize
 * convert objects to and from Base64 BinaryFormatter data, and RestrictedBinder limits which types
 * can be restored.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;



public class timeout_check : MonoBehaviour
{
    GameObject setObj;
    public GameObject correspondence;
    public static string[] _url_postDictJson = new string[20];
    public static string[] _url_name = new string[20];
    public static int _url_count = 0;
    public static int time_out_move = 0;
    public static bool time_checkon = false;



    void Start()
    {
        float display_x = Screen.width;
        float display_y = Screen.height;
        float width = display_x;

        // Past an aspect ratio of 0.7, the width is stretched by that ratio. A 1080x1920 screen
        // (0.5625) keeps width 1080 and gets an 864x768 panel, while 1920x1080 gives a width of
        // about 3413.
        if (display_x / display_y > 0.7f)
        {
            width = display_x * (display_x / display_y);
        }
        correspondence.GetComponent<RectTransform>().sizeDelta = new Vector2(width * 0.8f, display_y * 0.4f);
        GameObject bar = correspondence.transform.Find("Text").gameObject;
        bar.GetComponent<RectTransform>().sizeDelta = new Vector2(width * 0.7f, display_y * 0.1f);
        // Puts the title at the top of the panel: half the panel height minus half the text
        // height, e.g. 768/2 - 192/2 = 288 on a screen 1920 high.
        bar.transform.localPosition = new Vector3(0, display_y * 0.4f / 2 - display_y * 0.1f / 2, 0);
        bar.GetComponent<Text>().fontSize = (int)(display_y * 0.035f);

        if (start.la_chenge == 1)
        {
            bar.GetComponent<Text>().text = "Communication failed";
        }


        bar = correspondence.transform.Find("Text2").gameObject;
        if (start.la_chenge == 1)
        {
            bar.GetComponent<Text>().text = "In a good communication environment\nPlease push the button again";
        }

        bar.GetComponent<RectTransform>().sizeDelta = new Vector2(width * 0.7f, display_y * 0.1f);
        // Sits one text height below the title.
        bar.transform.localPosition = new Vector3(0, display_y * 0.4f / 2 - display_y * 0.1f - display_y * 0.1f / 2, 0);
        bar.GetComponent<Text>().fontSize = (int)(display_y * 0.025f);

        GameObject url_bt = correspondence.transform.Find("url_retry").gameObject;
        // Scaled from a 352x123 button at a reference width of 1080, so a width of 2160 gives
        // 704x246.
        url_bt.GetComponent<RectTransform>().sizeDelta = new Vector2(width / 1080*352f, width / 1080*123f);
        url_bt.transform.localPosition = new Vector3(0, display_y * 0.4f / 2 - display_y * 0.1f - display_y * 0.1f - display_y * 0.1f, 0);

        bar = url_bt.transform.Find("Text").gameObject;
        bar.SetActive(false);
        bar.GetComponent<RectTransform>().sizeDelta = new Vector2(display_x * 0.3f, display_y * 0.1f);
        bar.GetComponent<Text>().fontSize = (int)(display_y * 0.025f);
    }

    /// <summary>
    /// Appends to fixed 20-entry arrays; a twenty-first call, unless _url_count is lowered first,
    /// throws IndexOutOfRangeException.
    /// </summary>
    public static void time_outdata(String url, String post)
    {
        _url_postDictJson[_url_count] = post;
        _url_name[_url_count] = url;
        _url_count++;
    }

    public static string Serialize<T>(T obj)
    {
        var formatter = new BinaryFormatter();
        var ms = new MemoryStream();
        formatter.Serialize(ms, obj);
        return Convert.ToBase64String(ms.GetBuffer());
    }

    public static T Deserialize<T>(string str)
    {
        var formatter = new BinaryFormatter();
        // The binder is consulted for each type named in the stream, so the first disallowed type
        // makes Deserialize throw SerializationException.
        formatter.Binder = new RestrictedBinder();
        var ms = new MemoryStream(Convert.FromBase64String(str));
        return (T)formatter.Deserialize(ms);
    }

    // 復元できる型を基本型・汎用コレクション・ゲーム内の型に限定する
    private sealed class RestrictedBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Type not allowed: " + typeName);
            }
            return type;
        }

        /// <summary>
        /// Arrays are judged by their element type and System.Collections.Generic types by every
        /// type argument, recursively. So Dictionary&lt;string, int[]&gt; passes, and any other
        /// type passes only if it is in the same assembly as timeout_check.
        /// </summary>
        private static bool IsAllowed(Type type)
        {
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
            {
                return true;
            }
            if (type.IsGenericType && type.Namespace == "System.Collections.Generic")
            {
                foreach (Type arg in type.GetGenericArguments())
                {
                    if (!IsAllowed(arg)) return false;
                }
                return true;
            }
            return type.Assembly == typeof(timeout_check).Assembly;
        }
    }

    public static bool co_flag = false;
    public void setup_url() {
        // Acts only while something is recorded and time_checkon is false. Clearing co_flag lets
        // Update show the panel again once time_checkon is cleared.
        if(_url_count > 0&& !time_checkon)
        {
            time_checkon = true;
            correspondence.SetActive(false);
            co_flag = false;
        }
    }

    void Update()
    {
        // co_flag makes this run once rather than every frame while entries remain.
        if (_url_count > 0&&!co_flag&&!time_checkon)
        {
            correspondence.SetActive(true);
            co_flag = true;
        }

    }

}
