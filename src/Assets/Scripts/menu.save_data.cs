/*
 * Persists and restores menu data and runs several menu helpers for the partial menu class. Stage
 * slot strings are gathered into dictionaries and written with JsonSerializer under
 * stage_data_names plus a number. Character, degree and position records are read back into static
 * fields that every menu instance shares. Text assets from Resources are joined line by line for
 * the main text panel and for the comic text. A rewarded-ad flow runs through menu_switch_num:
 * ShowAd moves 4 to 555, HandleShowResult moves to 556 or back to 4, and housyuu_end moves 556 to
 * 557 once moveTime passes 30.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

using UnityEngine.Advertisements;
using System.Linq.Expressions;
using UnityEngine.Purchasing;
using System.Diagnostics;


public partial class menu : MonoBehaviour {

	private static int MAX_CHARA_NUM = 20;
	private static int MAX_STAGE_NUM = 200;

	public static int rankup_count = 2;

	public static string[] chara_database_status = new string[500];
	public static int chara_data_count = 0;

	// ストーリー情報
	public static string[] stage_setdata = new string[5];
	/// <summary>
	/// Each per-stage array has five string slots, but save_start and Stage_save only write indices
	/// 0 to 2, under keys with the suffixes 1 to 3.
	/// </summary>
	public static string[] stage_movedata = new string[5];
	public static string[] stage_adddata = new string[5];
	public static string[] stage_backP_data = new string[5];
	public static string[] stage_panel_setting = new string[5];
	public static string[] stage_warp_set = new string[5];
	public static string[] stage_takara_set = new string[5];

    public static string[] stage_panel_cover = new string[5];
    public static string[] stage_item_pocket = new string[5];

    public static string[] invisible_target = new string[5];


    // キャラクター情報1
    public static string[] chara_serihu1 = new string[30];
	public static string[] chara_serihu2 = new string[30];
	public static string[] chara_serihu3 = new string[30];
	public static string[] chara_serihu4 = new string[30];
	public static string[] chara_serihu5 = new string[30];
	public static string[] chara_serihu6 = new string[30];
	public static string degreeS_count = "0";

	// 図鑑情報取得
	public static int[] obj_box = new int[10];
	public static int[] moves_box = new int[10];
	public static int[] anime_box = new int[10];
	public static int[] event_box = new int[10];
    public static string[] hakase_serihu = new string[10];
	public static int serihu_select1 = 0;
	public static int serihu_select2 = 0;
	public static int serihu_select3 = 0;
	public static int serihu_select4 = 0;
	public static int serihu_select5 = 0;
	public static int serihu_select6 = 0;

    public static bool item_slot_open1 = false;
    public static bool item_slot_open2 = false;

    // エンディングロールイベント進行度
    public static int push_check = 0;

//新着ステージシステム用
	public static int stage_clear_situation=0;
	public static int stage_clear_number;
	public static int new_clear=0;

//ワールド選択番号
	public static int world_setcount = 1;
	public static int world_select_num = 0;
	public static int stage_select_num = 0;

	public static int player_life = 0;
	public static int event_player_life = 0;
    public static string event_getitems = "";
    public static int game_check = 0;
	public static int player_coin = 0;
	public static int player_item = 0;
	public static int stamina = 0;
	public static int player_chara_id = 0;
	public static bool player_bgm = true;
	public static bool player_se = true;
    public static float getscore = 0;
    public static int[] player_itemList = new int[10];
    public static int[] back_player_itemList = new int[10];
    public static string[] emprical_value = new string[200];
    public static string player_name = "　";
    public static int[] item_setcheck = new int[6];

    public static bool unlimi_flag = false;

    public static int clear_check = 0;

    /// <summary>
    /// This is nine o'clock on 1 January 1970 rather than midnight, with an unspecified
    /// DateTimeKind, so any span measured from it includes that nine-hour shift.
    /// </summary>
    private static DateTime UnixEpoch = new DateTime(1970, 1, 1, 9, 0, 0, 0);



    /// <summary>
    /// Collects stage_data and slots 0 to 2 of eight per-stage arrays into one 25-entry dictionary
    /// and saves it under stage_data_names followed by nums. Keys take 1-based suffixes, so
    /// stage_setdata[0] is stored as stage_setdata1, and nums 2 writes to stage_data_names + "2".
    /// </summary>
    public void save_start(int nums)
    {
        //保存するデータをDictionaryに格納する
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("stage_data", stage_data);
        data.Add("stage_setdata1", stage_setdata[0]);
        data.Add("stage_movedata1", stage_movedata[0]);
        data.Add("stage_adddata1", stage_adddata[0]);
        data.Add("stage_backP_data1", stage_backP_data[0]);
        data.Add("stage_panel_setting1", stage_panel_setting[0]);
        data.Add("stage_warp_set1", stage_warp_set[0]);
        data.Add("stage_panel_cover1", stage_panel_cover[0]);
        data.Add("stage_item_pocket1", stage_item_pocket[0]);

        data.Add("stage_setdata2", stage_setdata[1]);
        data.Add("stage_movedata2", stage_movedata[1]);
        data.Add("stage_adddata2", stage_adddata[1]);
        data.Add("stage_backP_data2", stage_backP_data[1]);
        data.Add("stage_panel_setting2", stage_panel_setting[1]);
        data.Add("stage_warp_set2", stage_warp_set[1]);
        data.Add("stage_panel_cover2", stage_panel_cover[1]);
        data.Add("stage_item_pocket2", stage_item_pocket[1]);

        data.Add("stage_setdata3", stage_setdata[2]);
        data.Add("stage_movedata3", stage_movedata[2]);
        data.Add("stage_adddata3", stage_adddata[2]);
        data.Add("stage_backP_data3", stage_backP_data[2]);
        data.Add("stage_panel_setting3", stage_panel_setting[2]);
        data.Add("stage_warp_set3", stage_warp_set[2]);
        data.Add("stage_panel_cover3", stage_panel_cover[2]);
        data.Add("stage_item_pocket3", stage_item_pocket[2]);

        //JSON形式でデータを保存
        JsonSerializer.Save(data, stage_data_names + "" + nums);
        
		// This line is reached only after the save call returns without throwing.
		load_end =1;
    }

    /// <summary>
    /// Writes the same 25 keys to the same file name as save_start and keeps stage_data, but stores
    /// an empty string for every slot entry. This clears the slot data in that file and leaves the
    /// static arrays unchanged. Unlike save_start, it does not set load_end.
    /// </summary>
    public void Stage_save(int nums)
    {
        //保存するデータをDictionaryに格納する
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("stage_data", stage_data);
        data.Add("stage_setdata1", "");
        data.Add("stage_movedata1", "");
        data.Add("stage_adddata1", "");
        data.Add("stage_backP_data1", "");
        data.Add("stage_panel_setting1", "");
        data.Add("stage_warp_set1", "");
        data.Add("stage_panel_cover1", "");
        data.Add("stage_item_pocket1", "");

        data.Add("stage_setdata2", "");
        data.Add("stage_movedata2", "");
        data.Add("stage_adddata2", "");
        data.Add("stage_backP_data2", "");
        data.Add("stage_panel_setting2", "");
        data.Add("stage_warp_set2", "");
        data.Add("stage_panel_cover2", "");
        data.Add("stage_item_pocket2", "");

        data.Add("stage_setdata3", "");
        data.Add("stage_movedata3", "");
        data.Add("stage_adddata3", "");
        data.Add("stage_backP_data3", "");
        data.Add("stage_panel_setting3", "");
        data.Add("stage_warp_set3", "");
        data.Add("stage_panel_cover3", "");
        data.Add("stage_item_pocket3", "");

        //JSON形式でデータを保存
        JsonSerializer.Save(data, stage_data_names + "" + nums);

    }



    /// <summary>
    /// Writes a fixed two-entry dictionary under SampleData. key2 is stored as the string "1.5f",
    /// not as a number, so Load can read it back with as string.
    /// </summary>
    public void Save()
    {
        //保存するデータをDictionaryに格納する
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("key1", "Value");
        data.Add("key2", "1.5f");

        //JSON形式でデータを保存
        JsonSerializer.Save(data, "SampleData");
    }


    /// <summary>
    /// Reads the stage file for nums, counts the request in load_data_count, then posts the
    /// selected stage number and that counter to a server through the HttpPost coroutine.
    /// </summary>
    public void Load_check(int nums)
    {
		//JSON形式でデータを取得
		Dictionary<string, object> data = JsonSerializer.Load(stage_data_names + "" + nums);
		// The counter is incremented before the post is built, so the value sent already includes
		// this call.
		load_data_count ++;
        string url = "https://game-server.example/setup/returns/load_main_stage_datas2.php";
        // Any la_chenge of 1 or more selects the second endpoint, and 0 or a negative value keeps
        // the first one.
        if (start.la_chenge >= 1)
        {
            url = "https://game-server.example/setup/egios_returns/load_main_stage_datas2.php";
        }
		Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("id", "" + stage_select_num);
        post.Add("setup", "" + load_data_count);
        StartCoroutine(HttpPost(url, post));

    }

    public void Load()
    {
        //JSON形式でデータを取得
        Dictionary<string, object> data = JsonSerializer.Load("SampleData");
        // When there is no saved file, the label stays as it is. A file that lacks key1 or key2
        // throws KeyNotFoundException from the dictionary indexer.
        if (data == null) return;

        string key1 = data["key1"] as string;
        string key2 = data["key2"] as string;

        //取得したデータをInspectorに表示する
        testbar_t.GetComponent<Text>().text = "key1" + key1 + "　key2" + key2;
    }



    
    /// <summary>
    /// Loads CSV/text plus num from Resources and shows its lines in base_main_text. It uses the
    /// _eg variant only when la_chenge is exactly 1. The asset must exist, because csv.text is read
    /// without a check.
    /// </summary>
    public void load_csv_text(int num)
    {
        string txtName = "CSV/text" + num;
        if (start.la_chenge == 1)
        {
            txtName = "CSV/text" + num + "_eg";
        }
        TextAsset csv = Resources.Load(txtName) as TextAsset;
        StringReader reader = new StringReader(csv.text);
        string output = "";
        int count = 0;

        // ReadLine strips line endings, and a newline is added only between lines. So the content
        // "a\r\nb\r\n" becomes "a\nb": line endings are normalised and the trailing one is
        // dropped.
        while (reader.Peek() > -1)
        {
            string line = reader.ReadLine();
            if (count > 0)
            {
                output += "\n";
            }
            output += line;
            count++;
        }
        base_main.SetActive(true);

        base_main_text.text = output;
    }


    //漫画用のテキスト情報を取得
    public void load_csv_narutomi(int num)
    {
        // Unlike load_csv_text, any la_chenge of 1 or more picks the _eg file here.
        string txtName = "CSV/na/na_text" + num;
        if (start.la_chenge >= 1)
        {
            txtName = "CSV/na/na_text" + num + "_eg";
        }
        // num -1 overrides the language choice and always uses the single na_text_se asset.
        if (num == -1)
        {
            txtName = "CSV/na/na_text_se";
        }

        //漫画のオープニング時に画像を切り替え
        if (num == 5)
        {
            // Only num 5 shows narutomi_2; every other value, including -1, shows narutomi_1.
            narutomi_obj.GetComponent<Image>().sprite = narutomi_2;
        }
        else
        {
            narutomi_obj.GetComponent<Image>().sprite = narutomi_1;
        }


            TextAsset csv = Resources.Load(txtName) as TextAsset;
        StringReader reader = new StringReader(csv.text);
        string output = "";
        int count = 0;

        while (reader.Peek() > -1)
        {
            string line = reader.ReadLine();
            if (count > 0)
            {
                output += "\n";
            }
            output += line;
            count++;
        }
        // The joined text is only stored in narutomi_text; nothing here displays it.
        narutomi_text = output;
    }

    /// <summary>
    /// Reads the setdata_cgc record: counts gives the number of entries, and sets1 to setsN fill
    /// oll_chara_database[1] to [N], leaving index 0 untouched. For example, with counts "3",
    /// chara_count_max becomes 3 and sets1 to sets3 go to indices 1 to 3.
    /// </summary>
    public void chara_dataload(int nums)
    {
        //JSON形式でデータを取得
        Dictionary<string, object> data = JsonSerializer.Load("setdata_cgc");
        if (data == null)
        {
            return;
        }
        string __counts = data["counts"] as string;
        // int.Parse throws if counts is missing or not numeric, and each setsN key must exist or
        // the indexer throws.
        int counti = int.Parse(__counts);
        chara_count_max = counti;
        for (int i = 1; i < counti + 1; i++)
        {
            string key_data = data["sets" + i] as string;
            oll_chara_database[i] = key_data;
        }
    }
    public void degree_dataload()
    {
        //JSON形式でデータを取得
        Dictionary<string, object> data = JsonSerializer.Load("degree_datas");
        // If degree_datas is absent, degreeS_count and degreeS_data keep their previous values.
        if (data == null) return;
        degreeS_count = data["degreeS_count"] as string;
        degreeS_data = data["degreeS_gets"] as string;
    }
    public void position_dataload()
    {
        //JSON形式でデータを取得
        Dictionary<string, object> data = JsonSerializer.Load("position_datas");
        if (data == null) return;
        postion_data = data["position_gets"] as string;
    }
    public void serihu_dataload(int nums)
    {
        //JSON形式でデータを取得
        Dictionary<string, object> data = JsonSerializer.Load("setdata_cs");
    }
    public void housyuu_end()
    {

        // Acts only in state 556, which HandleShowResult sets when an ad finishes, and only after
        // moveTime exceeds 30. It then advances to 557, and resetting moveTime restarts the timer
        // for the next state.
        if(menu_switch_num == 556&&moveTime>30)
        {
            if (player_se)
            {
                cz_chara_decide01.volume = 0.3f;
                cz_chara_decide01.PlayOneShot(cz_chara_decide01.clip);
                
            }
            menu_switch_num = 557;
            moveTime = 0;
        }
    }

    /// <summary>
    /// Returns null instead of throwing when setA is null. A bundle that lacks the named atlas also
    /// yields null from LoadAsset. The "{0}" format leaves the name unchanged.
    /// </summary>
    public SpriteAtlas GetAtlasFromAssetBundle(AssetBundle setA, string assetName)
    {
        try
        {
            return setA.LoadAsset<SpriteAtlas>(string.Format("{0}", assetName));
        }
        catch (NullReferenceException)
        {
            return null;
        }
    }
    public Sprite GetSpriteFromAssetBundle(AssetBundle setA, string assetName,string exp)
    {
        try
        {
            // The extension is appended to the format string, so assetName "icon" with exp "png"
            // requests "icon.png".
            return setA.LoadAsset<Sprite>(string.Format("{0}." + exp, assetName));
        }
        catch (NullReferenceException)
        {
            return null;
        }
    }


    /// <summary>
    /// Acts only in menu state 4. When an ad is ready, it enters 555 and hides event_set until
    /// HandleShowResult runs; otherwise show_not opens Advertisement_check.
    /// </summary>
    public void ShowAd()
    {
        if (menu_switch_num == 4)
        {
            if (Advertisement.IsReady())
            {
                UnityEngine.Debug.Log("広告開始");
                menu_switch_num = 555;
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleShowResult;
                Advertisement.Show("rewardedVideo", options);
                event_set.SetActive(false);
            }
            else
            {
                show_not();
            }
        }
    }

    /// <summary>
    /// Toggles between states 4 and 580, with Advertisement_check visible only in 580, so the same
    /// call both opens and closes the panel. In any other state it does nothing.
    /// </summary>
    public void show_not()
    {
        if (menu_switch_num == 4)
        {
            menu_switch_num = 580;
            Advertisement_check.SetActive(true);
        }else if(menu_switch_num == 580)
        {
            menu_switch_num = 4;
            Advertisement_check.SetActive(false);
        }
    }


    void HandleShowResult(ShowResult result)
    {
        GameObject baner_seti = baner.transform.Find("nums1").gameObject;

        // Finished moves to 556 and zeroes moveTime, so housyuu_end can advance after its delay.
        // Skipped and Failed both return to state 4 and restore event_set and Advertisement_check
        // as they were before the ad.
        if (result == ShowResult.Finished)
        {
            menu_switch_num = 556;
            moveTime = 0;
        }
        else if (result == ShowResult.Skipped)
        {
            menu_switch_num = 4;
            event_set.SetActive(true);
            Advertisement_check.SetActive(false);
        }
        else if (result == ShowResult.Failed)
        {
            menu_switch_num = 4;
            event_set.SetActive(true);
            Advertisement_check.SetActive(false);
        }
    }


    /// <summary>
    /// Opens the store page for the running platform; on any other platform, including the editor,
    /// nothing happens.
    /// </summary>
    public void Storsbutton()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
			Application.OpenURL("https://itunes.apple.com/us/app/%E3%82%AF%E3%83%AD%E3%83%8B%E3%82%AF%E3%83%AB%E3%82%B2%E3%83%BC%E3%83%88/idYOUR_APP_STORE_ID?l=ja&ls=1&mt=8");
        }
    }
}
