/*
 * Runs the main menu scene. Start sizes and places every UI object as a multiple of the screen
 * width, against a 1080-pixel-wide design, and loads character, status, text and stage tables from
 * CSV text assets. Update then drives a frame-stepped state machine keyed by menu_switchcount,
 * with moveTime counting frames inside each state. Scene buttons call menu_button, world_button,
 * setting_select and the other public handlers, which mostly pick the next state and reset
 * moveTime, and the touch handlers turn raycast taps into the same state changes. Progress, coins
 * and the chosen character sit in static fields, so they survive scene loads, and starting a stage
 * copies the choice into the static menu class before loading the setup scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Linq;
using System.IO;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// Every public GameObject and Sprite field is assigned in the Inspector, and Start finds children
/// by fixed names such as Text, Image and stage_num_N, so renaming a child in the scene makes the
/// matching Find call return null and the following .gameObject throw.
/// </summary>
public class backup_menu : MonoBehaviour {

	public Camera Main_Camera;
	public GameObject backImage1;
	public GameObject backImageTop;
	public GameObject gear;
	public GameObject gear_1;
	public GameObject gear_2;
	public GameObject gear_3;
	public GameObject stage_map;
	public GameObject map_waku;
	public GameObject setmenu;
	public GameObject menuImage1;
	public GameObject menuImage2;
	public GameObject menuImage3;
	public GameObject chara_data;
	public GameObject listC_data;
	public GameObject new_menubar;
	public GameObject menber_select;
	public GameObject menber_back;
	public GameObject chara_icon;
	public GameObject elaborated_data;
	public GameObject elaborated_charaName;
	public GameObject elaborated_unique;
	public GameObject elaborated_requirement;
	public GameObject menber_eladorated;
	public GameObject bar_set;
	public GameObject stage_chara_data;
	public GameObject stage_select_menu;
	public GameObject stage_selet_aPalne;
	public GameObject stage_backbutton;
	public GameObject oll_aPalne;
	public GameObject oll_aPalne_W;
	public GameObject scout_on;
	public GameObject scout_10_on;
	public GameObject scout_back;
	public GameObject scout_go;
	public GameObject scout_check_bar;
	public GameObject scout_check_yes;
	public GameObject scout_check_yes_t;
	public GameObject scout_check_no;
	public GameObject scout_gear;
	public GameObject scout_chara;
	public GameObject shop_select;
	public GameObject shop_back;
	public GameObject scout_elaboratedBack;
	public GameObject chara_elaborated;
	public GameObject skill_title;
	public GameObject unique_title;
	public GameObject requirement_title;
	public GameObject attribute_title;
	public GameObject Attachment;
	public GameObject skill;
	public GameObject mini_chara;
	public Sprite attribute_image1;
	public Sprite attribute_image2;
	public Sprite attribute_image3;
	public Sprite attribute_image4;
	public Sprite attribute_image5;
	public GameObject world_on;
	public GameObject world_select;
	public GameObject world_num;
	public GameObject login_bar;
	public GameObject login_backItem;
	public GameObject login_mainItem;
	public GameObject login_nextItem;
	public GameObject login_board;
	public GameObject notice_bar;
	public GameObject notice_list;
	public GameObject close_b;
	public GameObject setting_bar;
	public GameObject setting_button;
	public GameObject sns_bar;
	public GameObject nama_chenge;
	public GameObject info_chenge;
	public GameObject language;
	public GameObject bgm_chenge;
	public GameObject setting_setup;
	public GameObject InputField;
	public GameObject info_set;
	public GameObject lang_set;
	public GameObject bgm_set;
	public GameObject player_setNames;
	public GameObject testText;
	public GameObject set_coin;
	private string csvName;
	private bool load_dataflag;
	public Sprite bars;
	/// <summary>
	/// Number of the world whose button is being zoomed. world_button sets it from 1 to 10, and
	/// state 7 indexes world_set with it minus one. Start also adds one to it for each locked world
	/// while building the buttons.
	/// </summary>
	private int world_select_num;
	[SerializeField]
	private ParticleSystem scout_e;
	[SerializeField]
	private ParticleSystem paiticle_e;
	private float tap_time;
	private Vector3 tapPoint;
	private Vector3 mag;
	private Vector3 now_mag;
	private Vector3 currentTapPoint;
	private Vector3 scout_pos;
	private float world_moveX;
	private float world_moveY;
	private bool swipe_on;
	private bool swipe_move;
	/// <summary>
	/// Map rotation in degrees, measured from the rest angle of -85.96301. Drags and the glide keep
	/// it between 0 and 303, and any nonzero value makes the automatic turn to the next stage skip.
	/// </summary>
	private float swipe_difference;
	/// <summary>
	/// Degrees the scout gear has been dragged so far; reaching 180 starts the reveal.
	/// </summary>
	private float swipe_scoutD;
	private GameObject setOb;
	private float tap_X;
	private float tap_Y;
	private float swipe_X;
	private float swipe_Y;
	private float moderation;
	private float rotation_speed;
	private float rotation_set;
	private int chara_list_max;
	/// <summary>
	/// Resting vertical position of menuImage1, refreshed at the end of the list animations; state
	/// 13 reuses it for the distance still to travel.
	/// </summary>
	private float menuI_YPos;
	/// <summary>
	/// Frame counter inside the current state. Each state adds one per Update call, not per second,
	/// so every animation length is a count of frames and plays faster at a higher frame rate.
	/// </summary>
	private float moveTime;
	private float w;
	private float h;
	/// <summary>
	/// Vertical distance used to drop menuImage1 when the map opens. It starts at half the image
	/// height, and the list states add or remove 0.45 of that height over their 20 frames.
	/// </summary>
	private float menu1_moveY;
	private int tap_stage_num;
	/// <summary>
	/// Highest cleared stage. Stage numbers up to one above it are shown and tappable, bars up to
	/// it are filled, and world N (counted from 1) unlocks once (N-1)*40 is at most this value.
	/// </summary>
	public static int stage_clear_situation;
	/// <summary>
	/// Stage most recently reported as cleared; the stage after it (this plus one) gets the marker,
	/// the particles and the character token.
	/// </summary>
	public static int stage_clear_number;
	/// <summary>
	/// When this is 1 on entering state 5, the bar-filling animation runs and the value is reset to
	/// 0; any other value skips straight to the marker.
	/// </summary>
	public static int new_clear;
	/// <summary>
	/// Stage whose start panel is open, 0 when none. While it is nonzero, state 4 stops turning the
	/// map, and its value is handed to menu when the stage starts.
	/// </summary>
	public static int stage_select_num;
	private bool stage_clear_adjustment;
	private float door_time;
	/// <summary>
	/// Character id (1 to 20) being inspected in the list or revealed by the scout; 0 means none is
	/// open. It also selects row Pchecks-1 of chara_database_status, whose rows start at index 0.
	/// </summary>
	private int Pchecks;
	/// <summary>
	/// True while a scripted transition runs; menu_button refuses to open the settings during it.
	/// </summary>
	private bool moveflag;
	/// <summary>
	/// Current state of the Update state machine: 1, 110 to 112 and 120 are the opening, 2 is the
	/// idle menu, 30, 3, 7, 4, 5 and 6 cover the stage map, 9 to 13 the character list, 14 to 17
	/// and 140 the scout, 18 and 19 the shop, 40 and 44 the stage launch, and 50 to 55 the
	/// settings.
	/// </summary>
	public int menu_switchcount;
	/// <summary>
	/// State to return to when the character list was opened from the stage start panel by
	/// stage_charaChenge. A value of 0 means the list was opened from the main menu, and states 11
	/// and 13 branch on this.
	/// </summary>
	private int backup_menus;
	public static int player_life;
	/// <summary>
	/// Static guard. While it is 0, Start seeds the starting coins, items, stamina, lives and
	/// progress, then sets it to 1 so that a later load of this scene keeps the current values.
	/// </summary>
	public static int game_check;
	public static int player_coin;
	public static int player_item;
	public static int stamina;
	public static int player_chara_id;
	public static float getscore;
	private bool info_switch;
	private int first_check;
	private int rogin_check;
	private float Gcount;
	public Sprite[] tareget1_images = new Sprite[8];
	public Sprite[] tareget2_images = new Sprite[8];
	public Sprite[] num_images = new Sprite[10];
	public Sprite[] num_images_s = new Sprite[10];
	public GameObject[] shop_itemBar = new GameObject[8];
	/// <summary>
	/// Lines of the stage CSV, stored from index 1 so that entry N belongs to stage N; index 0
	/// stays null. With 41 slots, the file may hold at most 40 lines.
	/// </summary>
	private string[] stage_data = new string[41];
	private string[] chara_stetas_database = new string[21];
	/// <summary>
	/// chara_database, chara_database_status and chara_Text hold raw CSV lines from index 0. The
	/// database_chara* arrays and detabase_charaA are filled per character id, from 1 to 20.
	/// </summary>
	private string[] chara_database = new string[21];
	private string[] chara_database_status = new string[21];
	private string[] chara_Text = new string[21];
	private GameObject[] chara_IconObj = new GameObject[21];
	private GameObject[] world_set = new GameObject[10];
	private string[] database_charaN = new string[21];
	private string[] database_charaE = new string[21];
	/// <summary>
	/// Attribute per character id: 1 to 5 select attribute_image1 to 5 and a panel color, and 0
	/// shows no attribute.
	/// </summary>
	private int[] detabase_charaA = new int[21];
	private string[] database_charaR = new string[21];
	private string[] database_charaU = new string[21];
	public float distance = 100f;
	/// <summary>
	/// Angles in radians of menuImage1, 2 and 3 on the menu wheel. x is the sine and y the cosine
	/// times the wheel radius, so angle 0 is straight above the center.
	/// </summary>
	private float[] setenmpt_ragian = new float[3];
	/// <summary>
	/// Owned flags by character id; only owned icons keep an enabled collider and can be tapped.
	/// </summary>
	private bool[] player_charaList = new bool[41];
	private string[] stage_name_data = new string[41];
	private string[] stage_requirement_data = new string[41];
	/// <summary>
	/// Item count per stage; state 30 shows the Item child of every stage whose count is positive.
	/// </summary>
	private int[] stage_item_box = new int[41];
	private int[] event_item_box = new int[41];
	private float alpha_time = 1f;
	private bool door_anima = true;
	/// <summary>
	/// State to return to when the settings close, saved by menu_button when the settings button
	/// opens them.
	/// </summary>
	private int back_menuswichs = 2;

	private static int MAX_CHARA_NUM = 20;
	private static int MAX_STAGE_NUM = 200;
	public static string player_name = "田中\u3000太郎";
	
	//ゲーム開始時に一度だけ呼ばれる処理
	void Start () {
		

		// On the first load, seed the starting values. They live in static fields, so any later
		// load of the scene skips this block and keeps the player's progress.
		if (game_check == 0) {
			player_coin = 200000;
			player_item = 3;
			stamina = 10;
			game_check = 1;
			player_life = 5;
			stage_clear_situation = 30;
			stage_clear_number = stage_clear_situation;
			player_chara_id = 1;
		}
		// All sizes below are multiples of w, scaled from the 1080-wide design: a design length L
		// becomes w / 1080 * L, so on a 720-wide screen a 183-pixel bar becomes 122 pixels.
		w = Screen.width; 
		h = Screen.height; 


		string test = System.String.Empty + w;

		// Load order matters here. select_chara (22) is read after the seed above and sets
		// player_chara_id from the first field of its last line, replacing the seeded 1 on every
		// Start.
		load_csv (2);	
		load_csv (20);	
		load_csv (6);	
		load_csv (22);

		oll_aPalne.GetComponent<RectTransform>().sizeDelta = new Vector3(w,h,0.0f);
		oll_aPalne_W.GetComponent<RectTransform> ().sizeDelta = new Vector3 (w, h,0.0f);
		oll_aPalne_W.GetComponent<CanvasGroup> ().alpha = 0;

		float bws = w;
		// The background spans the full width and keeps the 1080:1857 design ratio, so at w = 1080
		// it is 1857 pixels high.
		float bhs = w / 1080f * 1857f; 
		backImage1.GetComponent<RectTransform> ().sizeDelta = new Vector3 (bws, bhs, 0.0f);
		// On a screen shorter than the background, move it down by half the overflow so its top
		// edge stays at the screen top. With h = 1600 and bhs = 1857 it moves by -128.5.
		if (h < bhs) {
			backImage1.transform.localPosition = new Vector3 (0,(h-bhs)/2,0.0f);
		}
		float gws = w / 1080f * 981f;
		gear_1.GetComponent<RectTransform> ().sizeDelta = new Vector3 (gws, gws, 0.0f);


		float gws_2 = w / 1080f * 662f;
		gear_2.GetComponent<RectTransform> ().sizeDelta = new Vector3 (gws_2,gws_2,0.0f);


		float gws_3 = w / 1080f * 740f;
		gear_3.GetComponent<RectTransform> ().sizeDelta = new Vector3 (gws_3, gws_3, 0.0f);


		float mgws_2 = w / 1080f * 250f;
		// The frame height follows a 250:1722 design ratio minus half the top bar, which gives
		// 1722 - 91.5 = 1630.5 at w = 1080. The frame is set against the right screen edge and
		// lowered by half the top bar height.
		float mgx_2 = (mgws_2 / 250f * 1722f) - (w / 1080f * 183f / 2);
		map_waku.GetComponent<RectTransform>().sizeDelta= new Vector3(mgws_2,mgx_2,0.0f);
		map_waku.transform.localPosition = new Vector3 (w/2f- mgws_2/2, -(w / 1080f * 183f / 2), 0.0f);


		//画面横の1/2の変数
		float wh = w / 2f;
		float hh = (w / 2f / 540f) *1857f;

		wh = w;

		//円の直径の変数
		float check_50_re = w/1080f*1122f;
		//円のエリアの直径の変数
		float check_50_re_A = w/1080f*666f;

		float cr_ru =(check_50_re_A / 666f * 484f);

		// The map is sized through localScale rather than sizeDelta. Since 4.736111 * 1080 is
		// about 5115, the scale at w = 1080 is about 4347.75, and the y scale keeps a 5115:5117
		// ratio.
		float map_size = (4.736111f * w)*0.85f;

		float map_y_size = (map_size / 5115f * 5117f);

		stage_map.transform.localScale = new Vector3 (map_size, map_y_size, 1.0f);
		stage_map.transform.localPosition = new Vector3 (-(map_size/2f) +(w*0.4725f), 0, 0);

		// -85.96301 degrees is the map's rest angle, the one that swipe_difference = 0 stands for;
		// every later map rotation is this angle plus an offset.
		stage_map.transform.rotation = Quaternion.Euler (0, 0, -85.96301f);



		// The stages are the children stage_num_1 to stage_num_40. Resetting each child's world
		// rotation to 0 keeps its number upright while the parent map is turned, and the 95 x 95
		// collider is what touch_swipe_Event hits.
		for (int mpn = 1; mpn < 41; mpn++) {
			GameObject stage_obj = stage_map.transform.Find ("stage_num_" + mpn).gameObject;
			stage_obj.transform.rotation = Quaternion.Euler (0, 0, 0f);
			stage_obj.GetComponent<BoxCollider> ().size = new Vector3 (95.0f, 95.0f, 5.0f);
			GameObject Num_text = stage_obj.transform.Find ("Text").gameObject;
			Num_text.GetComponent<Text> ().text = System.String.Empty + mpn;
			// Numbers stay visible up to one past the cleared stage: with stage_clear_situation =
			// 30, stages 1 to 31 show their number.
			if (stage_clear_situation + 1 < mpn) {
				Num_text.SetActive (false);
			}
			// The bars are bar_1 to bar_39, one fewer than the stages. Bars up to the cleared
			// stage are shown full; later ones are emptied and hidden, so that state 5 can fill
			// them.
			if (mpn < 40) {
				GameObject bars_text = bar_set.transform.Find ("bar_" + mpn).gameObject;
				bars_text.GetComponent<Image> ().sprite = bars;
				bars_text.GetComponent<Image> ().type = Image.Type.Filled;
				bars_text.GetComponent<Image> ().fillMethod = Image.FillMethod.Horizontal;
				bars_text.GetComponent<Image> ().fillOrigin = 0;
				bars_text.GetComponent<Image> ().fillAmount = 1f;
				bars_text.GetComponent<Image> ().color = new Color (1, 1, 1);
				bars_text.SetActive (true);
				if (mpn > stage_clear_situation) {
					bars_text.GetComponent<Image> ().fillAmount = 0f;
					bars_text.SetActive (false);
				}
			}
		}


		paiticle_e.Stop ();
		scout_e.Stop ();


		world_select.SetActive (false);
		world_on.SetActive (false);
		float world_btn_size = w*0.3f;
		float[] world_btn_x = new float[]{-(w*0.325f),0,w*0.325f};
		float world_btn_y = (h/2)-(w / 1080f * 223f)-(world_btn_size/2);

		int world_btn_count = 0;

		// Builds ten world buttons in rows of three. x cycles through -0.325w, 0 and 0.325w, and
		// after every third button y drops by the button size plus 0.05w. World N is grayed and
		// gets no listener when (N-1)*40 > stage_clear_situation, so with 30 cleared only world 1
		// is clickable.
		for (int wld = 0; wld < 10; wld++) {
			
			world_set [wld] = Instantiate (world_num); 
			world_set [wld].transform.SetParent ( world_select.transform, false );
			world_set [wld].GetComponent<RectTransform>().sizeDelta = new Vector2(world_btn_size,world_btn_size);

			world_set[wld].transform.localPosition = new Vector3(world_btn_x[world_btn_count],world_btn_y, 0);
			// setnum is declared inside the loop body, so each lambda captures its own copy.
			// Capturing the loop variable wld instead would give every button the value wld has
			// after the loop ends.
			int setnum = wld+1;
			if (wld * 40 > stage_clear_situation) {
				world_set [wld].GetComponent<Image> ().color = new UnityEngine.Color (0.3f, 0.3f, 0.3f);
				world_select_num += 1;
			} else {
				world_set [wld].GetComponent<Button> ().onClick.AddListener (() => {
					world_button (setnum);
				});
			}

			GameObject wtext = world_set [wld].transform.Find ("Text").gameObject;
			wtext.GetComponent<RectTransform> ().sizeDelta = new Vector2 (world_btn_size,world_btn_size);
			wtext.GetComponent<Text> ().fontSize = (int)(world_btn_size*0.15f);
			wtext.GetComponent<Text> ().text = "ワールド"+setnum;

			world_btn_count += 1;
			if (world_btn_count > 2) {
				world_btn_count = 0;
				world_btn_y = world_btn_y - (world_btn_size + w * 0.05f);
			}
		}

		world_moveX = 0;
		world_moveY = 0;
		float sss_w = w*0.95f;
		// The stage start panel is 95% of the width and keeps a 1026:1372 design ratio.
		float sss_h = sss_w/1026f*1372f;

		stage_select_menu.GetComponent<RectTransform>().sizeDelta = new Vector2(sss_w,sss_h);
		stage_select_menu.transform.localPosition = new Vector3(0,-(sss_h*0.05f),0);

		float stage_name_w = w*0.28f;
		float stage_name_h = stage_name_w / 316f * 102f;
		float stage_name_move = stage_name_w/2;
		GameObject ssm_stage_name = stage_select_menu.transform.Find ("stage_name").gameObject;
		ssm_stage_name.transform.localPosition = new Vector3 (-(w * 0.15f), sss_h / 2, 0f);
		ssm_stage_name.GetComponent<RectTransform> ().sizeDelta = new Vector2 (stage_name_w,stage_name_h);
		float stage_num_w = stage_name_w / 334f * 102f;

		// Places the four digit slots num_4 to num_1 from left to right, each advancing by one
		// digit width (78/94 of stage_num_w). They start hidden; touch_swipe_Event repositions and
		// fills them for the tapped stage.
		for (int num_ = 4; num_ > 0; num_--) {
			stage_name_move = stage_name_move + stage_num_w / 94 * 78 / 2;
			GameObject ssm_stage_num = ssm_stage_name.transform.Find ("num_" + num_).gameObject;
			ssm_stage_num.GetComponent<RectTransform> ().sizeDelta = new Vector2 (stage_num_w / 94 * 78, stage_num_w);
			ssm_stage_num.transform.localPosition = new Vector3 (stage_name_move, 0, 0);
			ssm_stage_num.SetActive (false);
			stage_name_move = stage_name_move + stage_num_w / 94 * 78 / 2;

		}

		float stage_scout_btin = w / 1080f * 472f;
		float stage_scout_btin_h = stage_scout_btin / 472f * 463f;


		scout_on.GetComponent<RectTransform> ().sizeDelta = new Vector2 (stage_scout_btin, stage_scout_btin_h);
		scout_on.transform.localPosition = new Vector3 (-w * 0.25f,0,0);

		GameObject scout_b_text = scout_on.transform.Find ("Text").gameObject;
		scout_b_text.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w * 0.3f, w * 0.3f);
		scout_b_text.GetComponent<Text> ().fontSize = (int)(w * 0.04f);

		scout_10_on.GetComponent<RectTransform> ().sizeDelta = new Vector2 (stage_scout_btin, stage_scout_btin_h);
		scout_10_on.transform.localPosition = new Vector3 (w*0.25f,0,0);

		float stage_BA = w/1080f*280f;
		scout_back.GetComponent<RectTransform> ().sizeDelta = new Vector2 (stage_BA, stage_BA);
		scout_back.transform.localPosition = new Vector3 (w*0.3f, -(h * 0.5f)+stage_BA/2,0);

		scout_check_bar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w * 0.6f, w * 0.3f);
		scout_check_bar.transform.localPosition = new Vector3 (0, 0, 0);

		scout_b_text = scout_check_bar.transform.Find ("Text").gameObject;
		scout_b_text.GetComponent<RectTransform>().sizeDelta = new Vector2 (w * 0.6f, w * 0.3f);
		scout_b_text.GetComponent<Text> ().fontSize = (int)(w * 0.04f);

		scout_b_text = scout_check_bar.transform.Find ("admonition").gameObject;
		scout_b_text.GetComponent<RectTransform>().sizeDelta = new Vector2 (w * 0.6f, w * 0.3f);
		scout_b_text.GetComponent<Text> ().fontSize = (int)(w * 0.04f);
		scout_b_text.transform.localPosition = new Vector3 (0, -(w * 0.18f), 0);
		scout_b_text.SetActive (false);

		scout_check_yes.transform.localPosition = new Vector3 (-(w * 0.325f), -(w * 0.3f), 0);
		scout_check_yes.GetComponent<RectTransform>().sizeDelta = new Vector2 (w*0.3f, w*0.2f);
		scout_b_text = scout_check_yes.transform.Find ("Text").gameObject;
		scout_b_text.GetComponent<RectTransform>().sizeDelta = new Vector2 (w * 0.3f, w*0.2f);
		scout_b_text.GetComponent<Text> ().fontSize = (int)(w*0.04f);

		scout_check_yes_t.transform.localPosition = new Vector3 (0, -(w * 0.3f), 0);
		scout_check_yes_t.GetComponent<RectTransform>().sizeDelta = new Vector2 (w*0.3f, w*0.2f);
		scout_b_text = scout_check_yes_t.transform.Find ("Text").gameObject;
		scout_b_text.GetComponent<RectTransform>().sizeDelta = new Vector2 (w * 0.3f, w*0.2f);
		scout_b_text.GetComponent<Text> ().fontSize = (int)(w*0.04f);


		scout_check_no.transform.localPosition = new Vector3 (w*0.325f, -(w * 0.3f), 0);
		scout_check_no.GetComponent<RectTransform>().sizeDelta = new Vector2 (w*0.3f, w*0.2f);
		scout_b_text = scout_check_no.transform.Find ("Text").gameObject;
		scout_b_text.GetComponent<RectTransform>().sizeDelta = new Vector2 (w * 0.3f, w*0.2f);
		scout_b_text.GetComponent<Text> ().fontSize = (int)(w*0.04f);


		// 0.79351854 is 857/1080, so the gear is 857 design pixels wide at any screen width, with
		// its height from the 857:873 ratio. Its BoxCollider gets the same size for raycasts.
		float stage_scout_kilingu = w*0.79351854f;
		float stage_scout_kilingu_h = stage_scout_kilingu/857f*873f;
		scout_gear.GetComponent<RectTransform> ().sizeDelta = new Vector2 (stage_scout_kilingu,stage_scout_kilingu_h);
		scout_gear.GetComponent<BoxCollider> ().size = new Vector3 (stage_scout_kilingu,stage_scout_kilingu_h,10.0f);



		scout_go.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w * 0.8f, w * 0.2f);
		scout_go.GetComponent<Text> ().fontSize = (int)(w * 0.08f);
		// The result text sits below the gear, with a gap of 0.2w plus half the gear height.
		scout_go.transform.localPosition = new Vector3 (0, -(w * 0.2f) - stage_scout_kilingu_h / 2, 0);




		//stage_selece_menu 内のオブジェクト取得
		GameObject ssm_requirement = stage_select_menu.transform.Find ("stage_requirement").gameObject;


		float ssm_requ_w = w*0.35f;
		float ssm_requ_h = ssm_requ_w/417f*111f;
		ssm_requirement.transform.localPosition = new Vector3 (0,ssm_stage_name.transform.localPosition.y-(stage_name_h*1.3f),0);
		ssm_requirement.GetComponent<RectTransform>().sizeDelta = new Vector2(ssm_requ_w,ssm_requ_h);



		GameObject ssm_start = stage_select_menu.transform.Find ("stage_start").gameObject;


		float ssm_start_w = w*0.4f;
		float ssm_start_h = ssm_start_w/487f*184f;
		ssm_start.transform.localPosition = new Vector3 (0,-(sss_h/2),0);
		ssm_start.GetComponent<RectTransform>().sizeDelta = new Vector2(ssm_start_w,ssm_start_h);


		// Placeholder names and requirements for stages 1 to 40. The names are replaced from the
		// stage CSV after load_csv(1) further down.
		for (int mnd = 1; mnd < 41; mnd++) {
			stage_name_data[mnd] = "STAGE" + mnd;
			stage_requirement_data[mnd] = "NO DATA";

		}

		stage_name_data[1] = "ステージ１";
		stage_requirement_data[1] = "〇〇20個";




		stage_selet_aPalne.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w, h);

		GameObject ssm_charaS =stage_select_menu.transform.Find ("stage_charaSelect").gameObject;
		ssm_charaS.transform.localPosition = new Vector3 (0,0,0);


		GameObject cs_charaIcon_back = ssm_charaS.transform.Find ("charaIcon_back").gameObject;
		float cs_back_size = w * 0.3f;
		cs_charaIcon_back.GetComponent<RectTransform>().sizeDelta = new Vector2 (cs_back_size,cs_back_size);
		cs_charaIcon_back.transform.localPosition = new Vector3 (-(w*0.25f),-(cs_back_size/2),0);


		GameObject cs_charaIcon_select = ssm_charaS.transform.Find ("charaIcon_select").gameObject;
		float cs_select_size = w * 0.3f;
		cs_charaIcon_select.GetComponent<RectTransform>().sizeDelta = new Vector2 (cs_select_size,cs_select_size);
		cs_charaIcon_select.transform.localPosition = new Vector3 (-(w*0.25f),-(cs_select_size/2),0);

		GameObject cs_sss_text = ssm_charaS.transform.Find ("Text").gameObject;
		cs_sss_text.transform.localPosition = new Vector3 (w * 0.175f,-((sss_h*0.2f)*0.4f/2),0);
		cs_sss_text.GetComponent<RectTransform>().sizeDelta = new Vector2 (ssm_start_w,sss_h*0.2f*0.3f);
		cs_sss_text.GetComponent<Text> ().fontSize = (int)((sss_h*0.2f)*0.15f);

		GameObject cs_charaAttribute = ssm_charaS.transform.Find ("chara_attribute").gameObject;
		cs_charaAttribute.transform.localPosition = new Vector3 (sss_w*0.0175f,-(sss_h*0.16f),0);
		cs_charaAttribute.GetComponent<RectTransform>().sizeDelta = new Vector2 (w * 0.08f, w * 0.08f);



		GameObject cs_charaSkill = ssm_charaS.transform.Find ("chara_skill").gameObject;
		cs_charaSkill.transform.localPosition = new Vector3 (-(sss_w*0.05f),-(sss_h*0.3f),0);
		cs_charaSkill.GetComponent<RectTransform>().sizeDelta = new Vector2 (sss_h*0.55f,sss_h*0.1f);
		cs_charaSkill.GetComponent<Text> ().fontSize = (int)((sss_h*0.2f)*0.1f);


		GameObject cs_charaUnique = ssm_charaS.transform.Find ("chara_unique").gameObject;
		cs_charaUnique.transform.localPosition = new Vector3 (-(sss_w*0.05f),-(sss_h*0.4f),0);
		cs_charaUnique.GetComponent<RectTransform>().sizeDelta = new Vector2 (sss_h*0.55f,sss_h*0.1f);
		cs_charaUnique.GetComponent<Text> ().fontSize = (int)((sss_h*0.2f)*0.1f);


		GameObject cs_charaSkillLV = ssm_charaS.transform.Find ("chara_skill_lv").gameObject;
		cs_charaSkillLV.transform.localPosition = new Vector3 (sss_w*0.36f,-(sss_h*0.275f),0);
		cs_charaSkillLV.GetComponent<RectTransform>().sizeDelta = new Vector2 (stage_num_w/94*66,stage_num_w);


		GameObject cs_charaSelect_button = ssm_charaS.transform.Find ("chara_select").gameObject;
		cs_charaSelect_button.transform.localPosition = new Vector3 (sss_w*0.29f,-(sss_h*0.13f),0);
		cs_charaSelect_button.GetComponent<RectTransform>().sizeDelta = new Vector2 (sss_w*0.3f,stage_num_w);





		GameObject stage_back = stage_select_menu.transform.Find ("stage_back").gameObject;


		float stage_back_w = w*0.125f;
		float stage_back_h = w*0.125f;

		stage_back.transform.localPosition = new Vector3 (sss_w/2-stage_back_w*0.3f,sss_h/2-stage_back_w*0.25f,0);


		stage_back.GetComponent<RectTransform>().sizeDelta = new Vector2(stage_back_w,stage_back_h);
		stage_back.GetComponent<BoxCollider> ().size = new Vector3 (stage_back_w,stage_back_h,5.0f);


		float stage_stageBackSize = w*0.23796296f;

		stage_backbutton.transform.localPosition = new Vector3 (w/2-stage_BA/2, -(h/2)+stage_BA/2, 0);
		stage_backbutton.GetComponent<RectTransform>().sizeDelta = new Vector2(stage_BA,stage_BA);


		// The player name label is laid out under the top bar and kept hidden; setting_setOK
		// rewrites its text after a name change.
		player_setNames.transform.localPosition = new Vector3 (-(w*0.225f),h*0.5f-h*0.03f-w*0.025f/2,0);
		player_setNames.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.4f, w*0.04f);
		player_setNames.GetComponent<Text> ().text = player_name;
		player_setNames.GetComponent<Text> ().fontSize = (int)(w*0.025f);
		player_setNames.SetActive (false);


		//背景画像サイズ調整
		GameObject top_w = backImageTop.transform.Find ("top_waku").gameObject;
		top_w.GetComponent<RectTransform> ().sizeDelta = new Vector3 (w, w/1080f*183f,0f);
		top_w.transform.localPosition = new Vector3 (0,h/2-w / 1080f * 183f / 2,0);

		GameObject set_ii = backImageTop.transform.Find ("set_image").gameObject;
		set_ii.GetComponent<RectTransform> ().sizeDelta = new Vector3 (w, w/1080f*183f,0f);
		set_ii.transform.localPosition = new Vector3 (0,h/2-w / 1080f * 183f / 2,0);

		//life関連
		GameObject life_i = backImageTop.transform.Find ("life").gameObject;
		life_i.transform.localPosition = new Vector3 (-(w/2-w/1080f*245/2),h/2-w/1080f*245/2,0);
		life_i.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w/1080f*245,w/1080f*245);



		float life_w = w*0.025f/227*312;

		GameObject life_text = life_i.transform.Find ("life_num").gameObject;
		life_text.GetComponent<RectTransform> ().sizeDelta = new Vector2 (stage_num_w*0.8f/94*78,stage_num_w*0.8f);


		// num_images_s has 10 sprites, so player_life must be between 0 and 9 when Start runs.
		life_text.GetComponent<Image>().sprite = num_images_s[player_life];




		// Coin digits run right to left: num_1 (the ones digit) sits at x = 0, num_k at -(k-1) *
		// 0.025w, and the coin icon to the left of num_6. life_w is the digit height, taken from a
		// 227:312 ratio.
		set_coin.transform.localPosition = new Vector3 (w*0.28f,h/2-w/1080f*213/2+w*0.02f,0);
		GameObject coin_num_1 = set_coin.transform.Find ("num_1").gameObject;
		coin_num_1.GetComponent<RectTransform> ().sizeDelta = new Vector3 (w*0.025f,life_w,0f);
		coin_num_1.transform.localPosition = new Vector3 (0,0,0);
		GameObject coin_num_2 = set_coin.transform.Find ("num_2").gameObject;
		coin_num_2.GetComponent<RectTransform> ().sizeDelta = new Vector3 (w*0.025f,life_w,0f);
		coin_num_2.transform.localPosition = new Vector3 (-(w*0.025f),0,0);

		GameObject coin_num_3 = set_coin.transform.Find ("num_3").gameObject;
		coin_num_3.GetComponent<RectTransform> ().sizeDelta = new Vector3 (w*0.025f,life_w,0f);
		coin_num_3.transform.localPosition = new Vector3 (-(w*0.025f)*2,0,0);

		GameObject coin_num_4 = set_coin.transform.Find ("num_4").gameObject;
		coin_num_4.GetComponent<RectTransform> ().sizeDelta = new Vector3 (w*0.025f,life_w,0f);
		coin_num_4.transform.localPosition = new Vector3 (-(w*0.025f)*3,0,0);

		GameObject coin_num_5 = set_coin.transform.Find ("num_5").gameObject;
		coin_num_5.GetComponent<RectTransform> ().sizeDelta = new Vector3 (w*0.025f,life_w,0f);
		coin_num_5.transform.localPosition = new Vector3 (-(w*0.025f)*4,0,0);

		GameObject coin_num_6 = set_coin.transform.Find ("num_6").gameObject;
		coin_num_6.GetComponent<RectTransform> ().sizeDelta = new Vector3 (w*0.025f,life_w,0f);
		coin_num_6.transform.localPosition = new Vector3 (-(w*0.025f)*5,0,0);

		GameObject coin_k = set_coin.transform.Find ("gcoin").gameObject;
		coin_k.GetComponent<RectTransform> ().sizeDelta = new Vector3 (w*0.04f,w*0.04f,0f);


		coin_k.transform.localPosition = new Vector3 (-(w*0.025f*6+w*0.04f/2),0, 0);

		// Draws the current coin total into the digit slots just laid out.
		setCoin_check ();

		//メニューの生成
		float menu1_w = w*0.9f;
		float menu1_h = menu1_w;
		float menu1_m = w*0.75f;
		menu1_moveY = menu1_h / 2;

		// Sets up the menu wheel. menuImage1 sits at angle 0 on a circle of radius 0.375w, which
		// puts it straight above the center, at (0, 405) when w = 1080.
		setenmpt_ragian[0] = 0;
		float stemptM_X = Mathf.Sin(setenmpt_ragian[0])*(menu1_m/2);
		float stemptM_Y = Mathf.Cos (setenmpt_ragian [0]) * (menu1_m / 2);

		menuImage1.GetComponent<RectTransform> ().sizeDelta =new Vector2(menu1_w,menu1_h);
		menuImage1.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);

		//画面下
		float gear_in_y = (h/2) - bhs/1857f*140;


		//上の数値の合計
		float gear_st_y = stemptM_Y+menu1_m/2 - (stemptM_Y - menu1_m / 2);
		// gear_st_y always equals menu1_m, because the two cosine terms cancel, so the wheel's
		// center sits menu1_m below gear_in_y. At w = 1080 and h = 1920 this gives 820 - 810 = 10.
		setmenu.transform.localPosition = new Vector3 (0, gear_in_y-gear_st_y,0);


		// The big gear sits 0.575 of the wheel diameter above the wheel center. The second gear
		// goes directly below it, with the two centers one sum of radii apart so their edges meet,
		// and the third gear shares the second gear's center.
		gear_1.transform.localPosition = new Vector3 (0, menu1_m*0.575f+(gear_in_y-gear_st_y),0);

		float gear_2_y = gear_1.transform.localPosition.y-gws/2-gws_2/2;

		gear_2.transform.localPosition = new Vector3 (0, gear_2_y,0);

		gear_3.transform.localPosition = new Vector3 (0,gear_2_y,0);

		float menu2_w = w*0.6f;
		float menu2_h = menu2_w;
		// 3.9 and 2.3832 lie 0.7584 radians on either side of pi, so menuImage2 and menuImage3
		// mirror each other across the vertical axis, at about (-278.5, -294) and (278.5, -294)
		// when w = 1080.
		setenmpt_ragian[1] = 3.9f;
		stemptM_X = Mathf.Sin(setenmpt_ragian[1])*(menu1_m/2);
		stemptM_Y = Mathf.Cos (setenmpt_ragian [1]) * (menu1_m / 2);
		menuImage2.GetComponent<RectTransform> ().sizeDelta =new Vector2(menu2_w,menu2_h);
		menuImage2.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);


		float menu3_w = w*0.6f;
		float menu3_h = menu2_w;
		setenmpt_ragian[2] = 2.3832f;
		stemptM_X = Mathf.Sin(setenmpt_ragian[2])*(menu1_m/2);
		stemptM_Y = Mathf.Cos (setenmpt_ragian [2]) * (menu1_m / 2);
		menuImage3.GetComponent<RectTransform> ().sizeDelta =new Vector2(menu3_w,menu3_h);
		menuImage3.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);

		float nemnu_b_w = 0.91944444f *w;
		float nemnu_b_h = nemnu_b_w/993f*247f;

		new_menubar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (nemnu_b_w, nemnu_b_h);
		new_menubar.transform.localPosition = new Vector3 (0,-(h*0.4f),0);



		// 0.50555557 is 546/1080. The menu character is half that design width and keeps a 546:572
		// ratio.
		float set_cha_w = 0.50555557f *w/2;
		float set_cha_h = set_cha_w/546f*572f;
		chara_data.GetComponent<RectTransform>().sizeDelta = new Vector2(set_cha_w,set_cha_h);
		chara_data.transform.localPosition = new Vector3(0,w*0.125f+(set_cha_h*0.25f)+(gear_in_y-gear_st_y),0);

		scout_chara.GetComponent<RectTransform>().sizeDelta = new Vector2(set_cha_w,set_cha_h);
		// The scout character waits off screen at (w, h) until a scout reveals it.
		scout_chara.transform.localPosition = new Vector3(w,h,0);

		//ステージ用
		stage_chara_data.transform.localScale = new Vector3(set_cha_w/5115f, set_cha_h/5115f, 0);

		//メニュー画面
		float m_cha_w = 0.50555557f *w;
		float m_cha_h = m_cha_w/546f*572f;
		listC_data.SetActive (false);
		listC_data.GetComponent<RectTransform>().sizeDelta = new Vector2(m_cha_w,m_cha_h);
		// The large character picture waits above the screen; state 10 slides it down and state 12
		// slides it back up.
		listC_data.transform.localPosition = new Vector3(0,h+m_cha_h,0);

		//shop画面
		shop_select.SetActive (false);
		shop_select.GetComponent<RectTransform>().sizeDelta = new Vector2(w*0.8f,h*0.6f);

		shop_back.SetActive (false);
		shop_back.GetComponent<RectTransform>().sizeDelta = new Vector2(stage_BA,stage_BA);
		shop_back.transform.localPosition = new Vector3 (w*0.5f-stage_BA/2, -(h * 0.5f)+stage_BA/2,0);

		GameObject ss_chil = shop_select.transform.Find ("Scroll View").gameObject;
		ss_chil.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w,h*0.6f);


		GameObject ssc_view = ss_chil.transform.Find ("Viewport").gameObject;
		GameObject ssc_C = ssc_view.transform.Find ("Content").gameObject;
		// Scroll content height leaves room for eight rows of 0.1h plus 0.075h of margin.
		ssc_C.GetComponent<RectTransform>().sizeDelta  = new Vector2 (0,h*0.1f*8+h*0.05f/2+h*0.05f);
		ssc_C.transform.localPosition  = new Vector3 (0,0,0);

		float logB_moveY =-(h*0.05f)/2-h*0.05f;


		/////////////////////////////////////////////////////
		float[] dai_w = new float[]{204.0f,214.0f,222.0f,260.0f};
		float[] dai_h = new float[]{257.0f,159.0f,214.0f,214.0f};
		// Lays out four shop bars in two columns. Even indexes go left; odd indexes go right and
		// then lower the next row by 0.2h. Each picture keeps its own width-to-height ratio from
		// dai_w and dai_h, scaled by w/1080.
		for (int bar_n = 0; bar_n < 4; bar_n++) {
			shop_itemBar [bar_n].GetComponent<RectTransform> ().sizeDelta = new Vector2 (w * 0.4f, h * 0.15f);
		
			GameObject bonas_image_itemBar = shop_itemBar [bar_n].transform.Find ("Image").gameObject;
			float dai_w_img = dai_w [bar_n]/1080f * w;
			float dai_h_img = dai_w_img / dai_w [bar_n] * dai_h [bar_n];
			bonas_image_itemBar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (dai_w_img, dai_h_img);
			bonas_image_itemBar.transform.localPosition = new Vector3 (w * 0.4f / 2 - dai_w_img / 2, 0, 0);

			GameObject bonas_text_itemBar = shop_itemBar [bar_n].transform.Find ("Text").gameObject;
			bonas_text_itemBar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w * 0.4f/2, h * 0.15f);
			bonas_text_itemBar.GetComponent<Text> ().fontSize = (int)(w * 0.4f/2 * 0.15f);
			bonas_text_itemBar.transform.localPosition = new Vector3 (-(w * 0.15f/2),0,0);

			if (bar_n % 2 == 0) {
				shop_itemBar [bar_n].transform.localPosition = new Vector3 (-(w*0.25f), logB_moveY, 0);
			} else {
				shop_itemBar [bar_n].transform.localPosition = new Vector3 (w*0.25f, logB_moveY, 0);
				logB_moveY = logB_moveY - h*0.2f;
			}
			shop_itemBar [bar_n].SetActive (true);

		}

		float setting_size = w*0.9f*0.1f;


		setting_bar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.9f, h*0.7f);

		GameObject sb_text = setting_bar.transform.Find ("Text").gameObject;
		sb_text.GetComponent<Text> ().fontSize = (int)(w * 0.07f);
		sb_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.9f,w*0.16f);
		sb_text.transform.localPosition  = new Vector3 (0,h*0.7f/2-w*0.2f/2,0);


		GameObject sb_close = setting_bar.transform.Find ("close_b").gameObject;
		sb_close.GetComponent<RectTransform>().sizeDelta  = new Vector2 (setting_size,setting_size);
		sb_close.transform.localPosition  = new Vector3 (w*0.9f/2-setting_size/2,h*0.7f/2-setting_size/2,0f);

		sb_text = sb_close.transform.Find ("Text").gameObject;
		sb_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (setting_size,setting_size);
		sb_text.GetComponent<Text> ().fontSize = (int)(setting_size*0.9f);


		// The settings rows step down by 0.1h from just under the title, in this order: SNS, name,
		// notification, language and sound.
		float ss_moveY = h*0.7f/2-w*0.16f/2;

		/////////////////////////////////////////////////////
		ss_moveY =ss_moveY-h*0.1f;
		sns_bar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.8f,h*0.075f);
		sns_bar.transform.localPosition = new Vector3 (0, ss_moveY, 0);



		ss_moveY = ss_moveY - h*0.1f;
		nama_chenge.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.8f, h*0.075f);
		nama_chenge.transform.localPosition = new Vector3 (0, ss_moveY, 0);

		/////////////////////////////////////////////////////
		setting_setup.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.8f, w*0.6f);
		setting_setup.SetActive (false);
		GameObject sss_text = setting_setup.transform.Find ("Text").gameObject;
		sss_text.GetComponent<Text> ().fontSize = (int)(w * 0.05f);
		sss_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.6f,w*0.075f);
		sss_text.transform.localPosition  = new Vector3 (0,w*0.6f/2-w*0.075f*0.6f,0);



		// The dialog's three buttons share one row. setting_select shows either OK and cancel
		// together or the close button alone, so close takes the middle slot.
		GameObject sss_ok = setting_setup.transform.Find ("setting_ok").gameObject;
		sss_ok.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.8f*0.3f,w*0.6f*0.2f);
		sss_ok.transform.localPosition  = new Vector3 (-(w*0.8f)*0.25f,-(w*0.6f/2)+w*0.6f*0.2f,0);



		GameObject sss_cansel = setting_setup.transform.Find ("setting_close").gameObject;
		sss_cansel.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.8f*0.3f,w*0.6f*0.2f);
		sss_cansel.transform.localPosition  = new Vector3 (0,-(w*0.6f/2)+w*0.6f*0.2f,0);


		GameObject sss_cansel_2 = setting_setup.transform.Find ("setting_cancel").gameObject;
		sss_cansel_2.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.8f*0.3f,w*0.6f*0.2f);
		sss_cansel_2.transform.localPosition  = new Vector3 ((w*0.8f)*0.25f,-(w*0.6f/2)+w*0.6f*0.2f,0);

		InputField.GetComponent<RectTransform>().sizeDelta = new Vector2(w*0.6f, w*0.1f);

		GameObject info_text = InputField.transform.Find ("Text").gameObject;
		info_text.GetComponent<Text> ().fontSize = (int)(w * 0.05f);

		InputField.SetActive (false);



		/////////////////////////////////////////////////////
		ss_moveY = ss_moveY - h*0.1f;
		info_chenge.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.8f, h*0.075f);
		info_chenge.transform.localPosition = new Vector3 (0, ss_moveY, 0);


		///////////////////////////////////////////////////////
		//ここから情報変更////////////////////////////////////
		///////////////////////////////////////////////////////
		GameObject info_set_on = info_set.transform.Find ("on").gameObject;

		info_set_on.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.3f, w*0.15f);
		info_set_on.transform.localPosition = new Vector3 (-(w*0.25f),(w*0.15f)/2, 0);

		info_text = info_set_on.transform.Find ("Text").gameObject;
		info_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.3f,w*0.15f);
		info_text.GetComponent<Text> ().fontSize = (int)(w * 0.08f);

		// info_switch starts false, so the "on" button is drawn gray and "off" is drawn normally;
		// info_select_chenge swaps the two colors when the player picks one.
		if (info_switch == true) {
		} else {
			ColorBlock cb_onw = info_set_on.GetComponent<Button> ().colors;
			cb_onw.normalColor = new Color (0.7294118f, 0.7294118f, 0.7294118f);
			info_set_on.GetComponent<Button> ().colors = cb_onw;
		}



		GameObject info_set_off = info_set.transform.Find ("off").gameObject;

		info_set_off.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.3f, w*0.15f);
		info_set_off.transform.localPosition = new Vector3 ((w*0.25f),(w*0.15f)/2, 0);

		info_text = info_set_off.transform.Find ("Text").gameObject;
		info_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.3f,w*0.15f);
		info_text.GetComponent<Text> ().fontSize = (int)(w * 0.08f);

		if (info_switch == true) {
			ColorBlock cb_offw = info_set_off.GetComponent<Button> ().colors;
			cb_offw.normalColor = new Color (0.7294118f, 0.7294118f, 0.7294118f);
			info_set_off.GetComponent<Button> ().colors = cb_offw;
		} else {
			
		}


		info_set.SetActive (false);
		ss_moveY = ss_moveY - h*0.1f;
		language.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.8f, h*0.075f);
		language.transform.localPosition = new Vector3 (0, ss_moveY, 0);

		float info_set_move_X = -(w*0.25f);
		float info_set_move_y =(h*0.105f);
		// Places nine language buttons in a 3 x 3 grid. x steps by 0.25w from -0.25w and wraps
		// back once it passes 0.25w, and each wrap lowers y by 0.06h.
		for (int ll = 1; ll < 10; ll++) {
			GameObject lang_x = lang_set.transform.Find ("langu_type"+ll).gameObject;
			lang_x.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w * 0.2f, h*0.05f);
			lang_x.transform.localPosition = new Vector3 (info_set_move_X, info_set_move_y);
			info_text = lang_x.transform.Find ("Text").gameObject;
			info_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w * 0.2f,h*0.05f);
			info_text.GetComponent<Text> ().fontSize = (int)(w * 0.2f/8);

			info_set_move_X+=w*0.25f;

			if (info_set_move_X > w*0.25f) {
				info_set_move_X = -(w*0.25f);
				info_set_move_y+=-(h*0.06f);
			}
		}


		lang_set.SetActive (false);

		ss_moveY = ss_moveY - h*0.1f;
		bgm_chenge.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.8f, h*0.075f);
		bgm_chenge.transform.localPosition = new Vector3 (0, ss_moveY, 0);

		setting_button.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w/1080f*183f, w/1080f*183f);
		setting_button.transform.localPosition = new Vector3 (w*0.5f-w/1080f*183f/2-(w*0.01f), h*0.5f-w/1080f*183f/2-(w*0.01f), 0);
		setting_button.GetComponent<BoxCollider> ().size = new Vector3 (w/1080f*183f, w/1080f*183f,(w*0.1f));

		/////////////////////////////////////////////////////
		///////////ここからお知らせバー////////////////////////
		/////////////////////////////////////////////////////
		notice_bar.transform.localPosition = new Vector3 (0,0,0);
		notice_bar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.9f, h*0.6f);
		sb_text = notice_bar.transform.Find ("Text").gameObject;
		sb_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.9f,h*0.6f);
		sb_text.GetComponent<Text> ().fontSize = (int)(w * 0.08f);

		notice_list.transform.localPosition  = new Vector3 (0,-(h*0.1f),0);
		notice_list.GetComponent<RectTransform>().sizeDelta = new Vector2(w*0.85f,h*0.5f);

		close_b.GetComponent<RectTransform>().sizeDelta  = new Vector2 (setting_size,setting_size);
		close_b.transform.localPosition  = new Vector3 (w*0.9f/2-setting_size/2,h*0.6f/2-setting_size/2,0f);

		sb_text = close_b.transform.Find ("Text").gameObject;
		sb_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (setting_size,setting_size);
		sb_text.GetComponent<Text> ().fontSize = (int)(setting_size*0.9f);

		/////////////////////////////////////////////////////
		///////////ここからログインバー////////////////////////
		/////////////////////////////////////////////////////
		login_bar.transform.localPosition = new Vector3 (0,0,0);
		login_bar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.9f, h*0.6f);
		sb_text = login_bar.transform.Find ("Text").gameObject;
		sb_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.9f,h*0.6f);
		sb_text.GetComponent<Text> ().fontSize = (int)(w * 0.08f);

		//////////////////////////////////////////////
		login_backItem.transform.localPosition = new Vector3(-(w*0.225f),0,-(w*0.2f));
		// The login items are sized by localScale (0.2w), so their text children get the inverse
		// scale 1.2/(0.25w). The product is 0.96 at any width, which keeps the text size
		// independent of the screen.
		login_backItem.transform.localScale = new Vector3(w*0.2f,w*0.2f,1);
		sb_text = login_backItem.transform.Find ("Text").gameObject;
		sb_text.transform.localScale = new Vector2(1.2f/(w*0.25f),1.2f/(w*0.25f));
		sb_text.GetComponent<Text>().text = "200ギア";


		login_mainItem.transform.localPosition = new Vector3(0,0,-(w*0.2f));
		login_mainItem.transform.localScale = new Vector3(w*0.2f,w*0.2f,1);


		sb_text = login_mainItem.transform.Find ("Text").gameObject;
		sb_text.transform.localScale = new Vector2(1.2f/(w*0.25f),1.2f/(w*0.25f));
		sb_text.GetComponent<Text>().text = "ハンマー１個";

		////////////////////////////////////////////////////
		login_nextItem.transform.localPosition = new Vector3(w*0.225f,0,-(w*0.2f));
		login_nextItem.transform.localScale = new Vector3(w*0.2f,w*0.2f,1);
		sb_text = login_nextItem.transform.Find ("Text").gameObject;
		sb_text.transform.localScale = new Vector2(1.2f/(w*0.25f),1.2f/(w*0.25f));
		sb_text.GetComponent<Text>().text = "スカウトチケット１個";

		login_board.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.9f,h*0.6f);
		login_board.GetComponent<Text> ().fontSize = (int)(w * 0.04f);




		/////////////////////////////////////////////
		//ここからキャラリストの作成
		//////////////////////////////////////////////
		menber_select.SetActive (false);
		// The list panel starts one screen height below the center and hidden; state 9 slides it
		// up by 0.875h.
		menber_select.GetComponent<RectTransform>().sizeDelta = new Vector2 (w*0.9f,h*0.6f);
		menber_select.transform.localPosition = new Vector3 (0,-(h*1f),0);

		sb_text = menber_select.transform.Find ("Text").gameObject;
		sb_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.8f,h*0.525f);
		sb_text.GetComponent<Text> ().fontSize = (int)(h * 0.02f);



		chara_elaborated.SetActive (false);
		chara_elaborated.transform.localPosition = new Vector3(0,-(h*0.1f),0);
		chara_elaborated.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w/1080f*980f,w/1080f*1024f);

		menber_back.SetActive (false);
		menber_back.GetComponent<RectTransform>().sizeDelta = new Vector2 (stage_BA,stage_BA);
		menber_back.transform.localPosition = new Vector3 (w*0.5f-stage_BA/2,-(h * 0.5f)+stage_BA/2,0);


		menber_eladorated.SetActive (false);
		menber_eladorated.transform.localPosition= new Vector3 (0,-(h*0.2f),0);
		menber_eladorated.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.8f,h*0.1f);

		elaborated_charaName.transform.localPosition = new Vector3 (-(w*0.8f*0.025f),(w/1080f*1024f)/2-(w/1080f*1024f)*0.18f,0);
		elaborated_charaName.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.8f,h*0.05f);
		sb_text = elaborated_charaName.transform.Find ("Text").gameObject;
		sb_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.8f,h*0.05f);
		sb_text.GetComponent<Text> ().fontSize = (int)(h * 0.02f);

		float elad_post = w*0.8f*0.7f;
		elaborated_data.transform.localPosition = new Vector3 (-((w/1080f*980f)/2*0.1f),(w/1080f*1024f)/2-(w/1080f*1024f)*0.375f,0);
		elaborated_data.GetComponent<RectTransform>().sizeDelta  = new Vector2 (elad_post,h*0.05f);
		sb_text = elaborated_data.transform.Find ("Text").gameObject;
		sb_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (elad_post,h*0.05f);
		sb_text.GetComponent<Text> ().fontSize = (int)(elad_post*0.045f);


		float elate_title_moveX = w*0.8f*0.3f;
		skill_title.SetActive (false);


		elaborated_unique.transform.localPosition = new Vector3 (-((w/1080f*980f)/2*0.1f),-(w/1080f*1024f)*0.21f,0);
		elaborated_unique.GetComponent<RectTransform>().sizeDelta  = new Vector2 (elad_post,h*0.05f);
		sb_text = elaborated_unique.transform.Find ("Text").gameObject;
		sb_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (elad_post,h*0.05f);
		sb_text.GetComponent<Text> ().fontSize = (int)(elad_post*0.045f);

		unique_title.SetActive (false);

		elaborated_requirement.transform.localPosition = new Vector3 (-((w/1080f*980f)/2*0.1f),-(w/1080f*1024f)*0.055f,0);
		elaborated_requirement.GetComponent<RectTransform>().sizeDelta  = new Vector2 (elad_post,h*0.05f);
		sb_text = elaborated_requirement.transform.Find ("Text").gameObject;
		sb_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (elad_post,h*0.05f);
		sb_text.GetComponent<Text> ().fontSize = (int)(elad_post*0.045f);


		requirement_title.SetActive (false);

		attribute_title.transform.localPosition = new Vector3 (w/1080f*980f /2-(w/1080f*980f)*0.02f-w*0.08f,(w/1080f*1024f)/2*0.75f,0);
		attribute_title.GetComponent<RectTransform>().sizeDelta  = new Vector2 (elate_title_moveX,h*0.05f);

		GameObject att_image = attribute_title.transform.Find ("Image").gameObject;
		att_image.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w*0.08f,w*0.08f);


		Attachment.transform.localPosition = new Vector3 (w/1080f*980f /2*0.36f,-(w/1080f*1024f)*0.2f,0);
		Attachment.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.8f,h*0.05f);
		GameObject set_ge_image = Attachment.transform.Find ("Image").gameObject;
		set_ge_image.GetComponent<RectTransform> ().sizeDelta = new Vector2 (stage_num_w*0.6f/94*78,stage_num_w*0.6f);

		mini_chara.transform.localPosition= new Vector3 (w/1080f*980f /2*0.7f,-(w/1080f*1024f)*0.2f,0);
		mini_chara.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w/1080f*980f*0.2f,w/1080f*980f*0.2f);


		skill.transform.localPosition = new Vector3 (w/1080f*980f /2*0.575f,w/1080f*1024f*0.15f,0);
		skill.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.8f,h*0.05f);

		GameObject skill_image = skill.transform.Find ("Image").gameObject;
		skill_image.GetComponent<RectTransform> ().sizeDelta = new Vector2 (stage_num_w*0.8f/94*78,stage_num_w*0.8f);


		sb_text = chara_elaborated.transform.Find ("select_1").gameObject;
		sb_text.GetComponent<RectTransform>().sizeDelta   = new Vector2 (w*0.4f,h*0.1f);
		sb_text.transform.localPosition = new Vector3 (-w*0.2f,-(w/1080f*1024f)*0.4f,0);
		sb_text.GetComponent<BoxCollider> ().size = new Vector3 (w*0.4f,h*0.1f,w*0.4f/2);	


		sb_text = chara_elaborated.transform.Find ("select_2").gameObject;
		sb_text.GetComponent<RectTransform>().sizeDelta   = new Vector2 (w*0.4f,h*0.1f);
		sb_text.transform.localPosition = new Vector3 (w*0.2f,-(w/1080f*1024f)*0.4f,0);
		sb_text.GetComponent<BoxCollider> ().size = new Vector3 (w*0.4f,h*0.1f,w*0.4f/2);	

		scout_elaboratedBack.SetActive (false);
		scout_elaboratedBack.transform.localPosition = new Vector3 (0,-(h*0.25f),0);
		scout_elaboratedBack.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.8f,h*0.1f);
		scout_elaboratedBack.GetComponent<BoxCollider> ().size = new Vector3 (w*0.8f,h*0.05f,w*0.4f/2);	
		sb_text = scout_elaboratedBack.transform.Find ("Text").gameObject;
		sb_text.GetComponent<RectTransform>().sizeDelta  = new Vector2 (w*0.8f,h*0.1f);
		sb_text.GetComponent<Text> ().fontSize = (int)(w*0.05f);
		sb_text.GetComponent<RectTransform>().sizeDelta   = new Vector2 (w*0.4f,h*0.1f);






		// Icons are 0.135w wide, with gaps of 0.027w between them.
		float charaIcon_w = w*0.9f*0.15f;
		float cI_w_move = w*0.9f*0.03f;

		float cI_move_x = -(w*0.4f);
		int chrid = 1;

		// The owned characters are ids 1, 2, 3 and 10. Every other icon gets a disabled collider
		// and a dark tint, so the raycast in touch_on_Event cannot pick it.
		player_charaList [1] = true;
		player_charaList [2] = true;
		player_charaList [3] = true;
		player_charaList [10] = true;

		// Builds a 4 x 5 grid of 20 icons named Cpanel1 to Cpanel20, row by row; touch_on_Event
		// reads the id back from that name. The database_chara* slots are first cleared to empty
		// strings, so ids without a CSV row show the fallback texts.
		for (int Pan = 0; Pan < 4; Pan++) {
			for (int set_X = 0; set_X < 5; set_X++) {
				database_charaN[chrid] = System.String.Empty;
				database_charaE[chrid] = System.String.Empty;
				database_charaR[chrid] = System.String.Empty;
				database_charaU[chrid] = System.String.Empty;

				chara_IconObj [chrid] = Instantiate (chara_icon);
				chara_IconObj [chrid].GetComponent<RectTransform> ().sizeDelta = new Vector2 (charaIcon_w,	h * 0.08f);
				chara_IconObj [chrid].name = "Cpanel" + chrid;
				if (player_charaList [chrid] == true) {
					chara_IconObj [chrid].GetComponent<BoxCollider> ().size = new Vector3 (charaIcon_w, h * 0.08f,charaIcon_w/2);
				} else {
					chara_IconObj [chrid].GetComponent<BoxCollider> ().enabled = false;

					chara_IconObj [chrid].GetComponent<Image> ().color = new Color (0.3f, 0.3f, 0.3f);
				}

				GameObject cicon = chara_IconObj [chrid].transform.Find ("Image").gameObject;
				cicon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (charaIcon_w,	h * 0.08f);
				cicon.SetActive (false);
				// Only the current character's icon shows its Image child, which serves as the
				// selection mark.
				if (player_chara_id == chrid) {
					cicon.SetActive (true);
				}

				chara_IconObj [chrid].transform.SetParent (menber_select.transform, false);
				// x = -0.4w + (col+1)*icon - icon/2 + col*gap, and each row sits 0.1h lower,
				// starting at 0.14h. At w = 1080 the first column is centered at -359.1 and the
				// fifth at about 340.7.
				chara_IconObj [chrid].transform.localPosition = new Vector3 (cI_move_x+((set_X+1)*charaIcon_w)-(charaIcon_w / 2)+ (cI_w_move*(set_X)), (h * 0.14f) - (h * 0.08f * Pan) - (h * 0.02f * Pan), 0);
				chara_IconObj [chrid].SetActive (true);
				chrid++;

			}
		}
		// The stage CSV is read here, after the grid, and its first field names each stage. All of
		// rows 1 to 40 must exist, because each row is split unconditionally.
		load_csv (1);

		// Marks stage 5 as holding an item, so state 30 shows its Item icon.
		stage_item_box[ 5] = 1;
		for (int mnd = 1; mnd < 41; mnd++) {
			string[] stage_text = stage_data[mnd].Split(new[]{ ',' });
			stage_name_data[mnd] = "STAGE" + stage_text[0];
		}



		// Each chara_data_text line reads id,name,text,text,text. The id (0 to 20, to fit the
		// arrays) picks the slot, and fields 1 to 4 fill database_charaN, E, R and U in that
		// order.
		for(int T = 0;T < chara_list_max ;T++){
			string[] chara_textS = chara_Text[T].Split (new[] {',' });
			int Text_checS = int.Parse(chara_textS [0]);
			database_charaN [Text_checS] = chara_textS [1];
			database_charaE [Text_checS] = chara_textS [2];
			database_charaR [Text_checS] = chara_textS [3];
			database_charaU [Text_checS] = chara_textS [4];
		}



		// Attributes are fixed here for ids 1 to 4; every other id keeps 0.
		detabase_charaA [1] = 1;
		detabase_charaA [2] = 2;
		detabase_charaA [3] = 3;
		detabase_charaA [4] = 4;




		// State 1 waits for the door animation to finish before routing to the first screen.
		menu_switchcount = 1;

		// Reparenting with worldPositionStays set to false keeps the local position and size just
		// set, now measured relative to the list panel.
		menber_eladorated.transform.SetParent (menber_select.transform, false);



		// When start.gameout is 1, the scene opens straight on the stage map. The menu parts are
		// hidden and menuImage2 and 3 are parked off screen at x = w; state 1 then moves on to
		// state 5.
		if (start.gameout == 1) {
			gear.SetActive (false);
			menuImage1.SetActive (false);
			backImage1.SetActive (false);
			new_menubar.SetActive (false);
			stage_map.SetActive (true);
			map_waku.SetActive (true);
			stage_backbutton.SetActive (true);
			menuImage2.transform.localPosition= new Vector3 (w,-(menu1_h*0.25f),0);
			menuImage3.transform.localPosition = new Vector3 (w,-(menu1_h*0.25f),0);

			// rota_stage maps a stage number to a map offset in degrees, added to the rest angle.
			// It has 44 entries, so the next stage can be at most 43, and the turn only happens
			// when the map has not been rotated yet.
			if (new_clear == 1) {
				int stC = stage_clear_number + 1;
				float[] rota_stage = new float[]{ 0, 0, 0, 0, 10, 10, 25, 25, 46, 46, 68, 68, 82, 90, 98, 104, 110, 120, 129, 135, 150, 162, 165, 179, 185, 197, 204, 212, 222, 229, 243, 243, 262, 262, 282, 279, 295, 300, 306, 306, 306, 306, 306, 306 };
				if (swipe_difference == 0) {
					swipe_difference = rota_stage [stC];
					stage_map.transform.rotation = Quaternion.Euler (0, 0, -85.96301f + rota_stage [stC]);

					for (int mpn = 1; mpn < 41; mpn++) {
						GameObject stage_obj = stage_map.transform.Find ("stage_num_" + mpn).gameObject;
						stage_obj.transform.rotation = Quaternion.Euler (0, 0, 0f);
					}
				}
			}
		}


		// Starts the shared door animation with selection 1; state 1 polls
		// door_animation.door_anima until it turns false.
		door_animation.door_anima = true;
		door_animation.Aselectnum = 1;

	}

	void door_animation_set(int selects){
	}


	/// <summary>
	/// Called once per frame: the two outer gears turn 0.6 degrees per frame in opposite
	/// directions, then the switch runs the current state. Most states follow the same pattern: set
	/// up when moveTime is 0, move objects by 1/20 of a distance for 20 frames, then change state
	/// and reset moveTime.
	/// </summary>
	void Update () {
		gear_1.transform.Rotate(new Vector3(0,0,1),0.6f);
		gear_3.transform.Rotate(new Vector3(0,0,1),-0.6f);

		switch(menu_switchcount){

		case 1: ///スタート時のアニメーション
			if (door_animation.door_anima == true) {
			} else {
				// Routing after the door opens: start.gameout 1 leads to the stage clear state 5
				// and is reset to 0; otherwise rogin_check 1 leads to the login bonus, first_check
				// 1 to the notice, and anything else to the idle menu.
				if (start.gameout == 1) {
					start.gameout = 0;
					menu_switchcount = 5;
					moveTime = 0;
				} else if (rogin_check == 1) {
					menu_switchcount = 110;
					login_bar.SetActive (true);
					login_backItem.SetActive (true);
					login_mainItem.SetActive (true);
					login_nextItem.SetActive (true);
					login_mainItem.transform.localPosition-= new Vector3(0,0,1);
				} else if (first_check == 1) {
					menu_switchcount = 120;
					back_menuswichs = 2;
				} else {
					menu_switchcount = 2;
				}
				oll_aPalne.SetActive (false);
			}
			break;
		case 110: //ログインボーナスのメインアイテム表示
			// Login bonus timeline in frames: 31 to 60 spin the main item 6 degrees a frame (180
			// in all), and 91 to 105 grow it by 0.1w in total. A tap after frame 150 moves on to
			// state 111 through touch_skip_Event.
			if (moveTime > 30f && moveTime <= 60f) {
				// moveTime only takes whole values in this state, so this exact test shows the
				// board exactly once.
				if (moveTime == 31f) {
					login_board.SetActive(true);
				}
				login_mainItem.transform.Rotate(new Vector3(0,1,0),6);
			} else if(moveTime > 90f && moveTime <= 105f){
				login_mainItem.transform.localScale+= new Vector3(w*0.1f/15,w*0.1f/15,0);
			}
			moveTime++;
			touch_skip_Event ();
			break;
		case 111: //次回はこれがもらえます表示
			if (moveTime == 0f) {
				login_board.GetComponent<Text>().text = "次回はこれがもらえるよ";
			}

			// Next-item timeline: frames 0 to 29 spin the next item 180 degrees. From frame 61 to
			// 75 it is moved in front and grows while the main item is pushed back and shrinks by
			// the same 0.1w; any tap moves on to 112.
			if (moveTime < 30f) {
				login_nextItem.transform.Rotate (new Vector3 (0, 1, 0), 6);
			} else if (moveTime > 60f && moveTime <= 75f) {
				if (moveTime == 61f) {
					login_nextItem.transform.localPosition += new Vector3(0,0,-1);
					login_mainItem.transform.localPosition += new Vector3(0,0,10);
				}
				login_mainItem.transform.localScale-= new Vector3(w*0.1f/15,w*0.1f/15,0);
				login_nextItem.transform.localScale+= new Vector3(w*0.1f/15,w*0.1f/15,0);
			}
				moveTime++;
				touch_skip_Event ();
			break;

		case 112:
			login_bar.SetActive (false);
			menu_switchcount = 2;
			// Closes the login bar and goes idle, or goes to the notice (state 120) when
			// rogin_check is 1.
			if (rogin_check == 1) {
				moveTime = 0;
				menu_switchcount = 120;
			}
			break;



		case 120: //バーの移動
			// Shows the notice only once, because the increment makes every later frame skip this
			// block.
			if (moveTime == 0f) {
				notice_bar.SetActive (true);
				moveTime++;
			}
			break;
		

		case 2:
				

				

				break;
		case 30:
			// Frame 0 rereads the stage CSV. load_csv runs to the end within the same call and
			// clears load_dataflag, so frame 1 can continue at once.
			if (moveTime == 0) {
				moveflag = true;
				load_dataflag = true;
				load_csv (1);
				moveTime++;
			} else if (moveTime == 1) {
				if (load_dataflag == false) {

					for (int mnd = 1; mnd < 41; mnd++) {
						string[] stage_text = stage_data[mnd].Split(new[]{ ',' });
						stage_name_data[mnd] = "STAGE" + stage_text[0];
						// Stages with a positive stage_item_box count show their Item child.
						if (stage_item_box [mnd] > 0) {
							GameObject mnum = stage_map.transform.Find ("stage_num_"+mnd).gameObject;
							GameObject mnumic = mnum.transform.Find ("Item").gameObject;
							mnumic.SetActive (true);
						}
					}
					menu_switchcount = 3;
					moveTime = 0;
				}
			} else {
					

			}

			break;
		case 3: //取り出す時のメニュー選定

				

			// Timeline in frames: 0 to 19 slide menuImage2 left and menuImage3 right by 0.585w/20
			// each frame, and drop menuImage1 and the character by menu1_moveY/20. Frames 36 to 44
			// lift the character and show the white panel. Up to frame 65 the panel's alpha ramps
			// (0 at frame 45, 0.5 at 55, 1 at 65), and frame 86 hands over to the map.
			if (moveTime < 20) {
				float MenuM01_w = w*0.9f;
				float MenuM01_h = MenuM01_w;
				float MenuM01_m = w*0.6f;
				float movemenu_x = MenuM01_h*0.65f / 20;
				menuImage2.transform.localPosition -= new Vector3(movemenu_x,0, 0);
				menuImage3.transform.localPosition += new Vector3(movemenu_x,0, 0);
				menuImage1.transform.localPosition -= new Vector3(0,menu1_moveY/20, 0);
				chara_data.transform.localPosition -= new Vector3(0,menu1_moveY/20, 0);


			}else if(moveTime > 35 && moveTime < 45){
				float stage_bank_clo = 0.79351854f*w;
				float stage_bank_clo_h = stage_bank_clo/857f*873f;
				chara_data.transform.localPosition += new Vector3(0,stage_bank_clo_h*0.25f/10, 0);
				oll_aPalne_W.SetActive (true);
			}else if(moveTime <= 65){
					float noA = 1f*((moveTime - 45)/20f);
				oll_aPalne_W.GetComponent<CanvasGroup> ().alpha = noA;
			}else if(moveTime > 85 && moveTime < 105){
				// Frame 86 hands over to state 7 at moveTime 61. With the increment at the end of
				// this case, state 7 begins at 62, its screen-swap frame, so the world zoom is
				// skipped and the map appears directly.
				if (moveTime == 86) {
					gear.SetActive (false);
					menuImage1.SetActive (false);
					backImage1.SetActive (false);
					chara_data.SetActive (false);
					new_menubar.SetActive (false);
					stage_backbutton.SetActive (true);
					world_select.SetActive (true);
					world_on.SetActive (true);
					stage_chara_data.SetActive (true);
					menu_switchcount = 7;
					moveTime = 61f;

					// The next stage to play is stage_clear_number + 1; the particles, its number
					// and the character token are placed there.
					int pare_stage = stage_clear_number + 1;

					GameObject stage_special = stage_map.transform.Find ("stage_num_" + pare_stage).gameObject;

					paiticle_e.gameObject.SetActive (true);
					paiticle_e.transform.localPosition = stage_special.transform.localPosition;
					paiticle_e.transform.localPosition -= new Vector3(0,0,5);
					paiticle_e.Play ();

					GameObject sps_Text = stage_special.transform.Find ("Text").gameObject;
					sps_Text.SetActive (true);


					float[] rota_stage = new float[]{ 0, 0, 0, 0, 10, 10, 25, 25, 46, 46, 68, 68, 82, 90, 98, 104, 110, 120, 129, 135, 150, 162, 165, 179, 185, 197, 204, 212, 222, 229, 243, 243, 262, 262, 282, 279, 295, 300, 306, 306, 306, 306, 306, 306 };

					GameObject Num_s = stage_map.transform.Find ("stage_num_" + pare_stage).gameObject;

					stage_chara_data.transform.localPosition = Num_s.transform.localPosition;
					stage_chara_data.transform.localPosition += new Vector3 (0, 0.048f, 0);

					// Turns the map so the next stage comes into view, but only if the player has
					// not rotated it yet. The stage children are reset to world rotation 0 so
					// their numbers stay upright.
					if (swipe_difference == 0) {
						swipe_difference = rota_stage [pare_stage];
						stage_map.transform.rotation = Quaternion.Euler (0, 0, -85.96301f + rota_stage [pare_stage]);
						stage_chara_data.transform.rotation = Quaternion.Euler (0, 0, 0);

						for (int mpn = 1; mpn < 41; mpn++) {
							GameObject stage_obj = stage_map.transform.Find ("stage_num_" + mpn).gameObject;
							stage_obj.transform.rotation = Quaternion.Euler (0, 0, 0f);
						}
					}
				}
			}else if(moveTime > 105){
				if (moveTime == 106) {
					tap_stage_num = 0;
					tap_time = 0;
					oll_aPalne_W.SetActive (false);
				}

				touch_swipe_Event ();

			}
			moveTime++;
			break;
			

		case 7:
			if (moveTime == 0) {
				oll_aPalne_W.SetActive (true);
			}
			if (moveTime < 61) {
				float not_wh = w * 1.1f;
				float not_hh = w * 0.3f;
				// World zoom: for frames 0 to 60 the chosen button's scale grows by 0.8w/6000 each
				// frame (0.144 at w = 1080), and the button moves 1/60 of its starting offset
				// toward the center. From frame 31 the white panel fades in by 1/30 a frame.
				float not_sss = (not_wh - not_hh) / 60f/100f;

				world_set [world_select_num - 1].transform.localScale += new Vector3 (not_sss, not_sss, 0);
				world_set [world_select_num - 1].transform.localPosition -= new Vector3 (world_moveX/60, world_moveY/60, 0);

				if (moveTime > 30) {
					oll_aPalne_W.GetComponent<CanvasGroup> ().alpha += 0.033333335f;
				}



			} else if (moveTime == 62) {
				gear.SetActive (false);
				menuImage1.SetActive (false);
				backImage1.SetActive (false);
				stage_map.SetActive (true);
				map_waku.SetActive (true);
				new_menubar.SetActive (false);
				stage_backbutton.SetActive (true);
				world_select.SetActive (false);
				world_on.SetActive (false);
			} else if (moveTime > 62 && moveTime < 103) {
				oll_aPalne_W.GetComponent<CanvasGroup> ().alpha -= 0.033333335f;
			} else if (moveTime == 104) {
				moveflag = false;
				oll_aPalne_W.SetActive (false);
				menu_switchcount = 4;
				tap_time = 0;

			}



			moveTime++;
			break;
		case 4://ステージ選定
			touch_swipe_Event ();
			// The map may only be turned while no stage panel is open.
			if(stage_select_num == 0){
				mag_setup ();
			}
			break;
		case 44:
			touch_on_Event ();
			break;
		case 40://設定画面遷移
			// State 40 waits for the door animation, then hands the choice to the static menu
			// class: stage, character, lives, and a copy of the status lines with their non-null
			// count. It clears menu.stage_data and loads setup_manager. CopyTo requires
			// menu.chara_database_status to hold at least 21 entries.
			if (door_animation.door_anima == true) {
			} else {
				menu_switchcount = 44;
				start.selectdata = 2;
				//選んだステージとキャラをpuzzle_mainへ（盤面は同梱のステージから）
				menu.stage_select_num = stage_select_num; menu.player_chara_id = player_chara_id; menu.player_life = player_life; menu.stage_data = null; chara_database_status.CopyTo (menu.chara_database_status, 0); menu.chara_data_count = chara_database_status.Count (s => s != null);
				menu.emprical_load ();
				SceneManager.LoadSceneAsync ("setup_manager");
			}

			break;
		case 5://ステージクリア
			if (moveTime == 0) {
				
				// When the stored progress already equals the cleared number, the map is only
				// turned toward the next stage, and only if the player has not rotated it.
				if (stage_clear_situation == stage_clear_number) {
					int pare_stage = stage_clear_number + 1;
					float[] rota_stage = new float[]{ 0, 0, 0, 0, 10, 10, 25, 25, 46, 46, 68, 68, 82, 90, 98, 104, 110, 120, 129, 135, 150, 162, 165, 179, 185, 197, 204, 212, 222, 229, 243, 243, 262, 262, 282, 279, 295, 300, 306, 306, 306, 306, 306, 306 };
					if (swipe_difference == 0) {
						swipe_difference = rota_stage [pare_stage];
						stage_map.transform.rotation = Quaternion.Euler (0, 0, -85.96301f + rota_stage [pare_stage]);

						for (int mpn = 1; mpn < 41; mpn++) {
							GameObject stage_obj = stage_map.transform.Find ("stage_num_" + mpn).gameObject;
							stage_obj.transform.rotation = Quaternion.Euler (0, 0, 0f);
						}
					}
				}

				// new_clear 1 runs the bar animation below and is consumed here; any other value
				// sets stage_clear_adjustment, which jumps straight to showing the next stage.
				if (new_clear == 1) {
					new_clear = 0;
				} else {
					stage_clear_adjustment = true;
				}


			}
			// The adjustment path shows the next stage's number and particles and moves to state 4
			// within the same frame.
			if (stage_clear_adjustment == true) {
				menu_switchcount = 4;
				GameObject stage_adjus = stage_map.transform.Find ("stage_num_" + (stage_clear_number + 1)).gameObject;
				GameObject sps_Text = stage_adjus.transform.Find ("Text").gameObject;
				sps_Text.SetActive (true);

				paiticle_e.gameObject.SetActive (true);
				paiticle_e.transform.localPosition = stage_adjus.transform.localPosition;
				paiticle_e.transform.localPosition -= new Vector3(0,0,5);
				paiticle_e.Play ();
			} else {
				if (moveTime == 0) {
					GameObject ri_bars_text = bar_set.transform.Find ("bar_" + stage_clear_number).gameObject;
					ri_bars_text.SetActive (true);
				}

				// bar_N for cleared stage N fills over frames 0 to 20 (fill = moveTime/20, so 0.5
				// at frame 10). Frame 22 records the new progress and moves the marker to the next
				// stage.
				if (moveTime < 21) {
					int clear_num = stage_clear_number;
					GameObject ri_bars_text = bar_set.transform.Find ("bar_" + clear_num).gameObject;
					ri_bars_text.GetComponent<Image> ().fillAmount = 1 * (moveTime / 20f);
				} else if (moveTime == 22) {
					stage_clear_situation = stage_clear_number;
					int pare_stage = stage_clear_number + 1;
					GameObject stage_special = stage_map.transform.Find ("stage_num_" + pare_stage).gameObject;
					GameObject sps_Text = stage_special.transform.Find ("Text").gameObject;
					sps_Text.SetActive (true);
					paiticle_e.gameObject.SetActive (true);
					paiticle_e.transform.localPosition = stage_special.transform.localPosition;
					paiticle_e.transform.localPosition -= new Vector3(0,0,5);
					paiticle_e.Play ();
					menu_switchcount = 4;

				}
			}
			moveTime++;

			break;

		case 6://ステージから通常へ
			
			if (moveTime == 0) {

				moveflag = true;
				oll_aPalne_W.SetActive (true);
			}
			// Return to the menu: the white panel fades in by 0.05 a frame, frame 22 swaps the
			// objects and restores the layout from Start, frames 31 to 49 fade the panel out, and
			// after frame 50 the menu is idle again.
			if (moveTime < 20) {
				oll_aPalne_W.GetComponent<CanvasGroup> ().alpha += 0.05f;
			} else if (moveTime == 22) {
				stage_map.SetActive (false);
				stage_chara_data.SetActive (false);
				map_waku.SetActive (false);
				stage_backbutton.SetActive (false);

				gear.SetActive (true);
				menuImage1.SetActive (true);
				backImage1.SetActive (true);
				new_menubar.SetActive (true);
				chara_data.SetActive (true);

				world_select.SetActive (false);
				world_on.SetActive (false);

				chara_data.transform.localScale = new Vector3(1,1,1);

				float not_wh = w * 0.3f;

				float[] world_btn_x = new float[]{-(w*0.325f),0,w*0.325f};
				float world_btn_y = (h/2)-(w / 1080f * 223f)-(not_wh/2);

				int world_btn_count = 0;
				for (int ms = 0; ms < 10; ms++) {
					world_set [ms].transform.SetParent (world_select.transform, false );
					world_set [ms].GetComponent<RectTransform>().sizeDelta = new Vector2(not_wh,not_wh);
					world_set[ms].transform.localPosition = new Vector3(world_btn_x[world_btn_count],world_btn_y, 0);
					world_set [ms].transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

					// Re-enables the Button of each unlocked world; ms*40 < situation+1 is the
					// same rule as Start's unlock test. The button chosen in world_button was
					// disabled and moved under world_on, and this loop moves every button back
					// under world_select.
					if (ms * 40 < stage_clear_situation + 1) {
						world_set [ms].GetComponent<Button> ().enabled = true;
					}


					int setnum = ms+1;
					world_btn_count += 1;
					if (world_btn_count > 2) {
						world_btn_count = 0;
						world_btn_y = world_btn_y - (not_wh + w * 0.05f);
					}
				}

				float set_cha_w = 0.50555557f * w /2;
				float set_cha_h = set_cha_w / 546f * 572f;
				chara_data.transform.localPosition = new Vector3(0,w*0.125f+(set_cha_h*0.25f)+setmenu.transform.localPosition.y,0);

				float menu1_w = w*0.9f;
				float menu1_h = menu1_w;
				float menu1_m = w*0.75f;
				setenmpt_ragian[0] = 0;
				float stemptM_X = Mathf.Sin(setenmpt_ragian[0])*(menu1_m/2);
				float stemptM_Y = Mathf.Cos (setenmpt_ragian [0]) * (menu1_m / 2);
				menuImage1.GetComponent<RectTransform> ().sizeDelta =new Vector2(menu1_w,menu1_h);
				menuImage1.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);


				float menu2_w = w*0.6f;
				float menu2_h = menu2_w;
				setenmpt_ragian[1] = 3.9f;
				stemptM_X = Mathf.Sin(setenmpt_ragian[1])*(menu1_m/2);
				stemptM_Y = Mathf.Cos (setenmpt_ragian [1]) * (menu1_m / 2);
				menuImage2.GetComponent<RectTransform> ().sizeDelta =new Vector2(menu2_w,menu2_h);
				menuImage2.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);

				float menu3_w = w*0.6f;
				float menu3_h = menu2_w;
				setenmpt_ragian[2] = 2.3832f;
				stemptM_X = Mathf.Sin(setenmpt_ragian[2])*(menu1_m/2);
				stemptM_Y = Mathf.Cos (setenmpt_ragian [2]) * (menu1_m / 2);
				menuImage3.GetComponent<RectTransform> ().sizeDelta =new Vector2(menu3_w,menu3_h);
				menuImage3.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);




			} else if (moveTime > 30 && moveTime < 50) {
				oll_aPalne_W.GetComponent<CanvasGroup> ().alpha -= 0.05f;
			} else if (moveTime > 50) {
				menu_switchcount = 2;
				// moveTime -1 plus the increment below leaves 0 for the next state.
				moveTime = -1;
				moveflag = false;
				oll_aPalne_W.SetActive (false);
			}
			moveTime++;
			break;
		
			/////////////////////メンバー一覧
		case 9:

			// Frame 0 places the list one screen below and refreshes the selection mark on all 20
			// icons.
			if (moveTime == 0) {
				menber_select.transform.localPosition = new Vector3(0,-(h*1f),0);
				moveflag = true;

				int chrid = 1;
				for (int Pan = 0; Pan < 4; Pan++) {
					for (int set_X = 0; set_X < 5; set_X++) {
						chara_IconObj [chrid].SetActive (true);
						GameObject cicon = chara_IconObj [chrid].transform.Find ("Image").gameObject;
						cicon.SetActive (false);
						if (player_chara_id == chrid) {
							cicon.SetActive (true);
						}
						chrid++;
					}
				}
			}


			if (moveTime < 20) {
				float menu1_w = w*0.9f;
				float menu1_h = menu1_w;
				float MenuM01_m = menu1_h*0.45f/20;
				// menu1_moveY tracks how far menuImage1 has risen: 20 frames of 0.02025w add
				// 0.405w, while the list panel rises 0.875h, from -h to -0.125h.
				menu1_moveY += menu1_h*0.45f/20;
				menuImage1.transform.localPosition += new Vector3(0,MenuM01_m, 0);


				menuImage2.transform.localPosition -= new Vector3(MenuM01_m,0, 0);


				menuImage3.transform.localPosition += new Vector3(MenuM01_m,0, 0);


				chara_data.transform.localPosition += new Vector3(0,MenuM01_m, 0);

				//メンバー一覧へ移動
				menber_select.transform.localPosition -= new Vector3(0,-(h*0.875f/20), 0);
			} else {
				// Saves menuImage1's resting y for the later return animations.
				menu_switchcount = 10;
				tap_time = 0;
				menuI_YPos = menuImage1.transform.localPosition.y;
			}

			moveTime++;
			break;

		case 10://///////////////////メンバー一覧+キャラ情報
			touch_on_Event ();

			// Pchecks > 0 means touch_on_Event has picked an icon. Frame 0 fills the detail panel,
			// and empty texts fall back to NO NAME or なし.
			if (Pchecks > 0) {
				if (moveTime == 0f) {
					moveflag = true;

					GameObject ecn_text = elaborated_charaName.transform.Find ("Text").gameObject;
					if (database_charaN [Pchecks] == System.String.Empty) {
						ecn_text.GetComponent<Text> ().text = "NO NAME";
					} else {
						ecn_text.GetComponent<Text> ().text = database_charaN [Pchecks];
					}

					ecn_text = elaborated_data.transform.Find ("Text").gameObject;
					if (database_charaE [Pchecks] == System.String.Empty) {
						ecn_text.GetComponent<Text> ().text = "なし";
					} else {
						ecn_text.GetComponent<Text> ().text = database_charaE [Pchecks];
					}

					ecn_text = elaborated_unique.transform.Find ("Text").gameObject;
					if (database_charaU [Pchecks] == System.String.Empty) {
						ecn_text.GetComponent<Text> ().text = "なし";
					} else {
						ecn_text.GetComponent<Text> ().text = database_charaU [Pchecks];
					}

					ecn_text = elaborated_requirement.transform.Find ("Text").gameObject;
					if (database_charaR [Pchecks] == System.String.Empty) {
						ecn_text.GetComponent<Text> ().text = "なし";
					} else {
						ecn_text.GetComponent<Text> ().text = database_charaR [Pchecks];
					}



					// Status rows are 0-based while ids start at 1, so id N reads row N-1. Fields
					// 5 and 3 must be digits from 0 to 9, because they index the 10 num_images.
					string[] csv_checs =  chara_database_status[Pchecks-1].Split(new char[]{ ',' });
					GameObject set_satu_image = Attachment.transform.Find ("Image").gameObject;
					int set_image_chs = int.Parse (csv_checs [5]);
					set_satu_image.GetComponent<Image> ().sprite = num_images [set_image_chs];

					int set_skill_chs = int.Parse (csv_checs [3]);
					GameObject skill_se_image = skill.transform.Find ("Image").gameObject;
					skill_se_image.GetComponent<Image> ().sprite = num_images [set_skill_chs];






					attribute_title.SetActive (true);
					GameObject att_image = attribute_title.transform.Find ("Image").gameObject;
					att_image.GetComponent<Image> ().sprite = null;

					// Attribute values 1 to 5 pick the sprite; 0 or any other value leaves the
					// sprite null.
					if(detabase_charaA[Pchecks] > 0){
						if (detabase_charaA [Pchecks] == 1) {
							att_image.GetComponent<Image> ().sprite = attribute_image1;
						}
						if (detabase_charaA [Pchecks] == 2) {
							att_image.GetComponent<Image> ().sprite = attribute_image2;
						}
						if (detabase_charaA [Pchecks] == 3) {
							att_image.GetComponent<Image> ().sprite = attribute_image3;
						}
						if (detabase_charaA [Pchecks] == 4) {
							att_image.GetComponent<Image> ().sprite = attribute_image4;
						}
						if (detabase_charaA [Pchecks] == 5) {
							att_image.GetComponent<Image> ().sprite = attribute_image5;
						}
					}


					menber_eladorated.SetActive (true);
					chara_elaborated.SetActive (true);

					listC_data.SetActive (true);

					// The icons are hidden while the detail view is up; state 12 shows them again.
					int chrid = 1;
					for (int Pan = 0; Pan < 4; Pan++) {
						for (int set_X = 0; set_X < 5; set_X++) {
							chara_IconObj [chrid].SetActive (false);
							chrid++;
						}
					}
				}

				if (moveTime < 20f) {
					float menu1_w = w * 0.9f;
					float menu1_h = menu1_w;
					float MenuM01_m = menu1_h * 0.45f / 20;
					menu1_moveY += menu1_h * 0.45f / 20;

					float set_cha_w = 0.50555557f * w;
					float set_cha_h = set_cha_w / 546f * 572f;
					menuImage1.transform.localPosition += new Vector3 (0, MenuM01_m, 0);
					chara_data.transform.localPosition += new Vector3 (0, MenuM01_m, 0);
					// The large picture slides from h plus its height down to half its height plus
					// 0.1h in 20 equal steps, and stops moving once it is below that target.
					if (set_cha_h / 2 < listC_data.transform.localPosition.y) {
						listC_data.transform.localPosition += new Vector3 (0, ((set_cha_h / 2 + h * 0.1f) - (h + set_cha_h)) / 20, 0);
					}
				}

				moveTime++;
			}
			break;
			/////////////////////メンバー一覧選択画面から通常へ
		case 11:
			// When the list was opened from the stage panel, return at once to the saved state,
			// without the slide.
			if (backup_menus > 0) {
				currentTapPoint = Vector3.zero;
				tapPoint = Vector3.zero;
				swipe_difference = 0;
				menu_switchcount = backup_menus;
				backup_menus = 0;
				listC_data.SetActive (false);
				menber_eladorated.SetActive (false);
				menber_select.SetActive (false);
				chara_elaborated.SetActive (false);
				menber_back.SetActive (false);
			} else {
				//通常モードへ戻る
				if (moveTime == 0) {
					moveflag = true;
				}


				// Otherwise reverse state 9 over 20 frames, then go idle.
				if (moveTime < 20) {
					float menu1_w = w*0.9f;
					float menu1_h = menu1_w;
					float MenuM01_m = menu1_h*0.45f/20;
					menu1_moveY -= menu1_h*0.45f/20;
					menuImage1.transform.localPosition -= new Vector3(0,MenuM01_m, 0);
					menuImage2.transform.localPosition += new Vector3(MenuM01_m,0, 0);
					menuImage3.transform.localPosition -= new Vector3(MenuM01_m,0, 0);
					chara_data.transform.localPosition -= new Vector3(0,MenuM01_m, 0);


					menber_select.transform.localPosition += new Vector3 (0, -(h * 0.875f / 20), 0);
				} else {
					moveflag = false;
					menber_back.SetActive (false);
					menber_select.SetActive (false);
					menu_switchcount = 2;
					menuI_YPos = menuImage1.transform.localPosition.y;
				}
				moveTime++;
			}
			break;
		
		//メンバー一覧へ移動
		case 12:
			if (moveTime == 0) {
			
				moveflag = true;
				menber_eladorated.SetActive (false);
				chara_elaborated.SetActive (false);
				menber_back.SetActive (true);
				listC_data.SetActive (true);
				int chrid = 1;
				for (int Pan = 0; Pan < 4; Pan++) {
					for (int set_X = 0; set_X < 5; set_X++) {
						chara_IconObj [chrid].SetActive (true);
						chrid++;
					}
				}
			}
			//メニューバー上へ移動
			if (moveTime <= 20 && moveTime >= 0) {
				float menu1_w = w*0.9f;
				float menu1_h = menu1_w;
				float MenuM01_m = menu1_h*0.45f/20;
				menu1_moveY -= menu1_h*0.45f/20;
				menuImage1.transform.localPosition -= new Vector3(0,MenuM01_m, 0);
				chara_data.transform.localPosition -= new Vector3(0,MenuM01_m, 0);

				float set_cha_w = 0.50555557f * w;
				float set_cha_h = set_cha_w / 546f * 572f;
				if (h + set_cha_h > listC_data.transform.localPosition.y) {
					listC_data.transform.localPosition += new Vector3 (0, (h + set_cha_h) / 20, 0);
				}
			} else {
				menu_switchcount = 10;
				Pchecks = 0;
				tap_time = 0;
				menuI_YPos = menuImage1.transform.localPosition.y;
			}
			moveTime++;

			break;
			/////////////////////キャラを選択してリストから通常モードへ戻る
		case 13:
			// When the list was opened from the stage panel, restore that state and refresh the
			// panel with the new character's picture, attribute color, name, texts and skill-level
			// digit.
			if (backup_menus > 0) {
				menu_switchcount = backup_menus;
				backup_menus = 0;
				listC_data.SetActive (false);
				menber_eladorated.SetActive (false);
				menber_select.SetActive (false);
				chara_elaborated.SetActive (false);
				menber_back.SetActive (false);

				GameObject stageCS = stage_select_menu.transform.Find ("stage_charaSelect").gameObject;
				GameObject B_ccis = stageCS.transform.Find ("charaIcon_select").gameObject;
				String chare_stsd = System.String.Empty;

				// Pads the id to three digits for the sprite path: 7 gives chara_007, 12 gives
				// chara_012, and 0 leaves the suffix empty.
				if (Pchecks >= 100) {
					chare_stsd = System.String.Empty + Pchecks;
				} else if (Pchecks >= 10) {
					chare_stsd = "0" + Pchecks;
				} else if (Pchecks > 0) {
					chare_stsd = "00" + Pchecks;
				}

				Sprite cicon_check = Resources.Load<Sprite> ("image/chara/chara_" + chare_stsd);
				B_ccis.GetComponent<Image> ().sprite = cicon_check;

				GameObject B_ccib = stageCS.transform.Find ("charaIcon_back").gameObject;
				// Attribute colors: 1 red, 2 green, 3 yellow, 4 violet, 5 blue.
				if (detabase_charaA [player_chara_id] == 1) {
					B_ccib.GetComponent<Image> ().color = new Color (1, 0, 0);
				}
				if (detabase_charaA [player_chara_id] == 2) {
					B_ccib.GetComponent<Image> ().color = new Color (0, 1, 0);
				}
				if (detabase_charaA [player_chara_id] == 3) {
					B_ccib.GetComponent<Image> ().color = new Color (1, 1, 0);
				}
				if (detabase_charaA [player_chara_id] == 4) {
					B_ccib.GetComponent<Image> ().color = new Color (0.4509804f, 0, 1);
				}
				if (detabase_charaA [player_chara_id] == 5) {
					B_ccib.GetComponent<Image> ().color = new Color (0, 0, 1);
				}


				GameObject B_cct = stageCS.transform.Find ("Text").gameObject;
				B_cct.GetComponent<Text> ().text = database_charaN [player_chara_id];

				GameObject B_cc_skill = stageCS.transform.Find ("chara_skill").gameObject;
				B_cc_skill.GetComponent<Text> ().text = database_charaE [player_chara_id];

				GameObject B_cc_unique = stageCS.transform.Find ("chara_unique").gameObject;
				B_cc_unique.GetComponent<Text> ().text = database_charaU [player_chara_id];

				GameObject B_cc_skill_lv = stageCS.transform.Find ("chara_skill_lv").gameObject;

				string[] csv_str = chara_database_status[player_chara_id-1].Split(new char[]{ ',' });

				int inX_skill =  int.Parse(csv_str[3]);
				B_cc_skill_lv.GetComponent<Image>().sprite = num_images_s[inX_skill];
					
				GameObject B_cc_tari = stageCS.transform.Find ("chara_attribute").gameObject;
				if (detabase_charaA [player_chara_id] == 1) {
					B_cc_tari.GetComponent<Image> ().sprite = attribute_image1;
				}
				if (detabase_charaA [player_chara_id] == 2) {
					B_cc_tari.GetComponent<Image> ().sprite = attribute_image2;
				}
				if (detabase_charaA [player_chara_id] == 3) {
					B_cc_tari.GetComponent<Image> ().sprite = attribute_image3;
				}
				if (detabase_charaA [player_chara_id] == 4) {
					B_cc_tari.GetComponent<Image> ().sprite = attribute_image4;
				}
				if (detabase_charaA [player_chara_id] == 5) {
					B_cc_tari.GetComponent<Image> ().sprite = attribute_image5;
				}
			} else {
				if (moveTime == 0) {
					menber_eladorated.SetActive (false);
					chara_elaborated.SetActive (false);
					moveflag = true;

					// Frame 0 measures how far menuImage1 sits above its wheel slot (the radius
					// times the cosine of its angle). The next 20 frames each remove 1/20 of that
					// distance, so the image lands exactly on the slot.
					float MenuM01_m = (Mathf.Cos (setenmpt_ragian [0]) * (w * 0.75f / 2));


					menuI_YPos = menuImage1.transform.localPosition.y - MenuM01_m;
				}
				if (moveTime < 20) {
					float menu1_w = w * 0.9f;
					float menu1_h = menu1_w;
					float MenuM01_m = menu1_h * 0.45f / 20;
					menu1_moveY -= menu1_h * 0.45f / 20 * 2;

					float MenuM01_m2 = menuI_YPos / 20;


					menuImage1.transform.localPosition -= new Vector3 (0, MenuM01_m2, 0);
					menuImage2.transform.localPosition += new Vector3 (MenuM01_m, 0, 0);
					menuImage3.transform.localPosition -= new Vector3 (MenuM01_m, 0, 0);
					chara_data.transform.localPosition -= new Vector3 (0, MenuM01_m2, 0);

					//メンバー一覧へ移動
					menber_select.transform.localPosition += new Vector3 (0, -(h * 0.875f / 20), 0);


					float set_cha_w = 0.50555557f * w;
					float set_cha_h = set_cha_w / 546f * 572f;
					if (h + set_cha_h > listC_data.transform.localPosition.y) {
						listC_data.transform.localPosition += new Vector3 (0, (h + set_cha_h) / 20, 0);
					}

				} else {
					menber_back.SetActive (false);
					menber_select.SetActive (false);
					menu_switchcount = 2;
					tap_time = 0;
					moveflag = false;
					float menu1_w = w*0.9f;
					float menu1_h = menu1_w;
					// menu1_moveY goes back to its Start value, half the image height.
					menu1_moveY = menu1_h/2;
					menuI_YPos = menuImage1.transform.localPosition.y;
				}
				moveTime++;
			}
			break;
			/////////スカウト画面へ移動
		case 14:
			if (moveTime == 0) {
				moveflag = true;
				scout_back.SetActive (false);
				scout_on.SetActive (false);
				scout_10_on.SetActive (false);
				scout_check_bar.SetActive (false);
			}

			if (moveTime < 20) {
				float menu1_w = w*0.9f;
				float menu1_h = menu1_w;
				float menu1_m = w*0.75f;
				// Reverses state 15 frame by frame. Twenty steps of 0.11916 and 0.07584 radians
				// take the three images back to angles 0, 3.9 and 2.3832, and menuImage1 regains
				// the 0.3w of size that menuImage2 gives back.
				setenmpt_ragian[0] -= 0.11916f;
				setenmpt_ragian[1] -= 0.11916f;
				setenmpt_ragian[2] -= 0.07584001f;
				float stemptM_X = Mathf.Sin(setenmpt_ragian[0])*(menu1_m/2);
				float stemptM_Y = Mathf.Cos (setenmpt_ragian [0]) * (menu1_m / 2);

				float m_Y = w*0.9f;
				float m_X = w*0.9f;

				float m_mY =  w*0.6f;
				float m_mX = w*0.6f;


				float mY = m_Y - m_mY;

				float mX = m_X - m_mX;


				menuImage1.GetComponent<RectTransform> ().sizeDelta += new Vector2(mX/20,mY/20);
				menuImage1.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);



				stemptM_X = Mathf.Sin(setenmpt_ragian[1])*(menu1_m/2);
				stemptM_Y = Mathf.Cos (setenmpt_ragian [1]) * (menu1_m / 2);

				menuImage2.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);
				menuImage2.GetComponent<RectTransform> ().sizeDelta -= new Vector2(mX/20,mY/20);



				stemptM_X = Mathf.Sin(setenmpt_ragian[2])*(menu1_m/2);
				stemptM_Y = Mathf.Cos (setenmpt_ragian [2]) * (menu1_m / 2);
				menuImage3.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);
			
			} else if (moveTime == 22) {
				menu_switchcount = 2;
				moveflag = false;
			}
			moveTime++;
			break;
		case 140:
			if (moveTime == 0) {
				scout_check_bar.SetActive (true);
				scout_check_yes.SetActive (true);
					GameObject csiv = scout_check_bar.transform.Find ("Text").gameObject;
					csiv.GetComponent<Text> ().text = "ギア1000を消費してスカウトを1回行います。\nよろしいですか？";
				// The prompt asks for 1000 gears, the amount state 16 deducts. With fewer coins,
				// the yes button is hidden and the warning is shown.
				if (player_coin < 1000) {
					scout_check_yes.SetActive (false);
					GameObject csiv_s = scout_check_bar.transform.Find ("admonition").gameObject;
					csiv_s.GetComponent<Text> ().text = "※ギアが不足しております※";
					csiv_s.SetActive (true);
				}
			}
			moveTime++;
			break;
		case 15:
			if (moveTime == 0) {
				moveflag = true;
			}

			if (moveTime < 20) {
				float stage_bank_clo = 0.79351854f*w;
				float stage_bank_clo_h = stage_bank_clo/857f*873f;

				float menu1_w = w*0.9f;
				float menu1_h = menu1_w;
				float menu1_m = w*0.75f;
				// Twenty steps of 0.11916 and 0.07584 radians add 2.3832 and 1.5168. menuImage1
				// moves from 0 to 2.3832, menuImage2 from 3.9 to 6.2832 (a full turn, the top
				// slot) and menuImage3 from 2.3832 to 3.9, so the three swap slots. menuImage1
				// shrinks by 0.3w while menuImage2 grows by the same amount.
				setenmpt_ragian[0] += 0.11916f;
				setenmpt_ragian[1] += 0.11916f;
				setenmpt_ragian[2] += 0.07584001f;
				float stemptM_X = Mathf.Sin(setenmpt_ragian[0])*(menu1_m/2);
				float stemptM_Y = Mathf.Cos (setenmpt_ragian [0]) * (menu1_m / 2);

				float m_Y = w*0.9f;
				float m_X = w*0.9f;

				float m_mY =  w*0.6f;
				float m_mX = w*0.6f;


				float mY = m_Y - m_mY;

				float mX = m_X - m_mX;



				menuImage1.GetComponent<RectTransform> ().sizeDelta -= new Vector2(mX/20,mY/20);
				menuImage1.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);



				stemptM_X = Mathf.Sin(setenmpt_ragian[1])*(menu1_m/2);
				stemptM_Y = Mathf.Cos (setenmpt_ragian [1]) * (menu1_m / 2);

				menuImage2.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);
				menuImage2.GetComponent<RectTransform> ().sizeDelta += new Vector2(mX/20,mY/20);



				stemptM_X = Mathf.Sin(setenmpt_ragian[2])*(menu1_m/2);
				stemptM_Y = Mathf.Cos (setenmpt_ragian [2]) * (menu1_m / 2);
				menuImage3.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);


			} else if (moveTime == 22) {
				scout_back.SetActive (true);
				scout_on.SetActive (true);
				scout_10_on.SetActive (true);
			}

			moveTime++;
			break;
		case 16://スカウトメーン
			if (moveTime == 0) {
				// Frame 0 spends the 1000 coins and shows the gear. moveTime is then held at 1
				// while the player drags, and scout_setup sets it to 2 once the gear has turned
				// 180 degrees.
				player_coin -= 1000;
				setCoin_check ();
				scout_go.SetActive (true);
				scout_back.SetActive (false);
				scout_on.SetActive (false);
				scout_10_on.SetActive (false);
				scout_check_bar.SetActive (false);
				scout_gear.SetActive (true);
				swipe_scoutD = 0;
				scout_gear.transform.rotation = Quaternion.Euler(0,0,0);
				new_menubar.SetActive (false);
				moveTime = 1;
			}
				if (moveTime == 1) {
					touch_scout_Event ();
					scout_setup ();

				}
				if (moveTime > 1) {
					
					float menu1_w = w*0.9f;
					float menu1_h = menu1_w;


					//キャラクターを出現
					if (moveTime == 2) {
						scout_e.gameObject.SetActive (true);
						scout_e.transform.localPosition =  new Vector3(0,menu1_h*0.34f,-1);
						scout_e.Play ();
					} else if (moveTime == 32) {

						scout_chara.transform.localPosition = new Vector3(0,menu1_h*0.34f, 0);

					}else if(moveTime > 32 && moveTime < 63){
						scout_chara.GetComponent<CanvasGroup> ().alpha += 0.033333335f;
					}





					if (moveTime > 32 && moveTime < 153) {
						scout_chara.transform.localPosition -= new Vector3(0,menu1_h*0.34f/120, 0);
						scout_chara.GetComponent<Image> ().color = new Color((moveTime - 32)/120f,(moveTime - 32)/120f,(moveTime - 32)/120f);
					}

					moveTime++;

					if (moveTime > 214) {
					menu_switchcount = 17;
					moveTime = 0;
					}
				}
				break;
		case 17://名前＆能力の表示
			// Runs once: moveTime is set to 1 below and never increased in this state. Texts fall
			// back to NO DATA, the picture is placed at half its height plus 0.1h, and the icons
			// are hidden.
			if (moveTime == 0) {
				scout_e.gameObject.SetActive (false);
				scout_gear.SetActive (false);
				scout_go.SetActive (false);

				GameObject ecn_text2 = elaborated_charaName.transform.Find ("Text").gameObject;
				if (database_charaN [Pchecks] == System.String.Empty) {
					ecn_text2.GetComponent<Text> ().text = "NO NAME";
				} else {
					ecn_text2.GetComponent<Text> ().text = database_charaN [Pchecks];
				}

				ecn_text2 = elaborated_data.transform.Find ("Text").gameObject;
				if (database_charaE [Pchecks] == System.String.Empty) {
					ecn_text2.GetComponent<Text> ().text = "NO DATA";
				} else {
					ecn_text2.GetComponent<Text> ().text = database_charaE [Pchecks];
				}

				ecn_text2 = elaborated_unique.transform.Find ("Text").gameObject;
				if (database_charaU [Pchecks] == System.String.Empty) {
					ecn_text2.GetComponent<Text> ().text = "NO DATA";
				} else {
					ecn_text2.GetComponent<Text> ().text = database_charaU [Pchecks];
				}

				ecn_text2 = elaborated_requirement.transform.Find ("Text").gameObject;
				if (database_charaR [Pchecks] == System.String.Empty) {
					ecn_text2.GetComponent<Text> ().text = "NO DATA";
				} else {
					ecn_text2.GetComponent<Text> ().text = database_charaR [Pchecks];
				}

				attribute_title.SetActive (true);
				GameObject att_image = attribute_title.transform.Find ("Image").gameObject;
				att_image.GetComponent<Image> ().sprite = null;

				if(detabase_charaA[Pchecks] > 0){
					if (detabase_charaA [Pchecks] == 1) {
						att_image.GetComponent<Image> ().sprite = attribute_image1;
					}
					if (detabase_charaA [Pchecks] == 2) {
						att_image.GetComponent<Image> ().sprite = attribute_image2;
					}
					if (detabase_charaA [Pchecks] == 3) {
						att_image.GetComponent<Image> ().sprite = attribute_image3;
					}
					if (detabase_charaA [Pchecks] == 4) {
						att_image.GetComponent<Image> ().sprite = attribute_image4;
					}
					if (detabase_charaA [Pchecks] == 5) {
						att_image.GetComponent<Image> ().sprite = attribute_image5;
					}
				}


				float set_cha_w = 0.50555557f * w;
				float set_cha_h = set_cha_w / 546f * 572f;
				listC_data.SetActive (true);
				listC_data.transform.localPosition = new Vector3 (0, (set_cha_h / 2) + h * 0.1f, 0);


				scout_back.SetActive (true);
				menber_select.SetActive (true);
				chara_elaborated.SetActive (true);
				moveTime = 1;
				menber_select.transform.localPosition = new Vector3 (0, 0, 0);

				int chrid = 1;
				for (int Pan = 0; Pan < 4; Pan++) {
					for (int set_X = 0; set_X < 5; set_X++) {
						chara_IconObj [chrid].SetActive (false);
						chrid++;
					}
				}
			}

			break;
		case 18:
			//ショップメニューへ
			if (moveTime == 0) {
				moveflag = true;
				shop_back.SetActive (true);
				shop_select.SetActive (true);
				shop_select.transform.localPosition = new Vector3 (0, -(h * 1f), 0);

				GameObject ppjh = shop_select.transform.Find ("Scroll View").gameObject;
				GameObject pphjh = ppjh.transform.Find ("Viewport").gameObject;
				GameObject pa = pphjh.transform.Find ("Content").gameObject;
			}

			if (moveTime < 20) {
				float menu1_w = w*0.9f;
				float menu1_h = menu1_w;
				float menu1_m = w*0.75f;
				// The shop turns the wheel the other way. menuImage3 goes from 2.3832 to 0 (the
				// top) and grows. menuImage1 goes to -2.3832, the same place as 3.9, and shrinks.
				// menuImage2 moves from 3.9 to 2.3832. The shop panel rises 0.875h/21 a frame,
				// 0.833h over 20 frames.
				setenmpt_ragian[0] -= 0.11916f;
				setenmpt_ragian[2] -= 0.11916f;
				setenmpt_ragian[1] -= 0.07584001f;
				float stemptM_X = Mathf.Sin(setenmpt_ragian[0])*(menu1_m/2);
				float stemptM_Y = Mathf.Cos (setenmpt_ragian [0]) * (menu1_m / 2);

				float m_Y = w*0.9f;
				float m_X = w*0.9f;

				float m_mY =  w*0.6f;
				float m_mX = w*0.6f;


				float mY = m_Y - m_mY;

				float mX = m_X - m_mX;


				menuImage1.GetComponent<RectTransform> ().sizeDelta -= new Vector2(mX/20,mY/20);
				menuImage1.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);



				stemptM_X = Mathf.Sin(setenmpt_ragian[1])*(menu1_m/2);
				stemptM_Y = Mathf.Cos (setenmpt_ragian [1]) * (menu1_m / 2);

				menuImage2.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);



				stemptM_X = Mathf.Sin(setenmpt_ragian[2])*(menu1_m/2);
				stemptM_Y = Mathf.Cos (setenmpt_ragian [2]) * (menu1_m / 2);
				menuImage3.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);
				menuImage3.GetComponent<RectTransform> ().sizeDelta += new Vector2(mX/20,mY/20);


				shop_select.transform.localPosition -= new Vector3 (0, -(h * 0.875f / 21), 0);

			} else if (moveTime == 22) {
			}
			moveTime++;
			break;
		case 19:
			if (moveTime == 0) {
			}

			if (moveTime < 20) {
				float menu1_w = w*0.9f;
				float menu1_h = menu1_w;
				float menu1_m = w*0.75f;
				// State 19 undoes state 18 frame by frame; the shop panel is hidden on the first
				// frame.
				setenmpt_ragian[0] += 0.11916f;
				setenmpt_ragian[2] += 0.11916f;
				setenmpt_ragian[1] += 0.07584001f;
				float stemptM_X = Mathf.Sin(setenmpt_ragian[0])*(menu1_m/2);
				float stemptM_Y = Mathf.Cos (setenmpt_ragian [0]) * (menu1_m / 2);

				float m_Y = w*0.9f;
				float m_X = w*0.9f;

				float m_mY =  w*0.6f;
				float m_mX = w*0.6f;


				float mY = m_Y - m_mY;

				float mX = m_X - m_mX;



				menuImage1.GetComponent<RectTransform> ().sizeDelta += new Vector2(mX/20,mY/20);
				menuImage1.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);



				stemptM_X = Mathf.Sin(setenmpt_ragian[1])*(menu1_m/2);
				stemptM_Y = Mathf.Cos (setenmpt_ragian [1]) * (menu1_m / 2);

				menuImage2.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);



				stemptM_X = Mathf.Sin(setenmpt_ragian[2])*(menu1_m/2);
				stemptM_Y = Mathf.Cos (setenmpt_ragian [2]) * (menu1_m / 2);
				menuImage3.transform.localPosition = new Vector3 (stemptM_X, stemptM_Y,0);
				menuImage3.GetComponent<RectTransform> ().sizeDelta -= new Vector2(mX/20,mY/20);


				shop_select.transform.localPosition += new Vector3 (0, -(h * 0.875f / 21), 0);
				shop_select.SetActive (false);
				shop_back.SetActive (false);
			} else if (moveTime == 22) {
				// moveTime 0 plus the increment leaves 1 on entering state 2, which does not read
				// it.
				moveflag = false; 
				menu_switchcount = 2;
				moveTime = 0;
			}
			moveTime++;
			break;
		

		//////////////////////////
		//設定
		case 50: //バーの移動
			// Shows the settings bar only once.
			if (moveTime == 0f) {
				setting_bar.SetActive (true);
				moveTime++;
			}
			break;
		case 52://バーの移動
			break;
		}
	}

	//----------------------------------------------------------------------------------------------
	//////////////////////////////////////Uiのボタン関連///////////////////////////////////////////
	//----------------------------------------------------------------------------------------------

	public void world_button(int selectnum){
		// Click handler for an unlocked world, numbered 1 to 10. It records the button's position
		// as the zoom start, disables the button so it cannot fire twice, moves it under world_on
		// away from the other buttons, and starts state 7 at frame 0. worldPositionStays false
		// keeps the local position, which state 7 reduces toward zero.
		world_select_num = selectnum;
		world_on.SetActive (true);
		world_moveX = world_set [selectnum - 1].transform.localPosition.x ;
		world_moveY = world_set [selectnum - 1].transform.localPosition.y ;
		world_set [selectnum - 1].GetComponent<Button> ().enabled = false;
		world_set [selectnum - 1].transform.SetParent (world_on.transform, false);

		moveTime = 0;
		menu_switchcount = 7;
	}



	//ボタン全般のUIイベント
	public void menu_button(int selectnum){
		// Shared handler for the menu buttons, where selectnum names the button. Button 50 opens
		// the settings from any state while no transition runs, saving that state in
		// back_menuswichs; a second press while they are open falls through to close_notice. Other
		// numbers only act in the states listed below, and nothing acts in state 1.
		if (menu_switchcount != 50 && selectnum == 50 && moveflag == false) {
			if (menu_switchcount == 4) {
				paiticle_e.gameObject.SetActive (false);
			}
			back_menuswichs = menu_switchcount;
			menu_switchcount = 50;
			moveTime = 0;
		}
		/////////////////////////////////////////////
		//1番はmenu_switchcount1から変えれない/////
		//moveflagは通常の移動を阻害
		/////////////////////////////////////////////
		else if (menu_switchcount != 1) {
			// From the idle menu: 1 opens the stage map (30), 2 the scout (15), 3 the shop (18)
			// and 4 the character list (9).
			if (menu_switchcount == 2) {
				if (selectnum == 1) {
							
					menber_select.SetActive (false);
					menber_back.SetActive (false);
					menu_switchcount = 30;
					moveTime = 0;
				}
				if (selectnum == 2) {
							
					menber_select.SetActive (false);
					menber_back.SetActive (false);
					menu_switchcount = 15;
					moveTime = 0;
				}
				if (selectnum == 3) {

					menber_select.SetActive (false);
					menber_back.SetActive (false);
					menu_switchcount = 18;
					moveTime = 0;
				}
				if (selectnum == 4) {
					menber_select.SetActive (true);
					menu_switchcount = 9;
					moveTime = 0;

				}


			} else if (menu_switchcount == 4) {
				// On the map: 5 starts the chosen stage through the door animation (state 40), and
				// 6 closes the stage panel and shows the particles again.
				if (selectnum == 5) {
					door_animation.door_anima = true;
					door_animation.Aselectnum = 2;
					menu_switchcount = 40;
					door_time = 0;
					alpha_time = 0;
				}

				if (selectnum == 6) {
					stage_select_num = 0;
					swipe_on = false;
						

					menu_switchcount = 4;
					paiticle_e.gameObject.SetActive (true);
					stage_select_menu.SetActive (false);
					stage_selet_aPalne.SetActive (false);
					tap_stage_num = 0;
				}
			
			} else if (menu_switchcount == 10) {
				
				if (selectnum == 4) {
					menu_switchcount = 11;
					moveTime = 0;
				}
			} else if (menu_switchcount == 140) {
				// 141 and 142 both start the same scout. 8 cancels back to the scout menu, jumping
				// to frame 22 of state 15 so only the buttons reappear.
				if (selectnum == 141) {
					menu_switchcount = 16;
					moveTime = 0;
				}
				if (selectnum == 142) {
					menu_switchcount = 16;
					moveTime = 0;
				}
				if (selectnum == 8) {
					menu_switchcount = 15;
					moveTime = 22;
					scout_check_bar.SetActive (false);
				}
			} else if (menu_switchcount == 15) {
				// 7 opens the scout prompt and fixes the result to id 4 with the chara_001
				// picture, drawn black and fully transparent so state 16 can fade it in. 8 leaves
				// the scout menu.
				if (selectnum == 7) {
					menu_switchcount = 140;
					moveTime = 0;
					Pchecks = 4;
					Sprite cicon_check = Resources.Load<Sprite> ("image/chara/chara_001");
					scout_chara.GetComponent<Image> ().sprite = cicon_check;
					scout_chara.SetActive (true);
					scout_chara.GetComponent<CanvasGroup>().alpha = 0;
					scout_chara.GetComponent<Image> ().color = new Color(0,0,0);
					listC_data.GetComponent<Image> ().sprite = cicon_check;
				}
				if (selectnum == 8) {
					menu_switchcount = 14;
					moveTime = 0;

				}
			} else if (menu_switchcount == 17) {
				// 8 closes the result and resets every scout object to its starting place and
				// visibility.
				if (selectnum == 8) {
					menu_switchcount = 15;
					moveTime = 22;
					menber_select.SetActive (false);
					menber_select.transform.localPosition = new Vector3 (0, -(h * 1f), 0);
					scout_e.gameObject.SetActive (false);
					scout_chara.SetActive (false);
					scout_chara.transform.localPosition  = new Vector3(w,h, 0);
					listC_data.SetActive (false);
					scout_go.SetActive (false);
					scout_gear.SetActive (false);
					chara_elaborated.SetActive (false);
				}

			} else if (menu_switchcount == 18) {
				// Closing is only accepted once the opening slide has passed frame 22.
				if (selectnum == 3 && moveTime > 22) {
					menu_switchcount = 19;
					moveTime = 0;
				}

			} else if (menu_switchcount == 50) {
				close_notice ();
			}
		}
	}

	public void setting_select(int number){
		// The settings rows act only while the settings bar is open (state 50): 1 opens a web page
		// in the browser, 2 edits the name (52, OK and cancel), 3 sets notifications (53, close
		// only), 4 picks the language (54, close only) and 5 sets sound (55, OK and cancel).
		if (menu_switchcount == 50) {
			if (number == 1) {
				Application.OpenURL ("http://www.studio.example/");
			}
			if (number == 2) {
					
				GameObject M_set_text = setting_setup.transform.Find ("Text").gameObject;
				M_set_text.GetComponent<Text> ().text = "名前の変更";
				setting_setup.SetActive (true);
				menu_switchcount = 52;
				GameObject iM = InputField.transform.Find ("Text").gameObject;
				InputField.GetComponent<InputField>().text = player_name;
				InputField.SetActive (true);
				GameObject ss_i = setting_setup.transform.Find ("setting_ok").gameObject;
					ss_i.SetActive (true);
					GameObject ss_i_C = setting_setup.transform.Find ("setting_close").gameObject;
					ss_i_C.SetActive (false);
				GameObject ss_i_b = setting_setup.transform.Find ("setting_cancel").gameObject;
				ss_i_b.SetActive (true);
			}
			if (number == 3) {
				setting_setup.SetActive (true);
				GameObject M_set_text = setting_setup.transform.Find ("Text").gameObject;
				M_set_text.GetComponent<Text> ().text = "通知";
				menu_switchcount = 53;
				info_set.SetActive (true);
				InputField.SetActive (false);
				GameObject ss_i = setting_setup.transform.Find ("setting_ok").gameObject;
				ss_i.SetActive (false);
				GameObject ss_i_C = setting_setup.transform.Find ("setting_close").gameObject;
				ss_i_C.SetActive (true);
				GameObject ss_i_b = setting_setup.transform.Find ("setting_cancel").gameObject;
				ss_i_b.SetActive (false);

			}
			if (number == 4) {
				setting_setup.SetActive (true);
				GameObject M_set_text = setting_setup.transform.Find ("Text").gameObject;
				M_set_text.GetComponent<Text> ().text = "言語選択";
				menu_switchcount = 54;
				lang_set.SetActive (true);
				InputField.SetActive (false);
				GameObject ss_i = setting_setup.transform.Find ("setting_ok").gameObject;
				ss_i.SetActive (false);
				GameObject ss_i_C = setting_setup.transform.Find ("setting_close").gameObject;
				ss_i_C.SetActive (true);
				GameObject ss_i_b = setting_setup.transform.Find ("setting_cancel").gameObject;
				ss_i_b.SetActive (false);
			}
			if (number == 5) {
				setting_setup.SetActive (true);
				GameObject M_set_text = setting_setup.transform.Find ("Text").gameObject;
				M_set_text.GetComponent<Text> ().text = "効果音＆ＢＧＭ";
				menu_switchcount = 55;
				InputField.SetActive (false);
				GameObject ss_i = setting_setup.transform.Find ("setting_ok").gameObject;
				ss_i.SetActive (true);
					GameObject ss_i_C = setting_setup.transform.Find ("setting_close").gameObject;
					ss_i_C.SetActive (false);
					GameObject ss_i_b = setting_setup.transform.Find ("setting_cancel").gameObject;
					ss_i_b.SetActive (true);
			}
		}
	}

	public void info_select_chenge(int selects){
		// 1 turns notifications on and 2 turns them off. The chosen button stays white, the other
		// turns gray, and info_switch records the choice.
		GameObject ax = info_set.transform.Find ("on").gameObject;
		GameObject bx = info_set.transform.Find ("off").gameObject;
		if (selects == 1) {
			ColorBlock cb_onw = ax.GetComponent<Button> ().colors;
			cb_onw.normalColor = new Color (1, 1, 1);
			ax.GetComponent<Button> ().colors = cb_onw;
			ColorBlock cb_offw =bx.GetComponent<Button> ().colors;
			cb_offw.normalColor = new Color (0.7294118f, 0.7294118f, 0.7294118f);
			bx.GetComponent<Button> ().colors = cb_offw;
			info_switch = true;
		}
		if (selects == 2) {
			ColorBlock cb_onw = ax.GetComponent<Button> ().colors;
			cb_onw.normalColor = new Color (0.7294118f, 0.7294118f, 0.7294118f);
			ax.GetComponent<Button> ().colors = cb_onw;
			ColorBlock cb_offw =  bx.GetComponent<Button> ().colors;
			cb_offw.normalColor = new Color (1, 1, 1);
			bx.GetComponent<Button> ().colors = cb_offw;
			info_switch = false;
		}
	}

	public void setting_setOK(){
		// Only the name dialog (state 52) is applied. The name is read from the InputField's Text
		// child, stored in the static player_name and shown, and the state saved when the settings
		// opened is restored.
		if (menu_switchcount == 52) {
			if (back_menuswichs == 4) {
				paiticle_e.gameObject.SetActive (true);
			}
				GameObject IVF = InputField.transform.Find ("Text").gameObject;
				player_name = IVF.GetComponent<Text>().text;
				menu_switchcount = back_menuswichs;
			setting_bar.SetActive (false);
			setting_setup.SetActive (false);
			player_setNames.GetComponent<Text> ().text = player_name;
		}
	}

	public void setting_setCancel(){
		// Closes any settings dialog and returns to the settings list in state 50; nothing entered
		// is stored.
		menu_switchcount = 50;
		setting_setup.SetActive (false);
		lang_set.SetActive (false);
		info_set.SetActive (false);
	}

	public void close_notice(){
		// Closes the notice and settings bars and restores the saved state, turning the map
		// particles back on when that state is the map (4).
		if (menu_switchcount == 50) {
			if (back_menuswichs == 4) {
				paiticle_e.gameObject.SetActive (true);
			}
			menu_switchcount = back_menuswichs;
			notice_bar.SetActive (false);
			setting_bar.SetActive (false);
		}
	}

	public void stage_charaChenge(){
		// Opens the character list from the stage panel. backup_menus keeps the current state so
		// states 11 and 13 return to it, and the list is put in place at -0.125h at once, without
		// the slide of state 9.
		backup_menus = menu_switchcount;
		menu_switchcount = 10;
		Pchecks = 0;
		moveTime = 0;

		menber_select.SetActive (true);
		menber_back.SetActive (true);
		menber_eladorated.SetActive (false);
		chara_elaborated.SetActive (false);

		listC_data.SetActive (false);

		float set_cha_w = 0.50555557f * w;
		float set_cha_h = set_cha_w / 546f * 572f;
		listC_data.transform.localPosition = new Vector3 (0, h + set_cha_h, 0);

		int chrid = 1;
		for (int Pan = 0; Pan < 4; Pan++) {
			for (int set_X = 0; set_X < 5; set_X++) {
				chara_IconObj [chrid].SetActive (true);
				GameObject cicon = chara_IconObj [chrid].transform.Find ("Image").gameObject;
				cicon.SetActive (false);
				if (player_chara_id == chrid) {
					cicon.SetActive (true);
				}

				chrid++;
			}
		}
		menber_select.transform.localPosition = new Vector3(0,(h*0.875f)-h, 0);
	}
	//----------------------------------------------------------------------------------------------
	//////////////////////////////////////指の判断///////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////////////////////////////
	private void touch_scout_Event(){
		// While the button is held, currentTapPoint follows the pointer and tapPoint keeps the
		// press start, taken when tap_time is 0. From the second frame of a press swipe_on is set,
		// which scout_setup uses. tap_time adds seconds and is cleared on release.
		int num = Input.touches.Count(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
		if (Input.GetMouseButton (0)) {
			currentTapPoint = Input.mousePosition;
			if (tap_time == 0) {
				tapPoint = Input.mousePosition;
				Ray ray = Main_Camera.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit = new RaycastHit();

				if (Physics.Raycast (ray, out hit, distance)) {
					
				} else {
					
				}
			}
			now_mag = currentTapPoint - tapPoint;
			float mag_x = 0;
			float mag_y = 0;

			if (w / 2 > currentTapPoint.x) {
				mag_x = -w/2+currentTapPoint.x;
			} else if (w / 2 <= currentTapPoint.x) {
				mag_x = currentTapPoint.x - w/2;
			}
			if (h / 2 > currentTapPoint.y) {
				mag_y = currentTapPoint.y - h/2;
			} else if (h / 2 <= currentTapPoint.y) {
				mag_y = -h/2+currentTapPoint.y;
			}

			if (tap_time > 0) {
				swipe_on = true;
			}

			tap_time += Time.deltaTime;

		}
		if (Input.GetMouseButtonUp (0)) {
			swipe_move = false;
			tap_time = 0;
		}
	}
	private void touch_skip_Event(){
		// Acts once per press, on its first frame, because tap_time here counts frames and only 0
		// passes the test. In state 110 it acts only after frame 150, then 111 leads to 112, and
		// in 120 it closes the notice and goes idle.
		int num = Input.touches.Count(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
		if (Input.GetMouseButton (0)) {

			if (tap_time == 0) {
				if (menu_switchcount == 110) {
					if (moveTime > 150) {
						moveTime = 0;
						menu_switchcount = 111;
					}
				} else if (menu_switchcount == 111) {
					moveTime = 0;
					menu_switchcount = 112;
				} else if (menu_switchcount == 120) {
					notice_bar.SetActive (false);
					login_bar.SetActive (false);
					menu_switchcount = 2;
				}
			}
			tap_time++;
		}

		if (Input.GetMouseButtonUp (0)) {
			tap_time = 0;

		}
	}
	private void touch_swipe_Event(){
		// Map input for state 4. A press records what it hit, movement decides between a tap and a
		// swipe, and the release either opens a stage panel or leaves the map.
		int num = Input.touches.Count(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
		if (Input.GetMouseButton (0)) {
			currentTapPoint = Input.mousePosition;
			// At press start, a raycast records what was hit: the back button gives -1 and
			// stage_num_N gives N.
			if (tap_time == 0) {
				tap_X = 0;
				tap_Y = 0;
				tapPoint = Input.mousePosition;
				Ray ray = Main_Camera.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit = new RaycastHit();

				if (Physics.Raycast (ray, out hit, distance)) {
					setOb = hit.collider.gameObject;
					string select_pane = hit.collider.gameObject.name;
					if (select_pane.StartsWith ("stage_map")) {
							
					}
					if (select_pane.StartsWith ("stage_backbutton")) {
						tap_stage_num = -1;
					}
					if (select_pane.StartsWith ("stage_num_")) {
						tap_stage_num = int.Parse (select_pane.Replace ("stage_num_", System.String.Empty));
					}
				}
			}

			// A swipe is marked once the pointer has moved more than 10 pixels on either axis
			// after the first frame; mag_x and mag_y hold absolute distances.
			if (menu_switchcount == 4) {
				now_mag = currentTapPoint - tapPoint;
				float mag_x = 0;
				float mag_y = 0;
				if (tapPoint.x > currentTapPoint.x) {
					mag_x = tapPoint.x - currentTapPoint.x;
				} else if (tapPoint.x <= currentTapPoint.x) {
					mag_x = currentTapPoint.x - tapPoint.x;
				}
				if (tapPoint.y > currentTapPoint.y) {
					mag_y = tapPoint.y - currentTapPoint.y;
				} else if (tapPoint.y <= currentTapPoint.y) {
					mag_y = currentTapPoint.y - tapPoint.y;
				}
				if (tap_time > 0) {
					if (mag_x > 10 || mag_y > 10 || mag_x < -10 || mag_y < -10) {
						swipe_on = true;
						swipe_move = true;
					}
				}
			}

			tap_time += Time.deltaTime;

		}
		if (Input.GetMouseButtonUp (0)) {
			// A release without a swipe on an unlocked stage opens that stage's panel. N - 1 <
			// stage_clear_situation + 1 means N is at most one past the cleared stage, so 1 to 31
			// with 30 cleared.
			if (tap_stage_num > 0 && swipe_move == false) {
				if (stage_clear_situation + 1 > tap_stage_num - 1) {
					stage_select_menu.SetActive (true);

					GameObject ssm_stage_name = stage_select_menu.transform.Find ("stage_name").gameObject;

					int digits = start.Digit (tap_stage_num);


					var num_l = tap_stage_num;
					var Digit = new int[12];

					// Splits the stage number into decimal digits, ones first, using the count
					// returned by start.Digit.
					for (var i = 0; i < digits; i++) {
						Digit [i] = num_l % 10;
						num_l /= 10;
					}

					float stage_name_w = w * 0.28f;
					float stage_name_h = stage_name_w / 316f * 102f;
					float stage_name_move = stage_name_w * 0.475f;
					float stage_num_w = stage_name_w / 334f * 102f;


					// Digit slots are filled from num_4 down to num_1, each used only when the
					// number has that many digits, so the highest digit goes first and leftmost:
					// 27 puts 2 in num_2 and 7 in num_1. The name is then shifted left by one
					// digit width for each extra digit.
					for (int num_ = 3; num_ > -1; num_--) {
						int nlu_ = num_ + 1;
						GameObject ssm_stage_num = ssm_stage_name.transform.Find ("num_" + nlu_).gameObject;
						if (digits > num_) {
							stage_name_move = stage_name_move + stage_num_w / 94 * 65 / 2;
							ssm_stage_num.transform.localPosition = new Vector3 (stage_name_move, 0, 0);
							ssm_stage_num.GetComponent<Image> ().sprite = num_images_s [Digit [num_]];
							ssm_stage_num.SetActive (true);
							stage_name_move = stage_name_move + stage_num_w / 94 * 65 / 2;
						} else {
							ssm_stage_num.SetActive (false);
						}
					}

					ssm_stage_name.transform.localPosition = new Vector3 ( - (stage_num_w /94 *78 *(digits-1)), ssm_stage_name.transform.localPosition.y, 0);


					GameObject cs_charaSelect = stage_select_menu.transform.Find ("stage_charaSelect").gameObject;
					GameObject cs_charaAttri = cs_charaSelect.transform.Find ("charaIcon_back").gameObject;
					if (detabase_charaA [player_chara_id] == 1) {
						cs_charaAttri.GetComponent<Image> ().color = new Color (1, 0, 0);
					}
					if (detabase_charaA [player_chara_id] == 2) {
						cs_charaAttri.GetComponent<Image> ().color = new Color (0, 1, 0);
					}
					if (detabase_charaA [player_chara_id] == 3) {
						cs_charaAttri.GetComponent<Image> ().color = new Color (1, 1, 0);
					}
					if (detabase_charaA [player_chara_id] == 4) {
						cs_charaAttri.GetComponent<Image> ().color = new Color (0.4509804f, 0, 1);
					}
					if (detabase_charaA [player_chara_id] == 5) {
						cs_charaAttri.GetComponent<Image> ().color = new Color (0, 0, 1);
					}

					/////////////////////////
					GameObject cs_charaName = cs_charaSelect.transform.Find ("Text").gameObject;
					cs_charaName.GetComponent<Text>().text = database_charaN[player_chara_id];
					/////////////////////////

					string[] cs = stage_data [tap_stage_num].Split (new[] {
						','
					});


					GameObject cs_charaSkill = cs_charaSelect.transform.Find ("chara_skill").gameObject;
					cs_charaSkill.GetComponent<Text>().text = database_charaE[player_chara_id];

					GameObject cs_charaAttribute = cs_charaSelect.transform.Find ("chara_attribute").gameObject;
					if (detabase_charaA [player_chara_id] == 1) {
						cs_charaAttribute.GetComponent<Image> ().sprite = attribute_image1;
					}
					if (detabase_charaA [player_chara_id] == 2) {
						cs_charaAttribute.GetComponent<Image> ().sprite = attribute_image2;
					}
					if (detabase_charaA [player_chara_id] == 3) {
						cs_charaAttribute.GetComponent<Image> ().sprite = attribute_image3;
					}
					if (detabase_charaA [player_chara_id] == 4) {
						cs_charaAttribute.GetComponent<Image> ().sprite = attribute_image4;
					}
					if (detabase_charaA [player_chara_id] == 5) {
						cs_charaAttribute.GetComponent<Image> ().sprite = attribute_image5;
					}

					GameObject cs_charaUnique =cs_charaSelect.transform.Find ("chara_unique").gameObject;
					cs_charaUnique.GetComponent<Text>().text = database_charaU[player_chara_id];

					GameObject cs_charaSkillLV = cs_charaSelect.transform.Find ("chara_skill_lv").gameObject;

					// Reads status row player_chara_id - 1; field 3 is the skill-level digit, from
					// 0 to 9.
					string[] csv_str = chara_database_status[player_chara_id-1].Split(new char[]{ ',' });
					Debug.Log("test"+chara_database_status[player_chara_id-1]);
					Debug.Log("test"+player_chara_id);
					int inX_skill =  int.Parse(csv_str[3]);
					cs_charaSkillLV.GetComponent<Image>().sprite = num_images_s[inX_skill];


					// Stage CSV fields 4, 6 and 8 are target types, where 0 means none, and fields
					// 5, 7 and 9 hold their values as a@b. For type 1, a picks a tareget1 sprite;
					// type 2 always uses the first tareget2 sprite; b is shown as the count.
					int target_num =  0;
					if(int.Parse(cs[4])>0){
						target_num++;
					}
					if(int.Parse(cs[6])>0){
						target_num++;
					}
					if(int.Parse(cs[8])>0){
						target_num++;
					}


					float target_size_W = w*0.8f;
					float target_size_H = h*0.4f;
					float target_w = w*0.15f;
					int target_font_S = (int)(target_size_W * 0.08f);

					float target_pos_X = -(target_size_W / 2)+(target_w/2);
					// Layout: one target is centered and two start at -2 target widths. With
					// three, two sit on the first row and the third is centered on a row 1.2
					// widths lower.
					if(target_num == 1){
						target_pos_X = -(target_w/2);
					}
					if(target_num == 2){
						target_pos_X = -(target_w+target_w);
					}
					if (target_num == 3) {
						target_pos_X = -(target_size_W / 2)+(target_w/2);
					}


					float target_pos_Y = target_size_H*0.4f;

					if (target_num == 3) {
						target_pos_Y = target_pos_Y + target_w*0.5f;
					}

					for(var tan =0; tan < target_num ;tan++){
						int tnlu_ = tan + 1;
						int set_tp = 4+(tan*2);
						if (tan == 2) {
							if (target_num == 3) {
								target_pos_X = -(target_w/2);
							}
							if (target_num == 4) {
							}
							target_pos_Y = target_pos_Y - (target_w + target_w*0.2f);
						} 
						GameObject target_img = stage_select_menu.transform.Find ("target_"+tnlu_).gameObject;
						target_img.SetActive (true);
						target_img.GetComponent<RectTransform> ().sizeDelta = new Vector2 (target_w, target_w);
						/// 
						if (cs [set_tp] == "1") {
							string[] cs_cs = cs [set_tp + 1].Split (new[] {
								'@'
							});
							int set_chara_num = int.Parse (cs_cs [0]);
							target_img.GetComponent<Image> ().sprite = tareget1_images [set_chara_num];
						}
						if (cs [set_tp] == "2") {
							target_img.GetComponent<Image> ().sprite = tareget2_images [0];
						} 
						target_img.transform.localPosition = new Vector3 (target_pos_X, target_pos_Y, 0);


						GameObject target_text = stage_select_menu.transform.Find ("taget_text"+tnlu_).gameObject;
						target_text.SetActive (true);
						target_text.GetComponent<RectTransform> ().sizeDelta = new Vector2 (target_font_S*5, target_w);
						target_text.transform.localPosition = new Vector3 (target_img.transform.localPosition.x+(target_size_W*0.01f)+(target_w/2)+(target_font_S*5/2), target_pos_Y, 0);
						target_text.GetComponent<Text> ().fontSize = target_font_S;
						target_pos_X+=(target_w/2)+(target_size_W*0.05f)+(target_font_S*5);
						string[] cs_count = cs [set_tp + 1].Split (new[] {
							'@'
						});
						int chara_num_end = int.Parse (cs_count [1]);
						target_text.GetComponent<Text> ().text = chara_num_end+"個";
					}
					// Hides the unused slots from target_num + 1 to 3, for example slots 2 and 3
					// when there is one target.
					for (var tan = target_num+1; tan < 4; tan++) {
						int tnlu_ = tan;
						GameObject target_img = stage_select_menu.transform.Find ("target_"+tnlu_).gameObject;
						target_img.SetActive (false);
						GameObject target_text = stage_select_menu.transform.Find ("taget_text"+tnlu_).gameObject;
						target_text.SetActive (false);
					}

					// Setting stage_select_num stops the map turning in state 4 until menu_button
					// 6 clears it.
					stage_selet_aPalne.SetActive (true);

					paiticle_e.gameObject.SetActive (false);
					stage_select_num =  tap_stage_num;
					menu_switchcount = 4;
				}else if(stage_clear_situation + 2 == tap_stage_num){
				}
			} else if (tap_stage_num == -1 && swipe_move == false) {
				menu_switchcount = 6;
				moveTime = -1;
			}

			// Every release clears the pending tap and the swipe.
			tap_stage_num = 0;
			swipe_move = false;

			tap_time = 0;
		}
	}

	private void scout_setup(){
		// tapPoint is reset to the pointer each frame, so scout_d is the drag length since the
		// last frame. The gear turns clockwise by 0.4 degree per pixel (a 50-pixel frame turns 20
		// degrees) until 180 degrees in all; it then snaps to 180 and sets moveTime to 2 to start
		// the reveal.
		if (swipe_on) {
			Vector3 now_mags = now_mag - scout_pos;
			scout_pos = now_mag;
			Vector3 mag = currentTapPoint - tapPoint;

			float scout_d = Mathf.Sqrt((currentTapPoint.x - tapPoint.x)*(currentTapPoint.x - tapPoint.x)+(currentTapPoint.y - tapPoint.y)*(currentTapPoint.y - tapPoint.y));
			if (swipe_scoutD < 180) {
				tapPoint = currentTapPoint;
				rotation_speed = scout_d * 0.4f;
				////////////////
				if (tap_time > 0) {
					swipe_move = true;
				}
				swipe_scoutD += scout_d * 0.4f;
				scout_gear.transform.Rotate(new Vector3(0,0,1),-scout_d*0.4f);
			}
			if (swipe_scoutD >= 180) {
				moveTime = 2;
				swipe_scoutD = 180;
				scout_gear.transform.rotation = Quaternion.Euler(0,0,180);
				swipe_on = false;

			}

		}
	}

	private void mag_setup(){
		// During a drag, mag keeps the last now_mag that differs by at least 2 pixels vertically.
		// The map turns mag.y/100 degrees a frame while tapPoint moves mag.y/10 toward the
		// pointer, so mag.y = 50 turns 0.5 degrees. Up drags raise swipe_difference toward 303,
		// down drags lower it toward 0, and the stage numbers and the token are counter-turned to
		// stay upright.
		if (swipe_on) {
			Vector3 now_mags = now_mag - mag;
			if (now_mags.y >= 2.0f) {
				mag = now_mag;
			}
			if (now_mags.y <= -2.0f) {
				mag = now_mag;
			}
			Vector3 mags = currentTapPoint - tapPoint;
			if (mags.y > 1f ){
				if (swipe_difference < 303) {
					tapPoint += new Vector3 (0, mag.y / 10, 0);
					rotation_speed = mag.y / 10 * 0.1f;
					// rotation_set is the per-frame decay factor for the glide after release,
					// chosen from the drag speed.
					if (rotation_speed > 2) {
						rotation_set = 0.75f;
					} else {
						rotation_set = 0.25f;
					}
					if (tap_time > 0) {
						swipe_move = true;
					}

					// moderation allows 20 frames of glide after the drag ends.
					moderation = 20;
					swipe_difference += mag.y / 10 * 0.1f;
					stage_map.transform.Rotate (new Vector3 (0, 0, 1), mag.y / 10 * 0.1f);

					for (var mpn = 1; mpn < 41; mpn++) {
						GameObject stage_obj = stage_map.transform.Find ("stage_num_" + mpn).gameObject;
						stage_obj.transform.Rotate (new Vector3 (0, 0, 1), mag.y / 10 * 0.1f * -1);
					}

					stage_chara_data.transform.Rotate (new Vector3 (0, 0, 1), mag.y / 10 * 0.1f * -1);
				}
				// Reaching either limit snaps the map to a fixed angle (-142.449 at 303, the rest
				// angle at 0) and ends the drag.
				if(swipe_difference >= 303) {
					swipe_difference = 303;
					stage_map.transform.rotation = Quaternion.Euler (0, 0, -142.449f);

					for (var mpn = 1; mpn < 41; mpn++) {
						GameObject stage_obj = stage_map.transform.Find ("stage_num_" + mpn).gameObject;
						stage_obj.transform.rotation = Quaternion.Euler (0, 0, 0);
					}
					stage_chara_data.transform.rotation = Quaternion.Euler (0, 0, 0);
					swipe_on = false;
				}
			} else if (mags.y < -1f ){
				if (swipe_difference > 0) {
					tapPoint += new Vector3 (0, mag.y / 10, 0);

					rotation_speed = mag.y / 10 *0.1f;
					if (rotation_speed > -2) {
						rotation_set = 0.75f;
					} else {
						rotation_set = 0.25f;
					}
					if (tap_time > 0) {
						swipe_move = true;
					}
					moderation = 20;
					swipe_difference += mag.y / 10 * 0.1f;
					stage_map.transform.Rotate (new Vector3 (0, 0, 1), mag.y / 10 * 0.1f);

					for (var mpn = 1; mpn < 41; mpn++) {
						GameObject stage_obj = stage_map.transform.Find ("stage_num_" + mpn).gameObject;
						stage_obj.transform.Rotate (new Vector3 (0, 0, 1), mag.y / 10 * 0.1f * -1);
					}
					stage_chara_data.transform.Rotate (new Vector3 (0, 0, 1),mag.y / 10 * 0.1f*-1);

				}
				if(swipe_difference <= 0) {
					swipe_difference = 0.0f;
					stage_map.transform.rotation = Quaternion.Euler (0, 0, -85.96301f);

					for (var mpn = 1; mpn < 41; mpn++) {
						GameObject stage_obj = stage_map.transform.Find ("stage_num_" + mpn).gameObject;
						stage_obj.transform.rotation = Quaternion.Euler (0, 0, 0);
					}
					stage_chara_data.transform.rotation = Quaternion.Euler (0, 0, 0);
					swipe_on = false;
				}
			} else {
				// A vertical movement within 1 pixel ends the drag.
				swipe_on = false;
			}

		} else {
			// Glide: each frame the speed is multiplied by rotation_set (at 0.75, a speed of 3
			// becomes 2.25, then 1.6875) and applied while swipe_difference is strictly inside 0
			// to 303, with the same clamps as the drag.
			if (moderation > 0) {
				rotation_speed = rotation_speed * rotation_set;
				if (swipe_difference > 0 && swipe_difference < 303) {
					swipe_difference += rotation_speed;
					stage_map.transform.Rotate (new Vector3 (0, 0, 1), rotation_speed);

					for (var mpn = 1; mpn < 41; mpn++) {
						GameObject stage_obj = stage_map.transform.Find ("stage_num_" + mpn).gameObject;
						stage_obj.transform.Rotate (new Vector3 (0, 0, 1), rotation_speed * -1);
					}
					stage_chara_data.transform.Rotate (new Vector3 (0, 0, 1),rotation_speed*-1);
				}

				if (swipe_difference <= 0) {
					swipe_difference = 0.0f;
					stage_map.transform.rotation = Quaternion.Euler (0, 0, -85.96301f);
				} 
				if (swipe_difference >= 303) {
					swipe_difference = 303.0f;
					stage_map.transform.rotation = Quaternion.Euler (0, 0, -142.449f);
				}
				moderation+=-1;

			}
		}
	}
	private void OnBecameInvisible(){
		// Unity calls this when this object's renderer is no longer seen by any camera; the stage
		// token is then hidden.
		stage_chara_data.SetActive (false);
	}

	private void touch_on_Event(){
		//指の本数を数える出力は上
		int num = Input.touches.Count(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
		// Acts on the first frame of a press through a raycast. A Cpanel hit selects that id for
		// the detail view, which state 10 starts from moveTime 0, and loads its picture. select_1
		// confirms the character and goes to state 13; select_2 returns to the grid through state
		// 12.
		if (Input.GetMouseButton (0)) {

			if (tap_time == 0) {
				tapPoint = Input.mousePosition;
				Ray ray = Main_Camera.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit = new RaycastHit();

				if (Physics.Raycast (ray, out hit, distance)) {
					setOb = hit.collider.gameObject;
					string select_pane = hit.collider.gameObject.name;
					if (select_pane.StartsWith ("stage_map")) {

					}
					if (select_pane.StartsWith ("Cpanel")) {
						Pchecks = int.Parse (select_pane.Replace ("Cpanel", System.String.Empty));
						menber_back.SetActive (false);
						menber_select.SetActive (false);
						moveTime = 0;


						string uiu = System.String.Empty;
						if (Pchecks >= 100) {
							uiu = System.String.Empty + Pchecks;
						} else if (Pchecks >= 10) {
							uiu = "0" + Pchecks;
						} else if (Pchecks > 0) {
							uiu = "00" + Pchecks;
						}

						Sprite cicon_check = Resources.Load<Sprite> ("image/chara/chara_" + uiu);
						listC_data.GetComponent<Image> ().sprite = cicon_check;
                        mini_chara.GetComponent<Image> ().sprite = cicon_check;
					}

					if (select_pane.StartsWith ("select_")) {
						int sec = int.Parse (select_pane.Replace ("select_", System.String.Empty));
						if (sec == 1) {
							if (Pchecks > 0) {
								// Only a nonzero Pchecks replaces the current character.
								player_chara_id = Pchecks;
							}
						

							GameObject stageCS = stage_select_menu.transform.Find ("stage_charaSelect").gameObject;
							GameObject cis = stageCS.transform.Find ("charaIcon_select").gameObject;

							string ccs = System.String.Empty;

							if (Pchecks >= 100) {
								ccs = System.String.Empty + Pchecks;
							} else if (Pchecks >= 10) {
								ccs = "0" + Pchecks;
							} else if (Pchecks > 0) {
								ccs = "00" + Pchecks;
							}

							Sprite chara_chs = Resources.Load<Sprite> ("image/chara/chara_" + ccs);
							cis.GetComponent<Image> ().sprite = chara_chs;

							menu_switchcount = 13;
							// moveTime is set to -1 because, when this is called from state 10
							// with a character open, that state's own step and increment still run
							// this frame and leave 0 for state 13.
							moveTime = -1;
						}
						if (sec == 2) {
							menu_switchcount = 12;
							menber_select.SetActive (true);
							moveTime = -1;
						}
					}
				}
			}
			tap_time += Time.deltaTime;
		}
		if (Input.GetMouseButtonUp (0)) {
			tap_time = 0;
		}

	}

	public void load_csv(int num){

		// Maps a table number to a text asset under Resources: 1 stage_data, 2 chara_data, 20
		// chara_status, 3 chara_stetas, 4 skill_data, 5 Lskill_data, 6 chara_data_text, 22
		// select_chara, and any other number CSV/sample. It then reads the asset line by line, so
		// the asset must exist.
		csvName  = "CSV/sample";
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
		if (num == 22) {
			csvName = "CSV/select_chara";

		}
		TextAsset csv = Resources.Load(csvName) as TextAsset;
		StringReader reader = new StringReader(csv.text);

		int lan = 0;
		while (reader.Peek() > -1)
		{
			String line = reader.ReadLine();

			// Tables 1, 2, 20 and 6 store their lines in fixed arrays of 41 or 21 slots; tables 3,
			// 4 and 5 and any other number are read without storing anything.
			if (num == 1) {
				stage_data [lan+1] = line;
			}

			if (num == 2) {
				chara_database[lan] = line;
			}
			if (num == 20) {
				chara_database_status[lan] = line;
			}
			if (num == 3) {
				
			}
			if (num == 4) {

			}
			if (num == 5) {

			}
			if (num == 6) {
				chara_Text[lan] = line;
				chara_list_max = chara_list_max + 1;
			}
			if (num == 22) {
				string[] Text_csvS = line.Split (new[] {
					','
				});
				// Every line overwrites player_chara_id, so the first field of the last line wins.
				player_chara_id = int.Parse (Text_csvS [0]);
			}

			if (line != null && lan == 0) {

			}
			lan++;
		}

		// Cleared only after the whole file has been read; state 30 waits on this flag.
		load_dataflag = false;
	}


	private void setCoin_check(){
		// Splits player_coin into decimal digits, ones first, and shows digit i in num_(i+1), so
		// 200000 shows 2 in num_6 and zeros in the other five. Slots beyond the digit count are
		// hidden, and with only six slots only the six lowest digits can appear.
		int digits = start.Digit (player_coin);
		var num_l = player_coin;
		var Digit = new int[12];

		for (var i = 0; i < digits; i++) {
			Digit [i] = num_l % 10;
			num_l /= 10;
		}

		for (var cois = 0; cois < 6; cois++) {
			GameObject C_num = set_coin.transform.Find ("num_"+(cois+1)).gameObject;
			if (cois < digits) {
				C_num.SetActive (true);
				C_num.GetComponent<Image> ().sprite = num_images [Digit [cois]];
			} else {
				C_num.SetActive (false);
			}

		}
	}






}
