/*
 * The startup scene's script: on Start it loads the shared asset bundles if they are not loaded
 * yet, then sends the game to the next scene chosen by the static selectdata. On the first route
 * it also sets the language and reads or creates the player's uuid. The opening route first fills
 * menu's dialogue arrays from a CSV. The static fields carry state from one scene to the next.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//setup_managerシーン：シーン間の状態を持ち、selectdataで次のシーンへ振り分ける
public class start : MonoBehaviour
{
	public static int la_chenge;		//言語 0:日本語 1:英語
	public static string gameids;		//プレイヤーのuuid
	public static int amazon_check;
	public static int selectdata;		//次の行き先 0:起動 10,1:メニュー 2:ステージ 4,6,60:博士の話
	public static int gameout;		//ステージの終わり方 1:クリア・ゲームオーバー 2:リトライ 3:イベント
	public static bool item_get_check;
	public static string item_get;
	public static string chara_datas;
	public static string player_datas;
	public static bool op_setup;		//初回起動（オープニングを見せる）
	public static int eventsNum;
	public static int gamechecks;

	/// <summary>
	/// Bundles chara_0 to chara_50 are loaded.
	/// </summary>
	const int chara_bundle_max = 51;

	void Start ()
	{
		// A null menu bundle means nothing is loaded yet; since the fields are static, later
		// visits to this scene skip the loading.
		if (date_get.assetBundleMenuMain == null) {
			bundle_setup ();
		}
		switch (selectdata) {
		case 0:
			//端末の言語 英語:1 中国語:2 それ以外:0
			la_chenge = Application.systemLanguage == SystemLanguage.English ? 1 : Application.systemLanguage == SystemLanguage.Chinese ? 2 : 0;
			player_setup ();
			SceneManager.LoadSceneAsync ("title");
			break;
		case 1:
		case 10:
			SceneManager.LoadSceneAsync ("MenuSelect");
			break;
		case 2:
			SceneManager.LoadSceneAsync ("GameMain");
			break;
		case 4:
		case 6:
		case 60:
			// Only 4 fills the opening lines; 6 and 60 open speech_main with menu's arrays as they
			// already are.
			if (selectdata == 4) {
				opening_setup ();
			}
			SceneManager.LoadSceneAsync ("speech_main");
			break;
		}
	}

	//端末のuuid：保存が無ければ新しく作って保存（初回起動）
	void player_setup ()
	{
		Dictionary<string, object> data = JsonSerializer.Load ("users");
		// A stored uuid returns early and leaves op_setup false, so op_setup turns true only on a
		// run with no saved uuid.
		if (data != null && data.ContainsKey ("uuid")) {
			gameids = data ["uuid"] as string;
			return;
		}
		gameids = Guid.NewGuid ().ToString ();
		data = new Dictionary<string, object> ();
		data.Add ("uuid", gameids);
		JsonSerializer.Save (data, "users");
		op_setup = true;
	}

	//オープニングの博士の話：CSV/openingの1行が1セリフ（顔,動き,物の動き,物,日本語,英語,中国語）
	void opening_setup ()
	{
		// Trim drops a trailing empty line, and removing \r lets files with Windows line ends
		// split cleanly.
		string[] lines = (Resources.Load ("CSV/opening") as TextAsset).text.Trim ().Replace ("\r", "").Split ('\n');
		menu.serihu_max = lines.Length;
		for (int i = 0; i < lines.Length; i++) {
			string[] f = lines [i].Split (',');
			menu.event_box [i] = int.Parse (f [0]);
			menu.anime_box [i] = int.Parse (f [1]);
			menu.moves_box [i] = int.Parse (f [2]);
			menu.obj_box [i] = int.Parse (f [3]);
			// The text column is 4 plus the language: 0 gives column 4 (Japanese), 1 gives 5
			// (English), 2 gives 6 (Chinese).
			menu.hakase_serihu [i] = f [4 + la_chenge];
		}
	}

	//共通アセットバンドルの読み込み（一度だけ）
	void bundle_setup ()
	{
		var path = Application.persistentDataPath + "/";
		date_get.assetBundleCharaS = new AssetBundle[chara_bundle_max];
		for (int i = 0; i < chara_bundle_max; i++) {
			date_get.assetBundleCharaS [i] = AssetBundle.LoadFromFile (path + "chara_" + i);
		}
		date_get.assetBundleMenuMain = AssetBundle.LoadFromFile (path + "menu_main");
		date_get.assetBundleDegrr = AssetBundle.LoadFromFile (path + "degree");
		date_get.assetBundleMenuButton = AssetBundle.LoadFromFile (path + "menu_button");
		date_get.assetBundleMenuBacks = AssetBundle.LoadFromFile (path + "menu_backs");
		date_get.assetBundleMenuChara = AssetBundle.LoadFromFile (path + "menu_chara");
		date_get.assetBundleSp_Rchara = AssetBundle.LoadFromFile (path + "sp_rchara");
		date_get.assetBundleSp_items = AssetBundle.LoadFromFile (path + "sp_items");
	}

	//数値の桁数（0は1桁）
	public static int Digit (int n)
	{
		int digit = 1;
		// Example: -345 starts at n = 34, then n = 3, then 0, giving 3 digits. int.MinValue makes
		// Math.Abs throw OverflowException.
		for (n = Math.Abs (n) / 10; n > 0; n /= 10) {
			digit++;
		}
		return digit;
	}
}
