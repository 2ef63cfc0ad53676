/*
 * Declares the fields of the puzzle_main MonoBehaviour and nothing else: Inspector-assigned
 * references to sprites, textures, scene objects, cameras, audio sources and particle systems,
 * plus private counters, flags, timers, positions and strings. Unity serializes the public fields
 * and the private fields marked [SerializeField], so their values come from the scene or prefab
 * when the component loads. The other private fields are not serialized and start at C# defaults
 * (0, 0f, false, null, zero vectors) in each new instance. Because the class is partial, every
 * method of puzzle_main reads and writes these same fields, so they hold the state that persists
 * from frame to frame. The object pool list is the only field given an initializer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;



public partial class puzzle_main:MonoBehaviour {
	/// <summary>
	/// These private fields are not serialized by Unity, so every new puzzle_main instance starts
	/// with the bools false and the ints 0, and the Inspector cannot preset them.
	/// </summary>
	private bool last_count_flag;
	private bool plus_color;
	private bool farst_plus_color;
	private int chain_count;
	/// <summary>
	/// An int has no unset state, so before any assignment stage_id reads as 0, and that cannot be
	/// told apart from a stored 0.
	/// </summary>
	private int stage_id;
	private int pb_num;



	//=============================
	public GameObject top_masks;
	public GameObject bottom_masks;

	/// <summary>
	/// Vector3 is a struct, so tapPoint, mag and upPoint are never null; until written they each
	/// hold (0, 0, 0).
	/// </summary>
	private Vector3 tapPoint;
	private GameObject setOb;
	private Vector3 mag;
	private Vector3 upPoint;

	/// <summary>
	/// Direction is a string reference and starts as null, not as any text.
	/// </summary>
	private string Direction;

	/// <summary>
	/// Texture fields hold whole images, while the Sprite fields below hold sprite assets of the
	/// kind used by UI Image and SpriteRenderer; the two types cannot be assigned to each other.
	/// </summary>
	public Texture playchara_img;
	public Texture target_img;

	public Texture np_image1;
	public Texture np_image2;
	public Texture np_image3;
	public Texture np_image4;
	public Texture np_image5;

	/// <summary>
	/// Numbered sprite names such as b_image1 to b_image7 form a naming sequence, not an array, so
	/// each slot has to be assigned on its own in the Inspector.
	/// </summary>
	public Sprite sp_image;
	public Sprite b_image1;
	public Sprite b_image2;
	public Sprite b_image3;
	public Sprite b_image4;
	public Sprite b_image5;
	public Sprite b_image6;
	public Sprite b_image7;
	public Sprite obs_image1;
	public Sprite tiketo;

	/// <summary>
	/// Unlike the public sprites around them, sp_image1 to sp_image6 are private and unserialized,
	/// so the Inspector cannot set them and they begin null.
	/// </summary>
	private Sprite sp_image1;
	private Sprite sp_image2;
	private Sprite sp_image3;
	private Sprite sp_image4;
	private Sprite sp_image5;
	private Sprite sp_image6;

	public Sprite backp_1;
	public Sprite backp_2;

	public Sprite sp_set_image1;
	public Sprite sp_set_image2;
	public Sprite sp_set_image3;
	public Sprite sp_set_image4;
	public Sprite sp_set_image5;
	public Sprite sp_set_image6;

	public Sprite not_image;

	public Sprite ad_sp_image1;
	public Sprite ad_sp_image2;
	public Sprite ad_sp_image3;
	public Sprite ad_sp_image4;
	public Sprite ad_sp_image5;
	public Sprite ad_sp_image6;

	public Sprite sp_image11;
	public Sprite sp_image11_1;
	public Sprite sp_image11_2;
	public Sprite sp_image12;
	public Sprite sp_image13;
	public Sprite sp_image14;
	public Sprite sp_image15;
	/// <summary>
	/// Visibility switches here: sp_image11 through sp_image15, including sp_image11_1 and
	/// sp_image11_2, are Inspector slots, while sp_image16 through sp_image26, including the _sl
	/// variants, are private and start null.
	/// </summary>
	private Sprite sp_image16;
	private Sprite sp_image16_sl;
	private Sprite sp_image17;
	private Sprite sp_image17_sl;
	private Sprite sp_image18;
	private Sprite sp_image19;
	private Sprite sp_image20;
	private Sprite sp_image21;
	private Sprite sp_image22;
	private Sprite sp_image23;
	private Sprite sp_image24;
	private Sprite sp_image25;
	private Sprite sp_image26;



	private int tutorial_mod;
	public GameObject tutorial_sets;


	public Sprite out1;
	public Sprite out2;
	public Sprite out3;
	public Sprite out4;
	public Sprite out5;
	/// <summary>
	/// egg_break1, egg_break2, monstar_1 and monstar_2 are private, so, unlike out1 to out5 above
	/// them, they are not filled from the Inspector.
	/// </summary>
	private Sprite egg_break1;
	private Sprite egg_break2;
	private Sprite monstar_1;
	private Sprite monstar_2;

	/// <summary>
	/// All five rank sprites are private and therefore null when the component is created.
	/// </summary>
	private Sprite rankImage1;
	private Sprite rankImage2;
	private Sprite rankImage3;
	private Sprite rankImage_not;
	private Sprite rankImage_waku;

	public Sprite backPanelImg1;
	public Sprite backPanelImg2;
	public Sprite backPanelImg3;
	public Sprite backPanelImg4;
	/// <summary>
	/// Only backPanelImg1 to backPanelImg4 are serialized; backPanelImg5 to backPanelImg8 are
	/// private and begin null.
	/// </summary>
	private Sprite backPanelImg5;
	private Sprite backPanelImg6;
	private Sprite backPanelImg7;
	private Sprite backPanelImg8;


	public Sprite block_image1;
	public Sprite block_image2;
	public Sprite block_image3;
	public Sprite block_image4;
	public Sprite block_image5;
	public Sprite block_image6;
	public Sprite block_image7;
	public Sprite block_image8;
	public Sprite block_image9;

	public Sprite takara_image1;
	public Sprite takara_image2;
	public Sprite takara_image3;

	public Sprite block_image1_2;
	public Sprite block_image1_3;
	public Sprite block_image1_4;

	public Sprite breakImage1;
	public Sprite breakImage2;

	public Sprite target_icons1;
	public Sprite target_icons2;
	public Sprite target_icons3;
	public Sprite target_icons4;
	public Sprite target_icons5;
	/// <summary>
	/// target_icons1 to target_icons5 are Inspector slots; target_icons6 to target_icons8 are
	/// private and start null.
	/// </summary>
	private Sprite target_icons6;
	private Sprite target_icons7;
	private Sprite target_icons8;

	public GameObject setpanel_check;
	public Sprite suka;
	public Sprite eg_suka;
	public Sprite menu_yes;
	public Sprite menu_no;
	public Sprite menu_on;
	public Sprite menu_off;


	//====================================================


	public GameObject panel;
	public GameObject set_bpanel;


	public GameObject panel_unit;
	public GameObject player_chara;
	public GameObject player_shadow;
	public GameObject bat_chara;
	public GameObject back_scroll;
	public GameObject back_black;
	public GameObject copulation_panel;
	public GameObject effect_setting;
	public GameObject result;
	public GameObject result_back;
	public GameObject ranking;
	public GameObject enemy_img;
	public GameObject enemy_img2;
	public GameObject enemy_img3;

	public GameObject enemy_effect;
	public GameObject enemy_date;

	public GameObject back_waku;
	public GameObject shuffleI;
	public GameObject stage_numbers;
	public GameObject stage_image;
	public GameObject score_board;
	/// <summary>
	/// remaining_time and remaining_time_num are private GameObject fields, so serialization links
	/// no scene object to them and they are null at creation.
	/// </summary>
	private GameObject remaining_time;
	private GameObject remaining_time_num;

	private int get_remaining_time;
	private bool event_ac_flag;

	private int event_ac_time1;
	private int event_ac_time2;

	public GameObject serihu;
	/// <summary>
	/// Only serihu itself is serialized; serihu_i and serihu_t are private and null at creation,
	/// and serihu_t is typed as the UI Text component rather than as a GameObject.
	/// </summary>
	private GameObject serihu_i;
	private Text serihu_t;
	private bool serihu_flag;
	private int serihu_time;

	//============sound=========================
	public AudioSource AudioSource;
	public AudioSource CompBGM;
	public AudioSource InCompBGM;
	/// <summary>
	/// Stage_BGM_D and st_sound02 are AudioClip assets, not players; a clip makes no sound until an
	/// AudioSource plays it.
	/// </summary>
	public AudioClip Stage_BGM_D;
	public AudioClip st_sound02;
	public AudioSource menu_select01;
	public AudioSource target_window01;
	public AudioSource tw_enemy_rise01;
	public AudioSource agent_slide01;
	public AudioSource ready_go_01;
	public AudioSource pitch_down_02;
	public AudioSource gate_open02;
	public AudioSource result_window01;
	public AudioSource score_count01;
	public AudioSource sord_atk;
	public AudioSource chara_unselect03;
	public AudioSource enemy_fall01;
	public AudioSource level_window01;
	public AudioSource high_score02;
	public AudioSource footstep01;
	public AudioSource footstep02;
	public AudioSource coin_loop01;
	public AudioSource jump01; 			//浮遊音
	public AudioSource damage03;			//失敗
	public AudioSource result_window02;
	public AudioSource menu_back04;
	public AudioSource life_break02m;	//スキル失敗
	public AudioSource menu_back02;

	public AudioSource tap_01;

	public AudioSource panel_move02;

	public AudioSource sci_fi_short02;
	public AudioSource short04b;
	public AudioSource shuffle01; //手持ちパネル入れ替え
	public AudioSource shuffle02;
	public AudioSource special_panel_05;
	public AudioSource bomb03;
	public AudioSource vh_bomb05;
	public AudioSource arrow_a1;
	public AudioSource arrow_b1;
	public AudioSource bomb_bomb01;
	public AudioSource sp_sp01;
	public AudioSource bomb_vh_bomb;
	public AudioSource rainbow_loop01;
	public AudioSource rainbow_panel_break02;
	public AudioSource panel_single_break01;
	public AudioSource bomb05;
	public AudioSource bomb06;
	public AudioSource short78;
	public AudioSource arrow_a2;
	public AudioSource arrow_b2;
	public AudioSource panel_single_break02;

	public AudioSource cb01m;
	public AudioSource cb02m;
	public AudioSource cb_lazer01m;

	public AudioSource menu_select05m;
	public AudioSource pi_01;
	public AudioSource menu_back08;

	public AudioSource skill_panel_select01;

	public AudioSource panel_raise01;//パネルの出現
	public AudioSource panel_hit02;//パネルが敵の位置に出現し攻撃
	public AudioSource reload01;//パネルリロード
	public AudioSource coin_drop01;//miniコインパネル
	public AudioSource coin_drop02;//bigコインパネル
	/// <summary>
	/// target_reload is a private bool placed among the public audio slots; it is not serialized
	/// and starts false.
	/// </summary>
	private bool target_reload;
	public AudioSource skill_meter_full01; //スキルメーターが全が貯まった時
	public AudioSource rr_01;
	public AudioSource rr_bomb01;
	public AudioSource ice_break02m;
	public AudioSource rock_break01m;
	public AudioSource key_lock_break02;
	public AudioSource key_get01;//鍵パネル獲得時
	public AudioSource hit_target01;
	public AudioSource lava_panel01;
	public AudioSource lava_panel_break01;
	public AudioSource lazer_long_07;
	public AudioSource short79;
	public AudioSource warp02m;//ワープパネル移動時
	public AudioSource shakiin01;
	public AudioSource next_stage01;

	public AudioSource gate_close02;

	public AudioSource vhbomb_3lines;

	public AudioSource vh_bomb03m;
	public AudioSource vhbomb_rainbow01;//究極ボム×レインボーの巨大爆発
	public AudioSource blow_atk;
	public AudioSource magic_atk;
	public AudioSource cz_chara_decide01;
	public AudioSource score_board_se;
	public AudioSource rank_up;
	public AudioSource rank_move01;
	public AudioSource chara_select01b;
	public AudioSource select01;
	public AudioSource menu_back05;
	public AudioSource power_off01m;
	public AudioSource jump03;
	public AudioSource bomb09m;

	public AudioSource treasure_get01m;//宝箱パネル獲得時
	public AudioSource treasure_get02m;//金貨が弾んでいる時
	public AudioSource panel_change01m;
	public AudioSource box_break1;
	public AudioSource box_break2;
	public AudioSource box_break3;
	public AudioSource egg01;
	public AudioSource egg_dion01;


	//============================================



	public GameObject combo_set;
	public GameObject combo_data;
	private bool combo_onflag;

	private int BGM_chenge;



	public GameObject giapower;

	public GameObject backImage1;
	public GameObject backImage2;
	public GameObject backImage3;

	public GameObject ItemShot;
	public GameObject Item_check;
	/// <summary>
	/// Text is the legacy uGUI component from UnityEngine.UI; flick_text, data_text, score_text,
	/// fps_max and fps_min reference the Text components directly, so their text can be set without
	/// a GetComponent call.
	/// </summary>
	public Text flick_text;


	public Text data_text;
	//===============================
	public Text score_text;
	public Text fps_max;
	public Text fps_min;
	//===============================

	public GameObject shop_select;
	public GameObject back_panel;
	public GameObject Panel_setting;


	public GameObject del_Panel_setting;
	public GameObject back_set;
	public GameObject back_settings;
	public GameObject del_target_panel;
	public GameObject setting;
	public GameObject topImage;
	public GameObject effect_lite;

	private int shot_gia_c;
	private int shot_gia;
	private int shot_end;

	public GameObject MAINCanvas;
	public GameObject ECanvas;


	public GameObject round_obj;
	private GameObject round_img;

	private GameObject ready_go;
	private bool gameover_moveout;

	public GameObject cut_in_img;
	public GameObject cut_in_alpha;
	/// <summary>
	/// A ParticleSystem slot references the particle component itself, so only an object that
	/// carries a ParticleSystem can be assigned to it.
	/// </summary>
	public ParticleSystem cut_in_star1;
	public ParticleSystem cut_in_star2;

	public Sprite round_img1;
	public Sprite round_img2;
	public Sprite round_img3;
	public Sprite round_img4;
	public Sprite round_img5;
	public Sprite round_img6;
	public Sprite stage_clear;
	/// <summary>
	/// The three chara textures, the three chara sprites and chara_catin are private and null when
	/// created, unlike the public round, ready and go sprites around them.
	/// </summary>
	private Texture  chara_texture1;
	private Texture  chara_texture2;
	private Texture  chara_texture3;
	private Sprite chara_sprite1;
	private Sprite chara_sprite2;
	private Sprite chara_sprite3;
	private Sprite chara_catin;
	public Sprite ready_img;
	public Sprite go_img;

	/// <summary>
	/// Main_Camera and sab_Camera are serialized Camera components; either one stays null if left
	/// unassigned.
	/// </summary>
	public Camera Main_Camera;
	public Camera sab_Camera;

	public GameObject effectWave;

	public GameObject continue_bar;
	public GameObject clear_bar_img;
	public GameObject clear_bar;

	//=======継続選択========
	public GameObject select_yes;
	public GameObject select_no;
	public GameObject out_fo_moves;


	public GameObject select_go_yes;
	public GameObject select_go_no;
	//=======================

	//=======お金の獲得表示========
	public GameObject credit_coin;
	//=============================

	public GameObject life_point;
	public Sprite life_pointImage1;
	public Sprite life_pointImage2;

	/// <summary>
	/// life_effect is private and starts null, while the two sprites listed with it are public
	/// Inspector slots.
	/// </summary>
	private GameObject life_effect;
	public Sprite life_effectImage1;
	public Sprite life_effectImage2;


	public GameObject event_life_point;
	/// <summary>
	/// event_life_1 to event_life_3 and event_life_effect are private, so unlike event_life_point
	/// they are not linked through the Inspector.
	/// </summary>
	private GameObject event_life_1;
	private GameObject event_life_2;
	private GameObject event_life_3;
	private GameObject event_life_effect;
	public Sprite event_life_sprite;

	public GameObject get_coin;
	public GameObject get_deedbox;

	public GameObject oll_aPalne;
	public GameObject hitE_obj;
	public GameObject skill_setup;
	private GameObject skill_settext;//====

	//===ポーズ====
	public GameObject setting_button;
	public GameObject setting_menu;
	public GameObject setting_back;
	//===========

	public Sprite setting_img1;
	public Sprite setting_img2;
	public Sprite setting_img3;

	public Sprite eg_setting_img1;
	public Sprite eg_setting_img2;
	public Sprite eg_setting_img3;
	public Sprite eg_bt_004;
	public Sprite eg_skill_bt_01;

	public GameObject message;
	public GameObject alpha;
	public GameObject skill_check;

	public GameObject skill_p_tap;//====

	public GameObject skill_hani1;//=====
	public GameObject skill_hani2;//=====
	public GameObject skill_ok;//=====
	//======================
	public GameObject break_effect;
	public GameObject grass_effect;

	//=======下級ターゲット管理=======
	public GameObject stage_target_menu;

	//=====下のボタン===========
	public GameObject control_panel;
	public GameObject skill_gage;
	public GameObject set_score;
	public GameObject set_flick;
	public GameObject set_gia;
	public GameObject correspondence;
	//================
	//==============
	public GameObject gameover_bar;

	public GameObject ga_ov_setpanel_check;
	//==============
	public GameObject event_bars;

	public GameObject hammer_canon;
	/// <summary>
	/// flick_num is a private Text reference that is not serialized, so it starts null.
	/// </summary>
	private Text flick_num;


	public GameObject attack_effect;
	/// <summary>
	/// thrash, stroke and magic are private GameObject fields that start null, unlike the public
	/// attack_effect above them.
	/// </summary>
	private GameObject thrash;
	private GameObject stroke;
	private GameObject magic;

	public Sprite unlimi_img;
	private int takara_drop_count;
	private bool chara_save_flag;
	private bool takara_drop_anime;

	private bool ranking_setcheck;

	private int takara_gia_num;
	//======

	public GameObject eed;
	public GameObject noise_effect;
	private GameObject nakayosi;
	//=======================
	[SerializeField]private ParticleSystem fire_effect;		//火パネル
	[SerializeField]private ParticleSystem bomEffect;		//ボム
	[SerializeField]private ParticleSystem light_effect;		//ホーリー攻撃
	[SerializeField]private ParticleSystem sp_bomEffect;	//スペシャルボム
	[SerializeField]private ParticleSystem hitEffect;		//ヒットエフェクト
	[SerializeField]private ParticleSystem delEffect;		//破壊エフェクト
	[SerializeField]private ParticleSystem uniqueEffect;	//固有スキルエフェクト
	[SerializeField]private ParticleSystem starEffect;		//スターエフェクト
	[SerializeField]private ParticleSystem warpEffect;		//ワープエフェクト
	[SerializeField]private ParticleSystem shotEffect;		//miniスターエフェクト
	[SerializeField]private ParticleSystem powrEffect;		//パワートラップwエフェクト
	[SerializeField]private ParticleSystem light_hitEffect;	//ホーリーヒットエフェクト
	[SerializeField]private ParticleSystem warpunit_e;		//ワープユニットワープ
	/// <summary>
	/// warp_flag has no SerializeField attribute, so unlike the particle fields above it, it is not
	/// saved and starts false.
	/// </summary>
	private bool warp_flag;

	/// <summary>
	/// supar_bom, tri_fire1 and tri_fire2 are public, so unlike the [SerializeField] block above,
	/// other classes can also reach them.
	/// </summary>
	public ParticleSystem supar_bom;		//エフェクトセット用
	public ParticleSystem tri_fire1;		//エフェクトセット3way
	public ParticleSystem tri_fire2;		//エフェクトセット3way
	//===========
	private bool powrE_flag;
	private int uniE_count;
	private float unique_out_time;
	private float rand_moveSpeed;
	private float rand_max_moveSpeed;
	private bool rand_fall_flag;

	//=================

	private float new_timelag;
	private bool ranking_load;
	/// <summary>
	/// ranking_web_data starts null, not empty, until a string is stored in it.
	/// </summary>
	private string ranking_web_data;
	private int score_set_select;
	private int score_set_time;
	private int ranking_set_select;
	private int ranking_set_time;
	private float ranking_move;


	private int stop_count;
	private bool paneltST_flag;
	private int uptest;
	private int obj_select;
	private bool del_time_lag_flag;
	private int stage_getbonus;
	/// <summary>
	/// getcoin is a float, so fractional amounts can build up in it; an explicit cast to int
	/// truncates toward zero, so 2.9f would become 2.
	/// </summary>
	private float getcoin;
	private bool getcoin_check;
	private int gia_getcount;
	private int gia_gettime;

	private bool setting_menu_flag;
	private bool give_up_flag;
	private bool operation_flaf;

	private bool life_out;

	private float control_pm_time;
	private float control_pm_backX;
	private float control_pm_backY;
	private int control_time;
	private int control_way;
	private int control_number;
	private bool control_inflag;
	private bool control_setup;
	private int unique_control;
	private bool union_flag;
	private bool move_end;

	private int raund_set;
	private int raund_clear_num;

	private int set_timelag;
	private int movelag_count;
	private bool color_move_check;
	private int cm_count ;
	private int back_delcount;
	private bool oll_bound_flag;

	private int enemy_session;
	private int enemy_a_num;
	private int enemy_back_a_num;
	private int enemy_time;
	private int enemy_count;
	private float enemy_moveCheck;
	private float enemy_moveX;
	private float enemy_moveY;
	private bool enemy_action;

	private float f_max;
	private float w;
	private float h;
	private float pW;
	private float bpW;

	private float Asp;
	private int gameover_settime;
	private int clear_settime;
	private int clear_timeover;
	private int max_flick_count;
	private bool flick_flag;
	private bool impulse_check_flag;
	private int shake_time;
	private bool shake_flag;
	private bool shake_up;

	/// <summary>
	/// The score counters are floats, which hold every whole number exactly only up to 16,777,216;
	/// at that value, adding 1f leaves the float unchanged.
	/// </summary>
	private float score_count;
	private float score_get_count;
	private float score_back_count;
	private float score_plus_count;
	private float score_move_time;
	private bool score_move_flag;

	/// <summary>
	/// flick_count is an int, and C# arithmetic is unchecked by default, so incrementing past
	/// 2,147,483,647 wraps to -2,147,483,648 instead of throwing.
	/// </summary>
	private int flick_count;
	private int continue_set;
	private int panel_point;
	private int max_point;
	private bool itemPanelDels;
	private int flick_moveTime;

	private int copulation_Target;
	private int copulation_Target_color;
	private int copulation;
	private int copulation_phase;
	private bool copulation_moveFlag;
	private bool rainbow_check;
	private int copulation_moveTime;
	private int copulation_moveEndTime;
	private int copulation_moveCount;
	private int targetX;
	private int targetY;
	private int gameclear_target1;
	private int gameclear_target2;
	private int gameclear_target3;
	private int gameclear;
	private bool gameclear_flag;
	private int gametarget1;
	private int gametarget1_count;
	private int gameclear1_count ;
	private int gameclear1_count_e ;
	private int gametarget2;
	private int gametarget2_count;

	private bool shot_flag;
	private bool color_bom_flag;
	private bool color_bom_acthion;
	private bool color_bom_oll_flag;
	private bool loop_out_flag;
	private bool delkey_check;
	private int erosio_count;
	private int erosio_num;
	private bool erosio_check;
	private bool erosio_emaining;
	private bool checkNextFlag;
	private bool mowing_flag;

	private bool unit_flag;
	private bool painting_flag;

	private bool item_flag;


	private int mpb_max;
	private int add_setcount;
	private int moveset_test;
	private int direction_movecount;
	private bool obstacle_flag;
	private bool obstacle_setcheck;
	private bool aslope_flag;

	private int movementdata_d;

	//===cos===
	private float tap_time;
	private int switchcount;

	/// きゃらあにめーしょん
	private bool player_chara_anime;
	private bool player_finish;
	private int chara_anime_sesshon;
	private int chara_anime_movetime;
	private int chara_back_anime_sesshon;
	/// <summary>
	/// enemy_pos, chara_pos and c_shadow_pos are Vector3 values, so storing a position here copies
	/// its x, y and z numbers rather than linking to a Transform.
	/// </summary>
	private Vector3 enemy_pos;
	private Vector3 chara_pos;
	private Vector3 c_shadow_pos;
	private int c_shadow_anime_movetime;




	private int delcheck_ball;
	private int panel_back_num;


	private int unique_panel_animeTime;
	/// <summary>
	/// Scale is a float that starts at 0f, so any product with it is 0 until it is assigned.
	/// </summary>
	private float Scale;
	private int gravity;
	private int checks;
	private int tap_checks;
	private int tap_checkout;
	private int total_panel;

	private int conbo_num;//現在のコンボ数
	private int back_conbo_num;//現在のコンボ数
	private bool conbo_flag;
	private bool conbo_finish;
	private int panel_count;
	private int shafl_panel_count;
	private bool shafl_out;

	private float movecount;

	private int sterts_check;
	private float moveSpeed;
	private float flick_moveSpeed;
	private int bgm_wait_time;
	private int round_wait_time;
	private int skill_wait_time;
	private int movement_bollnum;
	private int box_xNum;
	private int box_yNum;
	private int outball;
	private int setball;
	private int crumple;
	private int moveMax;
	private bool union_check;
	private bool setWaveFlag;
	private float skill_on_time;
	private bool skill_flag;
	private bool skill_on;
	private bool skill_off;
	private bool falling_flag;
	private bool panel_deleffect_flag;
	private int panel_move_timelag;
	private bool obstacle_deleffect_flag;
	private bool Monstar_effect_flag;
	private bool unique_flag;
	private bool unique_add_flag;
	private bool FallCheck;
	private bool ef_FallCheck;
	private bool del_fallcheck;
	private bool farst_flag;
	private int del_count;



	private bool color_flag;
	private bool movecheck;
	private bool panelBackFlag;
	private bool obj_tap;

	/// <summary>
	/// Each instance gets its own empty List&lt;GameObject&gt; at construction, so the pool is not
	/// null when the component is created and starts with Count 0.
	/// </summary>
	private List<GameObject> _poolObjList = new List<GameObject>();
	/// <summary>
	/// _poolObj has no initializer and starts null.
	/// </summary>
	private GameObject _poolObj;


	private int get_gia_total;
	private int get_gia_num;
	private int get_gia_count;
	private int get_gia_blurring;
	private bool get_gia_flag;

	private int chara_attribute;
	private int skill_number;
	private int unique_number;
	private int skill_type;
	private int skill_power;
	private int chara_over_count;
	private float pc_w;
	private float pc_h;
	private int chara_type;
	private bool skill_skip;
	private int retry_count;
	private int chara_exp;
	private float gagi_set_metr;
	private float backgagi_set_metr;
	private bool exp_flag;
	private int panel_chenge_num;
	private int panel_backcount;
	private int back_player_g;
	private float back_getcoin;

	/// <summary>
	/// chara_database is a string that starts null.
	/// </summary>
	private string chara_database;
	private bool st_backset;
	private int chara_list_max;
	private int backup_postdata;
	private bool retry_check;
	private bool timeout_set;
	private int timeout_sesson;
	private int backup_sesson;
	private int unique_type;
	private int skill_attack;
	private int chara_requirement;
	private int skill_targetX;
	private int skill_targetY;
	private bool skill_tapOn;
	private float chara_Attachment;
	private float skill_gage_num;
	private int skill_max_action;
	private float skill_max_times;
	private bool sma_flag;
	private int setPlayerItem;
	private int outPlayerItem;
	private int charaLevel;
	private int eb_giapower_count;
	private int attachment_level;
	private float skill_up_num;
	private float skill_up_time;
	private int panel_tap_count;
	private int database_chara_count;
	private int database_charaRN;


	private int database_reaquirement;

	private bool backP_check;
	private int warp_count;
	private bool item_shoot_flag;

	private int stage_move_count;
	private int stage_pset_num;
	private int stage_ipanel_count;
	private bool stage_load_check;
	private int stage_ipanel_max;

	/// <summary>
	/// database_E_text, like the other strings in this class, starts null.
	/// </summary>
	private string database_E_text;
	private int stage_settype;
	/// <summary>
	/// Holding an AssetBundle reference keeps a loaded bundle reachable; Unity keeps a bundle's
	/// data in memory until AssetBundle.Unload is called on it and will not load the same bundle a
	/// second time while it is still loaded.
	/// </summary>
	private AssetBundle assetBundleChara;
	private AssetBundle assetBundleEnemy;
	private AssetBundle assetBundleBack;
	private AssetBundle assetBundlePanels;
	private bool event_end;
	private int add_setup_count;

	/// <summary>
	/// assetBundleBGM is declared apart from the other four bundles but has the same type and also
	/// starts null.
	/// </summary>
	private AssetBundle assetBundleBGM;


	//================================
	//デバッグ
	private int debug;
	//----------------

	private bool gia_return;



}
