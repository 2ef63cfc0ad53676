/*
 * Drives the post-battle result screen and several board effects for GameMain. result_set is a
 * step machine keyed by result_progress and paced by the shared wait_time counter. It grows the
 * menu panel, counts up gained experience through any rank-ups, then gold, mana and drops, and
 * finally blinks a touch prompt. ButtonEvent moves it from its waiting step either to teardown or
 * to the tally. touchEvent turns presses on the board into a panel pick and a four-way swipe,
 * hands the neighbour cell to new_panel_chenge and locks input through movecheck, while
 * player_tap, skill_open and skill_close open and close the skill window by counting
 * skill_on_time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public partial class GameMain : MonoBehaviour {

	//リザルト開始時の経験値
	private float result_start_empirical_value;

	//リザルト画面の移行メソッド
	void result_set(){

		// Each call advances at most one step of the result sequence. Most steps run for about 30
		// calls, use wait_time as their counter and reset it to 0 before handing over, so the next
		// step counts from zero.
		int sV = 0;
		float top,bottum;
		// Height of the top strip (one tenth of h) that the panel's height leaves out while it
		// grows in step 1.
		float boxSize = h * 0.1f;
		float height;
		float width;

		// Step 0 runs once: it lays out the labels, hides the left bar label and collapses the
		// menu panel to zero height so step 1 can grow it.
		if(result_progress == 0) {



			//リザルト背景
			top = (float)(h * 0.8f / 2) - 15;
			bottum = -(float)(w * 0.8f / 2) + 80f;
			Result [9].transform.localPosition = new Vector3 (0f, top - h * 0.025f, -1.5f);
			RectTransform Rtr;
			Rtr = Result [9].GetComponent (typeof(RectTransform)) as RectTransform;
			Rtr.sizeDelta = new Vector2 (w * 0.8f, h * 0.2f);
			Result [9].fontSize = 22;
			//レベルアップバー（左バー）
			Result [15].transform.localPosition = new Vector3 (-w / 2 / 2, h * 0.8f / 2 - h * 0.1f, -1.5f);			//獲得G表示
			// Rows hang from the panel's top edge, h * 0.8 / 2: down 0.1h for the first row and
			// 0.05h for each further row, and rows from the third on also drop by the bar term 10
			// * (w * 0.75 / 90) plus 0.02h. With h = 1920 and w = 1080 the rows sit at 576, 480
			// and 768 - 192 - 192 - 90 - 38.4 = 255.6.
			Result [0].transform.localPosition = new Vector3 (w / 2 / 2, h * 0.8f / 2 - h * 0.1f, -1.5f);			//獲得経験値表示
			Result [1].transform.localPosition = new Vector3 (-w / 2 / 2, h * 0.8f / 2 - h * 0.1f - h * 0.05f, -1.5f);		//現在の経験値
			Result [2].transform.localPosition = new Vector3 (w / 2 / 2, h * 0.8f / 2 - h * 0.1f - h * 0.05f, -1.5f);		//現在の経験値の値
			Result [3].transform.localPosition = new Vector3 (-w / 2 / 2,h * 0.8f / 2 - h * 0.1f - h * 0.05f*2 - 10 * (w * 0.75f / 90f) - h * 0.02f,-1.5f);		//残りの経験値
			Result [4].transform.localPosition = new Vector3 (w / 2 / 2,h * 0.8f / 2 - h * 0.1f - h * 0.05f*2 - 10 * (w * 0.75f / 90f) - h * 0.02f,-1.5f);		//残りの経験値の値
			Result [13].transform.localPosition = new Vector3 (-w / 2 / 2, h * 0.8f / 2 - h * 0.1f - h * 0.05f*3 - 10 * (w * 0.75f / 90f) - h * 0.02f, -1.5f);		//現在のレベル
			Result [14].transform.localPosition = new Vector3 (w / 2 / 2,h * 0.8f / 2 - h * 0.1f - h * 0.05f*3 - 10 * (w * 0.75f / 90f) - h * 0.02f,-1.5f);		//現在のレベルの値


			// The left bar label stays hidden until the panel has finished growing in step 2.
			Result [15].gameObject.SetActive (false);
		//縮小したカメラ再表示
			menu_Camera.gameObject.SetActive (true);
			menu_bar.transform.localScale = new Vector3 (1f, 1f, 1f);
			// menu_alpha keeps the panel's RectTransform so steps 1 and 2 can resize it without
			// looking it up again.
			menu_alpha = menu_bar.GetComponent (typeof(RectTransform)) as RectTransform;
			menu_alpha.sizeDelta = new Vector2 (1f, 0f);
			result_progress =1;

		}else if(result_progress == 1){
			// Height grows as wait_time / 30 of 0.8h minus boxSize for wait_time 0 to 28. The 29th
			// count lands in the else branch, which sets the final size and hands over; with h =
			// 1920, wait_time 15 gives 768 - 192 = 576.
			if(wait_time <29){
				height = h * 0.8f;
				height = height * ((float)wait_time / 30f);
				menu_alpha.sizeDelta = new Vector2 (1f, height - boxSize);
				wait_time ++;
			}else{
				result_progress = 2;
				height = h * 0.8f;
				menu_alpha.sizeDelta = new Vector2 (1f, height - boxSize);
				wait_time = 0;
			}
		//要素の拡大
		}else if(result_progress == 2){
			// Same pattern across: the width goes from 0 toward 0.9w over 29 calls while the
			// height is held at 0.8h.
			if(wait_time <29){
				width = w * 0.9f;
				width = width * (wait_time / 30f);
				menu_alpha.sizeDelta = new Vector2 (width, h * 0.8f);
				wait_time ++;
			}else{
				// The finished panel reveals the heading, the gained-experience label, the
				// experience bar and its faint backing line, then works out how the experience
				// tally will play out.
				result_progress = 3;
				menu_alpha.sizeDelta = new Vector2 (w * 0.9f, h * 0.8f);
				//リザルトのレベルアップバー的アレを表示する
				Result [15].gameObject.SetActive (true);
				Result [9].text = "リザルト";
				Result [9].gameObject.SetActive (true);
				Result [0].gameObject.SetActive (true);
				player_exp_bar.gameObject.SetActive (true);
				player_exp_bar_line.gameObject.SetActive (true);
				//リザルトバーを置く位置
				top = (float)(h * 0.8f / 2) - 15 - h * 0.1f;
				//リザルトバーを置くX座標
				width = w * 0.065f;
				//リザルトバーを移動させる
				player_exp_bar.transform.localPosition = new Vector3 (width, top - boxSize, -1.5f);
				width = 0f;
			//薄墨のリザルトバーを移動させる
				player_exp_bar_line.transform.localPosition = new Vector3 (width, top - boxSize, -1.5f);

				//リザルトバーのレベル的バーを設置
				//現在のレベルバーを置く位置
			player_exp_bar.fillAmount = (float)player_empirical_value / (float)check_empirical_value[player_rank];
				//レベルアップ時の計算
			if (((float)player_empirical_value + empirical_value) >= check_empirical_value [player_rank]) {
				// check_empirical_value is read as cumulative thresholds indexed by rank, and
				// up_rank counts how many thresholds from player_rank on the new total reaches.
				// Thresholds 100, 250 and 400 with 80 held and 200 gained give 280, so up_rank
				// rises to 2. The loop stops only at a threshold above the total, so the array
				// must extend past the highest rank reachable.
				while (((float)player_empirical_value + empirical_value) >= check_empirical_value [player_rank + up_rank]) {
					up_rank ++;
				}
			}
			//レベルアップしたかどうか判定
			if (up_rank > 0) {
				// The starting rank feeds the rank-up label and the layout of later rows. The
				// starting experience is used at the last rank to work out the leftover.
				back_rank = player_rank;
				result_start_empirical_value = player_empirical_value;
				// up_empirical_value is the amount step 4 animates in one pass. After a rank-up
				// the first pass only fills to the current threshold (100 - 80 = 20 in the example
				// above); otherwise it is the whole gain.
				up_empirical_value = check_empirical_value [player_rank] - player_empirical_value;
			} else {
				up_empirical_value = empirical_value;
			}
				wait_time = 0;
			}
		//獲得経験値の表示
		}else if(result_progress == 3){
			// Counts the gained label up with floor(gain * wait_time / 30) for wait_time 0 to 29,
			// so 90 gained shows 45 at 15. The exact value is then written, because the last
			// counted call stops at 29/30.
			if(wait_time < 30){
				sV = (int)Mathf.Floor(empirical_value * ((float)wait_time / 30f));
				Result [0].text = "" + sV;
				wait_time++;
			}else{
				result_progress = 4;
				Result [1].text = "現在の経験値";
				Result [2].text = "" + player_empirical_value;
				Result [1].gameObject.SetActive (true);
				Result [2].gameObject.SetActive (true);
				Result [3].text = "残りの経験値";
				// Remaining experience is the distance from the current total to this rank's
				// threshold.
				Result [4].text = "" + (check_empirical_value [player_rank] - player_empirical_value);
				Result [3].gameObject.SetActive (true);
				Result [4].gameObject.SetActive (true);

				Result [0].text = "" + empirical_value;
				wait_time = 0;
			}
			//レベルアップ
		}else if (result_progress == 4) {
			// Each pass animates one segment over 29 calls, updating current and remaining
			// experience and the bar fill. The fill is the share of the rank's span from
			// check[rank - 1] to check[rank], so player_rank must be at least 1 here.
			if(wait_time < 29){
				if (up_rank > 0) {
					sV = (int)Mathf.Floor((float)(up_empirical_value * ((float)wait_time / 30f)));
					Result [2].text = "" + ((int)player_empirical_value + sV);
					Result [4].text = "" + (check_empirical_value [player_rank] - ((int)player_empirical_value + sV));
					// With a span of 100 to 250, 100 held and sV 75, the fill is (0 + 75) / 150 =
					// 0.5.
					float lv_up = check_empirical_value [player_rank] - check_empirical_value [player_rank - 1];
					float lv_Befor = player_empirical_value - check_empirical_value [player_rank - 1];
					player_exp_bar.fillAmount = (lv_Befor + (float)sV) / lv_up;
					wait_time++;
				} else {
					sV = (int)Mathf.Floor((float)(up_empirical_value * ((float)wait_time / 30f)));
					Result [2].text = "" + ((int)player_empirical_value + sV);
					Result [4].text = "" + (check_empirical_value [player_rank] - ((int)player_empirical_value + sV));
					float lv_up = check_empirical_value [player_rank] - check_empirical_value [player_rank - 1];
					float lv_Befor = player_empirical_value - check_empirical_value [player_rank - 1];
					player_exp_bar.fillAmount = (lv_Befor + (float)sV) / lv_up;
					wait_time++;

				}
			} else {
				// While up_rank is still positive, the rank-up row is shown, experience snaps to
				// the crossed threshold and the rank rises by one. wait_time returns to 0, so the
				// next segment replays this step.
				if (up_rank > 0) {
					Result [13].text = "ランクアップ：";
					// player_rank + 1 is read before the increment below, so the label shows the
					// rank being reached.
					Result [14].text = "" + back_rank + "→" + (player_rank + 1);
					Result [13].gameObject.SetActive (true);
					Result [14].gameObject.SetActive (true);
					player_empirical_value = check_empirical_value [player_rank];
					up_rank--;
					player_rank++;
					// Intermediate ranks animate a full span, and the last one animates the
					// leftover from the starting total. Tracing the example: 80 to 100, then 100
					// to 250, then 280 - 250 = 30.
					if (up_rank > 0) {
						up_empirical_value = check_empirical_value [player_rank] - player_empirical_value;
					} else {
						up_empirical_value = result_start_empirical_value + empirical_value - check_empirical_value [player_rank - 1];
					}
					wait_time = 0;
				} else {
					// With no rank-up pending, the exact values are written and
					// player_empirical_value takes in the last segment before the wait in step 5.
					Result [2].text = "" + ((int)player_empirical_value+up_empirical_value);
					Result [4].text = "" + (check_empirical_value [player_rank] - ((int)player_empirical_value+up_empirical_value));
					wait_time++;
					if (wait_time < 60) {
						player_empirical_value += up_empirical_value;
						result_progress = 5;
					}
				}
			}
		//待機
		}else if(result_progress == 5){
		}else if(result_progress == 6){
			//リザルトを終了させる
		panels [0].transform.SetParent(Gmenu.transform, false);
		// Step 6, entered from ButtonEvent, tears the screen down: the four panels go back under
		// Gmenu, both result buttons and the labels are hidden, and the menu panel is scaled to
		// zero. result_progress stays 6.
		panels [1].transform.SetParent(Gmenu.transform, false);
		panels [2].transform.SetParent(Gmenu.transform, false);
		panels [3].transform.SetParent (Gmenu.transform, false);
		botton_menu [0].SetActive (false);
		botton_menu [1].SetActive (false);
			wait_time = 0;
			// Result must hold at least twenty entries for this loop.
			for (int count = 0; count < 20; count++) {
				Result [count].gameObject.SetActive (false);
			}
			menu_bar.transform.localScale = new Vector3 (0f, 0f, 0f);
			//リザルトバーを消す
			player_exp_bar.gameObject.SetActive (false);
			player_exp_bar_line.gameObject.SetActive (false);
			//リザルトを消す
			Result [9].gameObject.SetActive (false);
		}else if(result_progress == 7){
			// ButtonEvent enters step 7 with wait_time 0, so this setup runs only on the first
			// call. The gold and mana rows sit one row lower when back_rank is positive, which
			// leaves room for the rank-up row.
			if (wait_time == 0) {
				//取得Gの獲得
				//上辺
				top = (float)(h * 0.8f / 2) - 15;
				bottum = - (float)(w * 0.8f / 2) + 80f;
				botton_menu [0].SetActive (false);
				botton_menu [1].SetActive (false);
				//取得G表示
				Result [7].text = "取得G";
				if (back_rank > 0) {
					Result [7].transform.localPosition = new Vector3 (-w / 2 / 2, h * 0.8f / 2 - h * 0.1f - h * 0.05f * 4 - 10 * (w * 0.75f / 90f) - h * 0.02f, -1.5f);			//取得G表示
				} else {
					Result [7].transform.localPosition = new Vector3 (-w / 2 / 2, h * 0.8f / 2 - h * 0.1f - h * 0.05f * 3 - 10 * (w * 0.75f / 90f) - h * 0.02f, -1.5f);			//取得G表示
				}
				Result [7].gameObject.SetActive (true);
				//ゴールドの値表示
				Result [8].text = "0";
				if (back_rank > 0) {
					Result [8].transform.localPosition = new Vector3 (w / 2 / 2, h * 0.8f / 2 - h * 0.1f - h * 0.05f * 4 - 10 * (w * 0.75f / 90f) - h * 0.02f, -1.5f);			//取得G表示
				} else {
					Result [8].transform.localPosition = new Vector3 (w / 2 / 2, h * 0.8f / 2 - h * 0.1f - h * 0.05f * 3 - 10 * (w * 0.75f / 90f) - h * 0.02f, -1.5f);			//取得G表示
				}
				Result [8].gameObject.SetActive (true);
			}
			// wait_time is incremented before use, so gold shows totalGolde times 1/30 up to
			// 29/30, and then the exact total on the 30th call.
			wait_time++;
			if(wait_time<30){
				Result [8].text = "" + (int)(totalGolde * wait_time / 30f);
			}else{
				//上辺
				top = (float)(h * 0.8f / 2) - 15;
				bottum = - (float)(w * 0.8f / 2) + 80f;

				// The mana row is set up in the call that finishes gold, so step 8 only has to
				// count.
				Result [8].text = "" + totalGolde;
				result_progress = 8;
				//取得したマナストーンを表示
				Result [10].text = "取得マナ";
				if (back_rank > 0) {
					Result [10].transform.localPosition = new Vector3 (-w / 2 / 2, h * 0.8f / 2 - h * 0.1f - h * 0.05f * 5 - 10 * (w * 0.75f / 90f) - h * 0.02f, -1.5f);
				} else {
					Result [10].transform.localPosition = new Vector3 (-w / 2 / 2, h * 0.8f / 2 - h * 0.1f - h * 0.05f * 4 - 10 * (w * 0.75f / 90f) - h * 0.02f, -1.5f);
				}
				Result [10].gameObject.SetActive (true);
				//マナストーンの値表示
				Result [11].text = "0";
				if (back_rank > 0) {
					Result [11].transform.localPosition = new Vector3 (w / 2 / 2, h * 0.8f / 2 - h * 0.1f - h * 0.05f * 5 - 10 * (w * 0.75f / 90f) - h * 0.02f, -1.5f);
				} else {
					Result [11].transform.localPosition = new Vector3 (w / 2 / 2, h * 0.8f / 2 - h * 0.1f - h * 0.05f * 4 - 10 * (w * 0.75f / 90f) - h * 0.02f, -1.5f);
				}
				Result [11].gameObject.SetActive (true);
				wait_time = 0;
			}
		}else if(result_progress == 8){
			// Same counting as gold: increment first, show the scaled value below 30, then hand
			// over at 30.
			wait_time++;
			if(wait_time < 30){
				Result [11].text = "" + (int)(totalMana * wait_time / 30f);
			}else{
			// Step 9 leaves wait_time alone after this reset, so step 10's blink starts from 0.
			result_progress = 9;
				wait_time = 0;
			}
		}else if(result_progress == 9){
			//ドロップを獲得したら数表示
			Result [16].gameObject.SetActive (true);
			// Builds two lines of three drop counts from item_drop indices 1 to 6; entry 0 of the
			// label table is empty and unused. Counts of 9 or less get a leading zero (5 shows as
			// 05, 12 as 12). A full-width space separates the entries, except at the start of a
			// line, and a line break follows the third.
			string str = "";
			string[] elementarys = {"","赤","青","黄","緑","橙","紫"};
			for (int count = 1; count < 7; count++) {
				if (count != 1 && count != 4) {
					str += "　";
				}
				str = str + elementarys [count] + "×";
				if (item_drop [count] > 9) {
					str += item_drop [count];
				} else {
					str = str + "0" + item_drop [count];
				}
				if (count == 3) {
					str += "\n";
				}
			}
			//属性ごとにドロップ数を表示する
			Result [16].text = str;
			Result [16].transform.localPosition = new Vector3 (0f, h * 0.8f / 2 - h * 0.1f - h * 0.05f * 7 - 10 * (w * 0.75f / 90f) - h * 0.02f, -1.5f);			//ドロップ獲得表示

			Result [16].rectTransform.sizeDelta = new Vector2(w * 0.8f, h * 0.2f);
			//タッチ画面はここから始める
			Result [12].text = "touch";
			// The prompt is only positioned here; step 10 switches it on.
			Result [12].transform.localPosition = new Vector3 (0f, h * 0.8f / 2 - h * 0.1f - h * 0.05f * 9 - 10 * (w * 0.75f / 90f) - h * 0.02f, -1.5f);
			//点滅よーいしちゃいます
			result_progress = 10;
		}else if(result_progress == 10){
			// The prompt blinks with wait_time: it is hidden from 16 to 30 and shown at 31, when
			// wait_time becomes -1 so the increment restarts the cycle at 0. It is still inactive
			// on entry, so it first appears after 31 calls.
			if(wait_time > 30){
				Result [12].gameObject.SetActive (true);
				wait_time = -1;
			}else if(wait_time > 15){
				Result [12].gameObject.SetActive (false);
			}
			wait_time++;
			// Holding the primary button moves on to step 11, for which result_set does nothing.
			if(Input.GetMouseButton (0)){
				result_progress = 11;
			}
		}
	}

	//カウンター撃破件数を画像ファイルとともに表示
	//数値を参照してそれぞれの画像に差し替える
	void power_cluster(){
		// Each of the four panels with a running counter is decremented and pulses. Values above
		// 10 grow the scale by (20 - value) / 10 of 0.2 * pp_w and set the frame alpha to that
		// ratio; values 10 down to 1 shrink the scale back with alpha value / 10. A value of 15
		// gives 1.1 * pp_w and alpha 0.5, and 10 gives 1.2 * pp_w and alpha 1. At 0 nothing is
		// set.
		for (int I = 0; I < 4; I++) {
			if (cluster_p_moveFlam [I] > 0) {
				cluster_p_moveFlam [I]--;
				if (cluster_p_moveFlam [I] > 10) {
					float size = pp_w + ((float)cluster_p_moveFlam [I] - 20f) * -1 / 10 * (pp_w * 0.2f);
					panels [I].transform.localScale = new Vector3 (size, size);
					panel_waku[I].GetComponent<CanvasGroup>().alpha = ((float)cluster_p_moveFlam [I] - 20f) * -1 / 10;
				} else if (cluster_p_moveFlam [I] > 0) {
					float size = pp_w + (float)cluster_p_moveFlam [I] / 10 * (pp_w * 0.2f);
					panels [I].transform.localScale = new Vector3 (size, size);
					panel_waku[I].GetComponent<CanvasGroup>().alpha = (float)cluster_p_moveFlam [I] / 10;
				}
			}
		}
	}
		
	//被ダメージ時に敵の足を止める、左右に軽く揺らす
	//画像を移動することで少し動かしている。
	void enemy_damage_Action(int enemy_num){
		// A zero damage entry straightens the enemy. Otherwise the parity of enemy_D_move
		// alternates a 3 degree tilt plus a 2 unit rise with a -3 degree tilt plus a 2 unit drop,
		// so each pair of calls returns it to its start height.
		if (enemy_damage [enemy_num] == 0) {
			enemy_panel [enemy_num].transform.eulerAngles = new Vector3 (0f, 0f, 0f);
		} else {
			if (enemy_D_move[enemy_num] % 2 == 0) {
				enemy_panel [enemy_num].transform.eulerAngles = new Vector3 (0f, 0f, 3f);
				enemy_panel [enemy_num].transform.localPosition += new Vector3 (0f, 2, 0f);
			} else {
				enemy_panel [enemy_num].transform.eulerAngles = new Vector3 (0f, 0f, -3f);
				enemy_panel [enemy_num].transform.localPosition -= new Vector3 (0f, 2, 0f);
			}
			enemy_D_move [enemy_num]++;
		}
	}

	/// <summary>
	/// Buttons are named botton_menu plus a number; int.Parse throws if the suffix is not an
	/// integer.
	/// </summary>
	public void ButtonEvent(GameObject obj){
		if (obj.name.StartsWith ("botton_menu")) {
			int num = int.Parse (obj.name.Replace ("botton_menu", ""));
			// While result_set waits in step 5, button 0 leads to teardown and button 1 to the
			// tally, and step 7's setup needs wait_time at 0. In any other step, button 2 starts
			// closing the skill window from skill_on_time 20, which skill_close counts down.
			if (result_progress == 5) {
				if (num == 0) {
					result_progress = 6;
				}
				if (num == 1) {
					wait_time = 0;
					result_progress = 7;
				}
			} else if (num == 2) {
				switchcount = 12;
				skill_e_time = 0;
				skill_flag = false;
				skill_off = true;
				skill_on_time = 20f;
			}
		}
	}

	//panelの消しコンボ数ビルボード
	void panel_conbo_count(){
		// Each of the 38 flagged combo labels is kept for 30 counts. On the 31st its text is
		// cleared and its flag and counter are reset.
		for (int I = 0; I < 38; I++) {
			if (conb_panel_Tflag [I] == true) {
				conb_panel_Tcount [I]++;
				if (conb_panel_Tcount[I] > 30 ){
				conb_panel_Tcount [I] = 0;
				conb_panel_text [I].text = "";
					conb_panel_Tflag [I] = false;
				}
			}
		}
	}

	//スワイプ数と消去判定ができる一連のスクリプト
	void touchEvent() {
		int count = Input.touches.Count(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);

				// While the skill window is fully open, a press is ray-cast through menu_Camera.
				// On the first call of a press (obj_tap false), a hit on anything not named
				// skill_bar starts closing the window and unlocks the board; a miss does the same
				// on any call of the press.
				if (skill_flag && !skill_on && !skill_off) {

					Vector3 TT = Input.mousePosition;
					if (Input.GetMouseButton (0)) {
						tapPoint = Input.mousePosition;
						Ray ray = menu_Camera.ScreenPointToRay (Input.mousePosition);
						RaycastHit hit;
						hit = new RaycastHit ();
						if (Physics.Raycast (ray, out hit, distance)) {
							setOb = hit.collider.gameObject;
							string Hit_name = hit.collider.gameObject.name;
							//スキルボタン以外のエリアをタップしてたら
							if (!obj_tap) {
								if (!Hit_name.StartsWith ("skill_bar")) {
									//スキルウィンドウを閉じさせてここから抜ける
									skill_off = true;
									skill_on_time = 20;
									movecheck = false;
									skill_flag = false;
								}
							}
							// Setting obj_tap stops the rest of the same press from closing the
							// window; releasing clears it.
							obj_tap = true;
						} else {
							//スキルウィンドウを閉じさせてここから抜ける
							skill_off = true;
							skill_on_time = 20;
							movecheck = false;
							skill_flag = false;
						}
					}
					if (Input.GetMouseButtonUp (0)) {
						obj_tap = false;
					}

				}

			//movecheck　敵のターンでこの中に入っているときはタッチイベントを無効化している
			//タッチの判定
			if (movecheck == false) {
					// Board input is read only while movecheck is false. A committed swipe and an
					// open skill window both set it.
					bool flagcheck = false;
					if (Input.GetMouseButton (0)) {

						//座てマウスのポインティング座標を代入し、更にそれをスワイプ量の計算のために別の容器へ差し替える

						Vector3 TT = Input.mousePosition;

						//タップ時間が0の時はタッチイベントをスタートさせる

						if (tap_time == 0) {
							// The first call of a press (tap_time 0) records the start point and
							// finds the touched panel and any enemy or skill under it.
							tapPoint = Input.mousePosition;
							Ray ray = Panel_Camera.ScreenPointToRay(Input.mousePosition);
							RaycastHit hit;
							hit = new RaycastHit ();
							//タッチとパネルを判定して、１ならタップ位置表示タッチしてるよアピールのやつを表示
							if (Physics.Raycast (ray, out hit, distance)) {
								setOb = hit.collider.gameObject;
								obj_tap = true;
								string Hit_name = hit.collider.gameObject.name;
								Debug.Log (Hit_name);
								//panelが見つかった場合のスイッチ分岐
								if (Hit_name.StartsWith ("panel")) {
									// A hit named panel plus a number picks that panel and shows
									// the drag image with its colour texture (colours 1 to 4). It
									// also records which swipe directions stay on the board.
									checks = int.Parse (Hit_name.Replace ("panel", ""));
									dorp_panel.SetActive (true);
									for (int g_v = 1; g_v < MAIN_MOVE_MAX_Y; g_v++) {
										for (int g_h = 1; g_h < MAIN_MOVE_MAX_X; g_h++) {
											if (panelToDrawable [g_h, g_v] == checks) {
												if (panelToColor [g_h, g_v] == 1) {
													dorp_panel.GetComponent<Renderer> ().material.mainTexture = image1;
												}
												if (panelToColor [g_h, g_v] == 2) {
													dorp_panel.GetComponent<Renderer> ().material.mainTexture = image2;
												}
												if (panelToColor [g_h, g_v] == 3) {
													dorp_panel.GetComponent<Renderer> ().material.mainTexture = image3;
												}
												if (panelToColor [g_h, g_v] == 4) {
													dorp_panel.GetComponent<Renderer> ().material.mainTexture = image4;
												}
												// swipe_check is indexed 0 right, 1 left, 2 up and 3
												// down. A panel in column 7 cannot go right, column
												// 1 left, row 6 up, and row 1 down.
												if (g_h == 7) {
													swipe_check [0] = false;
												} else {
													swipe_check [0] = true;
												}
												if (g_h == 1) {
													swipe_check [1] = false;
												} else {
													swipe_check [1] = true;
												}
												if (g_v == 6) {
													swipe_check [2] = false;
												} else {
													swipe_check [2] = true;
												}
												if (g_v == 1) {
													swipe_check [3] = false;
												} else {
													swipe_check [3] = true;
												}
											}
										}
									}
								} else {
									// A hit on anything else clears the pick, so no swipe can
									// follow.
									checks = 0;
								}
							}
							//敵とスキルに触れた時の判定
							ray = Main_Camera.ScreenPointToRay (Input.mousePosition);
							// A second ray through Main_Camera selects an enemy target and sets
							// the icon 0.1 in front of it, or records a number from a name
							// starting with skill.
							if (Physics.Raycast (ray, out hit, distance)) {
								string Hit_name = hit.collider.gameObject.name;
								//もし、敵に触ってた場合は触れた敵にターゲットアイコンをつける
								if (Hit_name.StartsWith ("enemy")) {
									target_enemy = int.Parse (Hit_name.Replace ("enemy", ""));
									target_icon.SetActive (true);
									target_icon.transform.localPosition = enemy_panel [target_enemy].transform.localPosition;
									target_icon.transform.localPosition -= new Vector3 (0f, 0f, 0.1f);
								}
								if (Hit_name.StartsWith ("skill")) {
									select_skill = int.Parse (Hit_name.Replace ("skill", ""));
								}
							}
						}
						//指でタップしていたらスワイプ判定するための数値を代入
						tap_time += Time.deltaTime;

					//座標前回座標と今回座標の差を代入（スワイプの移動量）
						mag = TT - tapPoint;
				//タップ位置をブロックが移動
						float tX = 0;
						// Centres the touch for the drag image: with w = 1080, x = 200 gives 200 -
						// 540 = -340, and both branches of each test compute the same difference.
						float tY = 0;
						if (w / 2 > TT.x) {
							tX = w / -2 + TT.x;
						} else if (w / 2 <= TT.x) {
							tX = TT.x - w / 2;
						}
						if (h / 2 > TT.y) {
							tY = TT.y - h / 2;
						} else if (h / 2 <= TT.y) {
							tY = h/-2 + TT.y;
						}
						dorp_panel.transform.localPosition = new Vector3 (tX, tY, 0.6f);
							//指をスライドしている場合の判定。
							//指をスライドしていて　２以上の差があれば
							//(1=右,2=左,3=上,4=下)
						upPoint = Input.mousePosition;
					// A swipe is tested once the pointer has moved at least 2 pixels and a panel
					// is picked. The longer axis decides, and the move must pass 30 pixels and be
					// allowed by swipe_check, otherwise gravity stays 0. For example, a drag of
					// (45, -10) means right (gravity 1) unless the panel is in column 7.
					if (tap_time> 0 && (mag.magnitude >= 2) && checks > 0) {
							gravity = 0;

							float x;//１回目タッチ位置と離した位置の差
							x = upPoint.x - tapPoint.x;

							float y;//１回目タッチ位置と離した位置の差
							y = upPoint.y - tapPoint.y;

							if (Mathf.Abs (y) < Mathf.Abs (x)) {
						if (30f < x) {
							if (swipe_check [0]) {
								//移動を開始させる
								gravity = 1;		//移動方向指定（右）
							//スワイプ方向をエフェクト起点にして再生
								swipe_m_effect.transform.localPosition = new Vector3(-4.95f,-0.37f,-1.55f);
								swipe_m_effect.transform.rotation = Quaternion.Euler (0f, 90f, 0f);
								swipe_m_effect.Play ();
								Direction = "right";
							}
						} else if (-30f > x) {

							if (swipe_check [1]) {
								//移動量が一定以上であり、左移動方向が有効な時に座標が減った時移動開始判定
								gravity = 2;
								swipe_m_effect.transform.localPosition = new Vector3(4.95f,-0.37f,-1.55f);
								swipe_m_effect.transform.rotation = Quaternion.Euler (0f, -90f, 0f);
								swipe_m_effect.Play ();
								Direction = "left";
							}
						}
							} else if (Mathf.Abs (x) < Mathf.Abs (y)) {
								if (30f < y) {
									if (swipe_check [2]) {
										gravity = 3;
										swipe_m_effect.transform.localPosition = new Vector3(0f,-3.8f,-1.55f);
										swipe_m_effect.transform.rotation = Quaternion.Euler (-90f, 0f, 0f);
										swipe_m_effect.Play ();
										Direction = "up";
									}
								}
								else if (-30f > y) {
									if (swipe_check [3]) {
										gravity = 4;
										swipe_m_effect.transform.localPosition = new Vector3(0f,3f,-1.55f);
										swipe_m_effect.transform.rotation = Quaternion.Euler (90f, 0f, 0f);
										swipe_m_effect.Play ();
										Direction = "down";
									}
								}
							} else {
								// Equal horizontal and vertical movement sets no direction.
								Direction = "touch";
							}
							// A committed swipe scans the grid for the picked panel and passes the
							// neighbour cell in that direction to new_panel_chenge. Before that, a
							// switchcount of 4 becomes 2 and the one-more state is cleared.
							if (obj_tap && checks > 0 && gravity > 0) {

								if (switchcount == 4) {
										switchcount = 2;
									//もっかい動かした直後のワンスだけフレーム毎の時間チェックMAX秒数を変えます
									one_more_backtime = one_more_time_num;
										one_more.text = "";
										one_more_chance = false;
								}
								panelCheck = true;
								for (int g_v = 1; g_v < MAIN_MOVE_MAX_Y; g_v++) {
									for (int g_h = 1; g_h < MAIN_MOVE_MAX_X; g_h++) {
										if (panelToDrawable [g_h, g_v] == checks) {
											if (gravity == 1) {
												if (g_h == MAIN_MOVE_MAX_X) {
													panelCheck = false;
												} else {
													new_panel_chenge (g_h + 1, g_v);
												}
											}

											if (gravity == 2) {
												if (g_h == 1) {
													panelCheck = false;
												} else {
													new_panel_chenge (g_h - 1, g_v);
												}
											}

											if (gravity == 3) {
												if (g_v == MAIN_MOVE_MAX_Y) {
													panelCheck = false;
												} else {
													new_panel_chenge (g_h, g_v + 1);
												}
											}

											if (gravity == 4) {
												if (g_v == 1) {
													panelCheck = false;
												} else {
													new_panel_chenge (g_h, g_v - 1);
												}
											}
										}
									}
								}
								// On success the board is locked through movecheck, the move and
								// fall counters restart, and the press state is cleared, which
								// hides the drag image. sterts_check flips between 0 and 1 on each
								// committed move.
								if (panelCheck) {
									flagcheck = true;
									falling_flag = true;
									movecheck = true;
									panelMovecheck = true;
									switchcount = 3;
									run_states = 0;
									movecount = 0;
									moveSpeed = 0f;
									wait_time = 1;

							if (flagcheck) {
								if (sterts_check == 1) {
									sterts_check = 0;
								} else {
									sterts_check = 1;
								}
							}

								tap_time = 0;
								dorp_panel.SetActive (false);
								}							
							}
					}
					}
				// Releasing the button while the board is unlocked clears the pick, the press
				// timer and the drag image, so the next press starts at tap_time 0.
				if (Input.GetMouseButtonUp (0)) {
						obj_tap = false;
						checks = 0;
						tap_time = 0;
						dorp_panel.SetActive (false);
					}

				}
	}

	void skill_open(){
		// Each call below 20 sets the bar's scale to skill_on_time / 20 and counts up. At 20 the
		// counter becomes 100, and the next call fixes the scale at 1 and clears skill_on.
		// player_tap reads 100 as fully open.
		if (skill_on_time == 100) {

			skill_on = false;
			skill_bar.transform.localScale = new Vector3 (1f, 1f, 1f);


		} else if (skill_on_time < 20) {
			skill_bar.transform.localScale = new Vector3 (skill_on_time / 20f, skill_on_time / 20f, skill_on_time / 20f);
			skill_on_time++;
		} else if (skill_on_time >= 20) {
			skill_on_time = 100;
		}
	}

	void skill_close() {

		// Closing counts skill_on_time down from the 20 that closers set, scaling the bar by
		// skill_on_time / 20. At 0 the bar is scaled to zero and skill_off is cleared.
		if (skill_on_time == 0f) {

			skill_off = false;
			skill_bar.transform.localScale = new Vector3 (0f, 0f, 0f);
			skill_on_time = 0f;
		} else if (skill_on_time >0) {
			skill_bar.transform.localScale = new Vector3 (skill_on_time / 20f, skill_on_time / 20f, skill_on_time / 20f);
			skill_on_time--;
		}
	}
		
	public void player_tap(GameObject obj) {
		string Hit_name = obj.name;
		// Taps are ignored while the window is opening or closing. If it is fully open (100), a
		// tap closes it and unlocks the board; otherwise the tapped skill's window opens.
		if (skill_off == false && skill_on == false) {

			//ブロックに触ったらスキルを使わない意思表示になってブロック触る行為をキャンセルする
			if (skill_on_time == 100f) {
				skill_off = true;
				skill_on_time = 20;
				movecheck = false;
				skill_flag = false;
			} else {

				//背景にスキルを展開しバーをオープン
				obj_tap = false;
				skill_on = true;
				skill_flag = true;
				// The name is skill plus a 1-based slot number, which indexes players_select_skill
				// to get the skill id.
				skill_select = int.Parse (Hit_name.Replace ("skill", ""));
				int skillnums = players_select_skill [skill_select - 1];
				skill_bar.GetComponent<BoxCollider> ().size = new Vector3 (w * 0.8f, w * 0.8f);
				player_data_text [3].text = skill_name [skillnums];
					// The skill is usable only when the slot's turn count equals the required
					// turns. Otherwise the button is disabled and the text shows the turns left: 5
					// required and 3 counted gives 残り 2ターン.
					if (skill_turn [skillnums] == players_skill_turn [skill_select - 1]) {
						botton_menu [2].GetComponent<Button>().interactable = true;
						Sprite sprite = Resources.Load<Sprite> ("image/gamemain/skill_bt_02");
						botton_menu [2].GetComponent<Image> ().sprite = sprite;
						ColorBlock cc = botton_menu [2].GetComponent<Button>().colors;
						// With opaque white as the disabled tint, the sprite shows unchanged while
						// the button is not interactable.
						cc.disabledColor = new Color (1f, 1f, 1f, 1f);
						botton_menu [2].GetComponent<Button> ().colors = cc;
						player_data_text [5].text = "";
						player_data_text [4].text = skill_text [skillnums];
					} else {
					int num = skill_turn [skillnums] - players_skill_turn [skill_select - 1];
					Sprite sprite = Resources.Load<Sprite> ("image/gamemain/skill_bt_01");
					botton_menu [2].GetComponent<Image> ().sprite = sprite;
					ColorBlock cc = botton_menu [2].GetComponent<Button>().colors;
						cc.disabledColor = new Color (1f, 1f, 1f, 1f);
						botton_menu [2].GetComponent<Button> ().colors = cc;
						botton_menu [2].GetComponent<Button>().interactable = false;

					player_data_text [5].text = "";
					player_data_text [4].text = skill_text [skillnums]+"\n残り "+num+"ターン";
					}
					
					// movecheck blocks board touches while the window is open.
					movecheck = true;
				}
			}
	}
}
