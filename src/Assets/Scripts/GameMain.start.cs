/*
 * Builds the whole battle-and-puzzle screen once, when the component starts. It fills the skill
 * tables for skills 1 to 5, reads the screen size once, and sizes every UI element as a fraction
 * of that width w and height h. It clones prefabs into fixed-size pools of enemies, texts, effects
 * and projectiles, then lays out the MAX_X by MAX_Y panel grid with random colors. A running
 * counter stc numbers the grid cells from 1, and that number indexes every per-panel array
 * (_instance, _del_panel, color_box and others), while panelToDrawable maps a cell back to its
 * number. A second pass re-colors cells that count_check flags and textures each panel, and
 * stage_chenge runs last, once every object exists.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

public partial class GameMain : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
        // players_select_skill gives each party slot 0 to 3 an index into the skill tables below,
        // so the four slots hold skills 1, 4, 2 and 5.
        players_select_skill[0] = 1;
        players_select_skill[1] = 4;
        players_select_skill[2] = 2;
        players_select_skill[3] = 5;

        // Slot 2 starts at 14, the same as skill_turn[2] for the skill it holds; the other three
        // slots start at 0.
        players_skill_turn[0] = 0;
        players_skill_turn[1] = 0;
        players_skill_turn[2] = 14;
        players_skill_turn[3] = 0;

        // The skill tables are indexed from 1, and index 0 is never filled here. Names and texts
        // are the strings the skill bar is set up to show.
        skill_name[1] = "パワーフォース";
        skill_name[2] = "呪式：かまいたち";
        skill_name[3] = "サンダーブレイク";
        skill_name[4] = "癒しの水";
        skill_name[5] = "サンダーフラッシュ";
        skill_text[1] = "3ターンの間、自身の攻撃力が2倍になる";
        skill_text[2] = "敵全体にダメージを与える";
        skill_text[3] = "指定した敵の防御力を20％下げる";
        skill_text[4] = "ＨＰを50％回復する";
        skill_text[5] = "パズルを一部消して攻撃を行う";
        // skill_turn is a per-skill turn count, and skill_type equals the skill index for all five
        // skills.
        skill_turn[1] = 8;
        skill_turn[2] = 14;
        skill_turn[3] = 8;
        skill_turn[4] = 8;
        skill_turn[5] = 12;
        skill_type[1] = 1;
        skill_type[2] = 2;
        skill_type[3] = 3;
        skill_type[4] = 4;
        skill_type[5] = 5;
        // The per-skill numbers line up with the texts: skill 1 pairs up_stets 2.0 and Effect_time
        // 3 with attack doubled for 3 turns, skill 3 pairs 20 with defense down 20%, and skill 4
        // pairs 50 with a 50% HP heal.
        up_stets[1] = 2.00f;
        cons_num[1] = 1;
        Number_type[1] = 2;
        Effect_time[1] = 3.00f;
        consultation[1] = 1.00f;

        up_stets[2] = 100.00f;
        cons_num[2] = 0;
        Number_type[2] = 0;
        Effect_time[2] = 0.00f;
        consultation[2] = 3.00f;

        up_stets[3] = 20.00f;
        cons_num[3] = 2;
        Number_type[3] = 1;
        Effect_time[3] = 3.00f;
        consultation[3] = 2.00f;

        up_stets[4] = 50f;
        cons_num[4] = 0;
        Number_type[4] = 1;
        Effect_time[4] = 0.00f;
        consultation[4] = 1.00f;

        consultation[5] = 0.00f;
        up_stets[5] = 0;
        cons_num[5] = 0;
        Number_type[5] = 0;
        Effect_time[5] = 0.00f;
        // Only skill 5 gets a falling_set entry, here 5.
        falling_set[5] = 5;

        stage_name = "stage";
        stage_nunber = "テキストテスト\n初級";
        // All 60 refObj slots hold the same reference: whatever GameObject.Find returns for
        // "Beam", which is null if no active object has that name.
        for (int i = 0; i < 60; i++)
        {
            refObj[i] = GameObject.Find("Beam");
        }
        // Requests a 60 fps frame rate.
        Application.targetFrameRate = 60;
        //パネルの確保
        GameObject _instance1 = GameObject.FindGameObjectWithTag("GameMain");

        //パネルの初期化
        for (int i = 0; i < 11; i++)
        {
            // The loop clears indices 0 to 10, then index 10 is set to 1, so only the last entry
            // is non-zero.
            color_chenge[i] = 0;
        }
        color_chenge[10] = 1;

        // w and h are read only once, and the sizes and positions below are fractions of them, so
        // the layout follows the resolution at start-up.
        w = Screen.width;
        h = Screen.height;
        target_data = string.Format("{0}", w);
        
        // Fills nine grid coordinates 0.88 apart (0.06, 0.94, 1.82 up to 7.10). The panel loop
        // below uses them for both x and y.
        for (int i = 0; i <= 9 -1; i++)
        {
            setPanelPos[i] = (0.06f + (i * 0.88f));
        }

        
        // reso_w is the display's current width, while reso_h is the window height. Both are
        // passed to SetResolution after the background is sized.
        int reso_w = Screen.currentResolution.width;
        int reso_h = Screen.height;

        // Sizes the background at full screen width with a 1080:847 aspect. If that covers less
        // than half the screen height, it is grown to exactly half the height instead. Example:
        // w=1080, h=2400 gives 847 < 1200, so the height becomes 1200 and the width 1200/847*1080
        // ≈ 1530.
        float scl_w = w;
        float scl_h = w / 1080f * 847f;
        if (scl_h < h * 0.5f)
        {
            scl_h = h * 0.5f;
            scl_w = (h * 0.5f) / 847 * 1080;
        }

        backGroundImage.GetComponent<RectTransform>().sizeDelta = new Vector2(scl_w, scl_h);
        // Centered a quarter of the screen height above the parent's origin.
        backGroundImage.transform.localPosition = new Vector3(0, h * 0.25f);
        // The player strip is reset to full width with a 1080:190 aspect, which is 190 px tall at
        // w=1080. Its y is h*0.5 minus half its own height.
        scl_w = w;
        scl_h = w / 1080f * 190f;
        backplayere_Image.GetComponent<RectTransform>().sizeDelta = new Vector2(scl_w, scl_h);
        backplayere_Image.transform.localPosition = new Vector3(0,  h * 0.5f - (scl_h * 0.5f));
        // Applies the captured size in windowed mode (false) at a 60 Hz refresh rate.
        Screen.SetResolution(reso_w,reso_h,false,60);
        

        // Reading .material gives this renderer its own material copy. The outline is made fully
        // transparent and then hidden.
        MeshRenderer material_icon_tw = panel_outimg.GetComponent<MeshRenderer>();
        material_icon_tw.material.color = new Color(0, 0, 0, 0);
        material_icon_tw.gameObject.SetActive(false);
        // backImage and swipe_m_effect are clones. The swipe particles start stopped and with no
        // live particles.
        backImage = Instantiate(backAnime);
        swipe_m_effect = Instantiate(swipe_move);
        swipe_m_effect.Stop();
        swipe_m_effect.Clear();
        kabe_UP.gameObject.SetActive(false);
        kabe_end.gameObject.SetActive(false);

        //パラメータの設定
        stage_num = 1;
		stage_type = 1;
		stage_count = 1;
		// enemy_pop is indexed [k, j], with k from 0 to 19 and j from 0 to 2, and is zeroed here.
		for (int j = 0; j < 3; j++) {
			for (int k = 0; k < 20; k++) {
				enemy_pop [k, j] = 0;
			}
		}

        // pp_w is the scale that makes a 129-unit-wide character panel span 15% of the screen
        // width. At w=1080 it is 162/129 ≈ 1.256.
        pp_w = (float)(w * 0.15f) / 129.0f;

        //キャラクター１のパネルの作成
        Sprite charaChange = null;
        // spr_h is half the scaled height of a 213-unit panel. Each panel's center is placed that
        // far below h*0.5.
        float spr_h = (pp_w * 213.0f) / 2.0f;
        
        // Replaces the prefab reference with its clone. Near the end of Start the four panels,
        // their rocks, the life gauge and several texts are parented to this clone.
        player_dates = Instantiate(player_dates);
        // All four slots load the same portrait sprite; only the frame sprite and texture image
        // differ.
        charaChange = Resources.Load<Sprite>("image/chara/cluster_0");
        panels[0] = Instantiate(charaPanels1);
        // イメージ画像を上記で使った画像に差し替え
        panels[0].GetComponent<Image>().sprite = charaChange;
        // The four panels sit at x = -0.24w, -0.08w, 0.08w and 0.24w, 0.16w apart and symmetric
        // about the center.
        panels[0].transform.localPosition = new Vector3(-(w * 0.24f), (h*0.5f)-spr_h-(w*0), 0);
        panels[0].SetActive(true);

        // waku2 starts invisible through its CanvasGroup alpha of 0, while waku gets this slot's
        // frame sprite, red here.
        panel_waku[0] = panels[0].transform.Find("waku2").gameObject;
        panel_waku[0].GetComponent<CanvasGroup>().alpha = 0;

        GameObject panel_waku1 = panels[0].transform.Find("waku").gameObject;
        charaChange = Resources.Load<Sprite>("image/gamemain/cluster_waku_red");
        panel_waku1.GetComponent<Image>().sprite = charaChange;

        panels[0].transform.localScale = new Vector3(pp_w, pp_w);
        panels[0].name = "skill1";
        // Only this first panel has its BoxCollider resized, to a 0.15w square.
        panels[0].GetComponent<BoxCollider>().size = new Vector3((w * 0.15f) , (w * 0.15f) , 0.0f);

        // A shotRock clone with image1, the same image panels of color 1 get. It sits 32 scaled
        // units (pp_w/2*64) left of the panel and 0.1125w below it.
        cluster_bool[0] = Instantiate(shotRock);
        cluster_bool[0].GetComponent<Renderer>().material.mainTexture = image1;
        cluster_bool[0].transform.localPosition = new Vector3(panels[0].transform.localPosition.x - (pp_w / 2.0f * 64.0f), panels[0].transform.localPosition.y - (float)(w *0.1125f), 0);

        // Font is 6% of the width. This slot's text box is h*0.14 tall, while the other three
        // slots use h*0.08.
        cluster_data_text[0] = panels[0].transform.Find("Btext").gameObject;
        cluster_data_text[0].GetComponent<Text>().fontSize = (int)(w * 0.06f);
        cluster_data_text[0].GetComponent<RectTransform>().sizeDelta = new Vector3(w * 0.2f, h * 0.14f);

        // Keeps the gage and gage2 children, looked up by name, for later updates.
        cluster_gage[0] = panels[0].transform.Find("gage").gameObject;
        cluster_gage_liteUp[0] = panels[0].transform.Find("gage2").gameObject;

        // キャラクター2のパネルの作成
        charaChange = Resources.Load<Sprite>("image/chara/cluster_0"); 
        // Slot 1 repeats slot 0's build with the blue frame, image2 and x = -0.08w.
        panels [1] = Instantiate(charaPanels1);
		panels [1].SetActive (true);
        // イメージ画像を上記で使った画像に差し替え
        panels [1].GetComponent<Image> ().sprite = charaChange;
		panels [1].transform.localPosition = new Vector3 (0-(w * 0.08f), (h * 0.5f) - spr_h - (w * 0), 0);

        panels[1].transform.localScale = new Vector3(pp_w, pp_w);
        panel_waku[1] = panels[1].transform.Find("waku2").gameObject;
        panel_waku[1].GetComponent<CanvasGroup>().alpha = 0;

        panel_waku1 = panels[1].transform.Find("waku").gameObject;
        charaChange = Resources.Load<Sprite>("image/gamemain/cluster_waku_blue");
        panel_waku1.GetComponent<Image>().sprite = charaChange;
       

        panels [1].name = "skill2";
		cluster_bool[1] = Instantiate (shotRock); 
        cluster_bool[1].GetComponent<Renderer>().material.mainTexture = image2;
        cluster_bool[1].transform.localPosition = new Vector3(panels[1].transform.localPosition.x - (pp_w / 2.0f * 64.0f), panels[1].transform.localPosition.y - (float)(w * 0.1125f) , 0);
	
		cluster_data_text [1] = panels [1].transform.Find ("Btext").gameObject;
		cluster_data_text [1].GetComponent<Text> ().fontSize = (int)(w *0.06f);
        cluster_data_text[1].GetComponent<RectTransform>().sizeDelta = new Vector3(w *0.2f, h *0.08f);


        cluster_gage [1] = panels [1].transform.Find ("gage").gameObject;
        cluster_gage_liteUp[1] = panels[1].transform.Find("gage2").gameObject;


        // キャラクター3のパネルの作成
        charaChange = Resources.Load<Sprite>("image/chara/cluster_0"); 
		// Slot 2 uses the yellow frame, image3 and x = 0.08w.
		panels [2] = Instantiate (charaPanels1);      
        // イメージ画像を上記で使った画像に差し替え
        panels [2].GetComponent<Image> ().sprite = charaChange;
		panels [2].transform.localPosition = new Vector3 ((w * 0.08f) , (h * 0.5f) - spr_h - (w * 0), 0);
        panels[2].transform.localScale = new Vector3(pp_w, pp_w);
        panel_waku[2] = panels[2].transform.Find("waku2").gameObject;
        panel_waku[2].GetComponent<CanvasGroup>().alpha = 0;

        panel_waku1 = panels[2].transform.Find("waku").gameObject;
        charaChange = Resources.Load<Sprite>("image/gamemain/cluster_waku_yellow");
        panel_waku1.GetComponent<Image>().sprite = charaChange;

        panels [2].name = "skill3";
		panels [2].SetActive (true);
		cluster_bool[2] = Instantiate (shotRock); 
        cluster_bool[2].GetComponent<Renderer>().material.mainTexture = image3;
        cluster_bool[2].transform.localPosition = new Vector3(panels[2].transform.localPosition.x - (pp_w / 2.0f * 64.0f), panels[2].transform.localPosition.y - (float)(w * 0.1125f), 0);
		cluster_data_text [2] = panels [2].transform.Find ("Btext").gameObject;
		cluster_data_text [2].GetComponent<Text> ().fontSize = (int)(w *0.06f);  
        cluster_data_text[2].GetComponent<RectTransform>().sizeDelta = new Vector3(w * 0.2f, h *0.08f);

        cluster_gage[2] = panels[2].transform.Find("gage").gameObject;
        cluster_gage_liteUp[2] = panels[2].transform.Find("gage2").gameObject;


        // キャラクター4のパネルの作成
        charaChange = Resources.Load<Sprite>("image/chara/cluster_0"); 
		// Slot 3 uses the cluster_waku_bw frame, image4 and x = 0.24w.
		panels [3] = Instantiate (charaPanels1);
        // イメージ画像を上記で使った画像に差し替え
        panels [3].GetComponent<Image> ().sprite = charaChange;
		panels [3].transform.localPosition = new Vector3 ((w * 0.24f), (h * 0.5f) - spr_h - (w * 0), 0);
        panels[3].transform.localScale = new Vector3(pp_w, pp_w);
        panel_waku[3] = panels[3].transform.Find("waku2").gameObject;
        panel_waku[3].GetComponent<CanvasGroup>().alpha = 0;

        panel_waku1 = panels[3].transform.Find("waku").gameObject;
        charaChange = Resources.Load<Sprite>("image/gamemain/cluster_waku_bw");
        panel_waku1.GetComponent<Image>().sprite = charaChange;

        panels [3].name = "skill4";
		panels [3].SetActive (true);
		cluster_bool[3] = Instantiate (shotRock); 
        cluster_bool[3].GetComponent<Renderer>().material.mainTexture = image4;
        cluster_bool[3].transform.localPosition = new Vector3(panels[3].transform.localPosition.x - (pp_w / 2.0f * 64.0f), panels[3].transform.localPosition.y - (float)(w * 0.1125f), 0);
		cluster_data_text [3] = panels [3].transform.Find ("Btext").gameObject;
		cluster_data_text [3].GetComponent<Text> ().fontSize = (int)(w * 0.06f);
        cluster_data_text[3].GetComponent<RectTransform>().sizeDelta = new Vector3(w * 0.2f, h * 0.08f);

        cluster_gage[3] = panels[3].transform.Find("gage").gameObject;
        cluster_gage_liteUp[3] = panels[3].transform.Find("gage2").gameObject;
        

		// The life-gauge frame is a scene object and is shown directly, not cloned.
		PlifeGageW.gameObject.SetActive (true);

		//プレイヤーライフゲージ
		PlayerLifeGage = Instantiate (PlifeGage);
		// The player's life gauge starts full.
		PlayerLifeGage.fillAmount = 1.0f;
		PlayerLifeGage.transform.SetParent (canvasObject.transform, false);
		PlayerLifeGage.gameObject.SetActive (true);

		rtPlayer = PlayerLifeGage.GetComponent (typeof(RectTransform)) as RectTransform;

        // scale_r_hp maps 408 units of gauge art onto 30% of the width. The fill sits half of a
        // 56-unit height below h/2 and is 0.64w by 50 units, inside a 0.75w by 56-unit frame at
        // the same height.
        float scale_r_hp = (w * 0.3f) / 408.0f;
        rtPlayer.anchoredPosition = new Vector2 (0, (h / 2) - (56.0f * scale_r_hp / 2));
        rtPlayer.sizeDelta = new Vector2(w * 0.64f , 50.0f * scale_r_hp);

        PlifeGageW.transform.localPosition = new Vector3(0, (h / 2) - (56.0f * scale_r_hp / 2), 0);
        PlifeGageW.GetComponent<RectTransform>().sizeDelta = new Vector2(w * 0.75f, 56.0f * scale_r_hp);

        // Shifts the fill 0.045w to the right of the frame's center.
        PlayerLifeGage.transform.localPosition += new Vector3(w * 0.045f, 0);

        //経験値バー
        player_exp_bar = Instantiate(player_exp_bar);
        // The experience bar starts empty and hidden. Its height is 7 units of 0.75w/90; at w=1080
        // one unit is 9, so the bar is 63 tall and its line below is 90.
        player_exp_bar.fillAmount = 0;
        player_exp_bar.transform.SetParent(Gmenu.transform, false);
        player_exp_bar.gameObject.SetActive(false);

        scale_r_hp = 7.0f * (w * 0.75f / 90);
        player_exp_bar.rectTransform.sizeDelta = new Vector2(w * 0.72f, scale_r_hp);

        // The bar's outline starts full and hidden, 0.75w wide.
        player_exp_bar_line = Instantiate(player_exp_bar_line);
        player_exp_bar_line.fillAmount = 1;
        player_exp_bar_line.transform.SetParent(Gmenu.transform, false);
        player_exp_bar_line.gameObject.SetActive(false);


        scale_r_hp = 10.0f * (w * 0.75f / 90);
        player_exp_bar_line.rectTransform.sizeDelta = new Vector2(w * 0.75f, scale_r_hp);

        //ワンモアゲージ
        one_more_gauge = Instantiate(one_more_gauge);
        // The one-more gauge starts full and hidden, 64 units tall for every 1080 px of width.
        one_more_gauge.fillAmount = 1;
        one_more_gauge.transform.SetParent(Bcanvas.transform, false);
        one_more_gauge.gameObject.SetActive(false);
        scale_r_hp = 64.0f * ((float)w / 1080);
        one_more_gauge.rectTransform.sizeDelta = new Vector2(w, scale_r_hp);

        // Uses the scene object one_more_gaugeW itself, not a clone, and sizes it through
        // localScale rather than sizeDelta. Both gauges are then placed at half the line's scale
        // height and z -1.5; at w=1080 that height is 66, so y is 33.
        one_more_gauge_line = one_more_gaugeW;
        one_more_gauge_line.fillAmount = 1;
        one_more_gauge_line.transform.SetParent(Bcanvas.transform, false);
        one_more_gauge_line.gameObject.SetActive(true);
        scale_r_hp = 66.0f * ((float)w / 1080);
        one_more_gauge_line.transform.localScale = new Vector3(w, scale_r_hp);
        one_more_gauge_line.transform.localPosition = new Vector3(0, one_more_gauge_line.transform.localScale.y /2, -1.50f);
        one_more_gauge.transform.localPosition = new Vector3(0, one_more_gauge_line.transform.localScale.y / 2 ,- 1.50f);


        // Finds mozi while it is still active, because GameObject.Find skips inactive objects,
        // then hides it; the stored reference stays valid.
        mozi = GameObject.Find("mozi");
        mozi.SetActive(false);



        // Builds three enemy slots. Each gets a portrait, a damage text, a turn marker, an
        // item-drop text, a life gauge and a menu button, all starting hidden or empty.
        for (int k = 0; k < 3; k++)
        {
            // 3体分のインスタンスの生成
            enemy_damage[k] = 0;
            enemy_D_move[k] = 0;
            enemy_panel[k] = Instantiate(enemy);
            // イメージ画像を上記で使った画像に差し替え
            enemy_panel[k].GetComponent<Image>().sprite = enemy_image1;

            // Uses the same fixed local position that enemyPositon is given further down.
            enemy_panel[k].transform.localPosition = new Vector3(-0.19f, 6.19f, -0.13f);
            enemy_panel[k].SetActive(false);
            RectTransform rt = enemy_panel[k].GetComponent(typeof(RectTransform)) as RectTransform;
            // size_es is the width (0.2w) and width_es the height, 455/310 of it. At w=1080 that
            // is 216 by about 317.
            float size_es = w * 0.2f;
            float width_es = size_es / 310 * 455;
            rt.sizeDelta = new Vector2(w * 0.2f, width_es);
            // 敵キャラのレイヤー変更
            enemy_panel[k].gameObject.layer = LayerMask.NameToLayer("unit");
            // Clones the conbo prefab. conbo is only replaced by its own clone after this loop, so
            // enemy_text and ItemDorp copy the unsized prefab.
            enemy_text [k] = Instantiate (conbo);

			enemy_text [k].fontSize = (int)(h *0.04f);
			enemy_text [k].gameObject.SetActive (false);
			enemy_text [k].color = new Color(255,255,255,1);
			// The turn marker is scaled so 212 units span 0.3w, placed half the enemy height below
			// its parent's origin, and shows the first turn sprite.
			float scale_r_es = w * 0.3f / 212;
			enemy_setturn [k] = Instantiate (enemy_turn);
			enemy_setturn [k].transform.SetParent (Gmenu.transform, false); 
			enemy_setturn [k].transform.localPosition = new Vector3(0, -(width_es / 2), 0);
            enemy_setturn [k].transform.localScale = new Vector3(scale_r_es, scale_r_es, 1);
			enemy_setturn [k].SetActive (false);
            enemy_setturn [k].GetComponent<Image>().sprite = enemy_setturn_image[0];

			ItemDorp[k] = Instantiate (conbo); 
			ItemDorp [k].transform.SetParent (Gmenu.transform, false);
			ItemDorp [k].transform.localPosition = new Vector3 (0, 0 , 0) ;
			ItemDorp [k].fontSize = (int)(h *0.03f);
            ItemDorp [k].gameObject.SetActive (false);
			ItemDorp [k].rectTransform.sizeDelta = new Vector2 ((w /2) , (h * 0.09f));

            // The life fill is a child of its frame: 0.25w by 0.01h inside 0.26w by 0.015h. It
            // starts at fillAmount 0.
            EnemyLifeGageW[k] = Instantiate(lifeGageW);
            EnemyLifeGageW[k].transform.SetParent(Gmenu.transform, false);
            EnemyLifeGageW[k].GetComponent<RectTransform>().sizeDelta = new Vector2(w * 0.26f, h * 0.015f);
            EnemyLifeGageW[k].gameObject.SetActive(false);
            // 敵ライフゲージ
            EnemyLifeGage[k] = Instantiate(lifeGage);
			EnemyLifeGage [k].fillAmount = 0.0f;
            EnemyLifeGage [k].transform.SetParent (EnemyLifeGageW[k].transform, false);

            rtEnemy[k] = EnemyLifeGage [k].GetComponent (typeof(RectTransform)) as RectTransform;
            // Names the portraits enemy0 to enemy2.
            enemy_panel[k].name = "enemy" + k;

            // 各パラメータの初期化
            rtEnemy[k].anchoredPosition = new Vector2(0, 0);
            rtEnemy[k].sizeDelta = new Vector2(w * 0.25f, h * 0.01f);
            enemy_hp[k] = 0.0f;      // 敵のHPの大きさ
			enemy_max_hp[k] = 0.0f;  // 敵最大HPの大きさ
			// Each enemy has five enemy_w_type entries, all cleared.
			for (int i = 0; i < 5; i++) {
				enemy_w_type [k, i] = 0; // 属性の対象
			}
			// Clones three menu buttons, all hidden. Button 2 is later moved into the skill bar.
			botton_menu [k] = Instantiate (Botton_data);
			botton_menu [k].name = "botton_menu" + k;
			botton_menu [k].transform.SetParent (Gmenu.transform, false);
			botton_menu [k].SetActive (false);

		}

		// Covers five rows. player_skill_up gets "＠" only in its first five columns, while the two
		// stock arrays are cleared across all ten.
		for (int k = 0; k < 5; k++) {
			gravity_stock [k] = 0;
			cluster_p_moveFlam [k] = 0;
			for (int s = 0; s < 10; s++) {
				if (s < 5) {
					player_skill_up [k, s] = "＠";
				}

				stockpanel_data [k, s] = 0;
				stock_plus_check [k, s] = false;
			}
		}
		// wave is replaced by its clone, offset (w/2, -h/4) and given a full-screen-sized rect.
		wave = Instantiate (wave);
		wave.transform.SetParent (Gmenu.transform, false);
		testEnemy [0] = wave.GetComponent (typeof(RectTransform)) as RectTransform;
		testEnemy [0].anchoredPosition = new Vector2 ((w / 2), -(h * 0.25f));
		testEnemy [0].sizeDelta = new Vector2 (w, h);
		wave.fontSize = (int)(h * 0.06f);

		// From here on conbo is the sized clone. The pooled texts 3 to 5 created in the loop below
		// copy this instance, not the prefab.
		conbo = Instantiate (conbo);
		conbo.fontSize = (int)(h * 0.05f);
		conbo.rectTransform.sizeDelta = new Vector2 ((w / 2), (h * 0.16f));
		countT = conbo.GetComponent (typeof(RectTransform)) as RectTransform;
		countT.anchoredPosition = new Vector2 (0, -(h * 0.25f));

		// one_more's y offset is a fixed -300 regardless of screen size, while its x offset is
		// w/4.
		one_more = Instantiate (one_more);
		one_more.fontSize = (int)(h * 0.05f);
		one_more_timeViewer = one_more.GetComponent(typeof(RectTransform)) as RectTransform;
		one_more_timeViewer.anchoredPosition = new Vector2((w / 4), -300);

        //ターゲットカーソル
        target_icon = Instantiate(target_icon);
        // The target cursor starts hidden on the gmenu layer as a 0.3w square.
        target_icon.transform.localPosition = new Vector3(0, 0, 0);
        target_icon.SetActive(false);
        target_icon.transform.SetParent(Gmenu.transform, false);
        target_icon.gameObject.layer = LayerMask.NameToLayer("gmenu");
        RectTransform context_panel = target_icon.GetComponent<RectTransform>();

        context_panel.sizeDelta = new Vector2(w * 0.30f, w * 0.30f);

        // The same vector every enemy_panel was given as its local position.
        enemyPositon = new Vector3(-0.19f, 6.19f, -0.13f);

		// EnemyPoint stores enemy 0's local scale, not a position.
		EnemyPoint = enemy_panel [0].transform.localScale;
        

		// Only enemy_atk[0] is given a value here.
		enemy_atk [0] = 100.0f;

		// All four slots start with attack, defense and HP of 25. The combined player_hp and
		// player_max_hp are left at 0.
		player_atk[0] = 25.0f;
		player_atk [1] = 25.0f;
		player_atk [2] = 25.0f;
		player_atk [3] = 25.0f;

		player_skill_counter [0] = 0;
		player_skill_counter [1] = 0;
		player_skill_counter [2] = 0;
		player_skill_counter [3] = 0;

		player_def [0] = 25.0f;
		player_def [1] = 25.0f;
		player_def [2] = 25.0f;
		player_def [3] = 25.0f;
		//プレイヤーのHPの大きさ
		players_hp [0] = 25.0f;
		players_hp [1] = 25.0f;
		players_hp [2] = 25.0f;
		players_hp [3] = 25.0f;
		player_hp = 0;

		player_max_hp = 0;
		// パネルパーティクル
		// 64個（8×8）のインスタンスの生成
		for (int i = 0; i < 64; i++) {
            // Each power effect is parented to test_setPanel with its local values kept, put on
            // the effect layer and stopped so nothing plays yet.
            efect_move[i] = false;

            // ドロップ・消すし前エフェクトオブジェクト
            efect_set[i] = false;
            efect_powar[i] = Instantiate(paworEffect);
            efect_powar[i].transform.SetParent(test_setPanel.transform, false);
            // エフェクトオブジェクトレイヤー定義
            efect_powar[i].gameObject.layer = LayerMask.NameToLayer("effect");
			// 見えないようにしておく
			efect_powar[i].Stop ();
		}

		//スティック用
		for (int i = 0; i < 64; i++) {
			// Assigning transform.parent keeps the world position, unlike the SetParent(...,
			// false) calls elsewhere, which keep local values.
			_pressing_panel [i] = Instantiate (stock);
			_pressing_panel [i].transform.parent = _instance1.transform;     

			_pressing_panel [i].gameObject.layer = LayerMask.NameToLayer("gmenu");
			_pressing_panel [i].SetActive (false);

            // One damage particle effect per index under Bcanvas, stopped until used.
            damage_effect[i] = Instantiate(damege_efect);
            damage_effect[i].transform.SetParent(Bcanvas.transform, false);
            damage_effect[i].Stop();

            //味方側のプレフ
            if (i < 10) {
				// Ten missiles, parked at local (w, h) and hidden.
				setShotMissile[i] = Instantiate (missile);
				setShotMissile [i].transform.SetParent (Bcanvas.transform, false);
				setShotMissile [i].transform.localPosition = new Vector3 (w, h ,0);
                setShotMissile[i].GetComponent<RectTransform>().sizeDelta = new Vector2(w*0.15f , h*0.15f);
                setShotMissile [i].SetActive (false);

				// Text slots 3, 4 and 5 clone the sized conbo instance; slots 0 to 2 and 6 to 9
				// clone Acquisition_experience. Slots 0 to 5 are given their roles near the end of
				// Start.
				if (i == 4 || i == 5 || i == 3)
                {
                    player_data_text[i] = Instantiate(conbo);
                }
				else 
				{
                    player_data_text[i] = Instantiate(Acquisition_experience);
                }

				player_data_text [i].name = "player_data_text" + i;

				player_data_text [i].transform.SetParent (Gmenu.transform, false);
				player_data_text [i].gameObject.SetActive (false);
				player_data_text [i].fontSize = (int)(h * 0.02f);
				player_data_text [i].color = new Color (255, 255, 255, 1);

				RectTransform rt_bl = player_data_text [i].GetComponent (typeof(RectTransform)) as RectTransform;
                rt_bl.sizeDelta = new Vector2(w * 0.4f, h * 0.1f);
            }

			// Creates 20 result texts and 20 testCharaDatas texts, all hidden, and clears
			// item_drop.
			if (i < 20) {
				item_drop[i] = 0;
				Result[i] = Instantiate (Acquisition_experience);
				Result[i].name = "result" + i;
				Result[i].transform.SetParent (Gmenu.transform, false);
				Result[i].gameObject.SetActive (false);

				Result[i].fontSize = (int)(h * 0.03f);
				Result[i].color = new Color (255, 255, 255, 1);
				RectTransform rt_st = Result[i].GetComponent (typeof(RectTransform)) as RectTransform;
				rt_st.sizeDelta = new Vector2 (w * 0.8f, h * 0.2f);

				testCharaDatas[i] = Instantiate (Acquisition_experience);
				testCharaDatas[i].name = "testCharaDatas" + i;
				testCharaDatas[i].transform.SetParent (Gmenu.transform, false);
				testCharaDatas[i].gameObject.SetActive (false);
				testCharaDatas[i].fontSize = (int)(h * 0.02f);
				testCharaDatas[i].color = new Color (255, 0, 0, 1);

				rt_st = testCharaDatas[i].GetComponent (typeof(RectTransform)) as RectTransform;
				rt_st.sizeDelta = new Vector2 (w * 0.2f, h * 0.1f);
			}
			// Creates 38 combo texts, each a w/7 square under the puzzle panel, with their flags
			// and counters cleared.
			if (i < 38) {
                //消した時のコンボ以外のコンボテキスト
                conb_panel_text[i] = Instantiate(Acquisition_experience);
                conb_panel_text[i].name = "conbo_text" + i;
                conb_panel_text[i].gameObject.SetActive(false);
                conb_panel_text[i].fontSize = (int)(w * 0.03f);
                conb_panel_text[i].color = new Color(255, 255, 255, 1);
                conb_panel_text[i].transform.SetParent(test_setPanel.transform, false);

                conb_panel_Tflag[i] = false;
                conb_panel_Tcount[i] = 0;

                RectTransform w_ttt = conb_panel_text[i].GetComponent(typeof(RectTransform)) as RectTransform;
                w_ttt.sizeDelta = new Vector2(w / 7, w / 7);
            }

			// Fifty pooled shotRock clones, parked at (w, h) and hidden.
			if (i < 50) {
				setShotRock [i] = Instantiate (shotRock);
				setShotRock [i].transform.SetParent (Bcanvas.transform, false);
				setShotRock [i].transform.localPosition = new Vector3 (w, h ,0);
				setShotRock [i].SetActive (false);
			}
		}

        //パネル（落ちコンやシンなど）
        panel.GetComponent<BoxCollider>();
        // Turns off gravity on the prefab's Rigidbody before cloning, so every panel cloned below
        // starts with gravity off.
        panel.GetComponent<Rigidbody>().useGravity = false;
        // stc numbers cells from 1 in x-major order: cell (x, y) gets x*MAX_Y + y + 1, so (0, 0)
        // is 1 and (1, 0) is MAX_Y + 1.
        int stc = 1;
		for (int x = 0; x < MAX_X; x++) {
			for (int y = 0; y < MAX_Y; y++) {
				color_check_box [x, y] = 0; // 生成時コンボチェック
				// The integer Random.Range excludes its upper bound, so colors run from 1 to
				// COLOR_SET - 1. color_box and panelToColor both get this roll.
				int ret1 = UnityEngine.Random.Range (1, COLOR_SET);
				color_box[stc] = ret1;
				//色の格納
				panelToColor [x, y] = ret1;
				bound_flag [stc] = false;
				moveEnd [stc] = false;
				panelToTarget[x, y] = 0;
				//ターゲットの番号を格納
				panel_end_moves[x, y] = 0;
				//パネルの動きを格納
				panel_end_speed[x, y] = 0;
				//パネルの動きの大きさを格納
				panelToDrawable [x, y] = stc;
				//パネルのトランスフォームをパネルの２次元配列にマップ
				combocheck_data [x, y] = 0;
				stockcheck_data [x, y] = 0;
				delcheck_data [x, y] = 0;
				panelTotalDCount [x, y] = 0;
				dellpanel_moves [stc] = 0;
				dellpanel_counts [stc] = 0;
				enmpt_panel [stc] = 0;
				dellpanel_Scale [stc] = 0;
				dellpanel_break [stc] = 0;
				//消した時のスケール変更エフェクト
				efect_locomotion [stc] = 0;
				//消した時のエフェクト位置
				movementdata_f [stc] = 0;
				bound_time [stc] = 0;
				moveCount_b [stc] = 0;
				stock_switch_check [stc] = 0;
				stock_color [stc] = 0;
				stock_bound_box [stc] = 0;
				stock_time_box [stc] = 0;
				// tap_time is a single field, reset on every pass through the loop.
				tap_time = 0;

                // One delete effect per cell, under the puzzle panel.
                delE_set[stc] = Instantiate(delEffect);
                delE_set[stc].transform.SetParent(test_setPanel.transform, false);

				//空用プレフ
				_instance[stc] = Instantiate(panel); 
				// The SetParent call right after overrides this parent, so the panel ends up under
				// test_setPanel with its local values kept.
				_instance [stc].transform.parent = _instance1.transform;
				_instance [stc].transform.SetParent (test_setPanel.transform, false);

				// パネルの名前
				_instance [stc].name = "panel" + stc;
				// The position set next is setPanelPos shifted by -3.45 in x and -3.6 in y at z
				// 0.6. Column 0 lands at x -3.39 and column 1 at -2.51.
				_instance [stc].transform.eulerAngles = new Vector3 (0, 0, 0);
				//パネルの位置

                _instance[stc].transform.localPosition= new Vector3(setPanelPos[x] - 7 * 0.5f + 0.05f, setPanelPos[y] - 7 * 0.5f - 0.1f, 0.6f);
				// Cells in row 0 or column 0, or at MAIN_MOVE_MAX_X or MAIN_MOVE_MAX_Y, are
				// created but kept inactive.
				if (x == 0 || y == 0 || x == MAIN_MOVE_MAX_X || y == MAIN_MOVE_MAX_Y) {
					_instance [stc].SetActive (false);
				}

				//消えるプレハブ
				_del_panel[stc] = Instantiate(panel);
				//デバッグ用に名前を付ける
				_del_panel [stc].name = "del_panel" + stc;
				//エデット上での親パネルのトランスフォームを格納
				_del_panel [stc].transform.SetParent (test_setPanel.transform, false);
				//消えるパネルの角度を０に
				_del_panel [stc].transform.eulerAngles = new Vector3 (0, 0, 0);
				//消えるパネルの位置を代入
				_del_panel [stc].transform.localPosition = new Vector3 ( setPanelPos[x] - 7 * 0.5f , setPanelPos[y] - 7 * 0.5f - 0.1f, 0);
				// The delete copy sits 0.05 further left than its panel, at z 0, and stays hidden
				// until used.
				_del_panel [stc].SetActive (false);


				//消した時のパネルステータス
				del_ForcePower [stc] = 0;
				del_comboNum [stc] = 0;
				del_gravity [stc] = 0;
				del_comboCheck [stc] = 0;
				del_moveCount [stc] = 0;

                //パネルの初期スケールを取得
                if (Scale == 0)
				{
					// Reads the scale once, from the first panel created while Scale is still 0.
					Scale_set = _instance [stc].transform.localScale;
					Scale = Scale_set.x;

				}
                // Advancing stc keeps the cell number in step with the (x, y) loop order.
                stc++;
			}
		}

        // dorp_panel is replaced by its clone and attached to Gmenu with its world position kept.
        // It gets a uniform scale of w/7*1.6, about 247 at w=1080, and a half-transparent white
        // color.
        dorp_panel = Instantiate(dorp_panel);
        dorp_panel.name = "dorp_panel";
        dorp_panel.transform.parent = Gmenu.transform;
        dorp_panel.transform.localScale = new Vector3(w / 7 * 1.6f, w / 7 * 1.6f, w / 7 * 1.6f);

        dorp_panel.gameObject.layer = LayerMask.NameToLayer("gmenu");
        dorp_panel.SetActive(false);
        dorp_panel.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.5f);

        //パズルの色決め
        int color_check_data = 0;
		// The second pass restarts stc at 1 so it visits cells in the same order and reaches the
		// same _instance.
		stc = 1;
		for (int x = 0; x < MAX_X; x++) {
			for (int y = 0; y < MAX_Y; y++) {
				color_check_data = count_check (x, y);
				// When count_check reports 3 or more, colors from 1 upward are tried and the first
				// whose count_color_check is below 3 is kept. Setting i to COLOR_SET ends the
				// search, provided COLOR_SET is at least MAIN_COLOR_MAX - 1. If no color passes,
				// the random color stays, and color_box keeps the first roll in every case.
				if (color_check_data >= 3) {
					for (int i = 1; i < MAIN_COLOR_MAX; i++) {
						int ock = count_color_check (x, y, i);
						if (ock < 3) {
							panelToColor [x, y] = i;
							i = COLOR_SET;
						}
					}
				}

				// The current material color is read before texturing. Its RGB is written back
				// with alpha 0.8.
				Color cl = _instance [stc].GetComponent<Renderer> ().material.color;
				_instance [stc].GetComponent<Renderer> ().material.EnableKeyword ("_EMISSION");
                // Colors 1 to 5 pick image1 to image5; any other value leaves the prefab's texture
                // in place.
                if (panelToColor[x,y] == 1)
                {
                    _instance[stc].GetComponent<Renderer>().material.mainTexture = image1;
                }
                if (panelToColor[x, y] == 2){
					_instance [stc].GetComponent<Renderer> ().material.mainTexture = image2;
                }
					
                if (panelToColor[x,y] == 3){
					_instance [stc].GetComponent<Renderer> ().material.mainTexture = image3;
                }
					
                if (panelToColor[x,y] == 4)
                {
                    _instance[stc].GetComponent<Renderer>().material.mainTexture = image4;
                }

                if (panelToColor[x,y] == 5)
                {
                    _instance[stc].GetComponent<Renderer>().material.mainTexture = image5;
                }
					
                _instance[stc].GetComponent<Renderer>().material.color = new Color(cl.r, cl.g, cl.b, 0.8f);
				// Each cell's del_alpha starts at 0.75.
				del_alpha [stc] = 0.75f;
				stc++;
			}
		}


		// Moves the HUD root under Gmenu, keeping its local values.
		player_dates.transform.SetParent(Gmenu.transform, false);

        // bomb_set and bomb are first attached to canvasObject, then moved again. Their final
        // parents are player_dates and bomb_set.
        bomb_set.transform.SetParent(canvasObject.transform, false);
        bomb.transform.SetParent(canvasObject.transform, false);

        bomb_set.transform.SetParent(player_dates.transform, false);
        bomb.transform.SetParent(bomb_set.transform, false);
        // The bomb art has a 140:119 aspect at 0.13w wide. Its x of -(0.5w - 0.065w) puts its left
        // edge on the left screen edge.
        float scale_sp = (w * 0.13f) / 140.0f * 119.0f;
        bomb_set.rectTransform.sizeDelta = new Vector2(w * 0.13f, scale_sp);
        bomb.rectTransform.sizeDelta = new Vector2(w * 0.13f, scale_sp);
        bomb_set.transform.localPosition = new Vector3(0  - (w * 0.5f - (w * 0.13f * 0.5f)), h * 0.42f);

        //宝箱の取得 
        takara_drop = Instantiate(takara);
        // The treasure clone is parked at (w, h). The takara field itself, not a clone, becomes a
        // 0.05w icon at the top left, y 0.47h, under player_dates.
        takara_drop.transform.SetParent(Gmenu.transform, false);
        takara_drop.rectTransform.sizeDelta = new Vector2(w * 0.1f, w * 0.1f);
        takara_drop.transform.localPosition = new Vector3(w, h);
        takara.rectTransform.sizeDelta = new Vector2(w * 0.05f, w * 0.05f);
        takara.transform.localPosition = new Vector3(0 - (w * 0.5f - (w * 0.05f * 0.5f)), h * 0.47f);
        takara.transform.SetParent(player_dates.transform, false);

        ((Component)player_data_text[0]).transform.SetParent(bomb_set.transform, false);
        ((Component)player_data_text[0]).transform.localPosition = new Vector3(0, 0, 0);
        // Text 0 shows the bomb percentage inside bomb_set, starting at "0%".
        player_data_text[0].text = "0%";
        ((Component)player_data_text[0]).gameObject.SetActive(true);

        //ライフ数表示

        ((Component)player_data_text[1]).transform.localPosition = PlayerLifeGage.transform.localPosition;
        ((Component)player_data_text[1]).gameObject.SetActive(true);
        // Text 1 shows life as "0/0". Its position is copied from the life gauge while it is still
        // under Gmenu; it is moved to player_dates near the end with local values kept.
        player_data_text[1].text = "0/0";

        //所有ダイヤ数
        ((Component)player_data_text[2]).transform.localPosition = new Vector3(0 - (w * 0.5f - (w*0.1f)), h * 0.47f, 0);
        ((Component)player_data_text[2]).gameObject.SetActive(true); 

        // Text 2 shows the diamond count, "×0", at x -0.4w, left-aligned.
        player_data_text[2].rectTransform.sizeDelta = new Vector2(w * 0.1f, w * 0.1f);
        player_data_text[2].text = "×0";
        player_data_text[2].alignment = TextAnchor.MiddleLeft;

        //スキルバーの作成
        skill_bar = Instantiate(skill_bar);
        // The skill bar is hidden by a zero scale rather than by deactivation. The children
        // activated below stay invisible until the scale is restored.
        skill_bar.transform.localScale = new Vector3(0.0f,0.0f);
        skill_bar.transform.SetParent(Gmenu.transform, false); 
        skill_bar.GetComponent<RectTransform>().sizeDelta = new Vector2(w * 0.8f, w * 0.8f);
        skill_bar.GetComponent<CanvasGroup>().alpha = 0.9f;
        ((Component)player_data_text[3]).transform.SetParent(skill_bar.transform, false);
        ((Component)player_data_text[3]).transform.localPosition = new Vector3(0, w * 0.8f/2 - w * 0.06f, 0);
        // The skill-name title sits 0.06w below the top of the 0.8w square, at y 0.34w.
        player_data_text[3].text = "スキル名";
        player_data_text[3].rectTransform.sizeDelta = new Vector2(w * 0.8f, w * 0.10f);
        ((Component)player_data_text[3]).gameObject.SetActive(true);
        player_data_text[3].fontSize = (int)(w * 0.06f);

        ((Component)player_data_text[4]).transform.SetParent(skill_bar.transform, false);
        ((Component)player_data_text[4]).transform.localPosition = new Vector3(0, h * 0.025f, 0);
        // The description box is 0.8w by 0.45w, top-aligned, just above the bar's center.
        player_data_text[4].text = "スキル説明";
        player_data_text[4].rectTransform.sizeDelta = new Vector2(w * 0.8f, w * 0.45f);
        ((Component)player_data_text[4]).gameObject.SetActive(true);
        player_data_text[4].alignment = TextAnchor.UpperCenter;
        player_data_text[4].fontSize = (int)(w * 0.04f);

        // Button 2 is shown inside the skill bar but starts non-interactable, labeled with text 5
        // as "使用不能".
        botton_menu[2].transform.SetParent(skill_bar.transform, false);
        botton_menu[2].SetActive(true);
        botton_menu[2].transform.localPosition = new Vector3(0, -h * 0.15f, 0);
        botton_menu[2].GetComponent<RectTransform>().sizeDelta = new Vector2(w * 0.3f, w * 0.2f);
        botton_menu[2].GetComponent<Button>().interactable = false;

        ((Component)player_data_text[5]).transform.SetParent(botton_menu[2].transform, false);
        ((Component)player_data_text[5]).gameObject.SetActive(true);
        ((Component)player_data_text[5]).transform.localPosition = new Vector3(0, 0, 0);
        player_data_text[5].text = "使用不能";
        player_data_text[5].fontSize = (int)(w * 0.06f);
        player_data_text[5].color = new Color(30, 30, 30,1);
        ((Component)player_data_text[5]).GetComponent<RectTransform>().sizeDelta = new Vector2(w * 0.30f, w * 0.2f);

        // The final parenting under player_dates keeps each object's local position and scale as
        // set above.
        cluster_bool[0].transform.SetParent(player_dates.transform, false);
        cluster_bool[1].transform.SetParent(player_dates.transform, false);
        cluster_bool[2].transform.SetParent(player_dates.transform, false);
        cluster_bool[3].transform.SetParent(player_dates.transform, false);
        panels[0].transform.SetParent(player_dates.transform, false);
        panels[1].transform.SetParent(player_dates.transform, false);
        panels[2].transform.SetParent(player_dates.transform, false);
        panels[3].transform.SetParent(player_dates.transform, false);
        PlifeGageW.transform.SetParent(player_dates.transform, false);
        PlayerLifeGage.transform.SetParent(player_dates.transform, false);
        ((Component)player_data_text[1]).transform.SetParent(player_dates.transform, false);

        // Enemy portraits go under Bcanvas and their damage texts under Gmenu.
        for (int i = 0; i < 3; i++)
        {

            enemy_panel[i].transform.SetParent(Bcanvas.transform, false);
            ((Component)enemy_text[i]).transform.SetParent(Gmenu.transform, false);

        }

        // 攻撃エフェクト（音無し版）
        enemy_attackEffect[0] = Instantiate(attackEffect);
        // The local position is set before SetParent(..., false), which keeps that local value
        // under Gmenu. The size is 0.7w wide with a 500:722 aspect.
        enemy_attackEffect[0].SetActive(false);
        enemy_attackEffect[0].transform.localPosition = new Vector3(w, h, 0);
        enemy_attackEffect[0].transform.SetParent(Gmenu.transform,false);
        float scale_a = w * 0.7f / 722 * 500;
        enemy_attackEffect[0].GetComponent<RectTransform>().sizeDelta = new Vector2(w * 0.7f,scale_a);


        // one_more and conbo are attached to Gmenu only at this point.
        one_more.transform.SetParent(Gmenu.transform, false);
        conbo.transform.SetParent(Gmenu.transform, false);

        // The falling-attack effect starts hidden, stopped and parked at (w, h).
        fa_effect = Instantiate(falling_attack_E);
        fa_effect.gameObject.SetActive(false);
        fa_effect.Stop();
        fa_effect.transform.SetParent(Gmenu.transform, false);
        fa_effect.transform.localPosition = new Vector3(w,h,0);

        // Called last, after every pool, gauge and panel above exists.
        stage_chenge();


	}

}
