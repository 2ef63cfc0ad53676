using System.Collections; // コルーチンを使用する場合は不可欠
using System.Collections.Generic;
using System; //DateTimeオフセット
using UnityEngine;
using System.IO;
using UnityEngine.UI;

#if UNITY_IOS
using System.Runtime.InteropServices; //DLLインポートに使用
using NotificationServices = UnityEngine.iOS.NotificationServices;
#endif

public partial class puzzle_main : MonoBehaviour
{
	//ゲーム全体処理

	private static int MAIN_PANEL = 82;

	private static int MAIN_MOVE_MIN_X = 0;
	private static int MAIN_MOVE_MIN_Y = 0;

	private static int MAIN_MOVE_MAX_X = 8;
	private static int MAIN_MOVE_MAX_Y = 8;

	private static int MAX_X = 9;
	private static int MAX_Y = 9;

	private static DateTime UnixEpoch = new DateTime (1970, 1, 1, 9, 0, 0, DateTimeKind.Unspecified);
	private static int MAIN_COLOR_MAX = 6;

	public static int total_failure = 0; //全体の失敗回数
	public static int select_stage_num = 0; //選んだステージの番号
	private static int WAIT_MAX_TIME = 1; //一つの行動に対しての休憩時間
	public static int retry_life = 0; //コンティニュー消費命
	public static bool check_shops = false;
	public static int player_g = 0; //購入店数(所持金)
	public static int event_stages = 0;
	public static int event_stageid = 0;
	public static int event_types = 0;
	public static int rankup_stages = 0;

	private void combo_outset(int ptd){ //盤面消去コンボ変換用
		int combocheckI = 0;
		for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++) { //x方向
			for (int i2 = MAIN_MOVE_MIN_Y; i2 < MAX_Y; i2++) { //y方向

				if(combocheck_data[i,i2] == ptd && obstacle_panel[i,i2] == 0){
					combocheckI = panelToDrawable [i, i2];
					i = MAX_X;
					i2 = MAX_Y;
					break;
				}
			}
		}


		if(combocheckI > 0){
			for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++) { //x方向

				for (int i2 = MAIN_MOVE_MIN_Y; i2 < MAX_Y; i2++) { //y方向

					if(combocheck_data[i,i2] == ptd){
						combocheck_data [i, i2] = combocheckI;
					}
				}
			}
		}
	}

	public int t_count_checkX(int x,int y,int delocount,int ptd,int d){ //横向き確認用
		//消えた数確認用
		int check_colors = unique_flick_Color[x,y];
		int dcheck = 1;
		int dd = ptd;

		int count_checkResult_Y = count_checkY (x, y);
		int count_checkResult_X = count_checkX (x, y,0);
		int squarecount = square_count_check(x,y,0);

		if (count_checkResult_Y >= 3 || count_checkResult_X >= 3 || squarecount > 0) {

			unique_flick_Color[x,y] = 0;
			
			if(x+1 < MAX_X && check_colors == unique_flick_Color[x+1,y]){
				if (combocheck_data [x + 1, y] > 0 && panel_back_num != combocheck_data [x + 1, y]) {
					panel_back_num = combocheck_data [x + 1, y];
				}
				if (movementdata_f [panelToDrawable [x + 1, y]] > 0 && count_checkResult_X >= 3) {
					color_move_check = true;
				}
				dd = t_count_checkX(x+1,y,delocount,dd,d);
			}
			if(x-1 >= 0 && check_colors == unique_flick_Color[x-1,y]){
				if (combocheck_data [x - 1, y] > 0 && panel_back_num != combocheck_data [x - 1, y]) {
					panel_back_num = combocheck_data [x - 1, y];
				}
				if (movementdata_f [panelToDrawable [x - 1, y]] > 0 && count_checkResult_X >= 3) {
					color_move_check = true;
				}
				dd = t_count_checkX(x-1,y,delocount,dd,d);
			}
			if(y+1 < MAX_Y && check_colors == unique_flick_Color[x,y+1] ){
				if (combocheck_data [x, y + 1] > 0 && panel_back_num != combocheck_data [x, y + 1]) {
					panel_back_num = combocheck_data [x, y + 1];
				}
				if (movementdata_f [panelToDrawable [x, y + 1]] > 0 && count_checkResult_Y >= 3) {
					color_move_check = true;
				}
				dd = t_count_checkX(x,y+1,delocount,dd,d);
			}
			if(y-1 >= 0 && check_colors == unique_flick_Color[x,y-1]){
				if (combocheck_data [x, y - 1] > 0 && panel_back_num != combocheck_data [x, y - 1]) {
					panel_back_num = combocheck_data [x, y - 1];
				}
				if (movementdata_f [panelToDrawable [x, y - 1]] > 0 && count_checkResult_Y >= 3) {
					color_move_check = true;
				}
				dd = t_count_checkX(x,y-1,delocount,dd,d);
			}


			if(delocount == check_colors && combocheck_data[x,y] == 0){
				if(d == 0){
					total_panel++;
				}
				if (panel_back_num > 0) {
					combocheck_data [x, y] = panel_back_num;
				} else {
					combocheck_data [x, y] = ptd;
				}
			}
			unique_flick_Color[x,y] = check_colors;
		}




		return dd;
	}




	private int count_check(int x,int y){ //全角チェック用
		int test_colors = panelToColor [x, y];
		int back_check = 1; //繰り返し命令が出された回数
		panelToColor [x, y] = 0;

		if(x+1 < MAX_X && panelToColor [x + 1,y] == test_colors){
			back_check += count_check (x + 1, y);
		}
		if(x-1 >= 0 && panelToColor [x - 1,y] == test_colors){
			back_check += count_check (x - 1, y);
		}
		if(y+1 < MAX_Y && panelToColor [x,y+1] == test_colors){
			back_check += count_check (x,y + 1);
		}
		if(y-1 >= 0 && panelToColor [x,y-1] == test_colors){
			back_check += count_check (x,y - 1);
		}

		panelToColor [x, y] = test_colors;
		return back_check;
	}


	private int count_color_check(int x,int y,int colors){ //全角チェック用
		int test_colors = panelToColor [x, y];
		int back_check = 1; //繰り返し命令が出された回数
		panelToColor [x, y] = 0;

		if(x+1 < MAX_X && panelToColor [x + 1,y] == colors){
			back_check += count_color_check (x + 1, y,colors);
		}
		if(x-1 >= 0 && panelToColor [x - 1,y] == colors){
			back_check += count_color_check (x - 1, y,colors);
		}
		if(y+1 < MAX_Y && panelToColor [x,y+1] == colors){
			back_check += count_color_check (x,y + 1,colors);
		}
		if(y-1 >= 0 && panelToColor [x,y-1] == colors){
			back_check += count_color_check (x,y - 1,colors);
		}

		panelToColor [x, y] = test_colors;
		return back_check;
	}

	public void load_csv(int num){ //1:ステージ画像ファイル
		csvName = "CSV/sample";
		if (num == 1) {
			csvName = "CSV/stage_data";
		}
		if (num == 2) {
			csvName = "CSV/chara_data";
		}
		if (num == 20) {
			csvName = "CSV/chara_status";
		}
		if (num == 3) {
			csvName = "CSV/chara_stetas";
		}
		if (num == 4) {
			csvName = "CSV/skill_data";
		}
		if (num == 5) {
			csvName = "CSV/Lskill_data";
		}
		if (num == 6) {
			csvName = "CSV/chara_data_text";
		}
		if (num == 7) {
			csvName = "CSV/world/stage" + menu.stage_select_num;
		}
		if (num == 70) {
			csvName = "CSV/world/stage" + menu.stage_select_num + "_2";
		}
		if (num == 8) {
			csvName = "CSV/world/stage" + menu.stage_select_num + "_move";
		}
		if (num == 71) {
			csvName = "CSV/world/stage" + menu.stage_select_num + "_move_2";
		}
		if (num == 9) {
			csvName = "CSV/world/stage" + menu.stage_select_num + "_add";
		}
		if (num == 72) {
			csvName = "CSV/world/stage" + menu.stage_select_num + "_add_2";
		}
		if (num == 10) {
			csvName = "CSV/world/stage" + menu.stage_select_num + "_set";
		}
		if (num == 73) {
			csvName = "CSV/world/stage" + menu.stage_select_num + "_set_2";
		}
		if (num == 11) {
			csvName = "CSV/world/stage" + menu.stage_select_num + "_panels";
		}
		if (num == 74) {
			csvName = "CSV/world/stage" + menu.stage_select_num + "_panels_2";
		}
		if (num == 12) {
			csvName = "CSV/world/stage" + menu.stage_select_num + "_warp";
		}


		TextAsset csvFile = Resources.Load (csvName) as TextAsset;
		if (csvFile == null) {
			if (num == 7) { //背景でのデフォルト
				csvName = "CSV/world/stage";
			}
			if (num == 70) { //背景でのデフォルト
				csvName = "CSV/world/stage";
			}
			if (num == 8) { //対象外ファイル
				csvName = "CSV/world/stage_move";
			}
			if (num == 71) { //対象外ファイル
				csvName = "CSV/world/stage_move";
			}
			if (num == 9) { //デフォルト
				csvName = "CSV/world/stage_add";
			}
			if (num == 72) { //デフォルト
				csvName = "CSV/world/stage_add";
			}
			if (num == 10) { //デフォルト設定用
				if (menu.stage_select_num == 20) {
					csvName = "CSV/world/stage20_set";
				} else {
					if (st_backset) {
						csvName = "CSV/world/stage_setB";
					} else {
						csvName = "CSV/world/stage_set";
					}
				}
			}
			if (num == 73) { //デフォルト設定用
				if (menu.stage_select_num == 20) {
					csvName = "CSV/world/stage20_set_2";
				} else {
					if (st_backset) {
						csvName = "CSV/world/stage_setB";
					} else {
						csvName = "CSV/world/stage_set";
					}
				}
			}
			if (num == 11) { //デフォルト
				csvName = "CSV/world/stage_panels";
			}
			if (num == 74) { //デフォルト
				csvName = "CSV/world/stage_panels";
			}

			csvFile = Resources.Load (csvName) as TextAsset;
		}
		if (csvFile != null) {

			using (StringReader reader = new StringReader (csvFile.text)) {
				// 一行ずつ読み込み
				// リストに追加していく
				int i = 0;
				while (reader.Peek () > -1) {
					string line = reader.ReadLine ();
					if (num == 1) {
						stage_data [i + 1] = line;
					} else if (num == 2) {
						
					} else if (num == 20) {
						database_charaSkill_chage [i + 1] = line;
						database_chara_count = i + 1;
					} else if (num == 3) {
						
					} else if (num == 4) {
						
					} else if (num == 5) {
						
					} else if (num == 6) {
						chara_Text [i] = line;
						chara_list_max++;
					} else if (num == 7) { //ステージ画像ファイル
						stage_panel_data [i] = line;
					} else if (num == 70) { //ステージ画像ファイル2
						stage_panel_data [i] = line;
						stage_load_check = true;
					} else if (num == 8) { //ステージ対象外データ
						stage_move_data [i] = line;
						stage_move_count++;
					} else if (num == 71) { //ステージ対象外データ2
						stage_move_data [i] = line;
						stage_move_count++;
					} else if (num == 9) { 
						stage_add_pdata [i] = line;
					}else if (num == 72) { 
						stage_add_pdata [i] = line;
					} else if (num == 10) { 
						stage_backP_data [i] = line;
						backP_check = true;
					}else if (num == 73) { 
						stage_backP_data [i] = line;
						backP_check = true;
					} else if (num == 11) { 
						stage_panel_setting [i] = line;
						stage_pset_num = stage_pset_num + 1;
					} else if (num == 74) { 
						stage_panel_setting [i] = line;
						stage_pset_num = stage_pset_num + 1;
					} else if (num == 12) { 
						warp_set [i] = line;
						warp_count = warp_count + 1;
					} else if (line != null && i == 0) {
					}
					i = i + 1;
				}
			}
		}
	}

	IEnumerator HttpPost(string url, Dictionary<string, string> post) {
		WWWForm form = new WWWForm();

		foreach (KeyValuePair<string, string> post_arg in post) {
			form.AddField(post_arg.Key, post_arg.Value);
		}

		using (WWW www = new WWW(url, form)) {
		yield return StartCoroutine(CheckTimeOut(www,timeoutsec)); // 失敗判定はtimeoutsec秒

		if(www.error != null || !www.isDone){
			correspondence.SetActive (true);

			string serializeJson = timeout_check.Serialize (post);
			timeout_check.time_outdata (url, serializeJson);

		}else if(www.isDone){
			if (www.text.StartsWith ("ranking:")) {
				ranking_load = true;
				ranking_web_data = www.text;
			}
			if (www.text.StartsWith ("time_stamp:")) {
				Debug.Log ("" + www.text);
				url_start [2] = false;
				timestamp_check = true;
				string[] loginDatas = www.text.Split(':');

				int timestamp_api = int.Parse (loginDatas[2]);
				int timestamp_end = (0);

				if (event_stages > 0) {
				} else {
					if (!menu.unlimi_flag) {
						string[] member_timestamp_data = loginDatas [1].Split ('@');
						for (int i = 0; i < 5; i++) {
							string[] member_timestamp_data2 = member_timestamp_data [i].Split (',');
							if (member_timestamp_data2 [2] != string.Empty) {
								timestamp_end = int.Parse (member_timestamp_data2 [2]);
							}
						}

						if (timestamp_end > timestamp_api) {
							if (menu.push_check == 1) {
								addLocalPush (timestamp_end - timestamp_api);
							}
						}

					}
				}
			}
			if (www.text.StartsWith ("chara_get_item:")) {
				string get_item_list = www.text.Replace ("chara_get_item:", string.Empty);
				start.item_get = get_item_list;
				start.item_get_check = true;
				url_start [6] = false;
			}
			if (www.text.StartsWith ("not_item:")) {
				url_start [6] = false;
			}
			if (www.text.StartsWith ("life_check:")) {
				string[] loginDatas = www.text.Split(':');
				if (event_stages > 0) {
				} else {
					life_point_num = int.Parse(loginDatas[1]);
					menu.player_life = int.Parse (loginDatas [1]);
					url_start [0] = false;
				}
			}
			if (www.text.StartsWith ("continue:")) {
				gameover_settime = 0;
				gameover_setnum = 70;
				url_start [8] = true;
			}
			if (www.text.StartsWith ("not_continue:")) {
				//断られた：サーバーのギアで選び直し（足りなければショップ）
				player_g = int.Parse (www.text.Split (':') [1]);
				gameover_setnum = 6;
				continue_flag = true;
				url_start [8] = true;
			}
			if (www.text.StartsWith ("get_gia:")) {
				Debug.Log (""+www.text);
				url_start [3] = false;
				url_start [5] = false;
				chara_save_flag = false;
				gia_return = true;
				if (event_stages > 0) {
					string[] dataSets = www.text.Split(':');
					ranking_web_data = www.text;

					if (dataSets [5] == "1") { //イベント終了
						event_end = true;
						remaining_time_num.SetActive (false);
						if (dataSets [4] != string.Empty) {
							menu.event_getitems = dataSets [4];
						}
					} else { //イベント継続
						if (dataSets [3] != string.Empty) {
							string[] ranking_scores = dataSets [3].Split (',');
							if (int.Parse (ranking_scores [0]) > int.Parse (ranking_scores [1])) {
								ranking_setcheck = true;
								ranking_load = true;
							}
						}
						if (dataSets [4] != string.Empty) {
							menu.event_getitems = dataSets [4];
						}
					}
					event_ac_flag = true;
					get_remaining_time = int.Parse (dataSets [6]);
					event_ac_time1 = (int) (GetUnixTime (System.DateTime.Now));
					event_ac_time2 = (int) (GetUnixTime (System.DateTime.Now));
				}
			}
			if (www.text.StartsWith ("item_go:")) {
				switchcount = 224;
				skill_wait_time = 0;
			}
			if (www.text.StartsWith ("item_save:")) {
				url_start [4] = false;
				string[] dataSets = www.text.Split(':');

				if (dataSets [1] != string.Empty) {
					string[] itemssetdata = dataSets [1].Split ('@');
					for (int i = 0; i < itemssetdata.Length; i++) {
						string[] itemssetdata2 = itemssetdata [i].Split (',');

						menu.player_itemList [int.Parse (itemssetdata2 [0])] = int.Parse (itemssetdata2 [1]);

						if (menu.item_setcheck [1] > 0) {
							if (menu.item_setcheck [1] == int.Parse (itemssetdata2 [0]) && int.Parse (itemssetdata2 [1]) == 0) {
								menu.item_setcheck [1] = 0;
							}
						}
						if (menu.item_setcheck [2] > 0) {
							if (menu.item_setcheck [2] == int.Parse (itemssetdata2 [0]) && int.Parse (itemssetdata2 [1]) == 0) {
								menu.item_setcheck [2] = 0;
							}
						}
						if (menu.item_setcheck [3] > 0) {
							if (menu.item_setcheck [3] == int.Parse (itemssetdata2 [0]) && int.Parse (itemssetdata2 [1]) == 0) {
								menu.item_setcheck [3] = 0;
							}
						}
						if (menu.item_setcheck [4] > 0) {
							if (menu.item_setcheck [4] == int.Parse (itemssetdata2 [0]) && int.Parse (itemssetdata2 [1]) == 0) {
								menu.item_setcheck [4] = 0;
							}
						}
						if (menu.item_setcheck [5] > 0) {
							if (menu.item_setcheck [5] == int.Parse (itemssetdata2 [0]) && int.Parse (itemssetdata2 [1]) == 0) {
								menu.item_setcheck [5] = 0;
							}
						}
					}
				}
			}
			if (www.text.StartsWith ("chara_save:")) { //トレーニング渡しを送ってきたらフラグをfalseへ
				url_start [5] = false;
				chara_save_flag = false;
			}
			if (www.text.StartsWith ("start_life:")) {
			}
			if (www.text.StartsWith ("start_out:")) {
			}
			if (www.text.StartsWith ("scout:")) { //ガチャ
				url_start [7] = true;
			}
			if (www.text.StartsWith ("emprical_value:")) { //経験値とレベルを保存
				string[] dataSets = www.text.Split(':');
				string[] dataSets_set = dataSets[1].Split(',');
				emprical_value [0] = int.Parse (dataSets_set [0]);
				emprical_value [1] = int.Parse (dataSets_set [1]);
				emprical_value [2] = int.Parse (dataSets_set [2]);
				url_start [1] = false;
			}
        }
		}
    }


	public void skill_ok_set(){ //スキル範囲決定ボタン
		if (switchcount == 122) {
			switchcount = 126;
			wait_time = 0;
			skill_wait_time = 0;
			skill_hani1.SetActive (false);
			skill_hani2.SetActive (false);
		}
	}

	public void url_retry(){
		if (!retry_check) {
		}
	}

	private IEnumerator CheckTimeOut(WWW www, float timeout)
	{
		float requestTime = Time.time;
		while (!www.isDone)
		{
			if (Time.time - requestTime < timeout) {
				yield return null;
			} else {
				break;
			}

		}
		yield return null;
	}


	public void returnPost(string urls,string postdata){
		Dictionary<string, string> post = timeout_check.Deserialize<Dictionary<string, string>>(postdata);
		StartCoroutine(HttpPost(urls, post));
	}

	//GetUnixTimeメソッドとGetDateTimeメソッドを用意しておく
	public static long GetUnixTime(DateTime dateTime)
	{
		return (long)(dateTime - UnixEpoch).TotalSeconds;
	}

	public static DateTime GetDateTime(long unixTime)
	{
		return UnixEpoch.AddSeconds(unixTime);
	}

	public void chara_dataload(int nums){
		
		var compressed = JsonSerializer.Load ("setdata_cgc");

		bool nulls = false;
		
		if (compressed == null) {
			
		} else {
			string jsonstr = compressed ["sets" + nums] as string;

			chara_database = jsonstr;
		}

	}
		
	private void del_stage_file(){
		
		if (select_stage_num > 0) {
			var compressed = JsonSerializer.Load ("sname" + select_stage_num);
	
			if (compressed == null) {
				
			} else {
				System.IO.File.Delete (Application.persistentDataPath + "/Data/sname" + select_stage_num);
			}
		}


	}


	public Sprite GetSpriteFromAssetBundle(AssetBundle setA,string assetName,string exp)
	{
		try
		{
			// AssetBundle から Sprite をロードして返す
			return setA.LoadAsset<Sprite>(string.Format("{0}."+exp, assetName));
		}
		catch (System.NullReferenceException)
		{
			return null;
		}
	}


	public Texture GetSpriteFromAssetBundleBack(AssetBundle setA,string assetName)
	{
		try
		{
			// AssetBundle から Texture をロードして返す
			return setA.LoadAsset<Texture>(string.Format("{0}.png", assetName));
		}
		catch (System.NullReferenceException)
		{
			return null;
		}
	}

	public AudioClip GetAudioFromAssetBundle(AssetBundle setA, string assetName)
	{
		try
		{
			// AssetBundle から AudioClip をロードして返す
			return setA.LoadAsset<AudioClip>(string.Format("{0}.ogg", assetName));
		}
		catch (System.NullReferenceException)
		{
			return null;
		}
	}

	private void addLocalPush(int settimes){
	}

	private void addLocalPushiOS(int get_times){
		
		#if UNITY_IOS

		if (get_times > 0) {
		var notif = new UnityEngine.iOS.LocalNotification();
			notif.fireDate = DateTime.Now.AddSeconds(get_times);

		notif.alertBody = "スタミナ回復！命滅！手が無くなる前に！";
		notif.alertAction = "Open";
		notif.hasAction = false;
		notif.applicationIconBadgeNumber = 0;
		notif.soundName = UnityEngine.iOS.LocalNotification.defaultSoundName;
		NotificationServices.ScheduleLocalNotification(notif);
		}

		#endif
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) {
		}
	}



	public void position_dataload(){
		
		var compressed = JsonSerializer.Load ("position_datas");

		if (compressed == null) {
			
		} else {
			postion_data = compressed ["position_gets"] as string;
		}
	}

	public void degree_dataload(){

		var compressed = JsonSerializer.Load ("degree_datas");
		
		if (compressed == null) {
			
		} else {
			string degreeS_count = compressed ["degreeS_count"] as string;
			degreeS_data = compressed ["degreeS_gets"] as string;
		}
	}
	//endClass
}
