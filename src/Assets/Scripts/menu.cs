/*
 * Holds the state of one MonoBehaviour called menu: references to scene objects, sprites,
 * textures, audio sources and UI text, plus private counters, flags, timers, positions and
 * strings, with no methods in this declaration. Public fields are filled by Unity's serialization
 * from the scene or prefab when the component loads, and so are the two private ParticleSystem
 * fields marked SerializeField. Every other private field starts at its C# default (0, 0f, false,
 * null or Vector3.zero) and changes only when code writes it. The public static fields are two
 * strings, one int and four AssetBundle handles; they live at class level, are never serialized,
 * and any code can reach them as menu.fieldName.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class menu : MonoBehaviour {


    /// <summary>
    /// Unity serializes public reference fields such as this one and fills them from the scene or
    /// prefab. If it is left unassigned, it stays null and any code that dereferences it throws.
    /// </summary>
    public Camera Main_Camera;
    //画像を変更するGameObject
    public GameObject oll_masks;
    public GameObject backImage1;
    public GameObject backImageTop;
    /// <summary>
    /// gear and gear_1 through gear_3 are four independent fields, not an array. Code that handles
    /// them alike must name each one, and a fifth would need its own field and its own Inspector
    /// slot.
    /// </summary>
    public GameObject gear;
    public GameObject gear_1;
    public GameObject gear_2;
    public GameObject gear_3;
    public GameObject stage_back_img;
    //メニュー画像を取得
    public GameObject setmenu;   //セット状態
    public GameObject menuImage1;
    public GameObject menuImage2;
    public GameObject menuImage3;

    /// <summary>
    /// bottom_menu1 to bottom_menu5 are five separate public references. Each must be wired in the
    /// Inspector on its own, and an unassigned one is null even when its neighbours are set.
    /// </summary>
    public GameObject bottom_menu1;   //ボトムメニューキャラ
    public GameObject bottom_menu2;   //ボトムメニューショップ
    public GameObject bottom_menu3;   //ボトムメニューホーム
    public GameObject bottom_menu4;   //ボトムメニューガチャ
    public GameObject bottom_menu5;   //ボトムメニューメール
    //バトン連続したタップ禁止
    private GameObject mail_bat;      //連続したタップ禁止
    public GameObject event_set;
    public GameObject event_bener;

    /// <summary>
    /// event_menu1 to event_menu3 are public and come from the Inspector. The time and board
    /// objects that follow are private and unserialized, so those three start null and hold an
    /// object only once code assigns one.
    /// </summary>
    public GameObject event_menu1;		//イベント開催or終わるまでの表記
    public GameObject event_menu2;		//イベントメニュー終わるまで
    public GameObject event_menu3;		//イベントメニュー終わる時
    private GameObject event_menutime_1;	//イベントメニュー2の時間計測
    private GameObject event_menutime_2;	//イベントメニュー3の時間計測
    private GameObject event_menut_ends;	//イベントメニュー3のboard
    public GameObject chara_data;     //チーム編成のキャラ
    public GameObject chara_syado;    //キャラの影
    public GameObject listC_data;     //撃破時の手持ちキャラ
    public GameObject menber_select;  //フループ選択
    public GameObject menber_back;    //グループ選択の画像
    //メール項目
    public GameObject mail_setlist;     //項目select
    /// <summary>
    /// Among the GameObject fields named mail_ from here down to mail_oll_back, only mail_bars and
    /// mail_oll_itemlist are public and set in the Inspector. Every other one is private, never
    /// appears in the Inspector, and is null until code assigns it.
    /// </summary>
    private GameObject mail_backimg;    // mail項目のback
    private GameObject mail_tabs;       // mail項目のtab
    private GameObject mail_tabs_back;  // mail項目のtabsback
    private GameObject mail_setscroll;  //maillist
    public GameObject mail_bars;        //mailの表示window
    private GameObject mail_list;       //項目生成
    private GameObject mail_next;       //項目切り替え
    private GameObject mail_back;       //項目切り替え(back)
    private GameObject mail_title;      //件名
    private GameObject mail_mains;      //本文
    private GameObject mail_degree;     //日付
    private GameObject mail_position;   //送信元
    /// <summary>
    /// Like the other private bool flags in this class, it is not serialized and starts false on
    /// every new instance, so reloading the scene resets it.
    /// </summary>
    private bool rankup_mails;     //ランクアーップ入の受信ボックス判定
    //mailランクアーップ
    public GameObject rankup_abb;       //ランクアーップ入りのbonusboard
    /// <summary>
    /// backAlpha and the four rankup_ objects after it are private and have no SerializeField
    /// attribute, so they start null. rankup_abb, just above, is the only public reference in this
    /// group.
    /// </summary>
    private GameObject backAlpha;       //フィルター
    private GameObject rankup_backimage;
    private GameObject rankup_items;
    private GameObject rankup_title;
    private GameObject rankup_main;
    //mailアイテムlist
    public GameObject mail_oll_itemlist;   //アイテム項目リスト
    private GameObject mail_getitem_button;//アイテム受け取りボタン
    private GameObject mail_getitem_end;   //受け取り済み
    private GameObject mail_oll_get;   //受け取りボート
    private GameObject mail_oll_get_ok; //受け取りokボタン
    //mail詳細
    private GameObject mail_announce;   //アイテム受け取りまで表示
    private GameObject mail_announce_backs;   //info背景白色
    private GameObject mail_announce_title; //info件名
    private GameObject mail_announce_mains; //info送信者
    private GameObject mail_icon;      //infoアイコン
    private GameObject mail_tops;      //info件名背景
    private GameObject mail_main_text; //info本分背景
    private GameObject mail_message;   //info本分背景表示
    private GameObject mail_oll_back;  //交通infoさぜんせつ戻る
    private float mail_scroll_max;
    private bool mail_main_flag;
    private bool mail_item_flag;   //アイテム受け取り表示
    private bool mail_getitem_flag;           //受け取りフラグ
    private bool mail_list_flag;              //受け取りフラグ(list)
    /// <summary>
    /// mail_item_time, mail_max, main_setcount and mail_select_num are private ints that start at
    /// 0. Code that reads one before assigning it sees 0, never a value from the Inspector.
    /// </summary>
    private int mail_item_time;               //受け取りボタン表示までの時間
    private int mail_max;
    private int main_setcount;        //while回避
    private int mail_select_num;      //リストボタンの数字固定

    public GameObject chara_icon;
    //キャラ詳細画面
    public GameObject elaborated_data;       //情報表示ボード
    public GameObject elaborated_charaName;  //キャラ名
    public GameObject elaborated_unique;     //固有ステータス
    public GameObject elaborated_requirement;//求人のステータス

    public GameObject event_stage;              //エピソードメニュー
    public GameObject stage_set;                //stageメニュー
    public GameObject stage_setback;            //stageメニューback
    public GameObject event_help;               //help
    public GameObject event_stage_times;        //event開催日数
    public GameObject event_Aggregating;        //集計中
    public GameObject event_end_out;            //イベント表記
    public GameObject event_baners;             //バナー

    //キャラ移動時の条件
    private int stagestart_time;          //開始時の演出
    /// <summary>
    /// menuImage1_time, chara_movetime, hukidasi_times and the other int counters here start at 0
    /// and hold only whole steps. Integer arithmetic is unchecked by default, so a counter that
    /// keeps growing wraps past 2147483647 to a negative number unless code compares it against a
    /// limit first.
    /// </summary>
    private int menuImage1_time;
    private int chara_movetime;
    private int hukidasi_times;
    private int event_menut_times;
    private int event_id_num;             //バナーの表記
    private int event_stage_num;          //イベントステージの準備
    private int event_getcheck;           //報酬取得チェック
    private int event_fast;               //イベント報酬速度調整
    private int event_counts;                       //報酬取得の終了
    /// <summary>
    /// These bools all start false, so each condition they track is off until code sets it. None of
    /// them is serialized, so a scene reload resets them, while the static fields further down keep
    /// their values.
    /// </summary>
    private bool event_rankItem_flag;               //報酬取得チェック
    private bool event_end_flag;                    //イベントの終了判定（挨拶失敗)
    private bool event_end_check;                   //イベントの終了判定（更新処理）
    private bool event_start_check;                 //イベントの始まり判定（更新処理)
    private bool event_end_out_flag;                //イベントの終了処理（前画面終了）
    /// <summary>
    /// A float starting at 0f, so unlike the int counters above it can hold fractional amounts.
    /// </summary>
    private float event_stage_time;              //イベントステージ開始の判定
    private bool load_event_stage;
    private bool event_stage_flag;
    /// <summary>
    /// Private and unserialized, so it is null until code assigns it. Any use before that
    /// assignment needs a null check.
    /// </summary>
    private GameObject event_next_stage;         //イベントのつぎのステージ

    private int mail_itemu_count;                //アイテム取得時ゲットボタンを押したときの固定動き
    //mailのフラグ
    private bool event_out_items;                //ランキング報酬時否判定
    //event結果
    private int ranking_set_time;                //報酬スクロール待機時間
    private int getrank_nums;                    //event報酬配布判定
    private int ranking_getnum;                  //１つ目の報酬アイテム取得判定
    /// <summary>
    /// This holds a distance as an int, so a float cast into it loses its fraction; for example,
    /// (int)12.7f stores 12 and (int)-3.9f stores -3, because the cast truncates toward zero.
    /// </summary>
    private int ranking_roolmove;                //event報酬スクロール距離
    private bool not_move;                       //サイドスクロール固定stop

    public GameObject bar_set;
    public GameObject coming_soon;

    public GameObject stage_select_menu;			//stageの選択画面
    public GameObject stage_clear;				//クリア画面の時に出す画面
    /// <summary>
    /// Private, so unlike stage_select_menu, stage_clear and stage_chara_data around it, it cannot
    /// be set from the Inspector and starts null.
    /// </summary>
    private GameObject stage_text;				//stage紹介の場所の画像

    public GameObject stage_chara_data;			//キャラ表示UIの場所
    public GameObject stage_selet_aPalne;			//ステージ一覧の場所の画像
    public GameObject event_check_button;			//イベントボタン

    public GameObject oll_aPalne;				//霊石のアイコン
    public GameObject oll_aPalne_W;				//霊石のアイコン2

    /// <summary>
    /// The scout_ references from here to scout_chara are all public Inspector fields. stage_start,
    /// declared among them, is private and starts null.
    /// </summary>
    public GameObject scout_obj;
    public GameObject scout_oll_chara;
    public GameObject scout_on;
    public GameObject scout_10_on;
    public GameObject scout_back;
    public GameObject scout_go;
    public GameObject scout_check_bar;
    public GameObject scout_alpha;			//背景暗幕
    public GameObject scout_check_yes;
    public GameObject scout_check_yes_t;
    public GameObject scout_check_yes_g;
    public GameObject scout_check_no;
    public GameObject scout_gotoshop;			//霊石購入へボタン
    public GameObject scout_img;
    private GameObject stage_start;				//ステージスタートボタン
    public GameObject scout_gear;
    public GameObject scout_chara;			//スカウトのキャラ生成
    public GameObject shop_select;
    public GameObject shop_back;
    public GameObject not_touch;			//タッチ禁止用
    public GameObject deat_end;                   //広告タップした時の禁止表示
    /// <summary>
    /// This field has the same name as its type. In expressions inside this class, the name
    /// AudioSource means the field. For member access, C# picks the field's instance member or the
    /// type's static member according to which one the member name matches.
    /// </summary>
    public AudioSource AudioSource;
    public GameObject world_set;

    public GameObject scout_elaboratedBack;		//スカウト時の詳細画面
    public GameObject chara_elaborated;			//キャラの詳細場み

    public GameObject skill_title;			//スキル説明文
    public GameObject unique_title;			//固有系説明文
    public GameObject requirement_title;		//求人系説明文
    public GameObject attribute_title;			//属性全般

    public GameObject Attachment;			//アタッチメント全般
    public GameObject skill;				//キャラのスキル

    public GameObject mini_chara;			//ミニキャラ

    public GameObject limit_over;			//制限限界到達ポップアップ

    public GameObject left_back;			//チーム編成の左矢印
    public GameObject right_back;			//チーム編成の右矢印
    public GameObject backImage3;
    public GameObject t_out_setup;

    public GameObject event_data;        //バトン表紙
    public GameObject event_day;         //イベント残り日数表示
    private GameObject top_waku;

    /// <summary>
    /// event_life_1 to event_life_3 are three private fields, not an array. They start null and do
    /// not appear in the Inspector.
    /// </summary>
    private GameObject event_life_1;
    private GameObject event_life_2;
    private GameObject event_life_3;
    /// <summary>
    /// SerializeField applies only to the declaration right after it. itemget_effect can therefore
    /// be set in the Inspector, but itemget_effect02 below has no attribute, is not serialized, and
    /// stays null until code assigns it.
    /// </summary>
    [SerializeField]
    private ParticleSystem itemget_effect;
    private ParticleSystem itemget_effect02;

    /// <summary>
    /// The eight public my_ containers from here to my_items are set in the Inspector. The
    /// my_..._text, my_degrees_bars and my_items_p fields that follow are private and unserialized,
    /// so they start null.
    /// </summary>
    public GameObject my_page;
    public GameObject my_names;         //キャラ名項目
    public GameObject my_postion;       //称号項目
    public GameObject my_logins;        //ログイン項目
    public GameObject my_agents;        //所属項目
    public GameObject my_degrees;       //称号項目（ｂ）
    public GameObject my_rankings;      //称号項目（ｃ）
    public GameObject my_items;         //アイテム項目四つある場様格納
    private GameObject my_postion_text;       //キャラ名項目
    private GameObject my_names_text;        //称号項目
    private GameObject my_logins_text;        //ログイン項目
    private GameObject my_agents_text;        //所属項目
    private GameObject my_degrees_text;       //称号項目（ｂ）
    private GameObject my_degrees_bars;       //称号ゲージ（ｂ)
    private GameObject my_rankings_text;      //称号項目（ｃ）
    private GameObject my_rankings_text2;      //称号項目（ｃ２）
    private GameObject my_rankings_text3;      //称号項目（ｃ３）
    /// <summary>
    /// my_items_p1 to my_items_p8 are individual fields with no indexable collection behind them.
    /// Code that walks them in order has to list each name.
    /// </summary>
    private GameObject my_items_p1;         //アイテム項目四つある場様格納
    private GameObject my_items_p2;         //アイテム項目四つある場様格納
    private GameObject my_items_p3;         //アイテム項目四つある場様格納
    private GameObject my_items_p4;         //アイテム項目四つある場様格納
    private GameObject my_items_p5;         //アイテム項目四つある場様格納
    private GameObject my_items_p6;         //アイテム項目四つある場様格納
    private GameObject my_items_p7;         //アイテム項目四つある場様格納
    private GameObject my_items_p8;         //アイテム項目四つある場様格納

    //属性用画像格納
    public Sprite attribute_image1;
    /// <summary>
    /// attribute_image1 to attribute_image5 are five Sprite assets. Assigning one to an
    /// Image.sprite makes the Image refer to the same asset; the texture is not duplicated.
    /// </summary>
    public Sprite attribute_image2;
    public Sprite attribute_image3;
    public Sprite attribute_image4;
    public Sprite attribute_image5;

    public Sprite not_img;
    /// <summary>
    /// itemlist_image1 to itemlist_image6 and itemlist_set1 to itemlist_set7 are separate sprite
    /// slots. not_img and item_slot_not are two further sprites that belong to neither numbered
    /// set.
    /// </summary>
    public Sprite itemlist_image1;
    public Sprite itemlist_image2;
    public Sprite itemlist_image3;
    public Sprite itemlist_image4;
    public Sprite itemlist_image5;                  // 1-6アイコンをセットする場所
    public Sprite itemlist_image6;

    public Sprite itemlist_set1;
    public Sprite itemlist_set2;
    public Sprite itemlist_set3;
    public Sprite itemlist_set4;
    public Sprite itemlist_set5;                  // 1-6アイコンをセットする場所
    public Sprite itemlist_set6;
    public Sprite itemlist_set7;                  // タップした時の背景
    //称号枠画像
    public Sprite name_waku_01;
    /// <summary>
    /// name_waku_01 to name_waku_03 are three public sprites. An unassigned one is null, and
    /// setting an Image.sprite to null leaves that Image with no sprite.
    /// </summary>
    public Sprite name_waku_02;
    public Sprite name_waku_03;

    public Sprite itemlist_image_gatya;             //アイテム欄ガチャのチケット
    public Sprite itemlist_image_gatyahozyo;        //アイテム欄ガチャ保障のチケット
    public Sprite itemlist_image_humber;            //アイテム欄ハンバーガー
    public Sprite item_slot_not;                    //アイテム欄アイテム無し表示

    public Sprite empirical_gagi_img;               //経験値がーじの種類
    public Sprite empirical_gagi_max_img;           //経験値がーじの種類
    /// <summary>
    /// skill_gagi_img_1 to skill_gagi_img_5 plus skill_gagi_img_max give six gauge sprites.
    /// empirical_gagi_img and empirical_gagi_max_img above are two more, kept in separate fields.
    /// </summary>
    public Sprite skill_gagi_img_1;                  //必要ステータスゲージの色
    public Sprite skill_gagi_img_2;
    public Sprite skill_gagi_img_3;
    public Sprite skill_gagi_img_4;
    public Sprite skill_gagi_img_5;
    public Sprite skill_gagi_img_max;



    public GameObject picbook_setting;       //chara図鑑list置き場
    public GameObject world_on;

    public GameObject world_select;    //世界選択
    public GameObject world_num;       //数字表記場所
    //ログインボーナス
    public GameObject login_bar;         //ボーナス起動
    public GameObject login_bar_getset;  //ボーナス起動getボタン場所
    public GameObject login_backItem;    //ボーナス一番後ろの画像
    public GameObject login_mainItem_bar;  //運よく
    public GameObject login_mainItem;    //運よくアイテム場所
    public GameObject login_mainItem_img;//箱画像場所
    public GameObject login_getlog;      //アイテム画像
    public GameObject login_hako;        //gototomap
    public GameObject login_get;
    /// <summary>
    /// This is the only Sprite among these login_ references: an image asset that can be placed on
    /// an Image component. The others refer to GameObjects in the scene.
    /// </summary>
    public Sprite login_hakoOpen;        //開けた後の箱画像
    public GameObject login_nextItem;    //紐付まで〇日写真表示場所
    public GameObject login_board;       //1日置きログインボーナス表示
    public GameObject login_getGia;      //1日置きgetボタン表示場所
    //敵破壊したときの超計ご報酬
    public GameObject clear_hako;         //宝箱
    public GameObject clear_get;          //decideボタン
    public GameObject clear_getGia;       //箱gia

    public GameObject notice_bar;          //お知らせフレーム
    public GameObject notice_list;         //お知らせ表示場所
    public GameObject close_b;             //お知らせclicボタン

    public GameObject setting_bar;         //設定bar
    public GameObject setting_scroll;
    public GameObject setting_button;      //設定ボタン
    public GameObject setting_alpha;      //背景幕
    public GameObject setting_alpha_sab;

    public GameObject life_button;         //スタミナ回復
    public GameObject life_recovery;       //スタミナ回復メニュー

    public GameObject menbaer_select_list;  //メンバー選択listborad;
    public GameObject ms_list;              //メンバーlist

    public GameObject nama_chenge;          //ユーザーネーム変更ボタン;
    public GameObject info_chenge;          //ボタン解説切り替え
    public GameObject bgm_chenge;           //ボタンBGM切り替え
    public GameObject item_chenge;        //サウンド切り替え
    public GameObject playset_chenge;      //プレイ中の切り替え
    public GameObject base_check;         //パスワード認証
    public GameObject picture_book;         //図鑑
    public GameObject tos_check;          //利用規約
    public GameObject setting_setup;      //設定のSE
    /// <summary>
    /// In expressions inside this class, the name InputField means this GameObject field. Where a
    /// type is expected, such as a generic type argument, the name still resolves to the
    /// UnityEngine.UI type.
    /// </summary>
    public GameObject InputField;         //名前入力項目
    public GameObject info_set;           //info項目
    public GameObject lang_set;           //言語切り替え
    public GameObject bgm_set;            //bgm
    public GameObject itemlist_set;       //ス
    //signup
    public GameObject InputField_add;      //アドレス入力
    public GameObject InputField_pass;     //パスワード

    //picbook
    //キャラ図鑑
    public GameObject picbook_gia;    //キャラ格納場所
    public GameObject chara_backimg;
    public GameObject next_chara;
    public GameObject testText;    //キャラ格納場所

    public GameObject list_oll;
    public GameObject ml_select1;
    public GameObject ml_select2;

    public GameObject scout_setting;
    /// <summary>
    /// This attribute makes the private shotEffect serialized. It can be set in the Inspector while
    /// other classes still cannot access it.
    /// </summary>
    [SerializeField]
    private ParticleSystem shotEffect;

    //SE
    public AudioSource menu_select01;         //メニュー選択
    /// <summary>
    /// Each sound is its own AudioSource reference, so several can play at once without cutting
    /// each other off. One left unassigned is null, and calling Play on it throws.
    /// </summary>
    public AudioSource window_close;            //ウィンドウ閉じる
    public AudioSource scout_01;                //スカウトSE
    public AudioSource setting_list;             //設定一番上選択
    public AudioSource popup_close01;            //食事ボード閉じる
    public AudioSource menu_back03;              // 戻る03
    public AudioSource select_01;                //選択
    public AudioSource chara_move01;            //キャラ移動
    public AudioSource czone_menu_01;           //czone選択01
    public AudioSource menu_to_cz01;            //メニューからczoneへ
    public AudioSource pi_01;                    //PI音
    public AudioSource window_move01;           //ウィンドウ移動
    public AudioSource menu_back09;             //戻る09
    public AudioSource rank_move01;             //ランキング移動SE
    public AudioSource event_bonus02;           //イベントバナー上の数字
    public AudioSource event_clear_bonus03;     //バトンクリア報酬
    public AudioSource rank_2nd3rd;             //2、3位時の時のSE
    public AudioSource rank_1st;                //1位時の時のSE
    public AudioSource exam_clear_b2;           //イベントクリアボタン
    public AudioSource card_move01;             //プロフ表示投下音
    public AudioSource daily_bonus04;           //ログインボーナスSE
    /// <summary>
    /// A C# identifier cannot begin with a digit. The leading underscore is what makes this name,
    /// and _30_login_bonus below, legal.
    /// </summary>
    public AudioSource _10_20_login_bonus;      //10日1090日報酬SE
    public AudioSource _30_login_bonus;         //30日報酬SE
    public AudioSource ads03;                    //広告開くSE
    public AudioSource item_select;              //アイテム選択時SE
    public AudioSource item_select_err;          //アイテム押せない音
    public AudioSource item_setSE;               //アイテムセットSE
    public AudioSource chara_select01;           //設定キャラ選択（開く）
    public AudioSource chara_unselect02;         //設定キャラ選択（閉じる）
    public AudioSource decide_01;               //決定
    public AudioSource chara_window_close01;    //chara設定ウィンドウ閉じる
    public AudioSource czone_open01;            //czone開く音
    public AudioSource menu_back05;             //戻る音05
    public AudioSource cz_chara_decide01;     	//czone左設定キャラ決定音
    public AudioSource daliy_bonus;            	//ログインボーナスのドア開く音
    public AudioSource fall_01;                	//落下音
    public AudioSource chara_select01c;        	//テーム編成で後ろに控えてENコスト持ちキャラタップ
    public AudioSource trigger_04;            	//available開く音
    public AudioSource slot_poen01;            	//available開く時のslot音
    public AudioSource treasure_get02;          //宝箱開けた時
    public AudioSource decide04;                //決定04
    public AudioSource stamp01;                 //判
    public AudioSource stamp_get01;             //判をゲット
    public AudioSource event_bunus;             //limitアタック報酬獲得演出
    public AudioSource popup03;            		//ポップアップSE
    public AudioSource prof_back01;           	//戻る01



    //SE音量設定
    private int volume_mute;

    //スカウト画面
    private GameObject scout_touch;               //スカウト演出
    /// <summary>
    /// center_gia1 to center_gia3, bottom_waku, light_effect and scout_charaimg are private and
    /// unserialized, so each is null until code assigns it.
    /// </summary>
    private GameObject center_gia1;
    private GameObject center_gia2;
    private GameObject center_gia3;
    private GameObject bottom_waku;
    private GameObject light_effect;
    private GameObject scout_charaimg;

    //スカウトタブ
    private GameObject get_scout_tab;             //スカウトタブ
    /// <summary>
    /// Both sprites are public Inspector assets, while get_scout_tab just above is private and has
    /// to be assigned by code.
    /// </summary>
    public Sprite get_scout_tab_img1;      //通常タブ
    public Sprite get_scout_tab_img2;      //チョビ記載タブ

    //item詳細項目
    public GameObject item_icon;            //アイテムアイコン
    public GameObject set_mask;             //マスクを格納するための空オブジェクト

    /// <summary>
    /// getItem1 to getItem3 are public and set in the Inspector. They are separate from the private
    /// item1_box to item3_box declared much further down.
    /// </summary>
    public GameObject getItem1;
    public GameObject getItem2;
    public GameObject getItem3;

    //スカウト時のアナウンス
    public GameObject scout_anauns;			//一番はじめのアナウンス
    public GameObject scout_anauns_Olist;		//すべてへ
    public GameObject scout_setlist;			//キャラをセットする場所
    public GameObject scout_a_button;

    private float scout_scroll_max;			//すべてのスクロール最大数

    //広告
    public GameObject baner;                   //広告
    /// <summary>
    /// These are typed Texture, not Sprite. They can go straight into a texture slot such as
    /// RawImage.texture, but Image.sprite cannot take them without first creating a Sprite.
    /// </summary>
    public Texture douga_baner;
    public Texture nomar_baner;
    private bool douga_check;                   //動画広告最終判定

    //資産
    public GameObject housyuu;
    public GameObject housyuu_coin;

    //info
    public GameObject return_set;         //infoに戻る
    public GameObject new_checks;         //new判定
    private GameObject new_text_scroll;
    private GameObject new_texts;
    /// <summary>
    /// new_text_sc_mins and scroll_y start at 0f. new_checks and new_datas in this group are
    /// public, while new_text_scroll, new_texts and new_scroll are private and start null.
    /// </summary>
    private float new_text_sc_mins;       //スクロール最小
    private bool new_baners_check;        //new判定
    public GameObject new_datas;          //new警告
    private GameObject new_scroll;
    public Sprite info_img1;
    public Sprite info_img2;
    private float scroll_y;



    //ユーザーネームの入手
    public Text set_useradd;
    /// <summary>
    /// set_useradd, set_userpass and the Text fields that follow refer directly to
    /// UnityEngine.UI.Text components. Code can read or write their text property without a
    /// GetComponent call, which the GameObject references elsewhere would need.
    /// </summary>
    public Text set_userpass;
    //ユーザーネームの入手
    public GameObject testbar_t;
    public Text testReturn;
    public Text outText;
    public Text jsonText;
    public Text signatureText;
    //add-b
    public GameObject degree_set;//称号の場所
    public GameObject degree_backimg;//称号背景
    public GameObject degree_bar;//背景画像
    public GameObject degree_scroll;//スクロール
    private GameObject degree_backs;//スクロール
    /// <summary>
    /// A string field starts null, not empty. Calling a method such as Split or Length on it before
    /// it is assigned throws NullReferenceException.
    /// </summary>
    private string player_degree_data;
    private float degree_scroll_max;
    /// <summary>
    /// degree_scroll_max and degree_move start at 0f and degree_scroll_check starts false.
    /// degree_backs, just above, is the only private GameObject among the degree_ fields.
    /// </summary>
    private float degree_move;
    private bool degree_scroll_check;
    private bool event_opens;//イベント開催中か否かを判別
    public GameObject degree_alpha;//--ボタン押せるか

    //アイテム欄画像
    public Sprite itemsets1;
    public Sprite itemsets2;
    public Sprite itemsets3;               //　アイテム欄の画像
    //枠用画像
    public Sprite select_b1;              //選択前
    public Sprite select_b2;              //選択した後

    //画像を変更
    public Sprite icon_waku_g;
    /// <summary>
    /// This block and the two after it each hold one sprite per suffix: g, s and n. Code that picks
    /// among them from a numeric or enum value has to map that value to the matching field itself.
    /// </summary>
    public Sprite icon_waku_s;
    public Sprite icon_waku_n;             //　コモン・スベシャル・イベント用アイコン枠に変更する

    public Sprite backGear_g;
    public Sprite backGear_s;
    public Sprite backGear_n;              //　コモン・スベシャル・イベント用アイコン枠に変更する

    public Sprite standing_img_g;
    public Sprite standing_img_s;
    public Sprite standing_img_n;          //　コモン・スベシャル・イベント用アイコン枠に変更する

    public Sprite skill_type_img1;         //単体技
    public Sprite skill_type_img2;         //全体技
    public Sprite skill_type_img3;         //割合技
    public Sprite skill_type_img4;         //回復技
    public Sprite skill_type_img5;         //蘇生技

    /// <summary>
    /// skill_type_img1 to skill_type_img5 above and meter_img1 to meter_img5 here are two sets of
    /// five sprites. A number from 1 to 5 matches one field in each set by suffix; 0 or 6 matches
    /// none.
    /// </summary>
    public Sprite meter_img1;              //メーター陸
    public Sprite meter_img2;              //メーター壱
    public Sprite meter_img3;              //メーター上
    public Sprite meter_img4;              //メーター超
    public Sprite meter_img5;              //メーター世界
    //スター画像
    public Sprite g_star;
    public Sprite s_star;
    //なるみ
    public Sprite narutomi_1;
    public Sprite narutomi_2;

    //スタミナ回復画像
    public Sprite life_pointImage1;
    public Sprite life_pointImage2;

    public Sprite menu_on;
    public Sprite menu_off;                //　メニュー画像（ボトムメニュー）

    //なるみ位置調整
    public GameObject narutomi_obj;
    public GameObject serihu;

    //スタミナが回復するまでの時間
    public GameObject un_life_time;

    //spバナー
    private GameObject event_life;
    /// <summary>
    /// From event_life above to rankup_description, only event_message_effect, rankup_set and
    /// rankup_description are public. The rest, including the four event_mr_rankin_sprite fields,
    /// are private and start null.
    /// </summary>
    private GameObject event_ranking;
    private GameObject event_types;		//SP,LE…にて発動する
    private GameObject event_text;		//state共通の期間使用値となる
    private GameObject event_score;
    private GameObject event_rank;
    private GameObject event_rank_in;
    private GameObject event_end_ranking;       //イベント終了時に表示する場所
    private GameObject event_end_rankset;       //イベント終了時に表示する場所
    private GameObject event_end_alpha;		//イベント終時幕
    private GameObject event_message;
    private GameObject event_message_apalne;
    private GameObject event_message_img;
    public GameObject event_message_effect;
    private GameObject event_ranks;			//順位に出現
    private GameObject event_ranks_num1;		//順位の上位数値  もし、Tの場合には非表示
    private GameObject event_ranks_num2;		//順位の下位数値　もし、Tの場合には非表示
    private GameObject event_mr_rankin;		//Mでの順位場所
    private GameObject event_mr_rankin_img1;	//M報酬アイコン起動場所
    private GameObject event_mr_rankin_img2;
    private GameObject event_mr_rankin_img3;
    /// <summary>
    /// These four Sprite fields are private. Unlike the public sprites elsewhere, they cannot be
    /// set in the Inspector and must be assigned by code. There are four sprites here against three
    /// event_mr_rankin_img objects.
    /// </summary>
    private Sprite event_mr_rankin_sprite1;
    private Sprite event_mr_rankin_sprite2;
    private Sprite event_mr_rankin_sprite3;
    private Sprite event_mr_rankin_sprite4;
    public GameObject rankup_set;			//event終了時の報酬受けとりの場所
    private GameObject rankup_checks;       //ランクアップ報酬での最終チェック（単位‥枚受け取り）
    private GameObject rankup_text;         //ランクアップ報酬の表示文
    private GameObject rankup_entry;        //ランクアップ報酬口数受け取り
    private GameObject rankup_setpostion;   //場所設定場所
    public GameObject rankup_description;   //説明値


    //life設定　レンダーをキャラセットに貼り付ける

    private bool event_lite_e_check;                //イベントライフの初回false it lt

    private bool hakase_life_end;                   //イベントライフを使った時のフラグ
    //ranking報酬主人いの開閉と動き
    public GameObject event_end_setps;
    //mailを開いた時フォーカスを画面から取る
    public GameObject event_aplane;
    //playeddata
    private GameObject event_end_scroll;	//ランキング報酬の主装置
    /// <summary>
    /// Like event_set_stage_data, rankup_set_stage_data, degreeS_data and postion_data further
    /// down, this string starts null, not empty.
    /// </summary>
    private string event_rank_list;			//event終了時用の台帳

    //stage表示関連
    public GameObject stage_back;                   //ステージセレクトバック
    public GameObject Advertisement_check;         //広告判定用

    public Text serihu_text;                        //なるみ
    //picbook-ed
    public GameObject picbook_elaborated;           //図鑑内プロフ
    private int picbook_select_list;                //プロフ内リスト表示名
    //BaseStates
    private GameObject skill_gage;
    public GameObject skill_max;
    //BaseStates_ed

    //BaseStates_setting ed
    public GameObject base_setting;
    /// <summary>
    /// Apart from the public base_setting, every base_ field here is private. The GameObjects start
    /// null, and base_main_text is a Text component reference that code has to assign before use.
    /// </summary>
    private GameObject item_open;
    private GameObject base_alpha;
    private GameObject base_back;
    private GameObject base_title;
    private GameObject base_set;
    private GameObject base_scroll;
    private GameObject base_main;
    private Text base_main_text;
    private bool stage_roll_flag; //ステージアイテム回収フラグ





    private int setting_move_time;
    private int speech_check; //会話固定
    private int speech_rank_check; //ランクアップ時固定
    //playgame項目
    private bool game_play;
    //クリーク時絵演出部分
    //１ページ脳ほん文
    private GameObject pb_back_list1;
    private GameObject pb_back_list2;

    //アップデートチェックをよける
    public GameObject app_update_check;



    //ショップ関係
    private bool shop_scroll_check;
    /// <summary>
    /// shop_scroll_move and shop_scroll_max start at 0f and shop_scroll_check starts false.
    /// base_scroll_max and base_scroll_move further down also start at 0f.
    /// </summary>
    private float shop_scroll_move;
    private float shop_scroll_max;
    //ニュース、避難訓練項目
    //news

    private float news_scroll_move;        //広告情報最大数

    private float base_scroll_max;
    private float base_scroll_move;


    //キャラ情報をurlから取得
    private string event_set_stage_data;     //イベントステージの初期化時
    private string rankup_set_stage_data;    //イベントランクアップ時
    private float chara_data_h;              //キャラ一覧の高さをスキルで拡張


    //ステージを１つ増やす時は、ここも一つずつ増やすこと
    public static string stage_data;
    private string degreeS_data;
    private string postion_data;
    private int serihu_rank_max;
    /// <summary>
    /// This field is public and static, so it is not serialized. Its one value is shared class-wide
    /// and survives scene loads. serihu_rank_max just above and h_serihu_max further down are
    /// ordinary instance ints that reset to 0 with each new component.
    /// </summary>
    public static int serihu_max;
    //キャラ図鑑判定
    public GameObject set_coin;              //資金値の計算、movechose
    //DataLoad
    private string csvName;
    private bool load_dataflag;
    private int get_shopnum;
    private int oll_play_stage;              //全ステージ
    //触れる
    private float tap_time;
    /// <summary>
    /// tapPoint, mag, now_mag and currentTapPoint all start at Vector3.zero. A difference between
    /// two of them is itself a Vector3; with tapPoint (100, 200, 0) and currentTapPoint (130, 180,
    /// 0), currentTapPoint minus tapPoint is (30, -20, 0), whose magnitude is about 36.06.
    /// </summary>
    private Vector3 tapPoint;
    private Vector3 mag;
    private Vector3 now_mag;
    private Vector3 currentTapPoint;

    //フリック
    private Vector3 swipe_TapPoint;
    /// <summary>
    /// Vector3 is a value type, so assigning swipe_TapPoint to delay_swipe_TapPoint copies the
    /// coordinates. Later changes to one do not affect the other.
    /// </summary>
    private Vector3 delay_swipe_TapPoint;

    //スカウト時位置座標の格納
    private Vector3 scout_pos;
    //アイパッドバック
    public Sprite ipad_backimg;
    //移動(変更無し)
    private float world_moveX;
    private float world_moveY;
    private float swipe_backpoint;        //mainメニューの戻りを規制する
    //強スワイプ用キャラ移動
    private float swipe_tapmove;          //もっと強いスワイプ
    private bool swipe_on;
    private bool swipe_move;
    private bool news_move;
    //スワイプの差分
    private float swipe_difference;
    private float swipe_scoutD;
    //宝くじ
    private bool scratch_ok;

    //必要ステータス
    private float skill_gage_num;
    private int chara_requirement;
    //下位スキル有無
    private int database_charaRN;
    //進化元
    private GameObject setOb;
    //スカウトスキルの仲介地
    private int scout_effect_type;
    private float light_e_scale;

    private int select_scout_type;      //種別選択
    private int scout_count;            //スカウト回数
    private int scout_back_count;       //演出返還時のカウント
    private int scout_select;           //カード選択
    private bool charaselect_flag;      //キャラセレクト
    private int stage_setraund;         //チームセット時の始まりステージ場所


    /// <summary>
    /// tap_X, tap_Y, swipe_X and swipe_Y store single coordinates as floats, not as Vector3 values,
    /// so each axis is saved and read on its own.
    /// </summary>
    private float tap_X;       //タップ場所の保存
    private float tap_Y;       //タップ場所の保存
    private float swipe_X;      //フリック場所の保存
    private float swipe_Y;      //フリック場所の保存
    /// <summary>
    /// moderation, rotation_speed and rotation_set start at 0f. Any movement computed by
    /// multiplying with one of them stays 0 until code gives it a non-zero value; for example, 50f
    /// times 0f is 0f.
    /// </summary>
    private float moderation;   //移動レート　タップ用
    private float rotation_speed;  //移動レート　フリック用
    private float rotation_set;    //移動レート　たっぷ用　フリック用
    private int chara_list_max; //すべてのキャラ枚数

    private float menuI_YPos;
    private float moveTime;
    private float w;
    private float h;
    private int chara_count_max;          //すべての籍
    private int chara_scout_max;
    private float menu1_moveY;
    private int tap_stage_num;            //上記の保存付近


    private int chara_numbar_count;     //通番
    private int chara_pics_count;      //枚数
    private int chara_select_count;     //stage選択時
    private int set_movement;           //清音サウンドセット
    //世界選択
    private bool world_select_flag;
    private int world_session;          //日



    private int speak_time;     //プロフィールページ動作

    //movestage
    private int movetime;
    //login関連
    private int get_login_bonus;      //ボーナス受け取り
    //event関連
    private int back_event_types;
    /// <summary>
    /// back_event_types above and the four ints from here to back_event_rank3 start at 0. A stored
    /// 0 looks the same as a value that was never written, unless code tracks that difference
    /// separately.
    /// </summary>
    private int back_event_num;      //終了時参照
    private int back_event_rank1;    //tp,lt終了時参照
    private int back_event_rank2;    //tp
    private int back_event_rank3;    //tp
    //login関連
    private int login_total;          //もらえる日数を確定
    private int get_login_type;        //タイプ結果参照用
    private int get_login_num;         //ナンバー判基

    private int get_housyuu_coin;      //常設駅内のコイン
    private bool login_check;          //loginスピード変更
    private bool event_login_check;    //eventloginスピード変更
    private int stage_getover;         //ステージアイテム上限値
    private int stage_item_box_count;   //itembox保管切り替え
    //event
    private string event_items;         //eventitem情報
    private int event_days;             //event残り日数
    private float event_scroll_max;
    private float event_scrolls;        //期間中は一つにまとまるらしい
    private bool getback_flag;          //eventアイテム使用行動解析
    private int stage_select_move;      //ステージセレクト時の動きフラグ
    private bool stage_clear_adjustment;//クリア時の表示調整フラグ
    private int rankup_select;          //ランクアップ報酬作成参照
    private bool rankup_flag;           //ランクアップ報酬作成参照
    private float door_time;            //ドア開ける速度調整
    //課金時の参照
    private bool billing_item_flag;  //プレイ済みフラグを参照する
    private int Pchecks;            //データ参照の安定化フラグ
    //ページ管理用
    private bool moveflag;          //ページ対象行き先フラグ
    /// <summary>
    /// Because this int is public, Unity serializes it, and its starting value is whatever the
    /// scene or prefab saved, not necessarily 0. menu_switch_num below works the same way, while
    /// menu_backcount and backup_menus are private and start at 0.
    /// </summary>
    public int menu_switchcount;			//メニュー切り替えの種類を減らすためのフラグ
    private int menu_backcount;			//戻る一覧画面一方通行にする
    public int menu_switch_num;
    private int backup_menus;               //バックアップ用数値

    private int pb_list_select;        //一覧からキャラ図鑑設定incase

    private float serihu_w;
    private float serihu_h;

    public GameObject shop_scroll;

    //menucont
    private bool stage_menu_open;
    private bool rankup_menu_open;
    private int rankup_first;
    private GameObject getItem_obj;

    //画面タップの防止
    private float fall_y;
    private int getlife_time;
    private int kaihuku_num;

    private int getphp_time;
    private bool return_flag;
    private bool getLife_flag;

    private bool life_saves;

    //database値とシーンを遷移時の受け渡し

    //プレイヤーのステータス
    private int player_gatya;
    private int player_aid_gatya;
    private int player_rank;
    private int door_anime_set;

    private int player_bgm_f_in;    //4月フェスBGM切り替えフラグ
    private float player_bgm_times;
    private int player_bgm_max;
    private int emprical_value_count;         //余剰経験値
    private bool info_switch;

    //ショップ再生フラグ
    private int shop_return_gia;

    private string event_player_data;

    //情報書き換え用フラグ
    private int first_check;            //stageselect変更値
    private float Gcount;               //すべらせるスクロール
    private int news_ok;                //reload時の判定旨
    private int news_check;             //1＝失敗
    private bool news_open;             //必用情報管
    private float news_max_sc;

    //お知らせNewアイコン表示
    public GameObject new_datacheck;    //更新された情報をを参加する

    private int time_remaining;
    private int un_pa_time;
    private int un_la_time;
    private int un_time_remaining;
    private int un_time_zi;
    private int un_time_hun;
    private bool eventlife_flag;

    private int eventlife_times;
    private int protection_time_access;//eventlife保護
    private int aout_time_access;			//イベント遷移時組み替え
    private int lapsed_time;
    private int get_accessTimes;		//保護を通り抜けた時間を保存
    private int event_ac_time1;			//初期接続保護解除
    private int event_ac_time2;			//初期接続保護解除
    private int event_ac_time3;			//初期接続保護解除
    private bool event_ac_flag;			//初期接続保護解除
    private bool event_timeout;			//イベント遷移時の動きを同じにする
    private bool event_menut_moves;     //イベント遷移時の動きを同じにする
    private int event_outflag;          //イベント終了時のrute判別参照使用
    /// <summary>
    /// item1_box to item3_box are private and unserialized, so they start null. They are not the
    /// same fields as the public getItem1 to getItem3 set in the Inspector.
    /// </summary>
    private GameObject item1_box;
    private GameObject item2_box;
    private GameObject item3_box;

    private bool y_out;                 //オフライン時の再接続を制限
    private bool getLogins;             //ログインボーナス判定


    //assetbunnndleの管理
    private int load_end;               //assetbundleのドラットアンドドロップのエラーを暫定回避する
    /// <summary>
    /// Four of the seven AssetBundle fields in this block are public static. Any code can reach
    /// them as menu.assetBundleChara and so on, and they outlive both the menu instance and scene
    /// changes. Clear, Scout and Events, like assetBundleHakase further down, belong to each
    /// component. Unity refuses to load a bundle while another loaded bundle holds the same
    /// content, so a static handle that is never unloaded blocks loading that bundle again.
    /// </summary>
    public static AssetBundle assetBundleChara;
    public static AssetBundle assetBundleBack;
    public static AssetBundle assetBundleNewMenu;
    private AssetBundle assetBundleClear;
    public static AssetBundle assetBundleShop;
    private AssetBundle assetBundleScout;
    private AssetBundle assetBundleEvents;
    //おしゃべりbot
    public GameObject h_chara_set;      //body、headがを起動する基準点
    public GameObject h_chara_set_head; //顔部分
    public GameObject h_chara_set_body; //体部分
    public GameObject h_chara_roll_head;//ひにち、天気、りんご、しゃべり口の動作部分
    public GameObject hukidasi;         //ふ起き出し
    public Text hukidasi_text;          //ふきだしの文言
    private int h_serihu_max;           //しゃべりの数
    private int next_setpos;            //先に送る数
    /// <summary>
    /// This is a Vector3 value, so storing a position here copies the three coordinates. Moving the
    /// object later does not change what is stored.
    /// </summary>
    private Vector3 get_charaset;       //場所を忘れた時の保存の聖域
    //動き中のランダム格納池　Hakase3
    private int action_round;           //動きの記録
    private int action_time;            //動くまでの時間
    private int action_select;          //動いた場合のランダム
    private int action_obj;             //動き時のobj
    private int action_obj_img;         //動き時のobjの使い分け
    private bool action_flag;           //オブジェクトの移動フラグ
    private bool obj_move_flag;         //オブジェクトの移動フラグ
    //得意知名
    private float headW;                //胴体管理
    private float headH;                //胴体管理
    //picbook-ed
    //おしゃべり関連
    private string hakase_text;
    private string oll_hakase_text;
    private int speak_set;              //しゃべり出しの状態
    private int sesshon;                //しゃべり出しの状態
    private AssetBundle assetBundleHakase;
    //ボーナスカード
    private Sprite stamp_card;
    //非課金報酬
    public GameObject clear_bonas;
    private GameObject clear_bonas_img;

    //スカウト時の巻き戻り演出
    private float wpos;
    private bool scout_oks;


    //スマホの使用ページ取得

    private float in_now_move;
    private float end_now_move;

    private int bonus_card;

    /// <summary>
    /// A class-level string shared by all code that reads menu.receipt. Like stage_data, it is not
    /// serialized and starts null until something assigns it.
    /// </summary>
    public static string receipt;
}
