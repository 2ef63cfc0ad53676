/*
 * Declares the shared state of a Unity MonoBehaviour puzzle component: scalar settings, sprite,
 * object and sound arrays, and many fixed-size arrays of per-slot and per-cell data, particle
 * handles, timers and strings. No logic runs here; every value comes from a field initializer when
 * the component is created, and every method of the class reads and writes these fields. Most
 * arrays take one of two shapes: a flat array of MAIN_PANEL slots, or a two-dimensional grid of 10
 * by 10 or MAX_X by MAX_Y. Many groups are parallel arrays of equal length, so one index reaches
 * matching entries in each. Instance field initializers may use only constants or static members,
 * so MAIN_PANEL, MAX_X and MAX_Y must be one of those.
 */
using UnityEngine;
using UnityEngine.UI;  // 必ず入れてください！

public partial class puzzle_main : MonoBehaviour {

	/// <summary>
	/// These are instance fields, not constants, so each component carries its own copy and the
	/// values can change at runtime. MAX_SPEED starts at 12 and SPEED_UP at 9.
	/// </summary>
	private float MAX_SPEED = 12f;
	private float SPEED_UP  = 9f;
	//初速度
	private float FLICK_MAX_SPEED = 12f;
	/// <summary>
	/// Holds the same 12 and 9 as MAX_SPEED and SPEED_UP, but in separate fields, so changing the
	/// flick pair leaves the other pair untouched.
	/// </summary>
	private float FLICK_SPEED_UP  = 9f;
	//初速度
    //kari
	private int COLOR_MAX = 7;
	/// <summary>
	/// COLOR_SET (6) is one less than COLOR_MAX (7). Both are plain instance ints, so neither can
	/// size an array in a field initializer the way MAIN_PANEL does.
	/// </summary>
	private int COLOR_SET = 6;


	
	/// <summary>
	/// String fields start as string.Empty rather than null, so string members can be used on them
	/// before anything is assigned.
	/// </summary>
	private string postion_data = string.Empty;
	private string degreeS_data = string.Empty;
	/// <summary>
	/// Starts at 1, not the default 0.
	/// </summary>
	private int test_count = 1;

	/// <summary>
	/// Unity does not serialize private fields that lack an attribute, so these 30 slots stay null
	/// until code fills them.
	/// </summary>
	private Sprite[] sp_image_egg = new Sprite[30];
    /// <summary>
    /// event_sp_endp and event_sp_overs both hold 5 slots, so one index addresses matching entries
    /// in each.
    /// </summary>
    private GameObject[] event_sp_endp = new GameObject[5];
    private GameObject[] event_sp_overs = new GameObject[5];

    //背景用取得バー
    public  Sprite[]    coins = new Sprite[5];
    // コンボ音用
    private bool timestamp_check = true;
    //コンボスキル枚数
    public  Sprite[]    skill_icons = new Sprite[18];

	/// <summary>
	/// Unity serializes public arrays, so the length and contents set in the Inspector replace this
	/// initializer. Code reading combo_bgm can rely on Length, not on the 10 written here.
	/// </summary>
	public  AudioSource[]	combo_bgm = new AudioSource[10];
	/// <summary>
	/// Sized by MAIN_PANEL, the same as combo_ontime, so one index reaches both.
	/// </summary>
	private GameObject[]	combo_setdata = new GameObject[MAIN_PANEL];
	private int[]			combo_ontime = new int[MAIN_PANEL];

	/// <summary>
	/// Its 33 slots line up with eb_giapower_time and eb_pos further down, which are also 33 long.
	/// </summary>
	private ParticleSystem[] ErekiBall_giapower = new ParticleSystem[33];
    // 対象ターゲット設定
    public  Text[]      target_text = new Text[3];
    /// <summary>
    /// target_text and target_icon each have 3 entries, the same count as the gametarget and
    /// gameclear arrays, so indexes 0 to 2 are valid in all of them.
    /// </summary>
    public  GameObject[]      target_icon = new GameObject[3];

	/*	オブジェクト	*/
	public	GameObject[] 	get_gia = new GameObject[100];
	/// <summary>
	/// back_giapos, gia_moveTimes and gia_ragian share a length of 10, while get_gia has 100 slots,
	/// so only get_gia indexes 0 to 9 are valid in these three.
	/// </summary>
	private Vector3[] 		back_giapos = new Vector3[10];
	private int[]			gia_moveTimes = new int[10];
	private float[]			gia_ragian = new float[10];
	//背景用取得バー
	public  Sprite[]	invisibl_img = new Sprite[5];
	/// <summary>
	/// Private sprite arrays of 5 and 6 slots begin with every element null.
	/// </summary>
	private Sprite[]	enemy_oll_img = new Sprite[5];
	private Sprite[]	enemyD_oll_img = new Sprite[5];
	private Sprite[]	start_round_img = new Sprite[6];
	//エフェクト
	public	GameObject[]	item_effect = new GameObject[10];
	private GameObject[]	ae_set = new GameObject[3];
	//数字変更スプライト
	public  Sprite[]    num_images = new Sprite[10];
	/// <summary>
	/// st_num_images has 11 slots against num_images' 10. Both are public, so the Inspector decides
	/// their real lengths.
	/// </summary>
	public  Sprite[]    st_num_images = new Sprite[11];

	/*	固定条件	*/
	public  int continue_coin_num = 500;
	/// <summary>
	/// Public ints are serialized, so a value set in the Inspector overrides these defaults of 500
	/// and 5 on a placed component.
	/// </summary>
	public  int life_point_num = 5;

	//宝箱オブジェクト
	public	GameObject[]	takara_obj = new GameObject[15];
	/// <summary>
	/// The takara_ arrays all hold 15 entries, matching the initializer of the public takara_obj,
	/// so one index addresses the object, its position, its animation counters and its item string
	/// together.
	/// </summary>
	private GameObject[]	takara_img = new GameObject[15];
	private GameObject[]	takara_get = new GameObject[15];
	private GameObject[]	takara_effect = new GameObject[15];
	private GameObject[]	takara_text = new GameObject[15];

	//目標額
	//ターゲットスプライト
	private Sprite[]   target_image1 = new Sprite[20];
	/// <summary>
	/// target_image1 to target_image4 are four separate 20-slot arrays, not one two-dimensional
	/// array.
	/// </summary>
	private Sprite[]   target_image2 = new Sprite[20];
	private Sprite[]   target_image3 = new Sprite[20];
	private Sprite[]   target_image4 = new Sprite[20];

	private Vector3 []	takara_pos = new Vector3[15];
	private int[] 		takara_anime_start = new int[15];
	private int[] 		takara_anime_sesshin = new int[15];
	private int[] 		takara_anime_times = new int[15];
	private int[] 		takara_anime_acthion = new int[15];
	/// <summary>
	/// String array elements start null, unlike the scalar string fields set to string.Empty. Each
	/// entry must be assigned before members such as Length are used on it.
	/// </summary>
	private string[] 	takara_getItems = new string[15];

	//背景用画像
	private GameObject[]	backImage_set1 = new GameObject[3];
	private GameObject[]	backImage_set2 = new GameObject[3];
	private GameObject[]	backImage_set3 = new GameObject[3];
	/// <summary>
	/// backImage_set3_pac holds 8 Transforms, while each backImage_set array holds 3 GameObjects.
	/// </summary>
	private Transform[]		backImage_set3_pac = new Transform[8];

	//パネル画像
	private GameObject[]	 _instance = new GameObject[MAIN_PANEL];
	/// <summary>
	/// These MAIN_PANEL-length object arrays start with null in every slot. A slot must be filled
	/// before its GameObject is touched, or a NullReferenceException results.
	/// </summary>
	private GameObject[]	panel_inImage = new GameObject[MAIN_PANEL];
	private GameObject[]	 _bpanel = new GameObject[MAIN_PANEL];
	private GameObject[]	 _bpanel_obj = new GameObject[MAIN_PANEL];
	private GameObject[]	 _bpanel_unit = new GameObject[MAIN_PANEL];
	//新パネル画像
	private GameObject[]	 _eggmons_unit = new GameObject[MAIN_PANEL];
	private GameObject[]	 _del_panel = new GameObject[MAIN_PANEL];
	/// <summary>
	/// _target_panel has 3 slots rather than MAIN_PANEL.
	/// </summary>
	private GameObject[]	_target_panel = new GameObject[3];
	//エフェクト
	private GameObject[]	noiseE_set = new GameObject[MAIN_PANEL];
	private GameObject[]	setWave = new GameObject[MAIN_PANEL];
	private GameObject[]	setBrak = new GameObject[MAIN_PANEL];
	private GameObject[]	setMowing = new GameObject[MAIN_PANEL];
	private GameObject[]	setMowing_sab = new GameObject[MAIN_PANEL];
	public  GameObject[]	bom_white = new GameObject[5];
	/// <summary>
	/// set_sp_bom holds 3 systems, while setFire and setBom are each sized MAIN_PANEL.
	/// </summary>
	private ParticleSystem[]	set_sp_bom = new ParticleSystem[3];
	private ParticleSystem[]	setFire = new ParticleSystem[MAIN_PANEL];
	/// <summary>
	/// setBom is public and so serialized, unlike the private particle arrays around it. Its length
	/// therefore comes from the Inspector and is not necessarily MAIN_PANEL.
	/// </summary>
	public  ParticleSystem[]    setBom = new ParticleSystem[MAIN_PANEL];
	//ダメージエフェクト
	private ParticleSystem[]	hitE_set = new ParticleSystem[MAIN_PANEL];
	private ParticleSystem[]	delE_set = new ParticleSystem[MAIN_PANEL];
	//クロックアップ用エフェクト
	private ParticleSystem[]	uniE_set = new ParticleSystem[MAIN_PANEL];
	private ParticleSystem[]	starE_set = new ParticleSystem[MAIN_PANEL];
	private ParticleSystem[]	warpE_set = new ParticleSystem[MAIN_PANEL];

	private ParticleSystem[]	powrE_set = new ParticleSystem[MAIN_PANEL];
    private ParticleSystem[] shotE_set = new ParticleSystem[MAIN_PANEL];

    //特殊消し用エフェクト
    private ParticleSystem[]	lightHE_set = new ParticleSystem[MAIN_PANEL];
	//暗黒エフェクト
	private ParticleSystem[]	warpunit_set = new ParticleSystem[MAIN_PANEL];
	/// <summary>
	/// Int arrays start with every element 0.
	/// </summary>
	private int[]	warp_time = new int[MAIN_PANEL];
	//100万
	private ParticleSystem[]	hunmerE = new ParticleSystem[10];


    /*	1-7 エフェクト描画	*/
    private int   powrE_count = 1;
    /// <summary>
    /// powrE_count starts at 1, while its per-slot companions powrE_times, powrE_setup and
    /// efect_locomotion all start at 0.
    /// </summary>
    private int[] powrE_times = new int [MAIN_PANEL];
    private int[] powrE_setup = new int [MAIN_PANEL];
    private float[] efect_locomotion = new float [MAIN_PANEL];

    //特殊パネル操作
    private int[] uniE_anime = new int [MAIN_PANEL];
    private int[] uniE_anime_time = new int [MAIN_PANEL];
    private bool uniE_anime_flag = true;
    private float panel_movetime = 1.0f;
    /// <summary>
    /// panel_movetime starts at 1.0 against a panel_movetimeMax of 7.0.
    /// </summary>
    private float panel_movetimeMax = 7.0f;
	/// <summary>
	/// Scalar bools like this one are set to true explicitly, while bool arrays start with every
	/// element false.
	/// </summary>
	private bool continue_flag = true;
    
    /// <summary>
    /// The flat new_ arrays hold MAIN_PANEL entries, while panelToDrawable and panelToColor are 10
    /// by 10 grids. The two layouts are separate storage.
    /// </summary>
    private int[] new_panelToDrawable = new int [MAIN_PANEL];
	private	int[]		new_panelToColor = new int [MAIN_PANEL];
	/// <summary>
	/// Indexes run from 0 to 9 in each dimension, and an index of 10 or more throws
	/// IndexOutOfRangeException.
	/// </summary>
	private	int[,]		panelToDrawable = new int [10,10];				//パネルの表示枚数
	private	int[,]		panelToColor = new int [10,10];					//パネルの色


	/*	1-8 スワイプチェック	*/
	private	int[,]		rand_fall_panel = new int [10,10];
	/// <summary>
	/// A two-dimensional string array in which every cell starts null.
	/// </summary>
	private	string[,]  movepost_box = new string [10,10];
	private	int[]	 fall_panel_check = new int [MAIN_PANEL];		//縦の削除後の落下チェック
	private	int[]	 rand_fall_Times = new int [MAIN_PANEL];
    /// <summary>
    /// outp_nums, back_outp_nums and get_add_panel each hold 50 entries, so indexes 0 to 49 are
    /// valid.
    /// </summary>
    private	int[]	 outp_nums = new int [50];
    private	int[]	 back_outp_nums = new int [50];
    private string[] get_add_panel = new string[50];
    /// <summary>
    /// Starts at 5.
    /// </summary>
    private int       ranking_backnum = 5;
    private	int[]	 move_stop_count = new int [MAIN_PANEL];	//移動チェック停止印

	private	bool[]		del_setcheck_data = new bool [MAIN_PANEL];	//縦横継ぎ足し処理
	private	int[,]		 delcheck_data = new int [10,10];		//消しチェックデータ
	private	int[]	 delcheck_color = new int [MAIN_PANEL];		//消しチェックの色
    private	bool[]		 del_effect_flag = new bool [MAIN_PANEL];		//消し繋がり
    private	int[]	 del_conmb_time = new int [MAIN_PANEL];		//コンボ時間
	private	int[]		del_timelag_box = new int [MAIN_PANEL];		//次消し猶予
	private	int[]		 del_time_setlag = new int [MAIN_PANEL];		//次消し猶予
	private	int[]	 del_unique_set = new int [MAIN_PANEL];		//直接移動
    /// <summary>
    /// Sized by MAX_X and MAX_Y instead of the literal 10 used by the grids around it, so it
    /// matches their shape only when both constants equal 10.
    /// </summary>
    private	int[,]	del_time_backimg = new int [MAX_X,MAX_Y];		//消し予告アニメ

    private	int[]		del_obstaclecheck_data = new int [MAIN_PANEL];	//消し障害物チャック
	private	int[]		del_obstacletype_data = new int [MAIN_PANEL];	//消し障害物タイプ
	private	int[]		del_obstacle_data = new int [MAIN_PANEL];		//消し障害物設置
	private	int[]		del_key_data = new int [MAIN_PANEL];			//鍵設置時間
	private	int[]		monstar_effect_time = new int [MAIN_PANEL];		//鍵設置時間
	private	int[]		monstar_effect_date = new int [MAIN_PANEL];		//鍵設置時間
	private	int[]		del_padlockout_data = new int [MAIN_PANEL];	//鍵移動時間
	private	int[]		del_padlock_data = new int [MAIN_PANEL];		//鍵対象パネル
	private	float[]	del_obstacle_time = new float [MAIN_PANEL];	//障害物位置移動時間
	/// <summary>
	/// del_obs_startX/Y, del_tage_startX/Y and del_tage_padlockX/Y come in X and Y pairs of equal
	/// length, so one index gives both coordinates.
	/// </summary>
	private	float[]	del_obs_startX = new float [MAIN_PANEL];		//障害物移動位置_X
	private	float[]	del_obs_startY = new float [MAIN_PANEL];		//障害物移動位置_Y
	private	float[]	del_tage_startX = new float [MAIN_PANEL];		//鍵移動位置_X
	private	float[]	del_tage_startY = new float [MAIN_PANEL];		//鍵移動位置_Y
	private	float[]	del_tage_padlockX = new float [MAIN_PANEL];	//鍵移動位置_X
	private	float[]	del_tage_padlockY = new float [MAIN_PANEL];	//鍵移動位置_Y
	private	float[]		del_obs_ragian = new float [MAIN_PANEL];		//障害物角度
	
	private	int[,]	 del_time_number  = new int [10,10];			//消し時間の数
	private	int[,]	 del_time_count   = new int [10,10];			//消しタイマー
    private   int[,]       del_time_lag     = new int [10,10];			//消しタイマー
    private	float[]	 del_panel_posX   = new float [MAIN_PANEL];	//消し個体X座標
	private	float[]	 del_panel_posY   = new float [MAIN_PANEL]; 	//消し個体Y座標
	/// <summary>
	/// paneltowr and paneltowrD have 50 entries, not MAIN_PANEL.
	/// </summary>
	private	int[]	 paneltowr = new int [50];						//パネル消去動作回数
	private	int[]	 paneltowrD = new int [50];					//パネル縦消去動作回数
	private	int[]	 paneltowr_start = new int [MAIN_PANEL];		//ヨコ消し開始地帯
	private	int[]	 paneltowr_second = new int [MAIN_PANEL];		//ヨコ縮ませの開始地帯
	private	int[]	 panelmove_start = new int [MAIN_PANEL];		//縦消し開始地帯
	private	int[]	 panelmove_second = new int [MAIN_PANEL];		//縦縮ませの開始地帯
	private	int[]	 nizi_check  = new int [MAIN_PANEL];			//にじゅうチェック
	private	int[]	 Delay_check  = new int [MAIN_PANEL];			//ディレイチェック
    private float[]	delkey_time  = new float [MAIN_PANEL];			//
    private float[]	delcheck_time = new float[MAIN_PANEL];       //
    private int[,]     panel_end_moves = new int[10,10];    		//最終移動位置
	private	int[]	 bound_time = new int [MAIN_PANEL];  			//バウンドカウント
	private	int[,]	 panel_delcheck = new int [10,10];    	//最終移動位置
	private	int[,]	 combochain_data = new int[10,10];    	//コンボチェインデータ
	private	int[,]	 combocheck_data = new int[10,10];    	//コンボチェックデータ
	private	int[,]	 panelSetDel = new int[10,10];    			//コンボチェインデータ

	private	int[,]	 panelTotalDCount = new int[10,10];     	//ダメージカウント
	private	float[,]	panel_end_speed = new float[10,10];    	//最終スピードチェック


	/*	１-９ 移動データ増殖	*/
	private int[] movetime = new int[MAX_X];						//移動Line
	/// <summary>
	/// movetime, declared just above, has MAX_X entries, matching the first dimension of this MAX_X
	/// by MAX_Y grid.
	/// </summary>
	private	int[,]	movetimeBox = new int [MAX_X,MAX_Y];			//移動Line
	private	int[]	movetime_tractus = new int [MAIN_PANEL];			//移動Line
	private	float[]	newpanel_Line = new float [MAIN_PANEL];			//移動Line
	private	int[]	movetime_lagcheck = new int [MAIN_PANEL];


	/// <summary>
	/// Holds 11 entries, indexes 0 to 10.
	/// </summary>
	private	int[]	color_chenge = new int [11];		//色を切り替えをさせる
	
	/// <summary>
	/// outpanel_box and setpanel_box are 50 by 50 grids of 2500 ints each, far larger than the 10
	/// by 10 grids.
	/// </summary>
	private	int[,]		outpanel_box = new int [50,50];	//移動終了地点にあるか確認
	private	int[]		panel_add_box = new int [MAIN_PANEL];	//追加したい場所のデータ
	private	int[,]		setpanel_box = new int [50,50];	//追加したいデータを入れる
	
	
	/*	移動順	*/
	private	int[]	panelToMove = new int [2];
	/// <summary>
	/// panelToMove has 2 entries and panelToXY is 2 by 2, so each takes a first index of 0 or 1.
	/// </summary>
	private	int[,]	panelToXY = new int [2,2];
	/// <summary>
	/// 38 entries, indexes 0 to 37.
	/// </summary>
	private	int[]	conb_panel_Tcount = new int[38];
	
	/*	１-１６	機能取得	*/
	private	int[]		color_box = new int [MAIN_PANEL];
	/// <summary>
	/// 8 entries, so indexes 0 through 7 are valid; that range includes the value of COLOR_MAX
	/// itself.
	/// </summary>
	private	int[]		panel_color_box = new int [8];
	private	float[]	moveCount_b = new float [MAIN_PANEL];
	
	/*	1-18	特殊設定	*/
	private	int[]	delball = new int [MAIN_PANEL];
	private	int[]	back_delpanel = new int [MAIN_PANEL];
    /// <summary>
    /// newpanel_setup and back_newpanel_setup have the same 10 by 10 shape, so a cell can be copied
    /// between them index for index.
    /// </summary>
    private int[,] newpanel_setup = new int[10, 10];
    private int[,] back_newpanel_setup = new int[10, 10];
    private int[]	dellpanel_counts = new int [MAIN_PANEL];
	private	bool[]	bound_flag  = new bool [MAIN_PANEL];
	/// <summary>
	/// enemy_type and the four enemy size arrays share a length of 20, so one index reaches the
	/// type and both X/Y size pairs.
	/// </summary>
	private	int[]		enemy_type = new int [20];
	private	float[]	enemy_sizeX = new float[20];
	private	float[]	enemy_sizeY = new float [20];
	private	float[]	enemy_resizeX = new float [20];
	private	float[]	enemy_resizeY = new float [20];
	
	/*	動作敵管理	*/
	private	int[,]	bpanel_count = new int [10,10];
	/// <summary>
	/// 4 entries, all false at start.
	/// </summary>
	private	bool[]	swipe_check = new bool [4];
	private	bool[]	moveEnd = new bool [MAIN_PANEL];
	private	float[]	setPanelPos = new float [MAX_X];
	private	int[]	enmpt_panel = new int [MAIN_PANEL];
	private	float[,]	setenmpt_ragian = new float [10,10];
	private	float[]	setenmpt_del_ragian = new float [MAIN_PANEL];
	
	/*	全パネル共有	*/
	private	int 	gameover_setnum = 1;
	/// <summary>
	/// gameover_setnum and clear_setnum both start at 1.
	/// </summary>
	private	int 	clear_setnum = 1;
	//背景スクルースピード
	private	float 	backscrollSpeed = 0.5f;
	
	//パネル描画時間
	private	float 	timeoutsec = 5.0f;

/*	フリック操作時用	*/
	private	int[]	unique_add_panel  = new int[MAIN_PANEL];
	/// <summary>
	/// unique_add_panel, unique_last_panel and unique_addmove_panel are MAIN_PANEL-long int arrays
	/// that start at 0.
	/// </summary>
	private	int[]	unique_last_panel  = new int[MAIN_PANEL];
	private	int[]	unique_addmove_panel  = new int[MAIN_PANEL];

	//直線状の確認
	private 	int[,] impulse_check_box = new int [MAX_X,MAX_Y];
	/// <summary>
	/// The impulse_ grids use MAX_X by MAX_Y, the same shape as movetimeBox and warp_block.
	/// </summary>
	private 	int[,] impulse_lag_box = new int [MAX_X,MAX_Y];
	private 	int[,] impulse_number_box = new int [MAX_X,MAX_Y];
	private 	int[,] impulse_times = new int [MAX_X,MAX_Y];

	private	bool	flick_check = true;
	private	int[]		unique_newset = new int [MAIN_PANEL];
	private	int[]		unique_panel = new int [MAIN_PANEL];

	/*	1-6 補助フリックライン色情報保存	*/
	//画像表示用
	private	int[,]		unique_data = new int [10,10];
	/// <summary>
	/// The unique_ grids share the 10 by 10 shape of unique_data, so one cell index addresses all
	/// six.
	/// </summary>
	private	int[,]		unique_color = new int [10,10];
	private	int[,]		unique_flick_Color = new int [10,10];
	private	int[,]		unique_back_color = new int [10,10];
	private	int[,]		unique_effect  = new int [10,10];
	private	int[,]		unique_time  = new int [10,10];



	/*	1-19	移動設定	*/
	//動作時間化
	//* 移動チェック停止印
	private	string[]	del_movese_section = new string[MAIN_PANEL];
	/// <summary>
	/// del_movese_section and del_movese_amount are string arrays whose elements start null,
	/// alongside numeric companions that start at 0.
	/// </summary>
	private	string[]	del_movese_amount = new string[MAIN_PANEL];
	private	int[]	del_moveset_acction = new int[MAIN_PANEL];
	private	float[]	del_movementdata_f = new float[MAIN_PANEL];
	private	float[]	del_moveset_count = new float[MAIN_PANEL];
	private	float[]	del_movese_backs = new float[MAIN_PANEL];
	//特殊パネル
	private	bool[]	del_movees_spFlag = new bool[MAIN_PANEL];

	private	float[]		del_wait_box = new float[MAIN_PANEL];
	/// <summary>
	/// The movese_, update_movese_, newp_movese_ and stop_movese_ groups each pair section, amount
	/// and moveline string arrays of MAIN_PANEL length. All twelve start with null elements.
	/// </summary>
	private	string[]	movese_section = new string[MAIN_PANEL];
	private	string[]	movese_amount = new string[MAIN_PANEL];
	private	string[]	movese_moveline = new string[MAIN_PANEL];
	
	private	string[]	update_movese_section = new string[MAIN_PANEL];
	private	string[]	update_movese_amount = new string[MAIN_PANEL];
	private	string[]	update_movese_moveline = new string[MAIN_PANEL];
	
	private	string[]	newp_movese_section = new string[MAIN_PANEL];
	private	string[]	newp_movese_amount = new string[MAIN_PANEL];
	private	string[]	newp_movese_moveline = new string[MAIN_PANEL];
	
	private	string[]	stop_movese_section = new string[MAIN_PANEL];
	private	string[]	stop_movese_amount = new string[MAIN_PANEL];
	private	string[]	stop_movese_moveline = new string[MAIN_PANEL];
	
	private	int[]	panel_post_checkbox = new int[MAIN_PANEL];
	/* 9  */ 	
	private	int[]		moveset_acction_box = new int[MAIN_PANEL];
	/// <summary>
	/// moveset_acction_box and moveset_count_box are flat MAIN_PANEL arrays, while moveset_acction
	/// and moveset_count use MAX_X by MAX_Y.
	/// </summary>
	private	int[,]		moveset_acction = new int [MAX_X,MAX_Y];
	
	private	float[]	moveset_count_box = new float[MAIN_PANEL];
	private	float[,]	moveset_count = new float [MAX_X,MAX_Y];
    private int[,]     del_item_check = new int[MAX_X, MAX_Y];

	/* フリック時特殊パネル用パネル ３　*/	//一時的なデータ保存用
	private string checks_section = string.Empty;
	/// <summary>
	/// checks_section, checks_amount and checks_moveline start as string.Empty, not null.
	/// </summary>
	private string checks_amount = string.Empty;
	private string checks_moveline = string.Empty;

	/// <summary>
	/// tri_cp_targetX and tri_cp_targetY hold 3 entries each, pairing X and Y by index.
	/// </summary>
	private	int[]	tri_cp_targetX = new int [3];
	private	int[]	tri_cp_targetY = new int [3];

	private	int[]	paneldel_move = new int[MAIN_PANEL];
	
	/*	ゲームクリア判定	*/
	private	int[]	gameclear_target = new int [3];
	/// <summary>
	/// gameclear_target, target_corrosion and gameclear_check share a length of 3 with gametarget
	/// and the gameclear_count arrays.
	/// </summary>
	private	int[]	target_corrosion = new int [3];
	private	bool[]	gameclear_check = new bool [3];
	private	int[]	del_panel_ctype = new int [MAIN_PANEL];
	private	int[]	del_panel_item = new int [MAIN_PANEL];
	private	int[]	del_panel_skill = new int [MAIN_PANEL];
	
	/*	ターゲット	*/
	private	int[]	gametarget = new int[3];
	private	int[]	gametarget_count = new int [3];
	private	int[]	gameclear_count = new int [3];
	private	int[]	gameclear_count_e = new int [3];
	private	int[]	gameclear_count_s = new int [3];

	/*	ターゲットダメージ	*/
	private	int obstacle_damage = 1;
	
	//障害物
	private	int[,]		obstacle_panel = new int [10,10];	//MasterDa1taからデータ参照用
	/// <summary>
	/// The obstacle_ grids all use 10 by 10, while erosio_target_panel is flat with MAIN_PANEL
	/// entries.
	/// </summary>
	private int[,]		obstacle_in_panel = new int [10,10];	//MasterDa1taからデータ参照用
	private	int[,]		obstacle_unique_panel = new int [10,10];	//MasterDa1taからデータ参照用
	private	int[,]		obstacle_type = new int [10,10];	//障害物タイプを見比べる
	private	int[,]		obstacle_color = new int [10,10];	//障害物タイプを見比べる
	private	int[,]		obstacle_strength = new int [10,10];	//落下するときのタイプ価格
	private	int[,]		obstacle_setBox = new int [10,10];	//落下するときのタイプ価格
	private	int[,]		obstacle_damege_torn = new int [10,10];	//障害物アニメ
	private	int[,]		obstacle_block = new int [10,10];	//障害物ブロック
	private	int[,]		obstacle_erosion_c = new int [10,10];	//障害物ブロック
	private	int[]	erosio_target_panel = new int [MAIN_PANEL];	//障害物ブロック
	//画像挿入用
	private	int[,]		obstacle_moveCheck = new int [10,10];	//障害物ブロック
	private	int[,]		obstacle_stopCheck = new int [10,10];	//障害物ブロック
	
	private	int[]	checkEnd_panel = new int[MAIN_PANEL];//異動終了時動作チェック
	//特殊エフェクトパネルとか特殊パネルの動作確認用のパネル
	private	int[,]		painting_panel = new int [10,10];	//MasterDa1taからデータ参照用
	private	int[,]		painting_sets = new int [10,10];	//MasterDa1taからデータ参照用
	private	int[,]		painting_time  = new int [10,10];	//
	private	int[,]		painting_lag   = new int [10,10];	//
	private	int[,]		painting_type  = new int [10,10];	//演出の内容を確認
	
	private	int[,]		painting_panel_out = new int [10,10];	//MasterDa1taからデータ参照用
	private	int[,]		painting_mowing_time  = new int [10,10];	//
	
	/*  特殊パネル用	*/	
	private	Vector3[]		unit_move_vec = new Vector3[MAIN_PANEL];//移動方向
	/// <summary>
	/// Vector3 is a struct, so each slot starts as (0,0,0) rather than null.
	/// </summary>
	private	Vector3[]		monstar_move_vec = new Vector3[MAIN_PANEL];//移動方向

	private	int[,]		unit_open_panel = new int [10,10];	//展開パネル
	private	int[]		unit_set_type = new int [MAIN_PANEL];	//置くパネル
	private	int[]		unit_set_panel = new int [MAIN_PANEL];	//
	private	int[]		unit_out_panel = new int [MAIN_PANEL];	//出現位置
	private	int[]		unit_out_time = new int [MAIN_PANEL];	//出現時間
	private	int[]		painting_combocheck = new int [MAIN_PANEL];	//出現時間
	
	//置ける箇所
	private	int[]	up_painting_flag = new int [3];
	/// <summary>
	/// up_, do_, le_ and ri_painting_flag each hold 3 ints starting at 0.
	/// </summary>
	private	int[]	do_painting_flag = new int [3];
	private	int[]	le_painting_flag = new int [3];
	private	int[]	ri_painting_flag = new int [3];
	
	//移動順番
	private	int[,]		move_panel = new int [10,10];
	private	int[,]		worp_move_panel = new int [10,10];
	private	int[,]		move_priority = new int [10,10];
	/// <summary>
	/// Starts at 1, not 0.
	/// </summary>
	private	int max_priority = 1;
	
	//追加パネル
	private	int[]		add_panel_line = new int [30];
	/// <summary>
	/// add_panel_line and add_panel_set share a length of 30, and the string entries start null.
	/// </summary>
	private	string[]		add_panel_set = new string[30];
	private	int[,]		add_pset_box = new int [10,10];
	
	//移動禁止
	private	int[]		_panelstop = new int [MAIN_PANEL];
	private	int[]		_movestop = new int [MAIN_PANEL];
	
	//移動制限
	private	int max_movepostion = 1;
	private	int[,]		movepos_box = new int [10,10];
	/// <summary>
	/// movepos_root is a flat string array, while panelmove_root, move_panel_link and
	/// back_move_panel_link are 10 by 10 string grids. All of them start with null elements.
	/// </summary>
	private	string[] 		movepos_root = new string[MAIN_PANEL];
	private	string[,]		panelmove_root = new string[10,10];
	private	string[,]		move_panel_link = new string[10,10];
	private	string[,]		back_move_panel_link = new string[10,10];

	/// <summary>
	/// The shot_ grids are parallel 10 by 10 arrays. shot_time is float and the other five are int.
	/// </summary>
	private	int[,]		shot_setX = new int [10,10];
	private	int[,]		shot_setY = new int [10,10];
    private int[,]     shot_data = new int[10, 10];
    private int[,]     shot_lag = new int[10, 10];
    private int[,]     shot_type = new int[10, 10];
    private float[,]    shot_time = new float[10, 10];

    /// <summary>
    /// The colorE_ grids follow the shot_ layout without a lag grid: four int grids plus a float
    /// time grid.
    /// </summary>
    private int[,]      colorE_setX = new int [10,10];
    private int[,]      colorE_setY = new int [10,10];
    private int[,]      colorE_data = new int [10,10];
    private int[,]      colorE_type = new int [10,10];
    private float[,]    colorE_time = new float [10,10];

	//移動順切り替え用
	private	int[]	direction_move = new int [MAX_Y];
	/// <summary>
	/// The direction_ arrays are sized MAX_Y, the second dimension of the MAX_X by MAX_Y grids.
	/// </summary>
	private	int[]	direction_stop = new int [MAX_Y];
	private	int[]	direction_movecheck = new int [MAX_Y];
	private	int[]	direction_fall = new int [MAX_Y];
	
	//方向設定//　0、無し　１、手前へ移動　２、鎹移動だから０番目にたまる　
	//３　左方向へ移動だから　０ばんめにたまる　４、右方向へ移動　０番目に溜まる
	
	//個体動作設定
	private	int[]	movementdata_stop = new int [MAIN_PANEL];
	private	int[]	movementdata_way = new int [MAIN_PANEL];
	private	float[]	movementdata_checkW = new float [MAIN_PANEL];
	private	float[]	movementdata_checkS = new float [MAIN_PANEL];
	/// <summary>
	/// Sized MAX_X, unlike the MAIN_PANEL arrays around it.
	/// </summary>
	private	int[]	falling_line = new int [MAX_X];
	//i上下移動用//移動速度変更用
	private	float[]	movecheck_data = new float [MAIN_PANEL];
	private	float[]	movementdata_f = new float [MAIN_PANEL];
	private	int[]	movementdata_panel = new int [MAIN_PANEL];
	private	float[]	stopdata_f = new float [MAIN_PANEL];
	
	private	int[]	conbo_data = new int [MAIN_PANEL];
	
	//ターゲット設定
	private	int[,]		panelToTarget = new int [10,10];
	private	int[,]		stockcheck_data = new int [10,10];
	private	int[]		movementdata_count = new int [MAIN_PANEL];
	
	private	int start_sesson = 1;										//スタート演出用
	
	/*	移動方向	*/
	//距離比較用
	public float distance = 100.0f;
	//移動可能道設定
	private	float		f_min = 100.0f;
	
	//移動確認用ボックス
	private	float[]		item_e_move = new float[10];
	/// <summary>
	/// warp_block is MAX_X by MAX_Y.
	/// </summary>
	private	int[,]		warp_block = new int[MAX_X,MAX_Y];
	
	//タカラ設置用
	private	int[]		takara_panel_data = new int [MAIN_PANEL];
	private	int[]		takara_panel_in = new int [MAIN_PANEL];
	private	int[]		takara_panel_nums = new int [MAIN_PANEL];
	
	private	string		getItem_set = string.Empty;

	//シャフル回数
	private	string		shafl_check_nums = string.Empty;
	
	/// <summary>
	/// Starts at 2.
	/// </summary>
	private	int 		run_states = 2;
	
	private	float[]	moveSpeed_box = new float [MAIN_PANEL];				//移動スピード動作用変数
	/// <summary>
	/// Declared without an access modifier, so C# makes it private like the marked fields. It
	/// starts at 31.
	/// </summary>
	int wait_time = 31;													//移動スピード動作用変数

	private	int del_move_count = 1;											//特殊消しアニメ回数
	//移動情報
	private	string[]	move_setroad = new string[MAIN_PANEL];			//移動情報スタック方
	private	bool[,]	move_setroad_checks = new bool[MAX_X,MAX_Y];	//移動情報チェック用判定用　
	private	float[,]	setWaveTime = new float[MAX_X,MAX_Y];			//衝撃波のタイム値
	private	int[,]		setWaveCount = new int[MAX_X,MAX_Y];			//衝撃波の上陸確認
	private	int[,]		setWaveNum = new int[MAX_X,MAX_Y];			//衝撃波の上陸数
	private	int[,]		setWaveStandby = new int[MAX_X,MAX_Y];		//衝撃波の上陸確認
	
	/*	動作後の進行間隔確認	*/
	private	bool		panelMovecheck = true;
	private	bool panelCheck = true;
	/// <summary>
	/// Also private by default, starting at 82.
	/// </summary>
	int p_maxCount = 82;

	/*	1-7 背景処理	*/
	private	int[] 		get_gia_box = new int[3];
	/// <summary>
	/// get_gia_box and get_gia_time hold 3 entries each.
	/// </summary>
	private	float[] 		get_gia_time = new float[3];
	/// <summary>
	/// get_gia_pos through get_gia_imgC each hold 100 entries, matching the initializer of the
	/// public get_gia. The Inspector can still give get_gia a different length.
	/// </summary>
	private      Vector3[]      get_gia_pos = new Vector3[100];
    private      float[]       get_gia_stopT = new float[100];
    private      float[]       get_gia_upX = new float[100];
    private      float[]       get_gia_upY = new float[100];
    private      int[]       get_gia_select = new int[100];
    private      int[]       get_gia_imgC = new int[100];
    private string                    skill_detailed = string.Empty;
	private string									skill_sab_datailed = string.Empty;
	/// <summary>
	/// life_gia starts at 800 and exp_plus at 1.0.
	/// </summary>
	private	int		life_gia = 800;
    private float exp_plus = 1.0f;

    //画面を上に離した時
    private bool panel_backflag = true;
    private string csvName = string.Empty;             //作るファイルの名前

    /// <summary>
    /// chara_stetas_database has 21 entries; stage_data and chara_Text have 41.
    /// </summary>
    private string[] chara_stetas_database = new string[21];
    private string[] stage_data = new string[41];
    private string[] chara_Text = new string[41];

    private string[] backup_url = new string[10];              //参照バナーのリンク情報
    /// <summary>
    /// backup_name and backup_stetas are 10 by 5, so each of the 10 backup_url entries pairs with 5
    /// entries in each grid. url_start also has 10.
    /// </summary>
    private string[,] backup_name = new string[10, 5];          //参照バナーの名前情報
    private string[,] backup_stetas = new string[10, 5];        //参照バナーの表示順序
    private bool[] url_start = new bool[10];           //参照バナー番号表示権

    private float volume_mute = 1.0f;              //サウンド調整用
    private int attachment_lever = 1;             //サウンド調整用

    //移動可能道設定
    private int[] eb_giapower_time = new int[33];
    private Vector3[] eb_pos = new Vector3[33];

    /// <summary>
    /// Six entries, indexes 0 to 5, with 0.0 at both ends. An index of 6 or more throws
    /// IndexOutOfRangeException.
    /// </summary>
    private float[] attachment_box = new float[] { 0.0f, 20.0f, 40.0f, 100.0f, 200.0f, 0.0f};    //コインが減るまでにかかる時間(バランス取り) 150/3 //私版コイン回収式移動にかかる時間
    //経験値取得
    private int[] emprical_value = new int[3];
	
	
	/*	アイテム関係	*/
	private	int[,]		stage_item_shoot = new int[MAX_X,MAX_Y];
	
	/// <summary>
	/// 20 bools, all false at start.
	/// </summary>
	private	bool[]		shoot_check = new bool[20];
	
	//コンスト周り
	private string	setup_data_box = string.Empty;
	//numMasterに記載または強奪適化設定してその行に合わせて出力
	private	int[]		item_setup_taget = new int[10];
	
	//スキル名確認用
	private	int[] skill_target_pNum = new int[5];						//ターゲットパネル
	/// <summary>
	/// skill_target_pNum, skill_targetX_box and skill_targetY_box share a length of 5, while
	/// skill_arrow_target holds 10 strings.
	/// </summary>
	private	int[] skill_targetX_box = new int[5];						//横方向にスキル発動時
	private	int[] skill_targetY_box = new int[5];						//縦方向にスキル発動時
	private	string[] skill_arrow_target = new string[10];				//スキル矢印設置を設定
	
	//パネル作製FIELD	
	private	int[] stage_ipanel_data = new int[20];						//パネル情報格納
	/// <summary>
	/// stage_ipanel_data has 20 ints and stage_add_pdata has 10 strings.
	/// </summary>
	private	string[]	stage_add_pdata = new string[10];						//パネル情報格納

	/// <summary>
	/// Matches chara_stetas_database at 21 entries.
	/// </summary>
	private	string[] database_charaE = new string[21];
	

	/*	クロックアップ	*/
	private	int[]		item_setcheck = new int[6];
	
	/// <summary>
	/// Matches stage_data and chara_Text at 41 entries.
	/// </summary>
	private	string[] database_charaSkill_chage = new string[41];
	

	/*	追排設定	*/
	private	int[]	add_type_count = new int[10];								//追加タイプ数

	/*	チュートリアル	*/
	private	string[] stage_backP_data = new string[10];							//背景情報
	/// <summary>
	/// stage_backP_data, stage_panel_data and stage_panel_setting each hold 10 strings that start
	/// null.
	/// </summary>
	private	string[] stage_panel_data = new string[10];							//背景情報
	private	string[] stage_panel_setting = new string[10];							//パネル設置情報
	//物堤情報
	private	string[] warp_set = new string[MAIN_PANEL];							//背景情報
	/// <summary>
	/// warp_set and stage_move_data are MAIN_PANEL-long string arrays whose elements start null.
	/// </summary>
	private	string[] stage_move_data = new string[MAIN_PANEL];							//移動情報
}
