/*
 * Runs the give-up dialog on the settings window and two board-path helpers that add codes to the
 * shared strings checks_section and checks_amount. give_upset is a small state machine keyed on
 * give_up_flag. The first call shows the dialog, hides the BGM, SE and quit controls, and sets the
 * flag. A later call with 1 confirms the give-up. Any other value restores the window and clears
 * the flag. panel_movefist_check follows a chain of move panels recursively. panel_warp_check
 * moves the box through a linked cell.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public partial class puzzle_main : MonoBehaviour {

	///<summary>
	/// ギブアップ選択の操作
	/// 0:ギブアップ設定
	/// 1:ギブアップしますか選択(yes)
	/// else:ギブアップしますか選択(no)
	/// 本番はActiveのみでやっていますが、本当は直接生成、削除をします
	///</summary>
	public void give_upset(int select_num){
		if(!give_up_flag){// ギブアップ設定
			// The "give_up_checkt" prompt, localised by start.la_chenge, is shown when the player
			// cannot act or has unlimited life. Otherwise the plain "give_up_text" is shown.
			if(!operation_flaf||menu.unlimi_flag){//操作不能な場合はギブアップ確認を表示
				GameObject giveTxtL = setting_menu.transform.Find ("give_up_checkt").gameObject;
				//言語判別
				if (start.la_chenge == 1) {//英語
					giveTxtL.GetComponent<Text> ().text = "Will you give up?";
				}else if(start.la_chenge == 2){//中国語
					giveTxtL.GetComponent<Text> ().text = "請問您要放棄嗎？";
				} else {//日本語
					giveTxtL.GetComponent<Text> ().text = "ギブアップしますか？";
				}
				giveTxtL.SetActive (true);
			} else {//出来る場合通常操作
				GameObject giveTxtS = setting_menu.transform.Find ("give_up_text").gameObject;
				giveTxtS.SetActive (true);
			}
			if(!operation_flaf){
			}else{
				//ライフポイント表示場所調整
				float WW = w;
				// On screens wider than 0.7 the width is scaled up. For example, w=1080 and h=1350
				// give 0.8, so WW=864.
				if(w/h > 0.7f){
					WW = w*(w/h);
				}
				GameObject giveTxtLOL = setting_menu.transform.Find ("give_up_checkt").gameObject;
				giveTxtLOL.SetActive (false);
				//イベントかどうか
				if (event_stages > 0) {
					event_life_point.SetActive (true);
					event_life_point.transform.localPosition = new Vector3 (0, 0, 0);
					event_life_point.transform.localScale = new Vector3 (1, 1, 1);
					if (life_point_num == 3) {
						event_life_1.SetActive (true);
						event_life_2.SetActive (true);
						event_life_3.SetActive (true);
						// Three lives are spaced WW/1080*86*1.5 apart. With WW=864 that gives x
						// positions of -103.2, 0 and 103.2. The effect sits on the last icon.
						event_life_1.transform.localPosition = new Vector3 (-(WW / 1080 * 86 *1.5f), 0, 0);
						event_life_2.transform.localPosition = new Vector3 (0, 0, 0);
						event_life_3.transform.localPosition = new Vector3 (WW / 1080 * 86 *1.5f, 0, 0);
						event_life_effect.transform.localPosition = new Vector3 (WW / 1080 * 86 *1.5f, 0, 0);
					}
					if (life_point_num == 2) {
						event_life_1.SetActive (true);
						event_life_2.SetActive (true);
						event_life_1.transform.localPosition = new Vector3 (-(WW / 1080 * 86), 0, 0);
						event_life_2.transform.localPosition = new Vector3 (WW / 1080 * 86, 0, 0);
						event_life_effect.transform.localPosition = new Vector3 (WW / 1080 * 86, 0, 0);
					}
					if (life_point_num == 1) {
						event_life_1.SetActive (true);
						event_life_1.transform.localPosition = new Vector3 (0, 0, 0);
						event_life_effect.transform.localPosition = new Vector3 (0, 0, 0);
					}
				} else {
					life_point.SetActive (true);
					life_point.transform.localPosition = new Vector3 (0, 0, 0);
					life_point.transform.localScale = new Vector3 (1, 1, 1);
					GameObject give_num = life_point.transform.Find ("num_1").gameObject;
					//ライフポイントは無限かどうか
					if (menu.unlimi_flag) {
						life_point.GetComponent<Image> ().sprite = life_pointImage2;
						give_num.GetComponent<Image> ().sprite = st_num_images [10];
						// The size comes from the width. With w=1080, dr=302.4 and ar≈74.2, so the
						// sprite is about 80.9 by 59.4.
						float dr = w * 0.28f;
						float ar = dr / 334 * 82;
						give_num.GetComponent<RectTransform> ().sizeDelta = new Vector2 (ar * 0.8f / 94f * 128f, ar * 0.8f);
					} else {
						life_point.GetComponent<Image> ().sprite = life_pointImage1;
						give_num.GetComponent<Image> ().sprite = num_images [life_point_num];
						give_num.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0.05f * WW, 0.08f * WW);
					}
				}
			}
			//SE
			if(menu.player_se){
				select01.PlayOneShot (select01.clip);
			}
			//ウィンドウを切り替えて、ギブアップ関係のコンポーネント、設定
			setting_menu.GetComponent<Image> ().sprite = setting_img3;
			//言語判別
			if (start.la_chenge == 1) {//英語
				setting_menu.GetComponent<Image> ().sprite = eg_setting_img3;
			}
			GameObject giveyes = setting_menu.transform.Find ("give_up_yes").gameObject;
			GameObject giveno = setting_menu.transform.Find ("give_up_no").gameObject;
			giveyes.SetActive (true);
			giveno.SetActive (true);
			GameObject bgmset = setting_menu.transform.Find ("bgm_set").gameObject;
			GameObject seset = setting_menu.transform.Find ("se_set").gameObject;
			GameObject gameofset = setting_menu.transform.Find ("gameout_set").gameObject;
			bgmset.SetActive (false);
			seset.SetActive (false);
			gameofset.SetActive (false);
			setting_back.GetComponent<Image> ().color = new Color (0, 0, 0, 0.8f);
			setting_back.SetActive (true);
			// Once set, later calls skip this branch until a cancel clears the flag.
			give_up_flag = true;
		} else if (select_num == 1) {//ギブアップ判定
			//失敗回数を加算
			total_failure++;
			// When the player cannot act, confirming goes straight to the door animation with
			// Aselectnum 2 and switchcount 27. It also saves the character record.
			if (!operation_flaf) {//操作不可の場合は"もう一度挑戦する"でメニューに飛ばす為の処理
				door_animation.door_anima = true;
				door_animation.Aselectnum = 2;
				switchcount = 27;
				setting_menu.SetActive(false);
				string chara_data = string.Empty;
				for(int i= 0;i<menu.chara_data_count;i++){
					if(menu.chara_database_status [i]!=string.Empty){
						string[] characheck;
						// Records are comma-separated with the id in field 0. The matching record
						// is rebuilt from fields 0–6, with field 2 replaced by chara_requirement
						// and a trailing comma added. If no record matches, chara_data stays empty
						// and is posted empty. A non-numeric field 0 makes int.Parse throw.
						characheck = menu.chara_database_status[i].Split(',');
						int characheck_num = int.Parse (characheck [0]);
						if (characheck_num == menu.player_chara_id) {
							chara_data = characheck [0] + "," + characheck [1] + "," + chara_requirement + "," + characheck [3] + "," + characheck [4] + "," + characheck [5] + "," + characheck [6] + ",";
							menu.chara_database_status [i] = chara_data;
						}
					}
				}
				//サーバーに送って更新
				//パラメータを設定
				string url = string.Empty;
				// chara_save_flag stays set while the HttpPost coroutine runs. When debug is
				// nonzero nothing is sent and the flag is cleared at once.
				chara_save_flag = true;
				Dictionary<string, string> post = new Dictionary<string, string> ();
				post.Add ("uuid", start.gameids);
				post.Add ("charaD", chara_data);
				url = "https://game-server.example/setup/egios_returns/chara_datas_save.php";
				//debug切り替え
				if (debug == 0) {
					if (Application.platform == RuntimePlatform.Android) {
						if (start.amazon_check == 1) {
						} else {
							url = "https://game-server.example/setup/egios_returns/chara_datas_save.php";
						}
					} else {
						url = "https://game-server.example/setup/egios_returns/chara_datas_save.php";
					}
					//データベースに書き込み開始
					StartCoroutine (HttpPost (url, post));
				}else{
					chara_save_flag=false;
				}
			} else {//SEを流して操作不可に変更
				if(menu.player_se){
					select01.PlayOneShot (select01.clip);
				}
				// When the player can still act, the yes and no buttons are hidden. wait_time 120
				// and switchcount 26 are handed to the state-driven update code.
				wait_time=120;
				switchcount=26;
				//はい&いいえボタンを非表示
				GameObject giveyes = setting_menu.transform.Find ("give_up_yes").gameObject;
				GameObject giveno = setting_menu.transform.Find ("give_up_no").gameObject;
				giveyes.SetActive (false);
				giveno.SetActive (false);
			}
		} else {//キャンセル判定
			//SE
			if(menu.player_se){
				menu_back05.PlayOneShot (menu_back05.clip);
			}
			//ウィンドウを元に戻す
			setting_menu.GetComponent<Image> ().sprite = setting_img2;
			//言語判別
			if (start.la_chenge == 1) {//英語
				setting_menu.GetComponent<Image> ().sprite = eg_setting_img2;
			}
			GameObject giveTxtS = setting_menu.transform.Find ("give_up_text").gameObject;
			giveTxtS.SetActive (false);
			GameObject giveTxtL = setting_menu.transform.Find ("give_up_checkt").gameObject;
			giveTxtL.SetActive (false);
			event_life_point.SetActive (false);
			GameObject bgmset = setting_menu.transform.Find ("bgm_set").gameObject;
			GameObject seset = setting_menu.transform.Find ("se_set").gameObject;
			GameObject gameofset = setting_menu.transform.Find ("gameout_set").gameObject;
			bgmset.SetActive (true);
			seset.SetActive (true);
			gameofset.SetActive (true);
			GameObject giveyes = setting_menu.transform.Find ("give_up_yes").gameObject;
			GameObject giveno = setting_menu.transform.Find ("give_up_no").gameObject;
			giveyes.SetActive (false);
			giveno.SetActive (false);
			life_point.SetActive (false);
			setting_back.SetActive (false);
			give_up_flag = false;
		}
	}
	///<summary>
	/// 移動パネル上のパス情報を記録し
	/// 残り回数分だけ同じ処理を繰り返す
	///</summary>
	void panel_movefist_check(int x,int y,int counts){
		//1マス目
		if (counts > 0) {
			// counts drops once per visited cell. It decides whether the cell is recorded as
			// continuing ("4") or as the last cell ("5").
			counts--;
		}
		//停止かどうかの判定
		if(obstacle_stopCheck[x,y]>0){
			//最大値の場合は無視
			if (y < MAX_Y) {
				// Stop counters that are already positive are raised, but only on rows below
				// MAX_Y.
				obstacle_stopCheck [x, y]++;
			}
		}
		//次マスに移動
			obstacle_setcheck = true;
			//移動できるからつなげる
			if (counts > 0) {
				// Each entry is a type digit followed by the panel direction, with bpW written in
				// parallel to checks_amount. For example, counts=2 records "4d," for the first
				// cell and "5d," for the next, then stops.
				checks_section += "4" + move_panel [x, y] + ",";
				checks_amount += string.Empty + bpW + ",";
			} else {
				checks_section += "5" + move_panel [x, y] + ",";
				checks_amount += string.Empty + bpW + ",";
			}
			// Directions 1 and 2 step x down or up, and 3 and 4 step y up or down. A step happens
			// only while counts remains and the next cell is inside the move bounds.
			if(move_panel[x,y]==1 && (x-1)>MAIN_MOVE_MIN_X && counts>0){
				panel_movefist_check(x-1,y,counts);
			}
			if(move_panel[x,y]==2 && (x+1)<MAIN_MOVE_MAX_X && counts>0){
				panel_movefist_check(x+1,y,counts);
			}
			if(move_panel[x,y]==3 && (y+1)<MAIN_MOVE_MAX_Y && counts>0){
				panel_movefist_check(x,y+1,counts);
			}
			if(move_panel[x,y]==4 && (y-1)>0 && counts>0){
				panel_movefist_check(x,y-1,counts);
			}
	}
	///<summary>
	///パネルが動いた後のチェック
	///</summary>
	void panel_warp_check(int x,int y,int counts){
		// move_panel_link holds "tx,ty" for the linked cell. Split(","[0]) splits on the comma
		// character.
		string[] tmp = move_panel_link [x, y].Split (","[0]);
		int tx = int.Parse (tmp [0]);
		int ty = int.Parse (tmp [1]);
		//次のマスに動いた際にワープに移動するかを判定
		//false=>移動可能
		if (move_panel[x,y]==4 && panelToDrawable[tx,ty]==0) {
			checks_section+="7"+move_panel[x,y]+",";
			checks_amount+=string.Empty+bpW+",";
			checks_moveline+=tx+":"+ty+",";
			// The drawable and colour are copied to the target and cleared at the source. box_xNum
			// and box_yNum are moved to follow the box.
			panelToDrawable [tx, ty] = panelToDrawable [x, y];
			panelToColor [tx, ty] = panelToColor [x, y];
			panelToTarget [tx, ty] = panelToColor [x, y];
			box_xNum = tx;
			box_yNum = ty;
			panelToDrawable [x, y] = 0;
			panelToColor [x, y] = 0;
			obstacle_setcheck = true;
			// After the "7" entry, a "6" entry stores the target as "tx.ty" in checks_amount. A
			// "5" entry then ends the sequence at the target cell.
			checks_section+="6"+move_panel[tx,ty]+",";
			checks_amount+=string.Empty+tx+"."+ty+",";
			checks_section+="5"+move_panel[tx,ty]+",";
			checks_amount+=string.Empty+bpW+",";
		}
	}
}
