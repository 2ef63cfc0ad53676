/*
 * Holds the state of the partial menu MonoBehaviour: fixed-length arrays of scene objects,
 * sprites, strings and numbers, plus scalar counters, flags and text buffers, with no methods of
 * its own. Every array here is allocated at its declared length when the component is created, so
 * reading or writing at or past that length throws IndexOutOfRangeException. Public fields are
 * serialized by Unity, so lengths and contents set in the Inspector replace these initializers,
 * while private fields start from the values written here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;
public partial class menu : MonoBehaviour
{
	
	/// <summary>
	/// Starts as string.Empty rather than null, as do the other text buffers below, so it reads as
	/// an empty string before anything is assigned.
	/// </summary>
	private string rankup_getitem = string.Empty;
	private GameObject[] rankup_item_sets = new GameObject[5];
	
	/// <summary>
	/// These three are public, so an Inspector-set length overrides the 10 given here, and code
	/// that assumes 10 slots should not rely on it.
	/// </summary>
	public GameObject[] mail_main_item = new GameObject[10];
	public GameObject[] mail_oll_item = new GameObject[10];
	public GameObject[] event_oll_item = new GameObject[10];
	
	/// <summary>
	/// Five arrays of 50 slots each, so one index in 0 to 49 is valid in the bar, title, time, open
	/// and button arrays alike.
	/// </summary>
	private GameObject[] mail_listbar = new GameObject[50];
	private GameObject[] mail_listbar_title = new GameObject[50];
	private GameObject[] mail_listbar_time = new GameObject[50];
	private GameObject[] mail_listbar_open = new GameObject[50];
	private GameObject[] mail_button = new GameObject[50];
	
	/// <summary>
	/// Three parallel float arrays of 10, the same length as the initializers of the mail item
	/// arrays above.
	/// </summary>
	private float[] mail_item_moveX = new float[10];
	private float[] mail_item_moveY = new float[10];
	private float[] mail_item_movetime = new float[10];
	
	private string player_mail_list = string.Empty;
	
	private string mail_getDatas = string.Empty;
	private string mail_listData = string.Empty;
	
	private string mail_itemData = string.Empty;
	private string mail_mainData = string.Empty;
	
	private string event_itemData = string.Empty;
	
	
	private string new_day_first = "0";
	private string mail_day_first = "0";
	
	private GameObject[] event_stage_tnum = new GameObject[8];
	private int event_ends = 1;
	
	private string player_event_data = string.Empty;
	
	
	private int ranking_backnum = 9;
	private int ranking_moves = 9;
	
	private GameObject[] event_day_box = new GameObject[40];
	
	/// <summary>
	/// Private Sprite arrays are not serialized, so every slot is null until code fills it.
	/// </summary>
	private Sprite[] attribute_box = new Sprite[10];
	
	/// <summary>
	/// Six slots, matching the six login_b_items declared below.
	/// </summary>
	private int[] login_outrandum = new int[6];
	
	/// <summary>
	/// Public and serialized, so the Inspector decides the final length and contents of these two
	/// arrays.
	/// </summary>
	public GameObject[] login_b_items = new GameObject[6];
	public Sprite[] login_item_img = new Sprite[11];
	
	
	private GameObject[] item_setIcon = new GameObject[20];
	
	private GameObject[] scout_charas = new GameObject[100];
	private GameObject[] new_setlist = new GameObject[30];
	
	public Sprite[] stage_item_img = new Sprite[10];
	private Sprite[] hakase_head_img = new Sprite[10];
	
	private Sprite[] tareget1_test_images = new Sprite[20];
	private Sprite[] tareget1_images = new Sprite[20];
	private Sprite[] tareget2_images = new Sprite[8];
	private Sprite[] tareget3_images = new Sprite[8];
	private Sprite[] tareget4_images = new Sprite[20];
	
	public Sprite[] round_image = new Sprite[6];
	
	public Sprite[] num_images = new Sprite[10];
	/// <summary>
	/// This digit-sprite array has 11 slots, while the other digit arrays have 10.
	/// </summary>
	public Sprite[] num_images_s = new Sprite[11];
	public Sprite[] num_images_cn = new Sprite[10];
	public Sprite[] b_num_images = new Sprite[10];
	
	private bool degree_flags = true;
	
	private GameObject[] degree_setbutton = new GameObject[100];
	private GameObject[] degree_setbar = new GameObject[100];
	private GameObject[] degree_settext = new GameObject[100];
	
	/// <summary>
	/// Ten parallel arrays of 61 slots each, so an index from 0 to 60 is valid in every one of
	/// them.
	/// </summary>
	private GameObject[] event_end_ranks = new GameObject[61];
	private GameObject[] _ranks_score = new GameObject[61];
	private GameObject[] _ranks_name = new GameObject[61];
	private GameObject[] _ranks_rank = new GameObject[61];
	private GameObject[] _ranks_rank_img = new GameObject[61];
	private GameObject[] _ranks_icon = new GameObject[61];
	private GameObject[] _ranks_degree = new GameObject[61];
	private GameObject[] _ranks_title = new GameObject[61];
	private GameObject[] _ranks_degree_text = new GameObject[61];
	private GameObject[] _ranks_title_text = new GameObject[61];
	
	private GameObject[] sp_panel = new GameObject[5];
	private GameObject[] sp_panel_text = new GameObject[5];
	
	public Sprite[] skill_icons = new Sprite[18];
	
	/// <summary>
	/// Four public arrays of 8 slots, serialized by Unity like the other public fields.
	/// </summary>
	public GameObject[] shop_itemBar = new GameObject[8];
	public GameObject[] shop_itemBarImg = new GameObject[8];
	public GameObject[] shop_itemBar2 = new GameObject[8];
	public GameObject[] shop_itemBar2Img = new GameObject[8];
	
	/// <summary>
	/// 41 slots, the same length as the other per-character and per-stage arrays and equal to
	/// chara_menber_max.
	/// </summary>
	private string[] set_stage_data = new string[41];
	/// <summary>
	/// 500 slots, the same length as charaList_box, player_charaList, chara_numbar_list and
	/// chara_limit_data.
	/// </summary>
	private string[] oll_chara_database = new string[500];
	private string[] chara_database = new string[41];
	private int[] rk_obj_box = new int[10];
	private int[] rk_moves_box = new int[10];
	private int[] rk_anime_box = new int[10];
	private int[] rk_event_box = new int[10];
	
	private string[] eventhakase_serihu = new string[10];
	
	private int h_speak_select = 3;
	
	private string[] chara_Text = new string[41];
	
	public GameObject[] chara_IconObj = new GameObject[25];
	
	private GameObject[] list_data = new GameObject[50];
	
	private GameObject[] pb_list_data = new GameObject[50];
	
	public GameObject[] scout_icon = new GameObject[11];
	
	private string main_id = string.Empty;
	//--------------------
	//キャラクター本体のデータベース//<-----------------
	//キャラ名
	private string[] database_charaN = new string[41];
	
	//ガチャ用レアリティ
	private string[] database_charaE = new string[41];
	
	//エレメンツ
	private int[] detabase_charaA = new int[41];
	
	//レアリティ
	private string[] database_charaR = new string[41];
	
	//能力評価
	private string[] database_charaU = new string[41];
	
	//LO初期値
	private int[] database_charaLO = new int[41];
	
	/// <summary>
	/// Ten strings, each null until assigned, since only string scalars here are initialized to
	/// string.Empty.
	/// </summary>
	private string[] event_datas = new string[10];
	
	
	private bool scratch_flag = true;
    
    
	//ギアスの差分情報
	public float distance = 100f;
    
    
	private string setup_data = string.Empty;
    
	private float gia_rotate_speed = 0.1f;
	
	/// <summary>
	/// Eleven slots, one more than most of the 10-slot arrays in this class.
	/// </summary>
	private string[] current_condition = new string[11];
	
	private string[] scout_get = new string[41];
	
	private int load_data_count = 1;
	
	/// <summary>
	/// Both arrays have 41 slots, matching scout_get, so one index works across all three.
	/// </summary>
	private float[] scout_moveX = new float[41];
	private float[] scout_moveY = new float[41];
    
    
	private int protection_gia = 800;
	
	private float[] setenmpt_ragian = new float[10];
	
	private int[] charaList_box = new int[500];
	
	/// <summary>
	/// A new bool array holds false in every slot until set.
	/// </summary>
	private bool[] player_charaList = new bool[500];
	private int[] chara_numbar_list = new int[500];
	private int[] chara_limit_data = new int[500];
	/// <summary>
	/// Set to 41, equal to the length of the 41-slot arrays, not to the 500-slot character arrays.
	/// </summary>
	private int chara_menber_max = 41;
	
	private int chara_flic_count = 1;
	private int chara_pics_type = 1;
	private int chara_select_type = 1;
	private string narutomi_text = string.Empty;
	
	private int speak_type = 1;
	private int speak_select = 1;
	
	
	private string[] stage_name_data = new string[41];
	private string[] stage_requirement_data = new string[41];
	private string[] stage_player_box = new string[41];
	private string[] stage_item_box = new string[41];
	//------------------------------------------------
	
	private int[] event_item_box = new int[41];
	
	private string rankup_clear_situation = string.Empty;
	private string rankup_challenge_right = string.Empty;
	
	/// <summary>
	/// The integer literal 1 converts to 1f.
	/// </summary>
	private float alpha_time = 1;
	private bool door_anima = true;
	
    private int back_menuswichs = 2;
	
	/// <summary>
	/// Empty until assigned.
	/// </summary>
	private string getlife_set = string.Empty;
	
    
    private bool player_start = true;
	//-------------------------------------------
	//アイテムを使用できる流れとは
	private int item_select_check = 1;
	//-------------------------------------------
	private string stage_data_names = "sname";
    
    
	//タイムアウトの期間
	private float timeoutsec = 10f;
	
}
