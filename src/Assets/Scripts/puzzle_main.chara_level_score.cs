/*
 * Drives three pieces of the puzzle screen's display from repeated calls: a digit readout for a
 * character level, a short coin pop animation, and the score board sequence. gia_getset and
 * score_setup each advance by one step per call, using counters and state fields held on the
 * class. score_setup also refreshes an event countdown, then steps through score board setup, a
 * scale-up, and input handling.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class puzzle_main :MonoBehaviour 
{
	void chara_leverSet(GameObject charaLv,int charas)
	{
		//首を使うキャラの首レベルを設定する
		int vol = start.Digit(charas);
		int int_dat = charas;
		int[] devives=new int[5];
		for(int i=0;i<vol;i++)
		{
			// Digits are stored ones first, so charas 47 gives devives[0]=7 and devives[1]=4; vol
			// must not exceed 5.
			devives[i] = int_dat%10;	
			int_dat/= 10;
		}
		float x_radius = 0.364f * w;
		float setX = x_radius * 0.4f;
		float first_x = 0;
		// The start offset centres the shown digits; with vol 2 the slots sit at 0.1, -0.1 and
		// -0.3, so num_1 (ones) is rightmost and higher digits go left.
		if(vol==1)
		{
			first_x = 0;
		}
		else if(vol==2)
		{
			first_x = 0.100f;
		}
		else if(vol == 3)
		{
			first_x = 0.200f;
		}
		for(int i=0;i<3;i++)
		{
			GameObject howPoint = charaLv.transform.Find ("num_" + (i + 1)).gameObject;
			howPoint.transform.localPosition = new Vector3 (first_x, -0.0769f, 0);

			if(i<vol)
			{
				howPoint.SetActive (true);

				howPoint.GetComponent<Image>().sprite = num_images[devives[i]];

			}
			else
			{
				// Unused slots are hidden and reset to the zero sprite so a later shorter number
				// leaves no stale digit.
				howPoint.SetActive (false);

				howPoint.GetComponent<Image> ().sprite = num_images [0];
			}

			first_x -= 0.2f;

		}
	}

	void gia_getset()
	{
		// An 11-tick cycle: ticks 0-2 grow the image by a third each, ticks 3-5 shrink it back by
		// the same total, ticks 6-10 idle, and the sound plays on tick 1.
		if (gia_gettime < 6) {
			if (gia_gettime == 1) {
				if (menu.player_se) {
					coin_drop01.PlayOneShot (coin_drop01.clip);
				}
			}
			GameObject gia_image = set_gia.transform.Find ("Image").gameObject;
			if (gia_gettime < 3) {
				gia_image.transform.localScale += new Vector3 (0.33333334f, 0.33333334f, 0f);
			} else {
				gia_image.transform.localScale -= new Vector3 (0.33333334f, 0.33333334f, 0f);
			}
		}
		gia_gettime++;
		// Each finished cycle uses up one pending coin.
		if (gia_gettime == 11) {
			gia_gettime = 0;
			gia_getcount--;
		}

	}

	void score_setup()
	{
		float res_x = w;
		if (w / h >0.7f) {
			res_x = w * (w / h);
		}

		if (event_ac_flag) {
			event_ac_time2 = (int)GetUnixTime (DateTime.Now);
			int acs_t = event_ac_time2 - event_ac_time1;
			if (get_remaining_time > acs_t) {
				int cound_s = get_remaining_time - acs_t;
				// The integer division runs first, so cound_s 3725 gives mi_s 62 and se_s 5, then
				// ho_s 1 and mi_s 2, shown as "01:02:05".
				double mi_s = Math.Truncate((double)(cound_s / 60));
				int ho_s = 0;
				int se_s = cound_s -((int)(mi_s * 60));
				if(mi_s >= 60)
				{
					ho_s = (int)mi_s / 60;
					mi_s -= ho_s * 60;
				}
				string st_Num = string.Empty;
				if(ho_s > 9)
					st_Num += "" + ho_s;
				else
					st_Num += "0" + ho_s;
				st_Num += ":";
				if(mi_s > 9)
					st_Num += "" + mi_s;
				else
					st_Num += "0" + mi_s;
				st_Num += ":";
				if(se_s > 9)
					st_Num += "" + se_s;
				else
					st_Num += "0" + se_s;
				
				remaining_time_num.GetComponent<Text> ().text = st_Num;
			} else {
				// On the first expiry the label is hidden and 300 seconds are added to the limit;
				// when that time also runs out, the countdown stops.
				if (!event_end) {
					remaining_time_num.SetActive (false);
					get_remaining_time += 300;
					event_end = true;
				} else {
					event_ac_flag = false;
				}

			}
		}

		string[] split_data;string score_result;
		switch (score_set_select) {
		case 0:
			score_board.SetActive (true);

			tap_time = 0;

			split_data = ranking_web_data.Split (':');
			// Expects at least three ':' fields, and the event-type-3 branch reads the third ','
			// value of the first '@' part.
			score_result = split_data [2];
			string[] seprat_score = score_result.Split ('@');


			GameObject text_setup;
			if (event_types == 3) {
				string[] sepMix_count2 = seprat_score [0].Split (',');

				text_setup = score_board.transform.Find ("current_score").gameObject;
				text_setup.SetActive (false);
				text_setup = score_board.transform.Find ("current_score_num").gameObject;
				text_setup.GetComponent<Text> ().text = "" + score_count;
				text_setup.SetActive (true);
				text_setup = score_board.transform.Find ("past_scores").gameObject;
				text_setup.SetActive (false);
				text_setup = score_board.transform.Find ("past_scores_num").gameObject;
				text_setup.GetComponent<Text> ().text = "" + sepMix_count2[2];
				text_setup.SetActive (true);
				remaining_time_num.SetActive (true);
			} else {
				setpanel_check.SetActive (true);

				int[] order_numee = new int[]{ 5, 2, 3, 1, 4 };
				 
				int sums = 0;

				// Panels 1 to 5 show add_type_count entries 5, 2, 3, 1, 4 in that order, and their
				// total becomes the past score.
				for (int i = 0; i < 5; i++) {
					event_sp_endp [i] = setpanel_check.transform.Find ("panels" + (i + 1)).gameObject;
					text_setup = event_sp_endp [i].transform.Find ("Text").gameObject;
					text_setup.GetComponent<Text> ().text = "" + add_type_count [order_numee [i]];
					sums += add_type_count [order_numee [i]];
				}

				text_setup = score_board.transform.Find ("past_scores").gameObject;
				text_setup.SetActive (false);
				text_setup = score_board.transform.Find ("past_scores_num").gameObject;
				text_setup.SetActive (true);
				text_setup.GetComponent<Text> ().text = "" + sums;

				string[] sepMix_count = seprat_score [0].Split (',');
				remaining_time_num.SetActive (true);
			}

			if (menu.player_se) {
				score_board_se.PlayOneShot (score_board_se.clip);
			}
			score_set_select = 1;
			break;
		case 1:
			// Grows for 20 calls by 0.05 each; on the call where the counter passes 20, the scale
			// snaps to 1 and input handling starts.
			if (score_set_time < 20) {
				score_board.transform.localScale += new Vector3 (0.05f, 0.05f, 0f);
			}
			score_set_time++;
			if (score_set_time > 20) {
				score_board.transform.localScale = new Vector3 (1f, 1f, 1f);
				score_set_time = 0;
				score_set_select = 2;
			}
			break;
		case 2:
			touch_on_Event();
			break;
		}

	}
}
