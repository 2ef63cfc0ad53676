/*
 * Runs the title scene: it fades a logo in and out, fades in the title art, and on a tap plays a
 * door animation before loading the "setup_manager" scene. A MonoBehaviour drives this from Update
 * as a state machine keyed on title_switchcount, and the UI button handlers only move between
 * states. A transfer panel encrypts an entered ID and password and posts them to a server; a reply
 * that carries a player id saves that id locally and lets the next tap leave the scene. Failed or
 * timed-out posts are queued in timeout_check and replayed from Update once
 * timeout_check.time_checkon is set.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Sizes its UI in Start, so the referenced objects must be assigned in the scene before the first
/// frame.
/// </summary>
public class title : MonoBehaviour
{


	/// <summary>
	/// Screen size in pixels; h is capped in Start and reused for layout.
	/// </summary>
	private float w, h;

	/// <summary>
	/// Scene state: 1 logo fade, 2 title waiting for input, 3 door animation then scene load, 4
	/// finished, 6 transfer panel open, 7 transfer request sent.
	/// </summary>
	private int title_switchcount = 1;

	/// <summary>
	/// times counts frames within the current state; tap_time is only ever reset to 0 on release
	/// here.
	/// </summary>
	private float tap_time, times;
	/// <summary>
	/// Current logo alpha, stepped by 1/60 per frame so a full fade takes 60 frames.
	/// </summary>
	private float zi_alpha;

	public Camera Main_Camera;
	public GameObject Log;
	public GameObject title_start;

	public Canvas setcanvas;
	public GameObject title_image;
	public GameObject title_tap;

	public GameObject zoom;
	public Image zoom_img,zi_back;

	public GameObject hikitugi, hikitugi_setting;
	public GameObject InputField_add, InputField_pass;

	public GameObject oll_tap, title_oll_tap;
	public AudioSource AudioSource;
	public Text set_useradd;
	public Text set_userpass;

	/// <summary>
	/// Set when the server returns a player id; the next tap on the cover then leaves the scene.
	/// </summary>
	bool players_on;
	/// <summary>
	/// Set after a successful transfer so state 3 does not pick the op_setup target.
	/// </summary>
	bool op_out;

	/// <summary>
	/// Bundles stay loaded until state 3 unloads them just before the scene change.
	/// </summary>
	AssetBundle assetBundleStart;
	AssetBundle assetBundleEvent;

	float timeoutsec = 10.0f;  //タイムアウト時間を設定（単位：秒）

	// Use this for initialization
	void Start ()
	{
		// LoadFromFile returns null if a file is missing; GetSpriteFromAssetBundle then catches
		// the resulting NullReferenceException and yields a null sprite.
		assetBundleStart = AssetBundle.LoadFromFile (Application.streamingAssetsPath + "/startup");
		assetBundleEvent = AssetBundle.LoadFromFile (Application.streamingAssetsPath + "/event1");

		// The clip starts silent and is restarted at full volume when the logo phase ends.
		AudioSource.volume = 0.0f;
		AudioSource.Play ();

		//サイズ取得
		w = Screen.width;
		// h is capped at w*1.7194444; for w=1080 that is about 1857, so a 1080x2340 screen is laid
		// out as 1080x1857.
		h = Screen.height;
		//理想サイズ
		var sizew = w * 1.7194444f;
		//大きい場合
		//端末の縦幅を理想サイズから1.71944444の比率にする
		if (h > sizew) {
			h = sizew;
		}
		//理想サイズ

		//縦を1380として横サイズを考える
		//1380は720の縦横比率
		//1024が横幅の比率
		//W/1024
		//1080は最大値を縛っているからここから下を計算を行う　
		//1倍の1080起点で考えて
		//H*1.7194444は
		//端末の縦幅を理想サイズから1.71944444の比率にする
		//1080の時点での比率
		//1.7194444の対比に合わせたW軸の取得

		var setw = w * 0.6203704f;

		// The logo keeps a 670:266 shape at 62% of the width; for w=1080 it is 670x266.
		var seth = setw / 670 * 266;

		zoom_img = zoom.transform.Find ("zoom_log").GetComponent<Image> ();
		zoom_img.GetComponent<RectTransform>().sizeDelta = new Vector2 (setw,seth);
		zoom_img.color = new Color (1, 1, 1, 0);

		zoom_img.GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleStart,"zoom_logo_01","png");

		if(Application.platform == RuntimePlatform.IPhonePlayer){
		}

		var ii = true;
		var oo = 60;
		var setbuttonw = w * 0.8f;
		var setbuttonh = setbuttonw / 4;

		//タイトル画面背景
		title_oll_tap.GetComponent<RectTransform>().sizeDelta = new Vector3 (w,h, 1);

		var setsizex = w;
		// The title art fills the width at a 1080:1857 aspect, the same cap applied to h.
		var setsizey = (w/1080*1857);
		title_image.GetComponent<RectTransform>().sizeDelta = new Vector3 (setsizex,setsizey, 1);
		title_image.GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleStart,"title_001","jpg");
		//20181106:イベント対応
		if(start.eventsNum == 1){
			// The event art replaces the default only when start.eventsNum is 1.
			title_image.GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleEvent,"title_002","jpg");
		}
		// Wide screens (w/h above 0.7, e.g. 1536x2048 gives 0.75) use 748:1024 art, which
		// overrides the event art as well.
		if(w/h > 0.7f){
			title_image.GetComponent<RectTransform>().sizeDelta = new Vector3 (setsizex,w/748*1024, 1);
			title_image.GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleStart,"ip_title_01","jpg");
		}
		title_image.transform.localPosition = new Vector3(0,0,0);
		// Starts fully transparent; state 2 raises its alpha.
		title_image.GetComponent<Image> ().color = new Color (1, 1, 1, 0);

		var setsizetapw = (w/1080)*534;
		var setsizetaph = setsizetapw / 534 * 96;
		title_tap.GetComponent<RectTransform> ().sizeDelta = new Vector2 (setsizetapw, setsizetaph);
		// The tap hint sits 35% of the height below the centre.
		title_tap.transform.localPosition  = new Vector3(0,-(h * 0.35f),0);

		//引継ぎ用
		//システムサイズ
		//縦を1380として横サイズを考える
		//1380は720の縦横比率
		//1024が横幅の比率
		//W/1024
		//1080は最大値を縛っているからここから下を計算を行う　
		//1倍の1080起点で考えて
		//H*1.7194444は
		//端末の縦幅を理想サイズから1.71944444の比率にする
		//1080の時点での比率
		//1.7194444の対比に合わせたW軸の取得

		var settextw = w;
		var w_h = w/h;
		if(w_h > 0.7f){
			// On wide screens the panel width becomes a 9:16 width of h; for h=2048 that is 1152.
			settextw = h * 0.5625f;
		}

		var sysemsizew = settextw;
		// Panel height keeps a 1080:1722 aspect of the panel width.
		var sysemsizeh = settextw/1080*1722;

		// The button is a quarter of the width with its right edge on the screen's right edge,
		// near the bottom.
		hikitugi.transform.localPosition = new Vector3 (w / 2 - (w*0.25f/2), -(h / 2)*0.857f, 0);
		hikitugi.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.25f, (w*0.25f/267*212));

		//背景
		hikitugi_setting.transform.localPosition = new Vector3 (0, 0, 0);
		hikitugi_setting.GetComponent<RectTransform> ().sizeDelta = new Vector2 (sysemsizew, h);
		hikitugi_setting.GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleStart, "setting_03", "png");

		//指定秘密合言葉
		var textd = hikitugi_setting.transform.Find("titletext1").gameObject;
		textd.GetComponent<Text> ().fontSize = (int)(sysemsizew*0.05f);

		textd.GetComponent<RectTransform> ().sizeDelta = new Vector2 (sysemsizew*0.6f,sysemsizew*0.075f);
		var setymath = sysemsizeh*0.6f / 2 - (sysemsizeh*0.075f*0.6f);
		setymath = setymath - (sysemsizew * 0.075f*1.5f);
		setymath = setymath - (sysemsizew * 0.075f + sysemsizew * 0.075f / 2 + sysemsizew * 0.075f / 2);
		textd.transform.localPosition = new Vector3 (0, h / 2 * (0.162f), 0);

		//指定合言葉
		textd = hikitugi_setting.transform.Find("titletext2").gameObject;
		textd.GetComponent<Text> ().fontSize = (int)(sysemsizew*0.05f);
		textd.GetComponent<RectTransform> ().sizeDelta = new Vector2 (sysemsizew*0.6f,sysemsizew*0.075f);
		// start.la_chenge == 1 selects English texts here and in every message below.
		if (start.la_chenge == 1) {
			textd.GetComponent<Text> ().text = "Password";
		}
		setymath = setymath - (sysemsizew * 0.075f + sysemsizew*0.075f);
		setymath = setymath - (sysemsizew * 0.075f + sysemsizew * 0.075f / 2 + sysemsizew * 0.075f / 2);
		textd.transform.localPosition = new Vector3 (0, -(h / 2 * (0.1756f)), 0);

		//ver表記
		var tetx = title_start.transform.Find ("Text").gameObject;
		tetx.GetComponent<Text> ().fontSize = (int)(sysemsizew*0.04f);
		tetx.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w/2,w/2);
		tetx.transform.localPosition = new Vector3 (-(w/2/2), h / 2 - (sysemsizew*0.04f), 0);
		// Shows the build version at the top left.
		tetx.GetComponent<Text>().text = "　ver:"+Application.version;

		//入力欄
		InputField_add.GetComponent<RectTransform> ().sizeDelta = new Vector2 (sysemsizew*0.7f,sysemsizew*0.1f);
		textd = InputField_add.transform.Find ("Text").gameObject;
		textd.GetComponent<Text> ().fontSize = (int)(sysemsizew*0.04f);
		InputField_add.transform.localPosition  = new Vector3(0.0f,h/2*(0.059f),0);
		InputField_pass.GetComponent<RectTransform> ().sizeDelta = new Vector2 (sysemsizew*0.6f,sysemsizew*0.1f);
		textd = InputField_pass.transform.Find ("Text").gameObject;
		textd.GetComponent<Text> ().fontSize = (int)(sysemsizew*0.04f);
		InputField_pass.transform.localPosition  = new Vector3(0.0f,-(h/2*(0.281f)),0);
		//説明タイトル
		textd = hikitugi_setting.transform.Find ("Text").gameObject;
		textd.GetComponent<Text> ().fontSize = (int)(sysemsizew*0.05f);
		textd.GetComponent<RectTransform> ().sizeDelta = new Vector2 (sysemsizew * 0.6f, sysemsizew * 0.075f);
		textd.transform.localPosition = new Vector3 (0, h / 2 * 0.559f, 0);
		textd.SetActive (true);
		if (start.la_chenge == 1) {
			textd.GetComponent<Text> ().text = "Inheritance";
		}
		//本文
		textd = hikitugi_setting.transform.Find ("settings").gameObject;

		textd.GetComponent<Text> ().fontSize = (int)(sysemsizew*0.04f);
		textd.GetComponent<RectTransform> ().sizeDelta = new Vector2 (sysemsizew * 0.8f, sysemsizew * 0.075f * 3);
		textd.transform.localPosition = new Vector3 (0, sysemsizew * 0.6f / 2 - (sysemsizew * 0.075f * 0.6f), 0);
		if (start.la_chenge == 1) {
			textd.GetComponent<Text> ().text = "Input your ID and password\nregistered in the\nconfiguration of migration.";
		}
		//画面保護
		oll_tap.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w, h);
		//ボタン拡大用
		var hikitugibackbtn = hikitugi_setting.transform.Find ("Image").gameObject;
		hikitugibackbtn.GetComponent<RectTransform> ().sizeDelta = new Vector2 (sysemsizew*0.8f*0.4f, sysemsizew*0.8f*0.4f/365*137);
		hikitugibackbtn.transform.localPosition = new Vector3 (0, -sysemsizeh * 0.6f / 2, 0);

		var backbtn = hikitugi_setting.transform.Find ("back").gameObject;
		// Places the back button near the panel's top right corner, about 10% of the panel width
		// square.
		backbtn.transform.localPosition = new Vector3(settextw/2*0.776f,h/2*0.622f,0);
		backbtn.GetComponent<RectTransform> ().sizeDelta = new Vector2 (settextw*0.1041f,settextw*0.1041f);

		textd = hikitugi_setting.transform.Find ("stops").gameObject;
		textd.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.937f,h*0.264f);
		textd.transform.localPosition  = new Vector3(0,-h/2*(0.0757f),0);
		textd = textd.transform.Find ("Text").gameObject;
		textd.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.937f,h*0.264f);
		textd.GetComponent<Text>().fontSize = (int)(w*0.046);
	}
	
	// Update is called once per frame
	void Update ()
	{
		//タイムアウト画面タップ検知
		if (timeout_check._url_count > 0) {
			// A non-zero _url_count means failed posts are queued; the first frame only sets
			// time_out_move to 1, and replay waits until time_checkon turns true.
			if (timeout_check.time_out_move == 0) {
				timeout_check.time_out_move = 1;
			} else if (timeout_check.time_checkon == true) {
				// Each queued URL and JSON body is resent through returnPost, then its slot is
				// cleared so it cannot be sent twice.
				for (var k = 0; k < timeout_check._url_count; k++) {
					returnPost (timeout_check._url_name [k], timeout_check._url_postDictJson [k]);
					timeout_check._url_name [k] = string.Empty;
					timeout_check._url_postDictJson [k] = string.Empty;
				}
				timeout_check._url_count = 0;
				timeout_check.time_out_move = 0;
				timeout_check.time_checkon = false;
			}
		}

		switch (title_switchcount) {
		case 1:
			if (times <= 60) {
				// During frames 0 to 60 the logo fades in; frames 61 to 179 hold it.
				zi_alpha += 0.01666666666666666666666666666667f;
				if (zi_alpha >= 1) {
					zi_alpha = 1;
				}
				zoom_img.color = new Color (1, 1, 1, zi_alpha);
			} else if (times >= 180 && times <= 240) {
				// Frames 180 to 240 fade it out; reaching alpha 0 moves to state 2.
				zi_alpha -= 0.01666666666666666666666666666667f;
				if (zi_alpha <= 0) {
					zi_alpha = 0;
					title_switchcount = 2;
					title_start.SetActive (true);
					// times is set to -1 because the times++ below runs in the same frame, so
					// state 2 starts at 0.
					times = -1;
					AudioSource.Stop ();
					AudioSource.volume = 1.0f;
					AudioSource.Play ();
				}
				zoom_img.color = new Color (1, 1, 1, zi_alpha);
			}
			times++;
			touch_skip ();
			break;
		case 2:
			if (times <= 60) {
				var setimagecolor = title_image.GetComponent<Image> ();
				// Adds 1/60 alpha per frame over frames 0 to 60, so the title art reaches full
				// opacity.
				setimagecolor.color = setimagecolor.color + new Color (0, 0, 0, 0.01666666666666666666666666666667f);
			} else if (times == 61) {
				// Taps on the title are enabled only after the fade, at frame 61; times stops at
				// 62 so this runs once.
				title_oll_tap.SetActive (true);
				title_tap.SetActive (true);
			}
			if (times < 62) {
				times++;
			}
			touch_skip ();
			break;
		case 3:
			if (door_animation.door_anima == true) {
				// Fades the music while the door animation runs; from 1.0 it takes 50 frames to
				// reach 0.
				AudioSource.volume -= 0.02f;
			} else {
				start.selectdata = 10;

				// start.selectdata tells the next scene what to show: 10 by default, 4 when
				// op_setup is set and no transfer has happened.
				if (op_out == false) {
					if (start.op_setup == true) {
						start.selectdata = 4;
					}
				}

				//メモリ解放
				assetBundleStart.Unload (false);
				assetBundleStart = null;
				assetBundleEvent.Unload(false);
				assetBundleEvent = null;                //20181106

				SceneManager.LoadSceneAsync ("setup_manager");
				// State 4 does nothing, so the scene load is requested only once.
				title_switchcount = 4;
			}
			break;
		case 4:
			break;
		case 5:
			break;
		case 6:
			break;
		case 7:
			break;
		case 8:
			break;
		}
	}


	//ボタンが押されたら画面を引き継ぎ
	public void buttom_tap()
	{
		print ("tap");
		// Title taps count only in state 2, which ignores taps during the logo or while the panel
		// is open.
		if (title_switchcount == 2) {
			title_switchcount = 3;
			door_animation.Aselectnum = 2;
			door_animation.door_anima = true;
		}
	}

	/// <summary>
	/// Rijndael with 256-bit block and key in CBC mode with zero padding, so key and IV must each
	/// be exactly 32 UTF-8 bytes, and multibyte characters count more than once.
	/// </summary>
	public string DecryptRJ256(string prm_key, string prm_iv, string prm_text_to_decrypt) 
	{
		var sEncryptedString = prm_text_to_decrypt;

		var myRijndael = new RijndaelManaged();

		myRijndael.Padding = PaddingMode.Zeros;
		myRijndael.Mode = CipherMode.CBC;
		myRijndael.KeySize = 256;
		myRijndael.BlockSize = 256;

		byte[] key = new byte[0];
		byte[] IV = new byte[0];

		key = System.Text.Encoding.UTF8.GetBytes (prm_key);

		IV = System.Text.Encoding.UTF8.GetBytes (prm_iv);

		ICryptoTransform decryptor = myRijndael.CreateDecryptor (key, IV);

		byte[] sEncrypted = Convert.FromBase64String (sEncryptedString);

		// The output buffer is as long as the ciphertext, which is enough because the plaintext is
		// never longer.
		byte[] fromEncrypt = new byte[sEncrypted.Length];

		MemoryStream msDecrypt = new MemoryStream (sEncrypted);

		CryptoStream csDecrypt = new CryptoStream (msDecrypt, decryptor, CryptoStreamMode.Read);

		csDecrypt.Read (fromEncrypt, 0, fromEncrypt.Length);

		return Encoding.UTF8.GetString (fromEncrypt);

	}

	//暗号化
	public string EncryptRJ256(string prm_key, string prm_iv, string prm_text_to_encrypt) 
	{
		// Returns Base64 of the ciphertext; the same key, IV and settings must be used by whoever
		// decrypts it.
		var sToEncrypt = prm_text_to_encrypt;

		RijndaelManaged myRijndael = new RijndaelManaged();

		myRijndael.Padding = PaddingMode.Zeros;
		myRijndael.Mode = CipherMode.CBC;
		myRijndael.KeySize = 256;
		myRijndael.BlockSize = 256;

		byte[] encrypted = new byte[0];
		byte[] toEncrypt = new byte[0];
		byte[] key = new byte[0];
		byte[] IV = new byte[0];

		key = System.Text.Encoding.UTF8.GetBytes (prm_key);
		IV = System.Text.Encoding.UTF8.GetBytes (prm_iv);

		ICryptoTransform encryptor = myRijndael.CreateEncryptor (key, IV);

		MemoryStream msEncrypt = new MemoryStream ();

		CryptoStream csEncrypt = new CryptoStream (msEncrypt, encryptor, CryptoStreamMode.Write);

		toEncrypt = System.Text.Encoding.UTF8.GetBytes (sToEncrypt);

		csEncrypt.Write (toEncrypt, 0, toEncrypt.Length);

		// FlushFinalBlock writes the last zero-padded block; without it msEncrypt would lack the
		// final 32 bytes.
		csEncrypt.FlushFinalBlock ();

		encrypted = msEncrypt.ToArray ();

		return (Convert.ToBase64String (encrypted));
	}
	/// <summary>
	/// Encrypts the ID text and password with the fixed key and IV, then posts both with the
	/// current uuid; HttpPost handles the reply.
	/// </summary>
	public void player_number_setup(){

		var setaddpass = "REPLACE_WITH_32_CHAR_SECRET_KEY_";
		var setaddiv = "REPLACE_WITH_32_CHAR_SECRET_IV__";

		var sendaddstr = set_useradd.text;
		var checkidadd = EncryptRJ256 (setaddpass,setaddiv,sendaddstr);

		print (":　送信");

		var sendpassstr = InputField_pass.GetComponent<InputField> ().text;
		var checkidpass = EncryptRJ256 (setaddpass,setaddiv, sendpassstr);

		string url = "https://game-server.example/setup/egios_returns/check_setup.php";
		Dictionary<string, string> post = new Dictionary<string, string> ();
		// The device's current id goes with the request alongside the encrypted credentials.
		post.Add ("uuid", start.gameids);
		post.Add ("check_add", checkidadd);
		post.Add ("check_pass", checkidpass);

		StartCoroutine (HttpPost (url, post));

	}

	//タップを画面スキップ
	void touch_skip(){

		int touchCount = Input.touches.Count(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);

		// Holding the button counts on every frame, so a hold first jumps times to 60 and on the
		// next frame skips straight to state 2.
		if (Input.GetMouseButton (0) && tap_time == 0) {
			if (title_switchcount == 1) {
				// Before frame 60 the fade-in is cut short; later, the rest of the logo phase is
				// skipped and the music restarts at full volume.
				if (times < 60) {
					times = 60;
				} else if (times < 240) {
					times = 0;
					zoom_img.color = new Color (1, 1, 1, 0);
					title_switchcount = 2;
					title_start.SetActive (true);
					AudioSource.Stop ();
					AudioSource.volume = 1.0f;
					AudioSource.Play ();
				}
			}
			if (title_switchcount == 2) {

			}
		}
		//指を離したとき
		if (Input.GetMouseButtonUp (0)) {
			// Releasing the button resets tap_time.
			tap_time = 0;
		}
	}

	/// <summary>
	/// Opens the transfer panel only from the idle title state.
	/// </summary>
	public void hikitugi_on(){
		if (title_switchcount == 2) {
			hikitugi_setting.SetActive (true);
			title_switchcount = 6;
		}
	}

	public void hikitugi_back(){
		if (title_switchcount == 6) {
			hikitugi_setting.SetActive (false);
			title_switchcount = 2;
		}
	}

	/// <summary>
	/// Moves to state 7 and hides the confirm button so the request cannot be sent twice while
	/// waiting.
	/// </summary>
	public void hikitugi_seton(){
		if (title_switchcount == 6) {
			title_switchcount = 7;//6から7に
			var stopobj = hikitugi_setting.transform.Find ("Image").gameObject;
			stopobj.SetActive(false);
			player_number_setup ();
		}
	}

	/// <summary>
	/// Tap on the message cover: after a successful transfer it starts the door animation and scene
	/// exit; otherwise it hides the message and returns to the panel in state 6.
	/// </summary>
	public void oll_start(){
		if (title_switchcount == 7 && players_on == true) {
			players_on = false;
			title_switchcount = 3;
			door_animation.Aselectnum = 2;
			door_animation.door_anima = true;
		}else if(title_switchcount == 7){
			title_switchcount = 6;
			var stopobj = hikitugi_setting.transform.Find ("stops").gameObject;
			stopobj.SetActive (false);
			var setobj = hikitugi_setting.transform.Find ("Image").gameObject;
			setobj.SetActive (true);
			oll_tap.SetActive (false);
		}
	}

	/// <summary>
	/// POSTメソッドでデータを取得する
	/// </summary>
	public void returnPost(string urls,string postdata)
	{
		//POSTするデータ
		Dictionary<string, string> post_data = timeout_check.Deserialize<Dictionary<string, string>>(postdata);
		// postdata is the JSON made by timeout_check.Serialize in HttpPost, so a replay resends
		// the same fields.
		StartCoroutine(HttpPost(urls, post_data));
	}

	/// <summary>
	/// Posts the fields as a form and waits up to timeoutsec; replies are dispatched on their text
	/// prefix.
	/// </summary>
	private IEnumerator HttpPost(string url, Dictionary<string, string> post)
	{
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, string> post_e in post)
		{
			form.AddField(post_e.Key, post_e.Value);
		}

		using (var www = new WWW(url, form))
		{
			yield return StartCoroutine(CheckTimeOut(www, timeoutsec));

			// A timed-out or failed request is serialized and queued in timeout_check, to be
			// replayed from Update.
			if (!www.isDone || www.error != null)
			{
				print("HttpPost NG: " + www.error);
				string set_url = url;
				string set_dic = timeout_check.Serialize<Dictionary<string, string>>(post);
				timeout_check.time_outdata (set_url, set_dic);

			}
			else if (www.isDone)
			{
				print("HttpPost OK: " + www.text);

				if(www.text.StartsWith("get_agent:")){

				}

				// "err_agent:" means the ID and password did not match; the error text is shown
				// with the tap cover.
				if (www.text.StartsWith ("err_agent:")) {
					GameObject stopobj = hikitugi_setting.transform.Find ("stops").gameObject;
					stopobj.SetActive (true);
					stopobj = stopobj.transform.Find ("Text").gameObject;
					stopobj.GetComponent<Text>().text = "入力されたIDとパスワードが\n一致しませんでした。\n再度入力してください";
					if (start.la_chenge == 1) {
						stopobj.GetComponent<Text>().text = "Your ID and password\ninputted haven’t matched.\nInput again.";
					}
					oll_tap.SetActive (true);
				}

				// The character data reply, also requested after a successful transfer, is stored
				// as raw text for later scenes.
				if(www.text.StartsWith("chara:")){
					start.chara_datas = www.text;
				}
				if (www.text.StartsWith ("player:")) {
					start.player_datas = www.text;

					// The text after the first ':' is split on commas, and the seventh field is
					// the player id; e.g. "player:a,b,c,d,e,f,X" gives X. Fewer than seven fields
					// throws IndexOutOfRangeException.
					var split_text = www.text.Split (':');
					var set_senario = split_text [1].Split (',');
					if (set_senario [6] != string.Empty) {
						start.gameids = set_senario [6];
						Dictionary<string, object> dataset = new Dictionary<string, object> ();
						dataset.Add ("uuid", start.gameids);
						// Saves the new id under "users" so later launches use the transferred
						// account.
						JsonSerializer.Save (dataset, "users");
						title_oll_tap.SetActive (false);
						players_on = true;
						op_out = true;

						GameObject stopobj = hikitugi_setting.transform.Find ("stops").gameObject;
						stopobj.SetActive (true);
						stopobj = stopobj.transform.Find ("Text").gameObject;
						stopobj.GetComponent<Text>().text = "引継ぎが完了しました\n画面をタップしてください";
						if (start.la_chenge == 1) {
							stopobj.GetComponent<Text>().text = "Migration complete.\nTap the display.";
						}
						var url_chara_data = "https://game-server.example/setup/returns/chara_datas.php";
						Dictionary<string, string> post_name = new Dictionary<string, string> ();
						post_name.Add ("uuid", start.gameids);
						// Requests character data for the new id; a reply starting with "chara:"
						// is stored by the branch above.
						StartCoroutine (HttpPost (url_chara_data,post_name));

						oll_tap.SetActive (true);
					} else {
						// An empty id field is treated like a mismatch and shows the same message.
						GameObject stopobj = hikitugi_setting.transform.Find ("stops").gameObject;
						stopobj.SetActive (true);
						stopobj = stopobj.transform.Find ("Text").gameObject;
						stopobj.GetComponent<Text>().text = "入力されたIDとパスワードが\n一致しませんでした。\n再度入力してください";
						if (start.la_chenge == 1) {
							stopobj.GetComponent<Text>().text = "Your ID and password\ninputted haven’t matched.\nInput again.";
						}
						oll_tap.SetActive (true);
					}
				}
			}
		}
	}


	//コルーチンを使ったタイムアウトのチェック
	private IEnumerator CheckTimeOut(WWW www, float timeout)
	{
		// Polls once per frame until the request finishes or timeout seconds of Time.time pass, so
		// it uses scaled time.
		var requestTime = Time.time;

		while (!www.isDone)
		{
			if (Time.time - requestTime < timeout)
			{
				yield return null;
			}
			else
			{
				//タイムアウト中に通信が完了しなかった場合の処理
				Debug.Log("TimeOut");
				break;
			}
		}
		// Yields one more frame either way, so the caller checks isDone only after the loop ends.
		yield return null;

	}


	public Sprite GetSpriteFromAssetBundle(AssetBundle setA , string assetName , string exp ) {
		try {
			// Loads "name.ext", e.g. ("title_001","jpg") gives "title_001.jpg"; only a
			// NullReferenceException, such as from a null bundle, is caught and returns null.
			return setA.LoadAsset<Sprite> (string.Format ("{0}."+exp , assetName));
		} catch (NullReferenceException nulle) {
			Debug.Log (nulle.ToString ());
			return null;
		}
	}


}
