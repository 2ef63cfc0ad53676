/*
 * Runs a scripted speech scene: a character slides in, types out up to ten lines of dialogue in a
 * speech balloon, then slides out and loads the next scene. Start loads sprites from asset
 * bundles, copies the lines and per-line cue arrays from menu, and sizes the character and balloon
 * from the screen width. Update drives a frame-counted state machine on sesshon (0 enter, 1 talk,
 * 2 leave, 3 done, 4 fixed message). In state 1, talk_set cycles speak_select through loading a
 * line, typing it and waiting. Taps through touch_Event finish the typing or advance to the next
 * line, and chara_actihon plays a line's animation cue only while waiting.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class speech_main: MonoBehaviour {

	public GameObject setObj;
	public GameObject setObj_img;
	public GameObject chara_set;
	public GameObject chara_set_head;
	public GameObject chara_set_body;
	public GameObject chara_roll_head;
	private Vector3 get_charaset;
	public Camera sab_Camera;

	/// <summary>
	/// Item images by index: slot 2 comes from the Rchara bundle, slots 3 to 26 from the item
	/// bundle and slots 50 to 83 from the enemy-side bundle; talk_set picks one through obj_box.
	/// </summary>
	public Sprite[] setObj_sprite = new Sprite[100];
	public Texture[] setObj_texture = new Texture[100];
	public AudioSource sounds;
	public AudioSource popup03;
	public AudioSource prof_back01;
	public AudioSource chara_select01b;
	public AudioSource window_close01;

	/// <summary>
	/// Text of each color segment of the current line, parallel to color_paret_data, which holds
	/// that segment's color name or an empty string; paret_set counts the filled entries.
	/// </summary>
	string[] hakase_data = new string[100];
	string[] color_paret_data = new string[100];
	public GameObject hukidasi;
	public float distance = 100;
	public Text hukidasi_text;

	private string hakase_text;
	private string oll_hakase_text;
	private string paret_hakase_text;
	private int paret_set;
	private int next_setpos;
	private int speak_select = 3;
	private float w;
	private float h;
	private GameObject setOb;
	private GameObject setT;
	private Vector3 tapPoint;
	private int tap_time;
	private int speak_time;
	private int speak_set;
	private int set_stop_time = 300;
	private int event_setnum = 1;

	private int paragraph;

	private int action_round;
	private int action_time;
	private int action_select;
	private int action_obj;
	private int action_obj_img;

	private int stop_time;
	private bool action_flag;
	private int sesshon;
	private int sesshon_time;

	private bool obj_move_flag;
	/// <summary>
	/// Per-line cues copied from menu in Start and indexed by line number: item image index, item
	/// move kind (0 none, 1 to 4), animation kind, and head-sprite index.
	/// </summary>
	private int[] obj_box = new int[10];
	private int[] obj_move_box = new int[10];
	private int[] anime_box= new int[10];
	private int[] event_box= new int[10];

	private string[] hakase_serihu = new string[10];
	public Sprite[] hakase_head_img = new Sprite[10];

	private float headW;
	private float headH;
	private float bodyW;
	private float bodyH;

	private AssetBundle assetBundleHakase;
	private AssetBundle assetBundleEnemy;

	void Start ()
	{
		// iw is the width used to size the balloon. On screens wider than 0.7 width/height it
		// becomes w times that ratio, so 1080x1440 gives 1080 × 0.75 = 810, while a 1080x1920
		// screen keeps 1080.
		w = Screen.width;
		h = Screen.height;
		float iw = w;
		if (w / h > 0.7f) {
			float len = w / h;
			iw = w * len;
		}
        // Both bundles are read from the persistent data path and stay loaded until the exit
        // sequence in Update unloads them.
        assetBundleHakase = AssetBundle.LoadFromFile(Application.persistentDataPath + "/hakasep");
        assetBundleEnemy = AssetBundle.LoadFromFile(Application.persistentDataPath + "/eg_hakase_sp");

        // Head sprites are indexed by a line's event_box value; slots 0 and 1 hold the same face,
        // so a zero cue (turned into 1 in talk_set) still shows the default.
        hakase_head_img [0] = GetSpriteFromAssetBundle (assetBundleHakase, "hakase_f_01", "png");
		hakase_head_img [1] = GetSpriteFromAssetBundle (assetBundleHakase, "hakase_f_01", "png");
		hakase_head_img [2] = GetSpriteFromAssetBundle (assetBundleHakase, "hakase_f_02", "png");
		hakase_head_img [3] = GetSpriteFromAssetBundle (assetBundleHakase, "hakase_f_03", "png");
		hakase_head_img [4] = GetSpriteFromAssetBundle (assetBundleHakase, "hakase_f_04", "png");
		hakase_head_img [5] = GetSpriteFromAssetBundle (assetBundleHakase, "hakase_f_05", "png");
		hakase_head_img [6] = GetSpriteFromAssetBundle (assetBundleHakase, "hakase_f_06", "png");
		hakase_head_img [7] = GetSpriteFromAssetBundle (assetBundleHakase, "hakase_f_07", "png");
		hakase_head_img [8] = GetSpriteFromAssetBundle (assetBundleHakase, "hakase_f_08", "png");

		// Only ten lines and cues are copied, matching the ten-slot arrays, and line text only
		// below menu.serihu_max.
		for (int i = 0; i < 10; i++) {
			if (menu.serihu_max > i) {
				hakase_serihu [i] = menu.hakase_serihu [i];
			}
			event_box [i] = menu.event_box [i];
			anime_box [i] = menu.anime_box [i];
			obj_box [i] = menu.obj_box [i];
			obj_move_box [i] = menu.moves_box [i];
		}
		setObj.SetActive (false);


		string[] data_string0 = new string[27] {
			string.Empty,
			string.Empty,
			string.Empty,
			"eop_item_002",			// 3
			"eop_item",				// 4
			"eop_item_003",			// 5
			"eop_item_004",			// 6
			"eop_item_005",			// 7
			"eop_item_012",			// 8
			"eop_item_014",			// 9
			"eop_item_013",			// 10
			"eop_item_013",			// 11
			"eop_item_015",			// 12
			"eop_item_016",			// 13
			"eop_item_056",			// 14
			"eop_item_022",			// 15
			"eop_item_023",			// 16
			"eop_item_021",			// 17
			"eop_item_006",			// 18
			"eop_item_011",			// 19
			"eop_item_007",			// 20
			"eop_item_008",			// 21
			"eop_item_009",			// 22
			"eop_item_010",			// 23
			"eop_item_019",			// 24
			"eop_item_018",			// 25
			"eop_item_020",			// 26
		};
		// Slot 2 is the full-screen-width image that talk_set places at the bottom edge; slots 0
		// and 1 stay empty.
		setObj_texture[2] = GetSpriteFromAssetBundleBack(date_get.assetBundleSp_Rchara	, "r_hiruda");

		setObj_sprite[2] = GetSpriteFromAssetBundle(date_get.assetBundleSp_Rchara	, "r_hiruda", "png");
		for (int i = 3; i < 27; i++) {
			setObj_texture [i] = GetSpriteFromAssetBundleBack (date_get.assetBundleSp_items, data_string0 [i]);
			setObj_sprite [i] = GetSpriteFromAssetBundle (date_get.assetBundleSp_items, data_string0 [i], "png");
		}
		string[] data_string1 = new string[36] {
			"eop_item_024",			// 50
			"eop_item_025",			// 51
			"eop_item_026",			// 52
			"eop_item_027",			// 53
			"eop_item_028",			// 54
			"eop_item_029",			// 55
			"eop_item_035",			// 56
			"eop_item_057",			// 57
			"eop_item_036",			// 58
			"eop_item_037",			// 59
			"eop_item_038",			// 60
			"eop_item_039",			// 61
			"eop_item_040",			// 62
			"eop_item_041",			// 63
			"eop_item_042",			// 64
			"eop_item_043",			// 65
			"eop_item_044",			// 66
			"eop_item_045",			// 67
			"eop_item_030",			// 68
			"eop_item_058",			// 69
			"eop_item_031",			// 70
			"eop_item_032",			// 71
			"eop_item_033",			// 72
			"eop_item_034",			// 73
			"eop_item_046",			// 74
			"eop_item_047",			// 75
			"eop_item_048",			// 76
			"eop_item_049",			// 77
			"eop_item_050",			// 78
			"eop_item_051",			// 79
			"eop_item_052",			// 80
			"eop_item_053",			// 81
			"eop_item_054",			// 82
			"eop_item_055",			// 83
			"op_item_82",
			"op_item_83",
		};
		// Loads data_string1 entries 0 to 33 into slots 50 to 83.
		for (int i = 0; i < 34; i++) {
			setObj_texture [i + 50] = GetSpriteFromAssetBundleBack (assetBundleEnemy, data_string1 [i]);
			setObj_sprite [i + 50] = GetSpriteFromAssetBundle (assetBundleEnemy, data_string1 [i], "png");
		}

		// Sizes follow a 1080-pixel-wide reference, so head and body keep their reference pixel
		// sizes scaled by w/1080.
		headW = w / 1080 * 659;
		headH = w / 1080 * 530;
		bodyW = w / 1080 * 586;
		bodyH = w / 1080 * 685;

		// Estimates how far the character reaches above its anchor; if that exceeds 40% of the
		// screen height, all four sizes shrink by 20%. For 1080x1920: 685 + 530 − 124 − (960 −
		// 274) ≈ 405, under 768, so no shrink.
		float yudan = (bodyH + headH) - bodyH*0.181f - (h / 2 - bodyH * 0.4f);
		if (yudan > h * 0.4f) {
			bodyH = bodyH * 0.80f;
			bodyW = bodyW * 0.80f;
			headW = headW * 0.80f;
			headH = headH * 0.80f;
		}
		chara_set_head.GetComponent<RectTransform> ().sizeDelta = new Vector2 (headW, headH);
		chara_set_head.GetComponent<Image> ().sprite = hakase_head_img [0];
		chara_set_body.GetComponent<RectTransform> ().sizeDelta = new Vector2 (bodyW, bodyH);
		chara_set_body.GetComponent<Image> ().sprite = GetSpriteFromAssetBundle (assetBundleHakase, "hakase_01", "png");

		// The head sits right of and above the body, and the body hangs 18.1% of its height below
		// the group anchor; the entrance later reuses the same −(h/2 − 0.4·bodyH) y, so the
		// character keeps this height.
		chara_set_head.transform.localPosition = new Vector3 (headW * 0.10f, headH * 0.5f, 0);
		chara_set_body.transform.localPosition = new Vector3 (0, -bodyH*0.181f, 0);
		// The character starts off-screen left and is mirrored by the negative x scale; Update
		// slides it in during state 0.
		chara_set.transform.localPosition = new Vector3 (-(w / 2 + headW), -(h / 2 - bodyH * 0.4f) , 0);
		chara_set.SetActive (true);
		chara_set.transform.localScale = new Vector3 (-0.8f, 0.8f, 1);

		// Balloon and text sizes use iw instead of w, with an 864x604 reference box enlarged by
		// 10%; the text area is about two thirds of the box width.
		float hw = iw / 1080 * 864;
		float hh = iw / 1080 * 604;
		hukidasi.GetComponent<RectTransform> ().sizeDelta =(Vector2) new Vector3 (hw *1.1f, hh*1.1f, 0);
		// The balloon starts off-screen left; the end of the entrance moves it to its speaking
		// position.
		hukidasi.transform.localPosition = new Vector3 (-w, hh, 0);
		hukidasi.GetComponent<Image>().sprite = GetSpriteFromAssetBundle (assetBundleHakase, "hakase_fukidashi_02", "png");
		hukidasi_text = hukidasi.transform.Find ("Text").gameObject.GetComponent<Text>();
		hukidasi_text.GetComponent<RectTransform> ().sizeDelta = new Vector2 (hw * 0.66125f, hh);
		hukidasi_text.fontSize = (int)(iw * 0.044f);
		hukidasi_text.transform.localPosition = new Vector3(hw * 0.6312500f * 0.05f, -(hh * 0.05f), 0);
		hukidasi_text.text = string.Empty;

		door_animation.aout_move = true;
		door_animation.Aselectnum = 1;
		// Music plays looped at 0.70 only when menu.player_bgm is set; that level is what the
		// 50-step fade in state 2 brings down to zero.
		if (menu.player_bgm) {
			sounds.Play ();
			sounds.volume = 0.70f;
			sounds.loop = true;
		} else {
			sounds.volume = 0;
		}
	}

	void Update ()
	{
		// やり取りマネージャーのセット
		if (sesshon == 0) {
			// Entrance: after a ten-frame pause, the sound plays on frame 11. Each frame the
			// character then moves right by one twentieth of (reference head width + 0.25w) until
			// it reaches −0.3w, where it snaps and talking begins.
			if (sesshon_time > 10) {
				if (sesshon_time == 11) {
					if (menu.player_se) 
						prof_back01.PlayOneShot (prof_back01.clip);
				}
				if (chara_set.transform.localPosition.x < -w * 0.3f) {
					chara_set.transform.localPosition += new Vector3 ((w / 1080 * 659 + w *0.25f)/20, 0, 0);
				} else {
					chara_set.transform.localPosition = new Vector3 (-(w * 0.3f), -(h / 2 - bodyH*0.4f), 0);
					sesshon = 1;
					// Stored so that a new animation cue can undo any offset left by the body
					// shake of cue 4.
					get_charaset = chara_set.transform.localPosition;
					hukidasi.SetActive (true);
					hukidasi.transform.localPosition = new Vector3 ((w/2 * 0.335f), -(h/2 * 0.675f), 0);
				}
			}
			sesshon_time++;
		}
		if (sesshon == 1) {
			talk_set ();
		}
		if (sesshon == 2) {
			// Fades the music by 1/70 per frame over frames 0 to 49, about 0.71 in total, enough
			// to silence the 0.70 starting volume.
			if (sesshon_time >= 00 && sesshon_time <50) {
				sounds.volume -= 1.0f / 70;
			}
			// Exit: for frames 0 to 10 the balloon shrinks vertically by 1/9 per frame and is then
			// hidden; from frame 11 the character and item slide right by w/20 per frame.
			if (sesshon_time > 10) {
				if (sesshon_time == 11) {
					if (menu.player_se) 
						popup03.PlayOneShot (popup03.clip);
				}
				if (chara_set.transform.localPosition.x < w) {
					setObj.transform.localPosition += new Vector3 (w/20, 0, 0);
					chara_set.transform.localPosition += new Vector3 (w/20, 0, 0);
				} else if (sesshon_time > 50) {
					sesshon = 3;
					// Unload(false) releases the bundles but keeps the sprites already loaded from
					// them in use.
					assetBundleHakase.Unload(false);
					assetBundleEnemy.Unload(false);
					assetBundleHakase = null;
					assetBundleEnemy = null;
					// A selectdata of 60 sends the player back to the menu scene and resets the
					// value to 1; any other value goes on to the game scene.
					if (start.selectdata == 60) {
						start.selectdata = 1;
						SceneManager.LoadSceneAsync ("MenuSelect");
					} else {
						SceneManager.LoadSceneAsync ("GameMain");
					}
				}
			} else {
				if (hukidasi.transform.localScale.y > 0) {
					hukidasi.transform.localScale -= new Vector3 (0, 1.0f / 9.0f, 0);
				} else {
					hukidasi.SetActive (false);
				}
			}
			sesshon_time++;
		}
		if (sesshon == 4) {
			// Shows a fixed message for 30 frames, then starts the exit sequence from frame 0.
			if (sesshon_time == 0) {
				hukidasi_text.text = "ゲームスタートじゃ";
			}
			sesshon_time++;
			if (sesshon_time > 30) {
				sesshon_time = 0;
				sesshon = 2;
			}
		}
	}
	/// <summary>
	/// Runs once per frame in state 1: either plays an item-move cue or advances the dialogue, then
	/// handles taps and, while waiting, the animation cue.
	/// </summary>
	void talk_set ()
	{
		// Move cues last 21 frames: frames 0 to 19 each move by w/20, one screen width in total,
		// and frame 20 ends the cue and shows the balloon again when the line has text.
		if (obj_move_flag) {
			// Cue 1 brings the item in from the right edge to the centre.
			if (action_obj == 1) {
				if (sesshon_time == 0) {
					if (menu.player_se) 
						chara_select01b.PlayOneShot (chara_select01b.clip);
					// Image 2 fills the screen width as a w-by-w square, and its y of −(h/2 − w/2)
					// lowers it to the bottom; other images are 0.6w wide with height taken from
					// the sprite's aspect ratio.
					if (action_obj_img == 2) {
						setObj_img.GetComponent<Image> ().sprite = setObj_sprite [action_obj_img];
						setObj_img.GetComponent<RectTransform> ().sizeDelta = new Vector2(w, w);
						setObj.transform.localPosition = new Vector3 (w, -(h / 2 - w/2), 0);
						setObj.SetActive (true);
					} else {
						setObj_img.GetComponent<Image> ().sprite = setObj_sprite [action_obj_img];
						if (action_obj_img >= 50) {
							float m_x = setObj_sprite [action_obj_img].bounds.size.x * 100;
							float m_y = setObj_sprite [action_obj_img].bounds.size.y * 100;
							setObj_img.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w * 0.6f, w * 0.6f / m_x * m_y);
						} else {
							float m_x = setObj_sprite [action_obj_img].bounds.size.x * 100;
							float m_y = setObj_sprite [action_obj_img].bounds.size.y * 100;
							setObj_img.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w * 0.6f, w * 0.6f / m_x * m_y);
						}
						setObj.transform.localPosition = new Vector3 (w, 0, 0);
						setObj.SetActive (true);
					}
					hukidasi.gameObject.SetActive (false);
				}
				if (sesshon_time < 20) {
					setObj.transform.localPosition -= new Vector3 (w/20, 0, 0);
				}
				sesshon_time++;
				if (sesshon_time > 20) {
					obj_move_flag = false;
					sesshon_time = 0;
					// A line with no text goes straight to waiting, so a tap advances it.
					if (hakase_text != string.Empty) {
						hukidasi.gameObject.SetActive (true);
						set_stop_time = 600;
					} else {
						speak_select = 2;
						set_stop_time = 600;
					}
				}
			}
			// Cue 2 slides the item back out to the right and hides it at the end.
			if (action_obj == 2) {
				if (sesshon_time == 0) {
					if (menu.player_se) 
						window_close01.PlayOneShot (window_close01.clip);
					if (action_obj_img == 2) {
						setObj.SetActive (true);
					}
					hukidasi.gameObject.SetActive (false);
				}
				if (sesshon_time < 20) {
					setObj.transform.localPosition += new Vector3 (w / 20, 0, 0);
				}
				sesshon_time++;
				if (sesshon_time > 20) {
					obj_move_flag = false;
					sesshon_time = 0;
					if (hakase_text != string.Empty) {
						hukidasi.gameObject.SetActive (true);
						set_stop_time = 600;
					} else {
						speak_select = 2;
						set_stop_time = 60;
					}
					setObj.SetActive (false);
				}
			}

			// Cue 3 pushes both the character and the item left by one screen width, so the item
			// ends centred and the character leaves; the balloon moves left and up by w.
			if (action_obj == 3) {
				if (sesshon_time == 0) {
					if (menu.player_se) 
						chara_select01b.PlayOneShot (chara_select01b.clip);
					if (action_obj_img == 2) {
						setObj_img.GetComponent<Image> ().sprite = setObj_sprite [action_obj_img];
						setObj_img.GetComponent<RectTransform> ().sizeDelta = new Vector2(w, w);
						setObj.transform.localPosition = new Vector3 (w, -(h / 2 - w/2), 0);
						setObj.SetActive (true);
					} else {
						setObj_img.GetComponent<Image> ().sprite = setObj_sprite [action_obj_img];
						// Images above index 23 are 0.4w wide and keep their aspect ratio; lower
						// ones are forced into a 0.5w square.
						if (action_obj_img > 23) {
							float m_x = setObj_sprite [action_obj_img].bounds.size.x * 100;
							float m_y = setObj_sprite [action_obj_img].bounds.size.y * 100;
							setObj_img.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w * 0.4f, w * 0.4f / m_x * m_y);
						} else {
							setObj_img.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w * 0.5f, w * 0.5f);
						}
						setObj.transform.localPosition = new Vector3 (w, 0, 0);
						setObj.SetActive (true);
					}
					hukidasi.gameObject.SetActive (false);
				}
				if (sesshon_time < 20) {
					chara_set.transform.localPosition -= new Vector3 (w/20, 0, 0);
					setObj.transform.localPosition -= new Vector3 (w/20, 0, 0);
				}
				sesshon_time++;
				if (sesshon_time > 20) {
					obj_move_flag = false;
					sesshon_time = 0;
					if (hakase_text != string.Empty) {
						hukidasi.gameObject.SetActive (true);
						speak_select = 1;
						set_stop_time = 600;
						hukidasi.transform.localPosition = new Vector3 (-(w/2 * 0.365f), -(h/2 * 0.72f) + w, 0);
					} else {
						speak_select = 2;
						set_stop_time = 600;
					}
				}
			}
			// Cue 4 reverses cue 3, moving both right by w, and puts the balloon back beside the
			// character.
			if (action_obj == 4) {
				if (sesshon_time == 0) {
					if (menu.player_se) 
						window_close01.PlayOneShot (window_close01.clip);
					if (action_obj_img == 2) {
						setObj.SetActive (true);
					}
					hukidasi.gameObject.SetActive (false);
				}
				if (sesshon_time < 20) {
					chara_set.transform.localPosition += new Vector3 (w/20, 0, 0);
					setObj.transform.localPosition += new Vector3 (w/20, 0, 0);
				}
				sesshon_time++;
				if (sesshon_time > 20) {
					obj_move_flag = false;
					sesshon_time = 0;
					if (hakase_text != string.Empty) {
						hukidasi.gameObject.SetActive (true);
						speak_select = 1;
						set_stop_time = 600;
						hukidasi.transform.localPosition = new Vector3 (w/2 * 0.365f, -(h/2 * 0.72f) , 0);
					} else {
						speak_select = 2;
						set_stop_time = 600;
					}
					setObj.SetActive (false);
				}
			}
		} else {
			// Typing adds one character every fifth frame, so character k appears when speak_time
			// is 5k, and the line ends once speak_time/5 reaches its length.
			if (speak_select == 1) {
				if (hakase_text != string.Empty) {
					// Lines with color tags are typed segment by segment. Finished text lives in
					// oll_hakase_text and the colored segment in progress in paret_hakase_text,
					// which is wrapped in a full color tag on each update so the balloon never
					// shows an open tag.
					if (paret_set > 0) {
						string serihu = hakase_data [next_setpos];
						if (serihu.Length > speak_time / 5) {
							if (speak_time % 5 == 0) {
								if (color_paret_data [next_setpos] != string.Empty) {
									string color_text = "<color=" + color_paret_data [next_setpos] + ">";
									paret_hakase_text += serihu [speak_time / 5];
									color_text += paret_hakase_text + "</color>";
									hukidasi_text.text = oll_hakase_text + color_text;
								} else {
									oll_hakase_text += serihu [speak_time / 5];
									hukidasi_text.text = oll_hakase_text;
								}
							}
						} else {
							// When a segment ends and more remain, a colored segment is closed and
							// appended to the finished text; speak_time becomes −1 so the
							// increment below restarts the next segment at 0.
							if (paret_set - 1 > next_setpos) {
								if (color_paret_data [next_setpos] != string.Empty) {
									string oll_text = "<color=" + color_paret_data [next_setpos] + ">";
									oll_text += paret_hakase_text + "</color>";
									oll_hakase_text += oll_text;
								}
								paret_hakase_text = string.Empty;
								speak_time = -1;
								next_setpos += 1;
							} else {
								speak_time = 0;
								speak_select = 2;
							}
						}
					} else {
						// Without segments, the raw line is typed straight into the balloon.
						if (hakase_text.Length > speak_time / 5) {
							if (speak_time % 5 == 0) {
								hukidasi_text.text += hakase_text [speak_time / 5];
							}
						} else {
							speak_time = 0;
							speak_select = 2;
						}
					}
					speak_time += 1;
				} else {
					set_stop_time = 600;
					speak_time = 0;
					speak_select = 2;
				}
			} else if (speak_select == 2) {
				stop_time++;
			} else if (speak_select == 3) {
				// Loading clears the balloon and segment state, then takes line speak_set, or
				// starts the exit when no lines remain.
				hukidasi_text.text = string.Empty;
				oll_hakase_text = string.Empty;
				paret_hakase_text = string.Empty;
				paret_set = 0;
				next_setpos = 0;
				if (menu.serihu_max > speak_set) {
					hakase_text = hakase_serihu [speak_set];
					string[] paret = new string[2] { 
						"<color=",
						"</color>"
					};
					string[] colore = new string[7] {
						"black",
						"red",
						"blue",
						"green",
						"aqua",
						"lime",
						"purple"
					};
					// Splitting on the open and close tags leaves plain runs and runs that start
					// with a color name and '>'. For 'A<color=red>B</color>C' the parts are 'A',
					// 'red>B' and 'C'; the second is stripped to 'B' with color red, so paret_set
					// becomes 3.
					string[] paret_get = hakase_text.Split (paret, StringSplitOptions.RemoveEmptyEntries);
					for (int i = 0; i < paret_get.Length; i++) {
						color_paret_data [i] = string.Empty;
						// Only the seven listed colors are recognised; a run with another color
						// keeps its 'name>' prefix as visible text.
						for (int i2 = 0; i2 < colore.Length; i2++) {
							if (0 <= paret_get [i].IndexOf (colore [i2] + ">")) {
								paret_get [i] = paret_get [i].Replace (colore [i2] + ">", string.Empty);
								color_paret_data [i] = colore [i2];
							}
						}
						hakase_data [i] = paret_get [i];
						paret_set++;
					}
					hukidasi.gameObject.SetActive (true);
					// A positive move cue hides the balloon and hands the following frames to the
					// item-move branch above.
					if (obj_move_box[speak_set]>0) {
						hukidasi.gameObject.SetActive (false);
						action_obj = obj_move_box[speak_set];
						action_obj_img = obj_box [speak_set];
						obj_move_flag = true;
						sesshon_time = 0;
					}
					// The head sprite changes only when the cue differs from the current one; a
					// zero cue means the default face 1.
					if (event_setnum != event_box[speak_set]) {
						if (event_box [speak_set] == 0) {
							event_box [speak_set] = 1;
						}
						event_setnum = event_box [speak_set];
						chara_set_head.GetComponent<Image> ().sprite = hakase_head_img [event_setnum];
					}
					// A new animation cue restarts the animation counter and resets the head's
					// position and rotation; the character's position is restored only when no
					// item move is about to shift it.
					if (action_select != anime_box [speak_set]) {
						action_select = anime_box [speak_set];
						action_time = 0;
						action_flag = true;
						chara_set_head.transform.localPosition = new Vector3 (headW * 0.10f, headH * 0.5f, 0);
						chara_roll_head.transform.rotation = new Quaternion(0, 0, 0, 0);
						if (!obj_move_flag) {
							chara_set.transform.localPosition = get_charaset;
						}
					}
				} else {
					hakase_text = string.Empty;
					sesshon_time = 0;
					sesshon = 2;
				}
				// These run in both cases, so after the last line speak_set keeps counting while
				// state 2 takes over.
				speak_time = 0;
				speak_select = 1;
				speak_set += 1;
			}
			touch_Event ();
			// The animation cue plays only once the line is fully shown, starting on the same
			// frame a tap finishes the typing.
			if (speak_select == 2) {
				chara_actihon ();
			}
		}
	}

	/// <summary>
	/// Plays the current animation cue one step per frame and clears action_select when it
	/// finishes. Cue 1 tilts the head 10° one way and back over 20 frames. Cues 2 and 3 tilt it 10°
	/// over 20 frames, hold, then return by frame 70 or 90.
	/// </summary>
	void chara_actihon ()
	{
		if (action_select == 1) {
			if (action_time < 10) {
				chara_roll_head.transform.Rotate (new Vector3 (0, 0,1),-1f);
			}else if (action_time < 20) {
				chara_roll_head.transform.Rotate (new Vector3 (0, 0, 1) ,1f);
			}else {
				action_flag = false;
				action_select = 0;
			}
			action_time++;
		}
		if (action_select == 2) {
			if (action_time < 20) {
				chara_roll_head.transform.Rotate (new Vector3 (0, 0, 1) ,0.5f);
			}
			if (action_time >= 60 && action_time < 70) {
				chara_roll_head.transform.Rotate (new Vector3 (0, 0, 1) ,-1f);
			}
			if (action_time == 71) {
				action_flag = false;
				action_select = 0;
			}
			action_time++;
		}
		if (action_select == 3) {
			if (action_time < 20) {
				chara_roll_head.transform.Rotate (new Vector3 (0, 0, 1) ,-0.5f);
			}
			if (action_time >= 80 && action_time < 90) {
				chara_roll_head.transform.Rotate (new Vector3 (0, 0, 1) ,1f);
			}
			if (action_time == 91) {
				action_flag = false;
				action_select = 0;
			}
			action_time++;
		}
		// Cue 4 shakes the whole character in a square of side 0.01w: from frame 1, each group of
		// four frames moves right, up, left and down, until frame 91 ends it.
		if (action_select == 4) {
			if (action_time == 00) {
				action_round = 1;
			}
			if (action_time == action_round) {
				chara_set.transform.localPosition += new Vector3(w * 0.01f, 0, 0);
			}
			if (action_time == action_round+ 1) {
				chara_set.transform.localPosition += new Vector3(0, w*0.01f, 0);
			}
			if (action_time == action_round + 2) {
				chara_set.transform.localPosition -= new Vector3(w * 0.01f, 0, 0);
			}
			if (action_time == action_round + 3) {
				chara_set.transform.localPosition -= new Vector3(0, w*0.01f, 0);
				action_round += 4;
			}
			if (action_time == 91) {
				action_flag = false;
				action_select = 0;
			}
			action_time++;
		}
	}

	void touch_Event ()
	{
		int touchCount = Input.touches.Count (t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
		// tap_time counts the frames the button is held; on the first frame a raycast records
		// whatever was hit in setOb.
		if (Input.GetMouseButton (0)) {
			if (tap_time == 0) {
				tapPoint = Input.mousePosition;
				RaycastHit hit;
				hit = new RaycastHit ();
				var ray = sab_Camera.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit, distance)) {
					setOb = hit.collider.gameObject;
					string colname = hit.collider.gameObject.name;
				}
			}
			tap_time += 1;
		} 
		// On release, a tap while typing shows the whole line at once (its color tags rendered)
		// and resets the segment state; a tap while waiting loads the next line.
		if (Input.GetMouseButtonUp (0)) {
			if (0 < tap_time) {
				if (speak_select == 1) {
					if (paret_set > 0) {
						hukidasi_text.text = hakase_text;
						oll_hakase_text = string.Empty;
						paret_set = 0;
						speak_time = 0;
						next_setpos = 0;
						speak_select = 2;
					} else {
						oll_hakase_text = string.Empty;
						speak_select = 2;
						hukidasi_text.text = hakase_text;
					}
				} else if (speak_select == 2) {
					speak_select = 3;
				}
			}
			tap_time = 0;
		}
	}
	/// <summary>
	/// Loads '&lt;name&gt;.png' as a Texture; a null bundle raises NullReferenceException, which is
	/// caught so the slot becomes null.
	/// </summary>
	public Texture GetSpriteFromAssetBundleBack(AssetBundle setA, string assetName)
	{
		try {
			return setA.LoadAsset<Texture>(string.Format("{0}.png", assetName));
		}
		catch (NullReferenceException) {
			return null;
		}
	}
	/// <summary>
	/// Same pattern as above, but loads a Sprite and takes the file extension as a parameter.
	/// </summary>
	public Sprite GetSpriteFromAssetBundle(AssetBundle setA, string assetName, string exp)
	{
		try {
			return setA.LoadAsset<Sprite>(string.Format("{0}."+ exp, assetName));
		}
		catch (NullReferenceException) {
			return null;
		}
	}

}
