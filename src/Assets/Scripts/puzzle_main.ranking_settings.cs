/*
 * Drives a ranking results panel and a settings menu for the puzzle screen. ranking_setup is a
 * step-per-call state machine on ranking_set_select: it waits for ranking_load, grows the panel,
 * waits for ranking_web_data, builds five ranked rows plus the player's own row, and then animates
 * the player's row climbing past rows before handing over to touch_on_Event. Progress is kept in
 * shared fields (ranking_set_time, ranking_move, ranking_backnum), so the method has to be called
 * repeatedly for anything to happen. game_endB ends the touch stage. setting_menu_setup opens and
 * closes the settings panel using switchcount, setting_menu_flag and give_up_flag, and
 * environmental_change flips the BGM and SE switches shown on it.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class puzzle_main : MonoBehaviour {

  /// <summary>
  /// Each call runs one step of the stage chosen by ranking_set_select (0 wait for load, 1 grow
  /// panel, 2 build rows, 3 swap animation, 5 touch handling). Stage 4 is empty, and no case
  /// handles 6, so once game_endB moves the value to 6 this method does nothing.
  /// </summary>
  public void ranking_setup(){  //ランキングセットアップ

    // Looked up once per call because every case that lays out rows needs the mask that holds
    // set_rank1..5 and set_rank_main.
    GameObject set_mask = ranking.transform.Find("set_mask").gameObject;

    switch(ranking_set_select){

    case 0:  //ランキングロード
      // Until the flag is set, each call returns without changes. Clearing it in the same step
      // makes the move to stage 1 happen only once per load.
      if(ranking_load){         //データが届いていたら

        // Zeroed so the tap counter starts fresh when the panel appears.
        tap_time = 0;            //連打対策リセット

        ranking_set_select = 1;   //ランキングを追加する呪文へ(1へ)
        ranking_load = false;     //ロードフラグを戻す
        ranking_set_time = 00;     //タイムを０に

        ranking.SetActive(true);      //すべてのアクティブ起動
        if(menu.player_se == true) rank_up.PlayOneShot(rank_up.clip); 


      }
      break;

    case 1:  //ランキング呪文

      // The scale grows by 1/30 on each of the first 30 calls (timer values 0 to 29), a total of
      // +1 on x and y. This assumes the panel's localScale starts at 0 on those axes so that it
      // ends at 1.
      if(ranking_set_time < 30) ranking.transform.localScale += new Vector3(1f/30f,1f/30f,0f);   //アクティブ起動0.3秒


      ranking_set_time++;   //タイム足す

      // The timer is tested after the increment, so layout is fixed on the 31st call of this
      // stage, one call after the last scale step.
      if(ranking_set_time > 30){  //位置とサイズ確定

        float a;
        float b0;
        float b;

        // a and b0 come out the same on both branches, and only b changes. Example: with w/h =
        // 0.5625 the else branch gives b = w. With w/h = 0.75, b = w * 0.75. Every row size below
        // is scaled from b/1080.
        if(w/h > 0.7f){
          a  = w * 0.95f/1041f*1295f * 0.03f;
          b0 = w * 0.90f/771f*111f;
          b  = w * (w/h);
        }else{
          a  = w * 0.95f/1041f*1295f * 0.03f;
          b0 = w * 0.90f/771f*111f;
          b  = w;
        }

        set_mask.GetComponent<RectTransform>().sizeDelta = new Vector2(w * 0.95f, b0 * 5f + a* 4f);//マスクだけ先に読み込んで変えておく

        // This second assignment is the size the mask keeps. For b = 1080 it becomes 921.6 x 1201,
        // and for b = 810 it becomes 691.2 x 900.75.
        set_mask.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*1024f * 0.9f, b/1080f*1201f *1f);//マスクだけ先に読み込んで変えておく


        ranking_set_time = 00;      //タイムリセット
        ranking_set_select = 2;     //ランキングロードの準備へ(2へ)

        GameObject end_button = ranking.transform.Find("end_button").gameObject;   //ランキング閉じるボタン
        // The close button is 30% of w * 0.95 wide. Its height is 10% of H = w * 0.95 / 1041 *
        // 1295, and this H is reused on the next line.
        end_button.GetComponent<RectTransform>().sizeDelta = new Vector2(w * 0.95f * 0.3f, w * 0.95f/1041f*1295f * 0.1f);//サイズ変更
        // Puts the button 0.39 H below centre (H/2 minus 0.11 H). For w = 1080, H is about 1276.3,
        // so y is about -497.8.
        end_button.transform.localPosition = new Vector3(0f, -(  w * 0.95f/1041f*1295f/2f - w * 0.95f/1041f*1295f * 0.11f), 0f);     //位置の設置




      }

      break;

    case 2://ランキングロードの準備

      // Stays in stage 2 until the response string is non-empty. The parse below expects at least
      // three ':' sections, and six '@' entries in the third section. Fewer of either throws an
      // index exception on this call.
      if(ranking_web_data != string.Empty){ //WEBからのデータが届いていたら

        float a;
        float b0;
        float b;

              if(w/h > 0.7f){
                a  = w * 0.95f/1041f*1295f * 0.03f;
                b0 = w * 0.90f/771f*111f;
                b  = w * (w/h);
              }else{
                a  = w * 0.95f/1041f*1295f * 0.03f;
                b0 = w * 0.90f/771f*111f;
                b  = w;
              }


				// The row pitch is P = b/1080 * 111 * 2.1, and the first row starts at 2P. For b =
				// 1080, P = 233.1, so rows sit at 466.2, 233.1, 0, -233.1 and -466.2, all centred
				// in the mask.
				float position_y = b/1080f*111f*2.1f * 2f;



        //----WEBから届いたデータをパースする---------------------------------------------

        string[] data = ranking_web_data.Split(':');
        // Entry 0 is the player's own record, used for set_rank_main. Entries 1 to 5 fill the five
        // display rows, and case 3 reads more entries by index.
        string[] data_member = data[2].Split('@');

        // The next stage is chosen before the rows are built. ranking_move = 5 gives case 3 five
        // swap steps, and the timer reset gives that stage its opening delay.
        ranking_set_select = 3;                 //ランキングロードへ		
	      int next_num = 1;
	      ranking_move = 5f;
	      ranking_set_time = 00;  
	      bool new_flag = false;

        string[] set= new string[4];

				// i picks both the slot object "set_rank" + i and data_member[i], so slot 1 shows
				// entry 1 and so on.
				for(int i=1; i<6; i++){ //一回の表示5名


	        GameObject ranking_set = set_mask.transform.Find("set_rank" + i).gameObject;
	        ranking_set.SetActive(true);          //オブジェクト起動

	        // Comma fields used here: [0] rank, [1] name, [2] score, [3] character icon id, [4]
	        // degree index, [5] position index. Any field read with int.Parse must be numeric, or
	        // a FormatException is thrown.
	        set = data_member[i].Split(',');

		      // Each row first gets the plain frame with its crown hidden. Only ranks 1 to 3 then
		      // swap in their own frame sprite and show a crown from the menu asset bundle.
		      ranking_set.GetComponent<Image>().sprite = rankImage_not;       //デフォルトのスプライトを代入
		      GameObject ranking_array = ranking_set.transform.Find("rank_img").gameObject;

						ranking_array.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*111f*2f * 0.6f, b/1080f*111f*2f* 0.52f);//サイズ変更
				    ranking_array.transform.localPosition = new Vector3(-(b/1080f*875f/2f *0.805f), 0f , 0f);  //位置の設置

		      ranking_array.SetActive(false);    //王冠画像のみ消しておく
		      if(int.Parse(set[0]) == 1){
						ranking_set.GetComponent<Image>().sprite = rankImage1;	
		        ranking_array.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "1st", "png");  

		        ranking_array.SetActive(true);          //王冠画像起動
					}
					if(int.Parse(set[0]) == 2){
						ranking_set.GetComponent<Image>().sprite = rankImage2;
				    ranking_array.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "2nd", "png");  
		        ranking_array.SetActive(true);          //王冠画像起動
					}
					if(int.Parse(set[0]) == 3){
						ranking_set.GetComponent<Image>().sprite = rankImage3;
				    ranking_array.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "3rd", "png");  
		        ranking_array.SetActive(true);          //王冠画像起動
					}

					// A row is b/1080 * 875 wide and twice the 111 base unit high, so with P = 2.1
					// units between rows there is a gap of 0.1 unit.
					ranking_set.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f, b/1080f*111f*2f);//サイズ変更
			    ranking_set.transform.localPosition = new Vector3(0f, position_y, 0f);  //位置の設置

					position_y = position_y - (b/1080f*111f*2.1f);  //座標ずらす

		      GameObject ranking_array2 = ranking_set.transform.Find("rank").gameObject;    //ランキング順位
					// Font sizes are truncated to int. For b = 1080 this is (int)77.7 = 77.
					ranking_array2.GetComponent<Text>().fontSize = (int)(b/1080f*111f*0.7f);    //フォントサイズ決定

						ranking_array2.transform.localPosition = new Vector3(-(b/1080f*875f/2f *0.785f), 0f , 0f);  //位置の設置
						ranking_array2.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f*0.5f, b/1080f*111f);//サイズ変更




						GameObject ranking_array3 = ranking_set.transform.Find("rankset").gameObject;    //称号スロット
// Sub-element offsets are fractions of half the row width (b/1080 * 875 / 2). For b = 1080 that is
// 437.5, so this slot sits about 17.4 left of centre and 34.5 up.
ranking_array3.transform.localPosition = new Vector3(-(b/1080f*875f/2f *0.0397f), b/1080f*875f/2f *0.0788f, 0f);  //位置の設置
ranking_array3.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f/2f *(0.246f *2f), b/1080f*875f/2f *0.1724f);//サイズ変更
											// The slot gets a default frame and empty text first,
											// so a row reused from an earlier build keeps nothing
											// from it.
											ranking_array3.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleDegrr, "job_waku_01","png");	//画像を変える

						GameObject ranking_array4 = ranking_array3.transform.Find("Text").gameObject;    //称号
                  ranking_array4.GetComponent<Text>().fontSize = (int)(b * (0.12f * 0.2f));    //フォントサイズ決定
                  ranking_array4.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f/2f *(0.246f *2f), b/1080f*875f/2f *0.1724f);//サイズ変更
                  ranking_array4.GetComponent<Text>().text = string.Empty;//テキスト



						GameObject ranking_array6 = ranking_set.transform.Find("degree").gameObject;    //役職スロット
		                ranking_array6.transform.localPosition = new Vector3(b/1080f*875f/2f *0.58f, b/1080f*875f/2f *0.0788f, 0f);  //位置の設置
						ranking_array6.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f/2f *0.6897f, b/1080f*875f/2f *0.1724f);//サイズ変更
											ranking_array6.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleDegrr, "syougou_b_06","png");	//画像を変える

		
						GameObject ranking_array7 = ranking_array6.transform.Find("Text").gameObject;    //称号
						ranking_array7.GetComponent<Text>().fontSize = (int)(b * (0.12f * 0.2f));    //フォントサイズ決定

						ranking_array7.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f/2f *0.6897f, b/1080f*875f/2f *0.1724f);//サイズ変更
						ranking_array7.GetComponent<Text>().text = string.Empty;//テキスト


//------------------最初から忠君たる武に初めとか、りんすたで監督とか監督者たる○○にのみ○○とか
		
						if(set[4] == "0"){
						
							// Degree index "0" means no degree, and the whole degree slot is
							// hidden.
							ranking_array7.GetComponent<Text>().text = string.Empty;//テキスト
			                ranking_array6.SetActive(false);    //称号消す

                        }else{
					        // degreeS_data holds records split by "%&" with '@' fields inside each
					        // one. Index n picks record n-1, so "3" reads degreeS_parse[2]. Field
					        // [1] is the label and field [4] is the sprite number.
					        string[] degree = {"%&"};
                            string[] degreeS_parse = degreeS_data.Split(degree, System.StringSplitOptions.None);
                            string[] degreeS_data2 = degreeS_parse[int.Parse(set[4]) - 1].Split('@');//ポジションNo.でSQLに指定した場合


                            ranking_array7.GetComponent<Text>().text = string.Empty + degreeS_data2[1];//テキスト

							// Full-width spaces become line breaks so a long label wraps inside
							// the small slot. This text replaces the one set two lines earlier.
							string degreeTEXT = degreeS_data2[1].Replace('　', '\n');

                            ranking_array7.GetComponent<Text>().text = string.Empty + degreeTEXT;//テキスト

							// The sprite name is "syougou_b_0" + field [4]. A field value of 2
							// gives "syougou_b_02". A two-digit value keeps the leading 0 as well.
							ranking_array6.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleDegrr, "syougou_b_0" + degreeS_data2[4] + string.Empty, "png");	//画像を変える

						}

//-------------------------役職が未設定の場合はスルー-----------------------------------------

						if(set[5] == "0"){
                            // Position index "0" falls back to a default label, English when
                            // start.la_chenge is 1 and the Japanese text otherwise.
                            if(start.la_chenge == 1) ranking_array4.GetComponent<Text>().text = "Common man";//テキスト	
                            else ranking_array4.GetComponent<Text>().text = "一般人";//テキスト	
						}else{
					        string[] degree = {"%&"};
                            string[] postion_parse = postion_data.Split(degree, System.StringSplitOptions.None);
                            // postion_data uses the same "%&" and '@' layout as degreeS_data. The
                            // shown label comes from field [4] of record set[5]-1.
                            string[] degreeS_data2 = postion_parse[int.Parse(set[5]) - 1].Split('@');//ポジションNo.でSQLに指定した場合
                            ranking_array4.GetComponent<Text>().text = string.Empty + degreeS_data2[4];//テキスト

						}

//---------------------------------------------------------------------------------------------

						if(int.Parse(set[0]) > 3){
							// Ranks above 3 show their number as text. Ranks 1 to 3 rely on the
							// crown image, so their number text is hidden.
							ranking_array2.GetComponent<Text>().text = set[0];
						}else{
							ranking_array2.SetActive(false);
						}

//------------------------キャラ画像-------------------------------------------------------

						GameObject ranking_array8 = ranking_set.transform.Find("charaI").gameObject;    //キャラアイコン
		                ranking_array8.transform.localPosition = new Vector3(-(b/1080f*875f/2f *0.48213f), 0f , 0f);  //位置の設置
						ranking_array8.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*111f*2f * 0.6f, b/1080f*111f*2f * 0.6f);   //サイズ変更

									// An icon id of 0 is replaced with "1", so the row still loads
									// a character sprite.
									if(int.Parse(set[3]) == 0) set[3] = string.Empty + 1;	//アイコンが不明の場合、デフォルトアイコンを選択する

				            		string chara_num = string.Empty;//テキスト
                                // The id is padded to three digits for the sprite name: 7 becomes
                                // "007", 42 becomes "042" and 123 stays as it is. A negative id
                                // matches no branch and leaves chara_num empty.
                                if(int.Parse(set[3]) >= 100)chara_num = string.Empty + set[3];//テキスト
		                        else if(int.Parse(set[3]) >= 10)chara_num = "0" + set[3];//テキスト
		                        else if(int.Parse(set[3]) > 0)chara_num = "00" + set[3];//テキスト

								// For id 7 the sprite loaded is "charaicon_007_01" from
								// assetBundleChara.
								Sprite tex2 = GetSpriteFromAssetBundle(assetBundleChara, "charaicon_" + chara_num + "_01", "jpg");
							    ranking_array8.GetComponent<Image>().sprite = tex2;	//画像を変える
//---------------------------------------------------------------------------------------


	

						GameObject ranking_array9 = ranking_set.transform.Find("name").gameObject;  				//ユーザー名
						// Name and score text come straight from fields [1] and [2] without
						// conversion.
						ranking_array9.GetComponent<Text>().text = set[1];//テキスト
						ranking_array9.GetComponent<Text>().fontSize = (int)(b/1080f*111f*0.45f);    //フォントサイズ決定

						ranking_array9.transform.localPosition = new Vector3(b/1080f*875f/2f *0.212f, -(b/1080f*875f/2f *0.0837f), 0f);  //位置の設置
						ranking_array9.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f*0.5f, b/1080f*111f);//サイズ変更
	
						GameObject ranking_array10 = ranking_set.transform.Find("score").gameObject;  				//ハイスコア
						ranking_array10.GetComponent<Text>().text = string.Empty + set[2];//テキスト

						ranking_array10.transform.localPosition = new Vector3(b/1080f*875f/2f *0.3f, -(b/1080f*875f/2f *0.1034f), 0f);  //位置の設置
						ranking_array10.GetComponent<Text>().fontSize = (int)(b/1080f*111f*0.45f);    //フォントサイズ決定

						ranking_array10.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f*0.6f, b/1080f*111f);//サイズ変更

					

					next_num += 1;

          }


				  if(!new_flag){

            // The player's own row is built after the five others and takes the position_y left by
            // the loop.
            GameObject new_rank = set_mask.transform.Find("set_rank_main").gameObject;
				    new_rank.SetActive(true);

					  new_flag = true;


						GameObject ranking_new = new_rank.transform.Find("myimg").gameObject;
						ranking_new.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*771f, b/1080f*111f);//サイズ変更
						// myimg gets the highlight frame. Its size is set twice, and the second,
						// full-row size is the one it keeps.
						ranking_new.GetComponent<Image>().sprite = rankImage_waku;
						ranking_new.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f, b/1080f*111f*2f);//サイズ変更

            // Scaling to 0.975 keeps the highlight frame just inside the row's edges.
            ranking_new.transform.localScale = new Vector3(0.975f, 0.975f, 0f); //0.975倍

							// The player's fields come from entry 0. The icon id is then replaced
							// with menu.player_chara_id, so the icon follows local player data and
							// not the server value.
							set = data_member[0].Split(',');
							set[3] = string.Empty + menu.player_chara_id;

		      new_rank.GetComponent<Image>().sprite = rankImage_not;       //デフォルトのスプライトを代入
		      GameObject ranking_array = new_rank.transform.Find("rank_img").gameObject;

						ranking_array.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*111f*2f * 0.6f, b/1080f*111f*2f* 0.52f);//サイズ変更
				    ranking_array.transform.localPosition = new Vector3(-(b/1080f*875f/2f *0.805f), 0f , 0f);  //位置の設置

		      ranking_array.SetActive(false);    //王冠画像のみ消しておく
		      if(int.Parse(set[0]) == 1){
						new_rank.GetComponent<Image>().sprite = rankImage1;	
		        ranking_array.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "1st", "png");  

		        ranking_array.SetActive(true);          //王冠画像起動
					}
					if(int.Parse(set[0]) == 2){
						new_rank.GetComponent<Image>().sprite = rankImage2;
				    ranking_array.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "2nd", "png");  
		        ranking_array.SetActive(true);          //王冠画像起動
					}
					if(int.Parse(set[0]) == 3){
						new_rank.GetComponent<Image>().sprite = rankImage3;
				    ranking_array.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "3rd", "png");  
		        ranking_array.SetActive(true);          //王冠画像起動
					}

					new_rank.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f, b/1080f*111f*2f);//サイズ変更
			    // After five pitches position_y has dropped to 2P - 5P = -3P, one pitch below the
			    // fifth row. For b = 1080 that is -699.3.
			    new_rank.transform.localPosition = new Vector3(0f, position_y, 0f);  //位置の設置

					position_y = position_y - (b0 + a);                    //座標ずらす

		      GameObject ranking_array2 = new_rank.transform.Find("rank").gameObject;    //ランキング順位
					ranking_array2.GetComponent<Text>().fontSize = (int)(b/1080f*111f*0.7f);    //フォントサイズ決定

						ranking_array2.transform.localPosition = new Vector3(-(b/1080f*875f/2f *0.785f), 0f , 0f);  //位置の設置
						ranking_array2.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f*0.5f, b/1080f*111f);//サイズ変更

						// Rank text rules match the five rows: a number for ranks above 3, a crown
						// only for ranks 1 to 3.
						if(int.Parse(set[0]) > 3){
							ranking_array2.GetComponent<Text>().text = set[0];
						}else{
							ranking_array2.SetActive(false);
						}


												GameObject ranking_array9 = new_rank.transform.Find("name").gameObject;  				//ユーザー名
						ranking_array9.GetComponent<Text>().text = set[1];//テキスト
						ranking_array9.GetComponent<Text>().fontSize = (int)(b/1080f*111f*0.45f);    //フォントサイズ決定

						ranking_array9.transform.localPosition = new Vector3(b/1080f*875f/2f *0.212f, -(b/1080f*875f/2f *0.0837f), 0f);  //位置の設置
						ranking_array9.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f*0.5f, b/1080f*111f);//サイズ変更
	
						GameObject ranking_array10 = new_rank.transform.Find("score").gameObject;  				//ハイスコア
						ranking_array10.GetComponent<Text>().text = string.Empty + set[2];//テキスト

						ranking_array10.transform.localPosition = new Vector3(b/1080f*875f/2f *0.3f, -(b/1080f*875f/2f *0.1034f), 0f);  //位置の設置
						ranking_array10.GetComponent<Text>().fontSize = (int)(b/1080f*111f*0.45f);    //フォントサイズ決定

						ranking_array10.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f*0.6f, b/1080f*111f);//サイズ変更



						// The title and degree slots are laid out the same way as in the five rows
						// so the player's row matches them.
						GameObject ranking_array3 = new_rank.transform.Find("rankset").gameObject;    //称号スロット
                ranking_array3.transform.localPosition = new Vector3(-(b/1080f*875f/2f *0.0397f), b/1080f*875f/2f *0.0788f, 0f);  //位置の設置
                ranking_array3.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f/2f *(0.246f *2f), b/1080f*875f/2f *0.1724f);//サイズ変更
				                        

											ranking_array3.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleDegrr, "job_waku_01","png");	//画像を変える

						GameObject ranking_array4 = ranking_array3.transform.Find("Text").gameObject;    //称号
                    ranking_array4.GetComponent<Text>().fontSize = (int)(b * (0.12f * 0.2f));    //フォントサイズ決定
                    ranking_array4.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f/2f *(0.246f *2f), b/1080f*875f/2f *0.1724f);//サイズ変更
                    ranking_array4.GetComponent<Text>().text = string.Empty;//テキスト

						GameObject ranking_array6 = new_rank.transform.Find("degree").gameObject;    //役職スロット
		                    ranking_array6.transform.localPosition = new Vector3(b/1080f*875f/2f *0.58f, b/1080f*875f/2f *0.0788f, 0f);  //位置の設置
						ranking_array6.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f/2f *0.6897f, b/1080f*875f/2f *0.1724f);//サイズ変更
											ranking_array6.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleDegrr, "syougou_b_06","png");	//画像を変える

		
						GameObject ranking_array7 = ranking_array6.transform.Find("Text").gameObject;    //称号
						ranking_array7.GetComponent<Text>().fontSize = (int)(b * (0.12f * 0.2f));    //フォントサイズ決定


						ranking_array7.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*875f/2f *0.6897f, b/1080f*875f/2f *0.1724f);//サイズ変更
						ranking_array7.GetComponent<Text>().text = string.Empty;//テキスト
//-------------------最初から忠君たる武に初めとか、りんすたで監督とか監督者たる○○にのみ○○とか
						if(set[4] == "0"){
							ranking_array7.GetComponent<Text>().text = string.Empty;//テキスト
			                ranking_array6.SetActive(false);    //称号消す
						}else{
					        string[] degree = {"%&"};
                            string[] degreeS_parse = degreeS_data.Split(degree, System.StringSplitOptions.None);
                            string[] degreeS_data2 = degreeS_parse[int.Parse(set[4]) - 1].Split('@');//ポジションNo.でSQLに指定した場合

                            ranking_array7.GetComponent<Text>().text = string.Empty + degreeS_data2[1];//テキスト

							string degreeTEXT = degreeS_data2[1].Replace('　', '\n');

                            ranking_array7.GetComponent<Text>().text = string.Empty + degreeTEXT;//テキスト

							ranking_array6.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(date_get.assetBundleDegrr, "syougou_b_0" + degreeS_data2[4] + string.Empty, "png");	//画像を変える
						}

					




//-------------------------役職が未設定の場合はスルー-----------------------------------------
						if(set[5] == "0"){
                            if(start.la_chenge == 1) ranking_array4.GetComponent<Text>().text = "Common man";//テキスト	
                            else ranking_array4.GetComponent<Text>().text = "一般人";//テキスト	
						}else{
					        string[] degree = {"%&"};
                            string[] postion_parse = postion_data.Split(degree, System.StringSplitOptions.None);
                            string[] degreeS_data2 = postion_parse[int.Parse(set[5]) - 1].Split('@');//ポジションNo.でSQLに指定した場合
                            ranking_array4.GetComponent<Text>().text = string.Empty + degreeS_data2[4];//テキスト

						}
//---------------------------------------------------------------------------------------------
//------------------------キャラ画像-------------------------------------------------------
						GameObject ranking_array8 = new_rank.transform.Find("charaI").gameObject;    //キャラアイコン
		                ranking_array8.transform.localPosition = new Vector3(-(b/1080f*875f/2f *0.48213f), 0f , 0f);  //位置の設置
						ranking_array8.GetComponent<RectTransform>().sizeDelta = new Vector2(b/1080f*111f*2f * 0.6f, b/1080f*111f*2f * 0.6f);	//サイズ変更

									// The same default-icon fallback and zero-padding apply to the
									// player's own character id.
									if(int.Parse(set[3]) == 0) set[3] = string.Empty + 1;	//アイコンが不明の場合、デフォルトアイコンを選択する

				            		string chara_num = string.Empty;//テキスト
                                if(int.Parse(set[3]) >= 100)chara_num = string.Empty + set[3];//テキスト
		                        else if(int.Parse(set[3]) >= 10)chara_num = "0" + set[3];//テキスト
		                        else if(int.Parse(set[3]) > 0)chara_num = "00" + set[3];//テキスト

								Sprite tex2 = GetSpriteFromAssetBundle(assetBundleChara, "charaicon_" + chara_num + "_01", "jpg");


							    ranking_array8.GetComponent<Image>().sprite = tex2;	//画像を変える


//---------------------------------------------------------------------
				}

      }

        break;

    case 3:  //ランキングスクロールの準備

			// The mask is looked up again here because stage 3 needs set_rank_main and the
			// numbered row slots.
			set_mask = ranking.transform.Find("set_mask").gameObject;
		    GameObject set_rank_main = set_mask.transform.Find("set_rank_main").gameObject;

			// Each pass through a swap cycle lowers ranking_move by one. When it reaches 0 the
			// animation stops and the else branch opens touch input.
			if(ranking_move > 0f){
        float a;
        float b0;
        float b;

              if(w/h > 0.7f){
                a  = w * 0.95f/1041f*1295f * 0.03f;
                b0 = w * 0.90f/771f*111f;
                b  = w * (w/h);
              }else{
                a  = w * 0.95f/1041f*1295f * 0.03f;
                b0 = w * 0.90f/771f*111f;
                b  = w;
              }

        // With a forced to 0, the step below is exactly the row pitch P used in case 2.
        a = 0f; //シームレスでやるので消しましたー


				// For b = 1080, n_pos = 233.1, so each of the 20 animation calls moves a row by
				// 11.655.
				float n_pos = b/1080f*111f*2.1f + a;


                // The timer runs in phases: 0 to 19 is a delay, 20 to 39 is the movement, and 40
                // to 49 is a hold. At 50 the data is swapped and the timer returns to 20, so later
                // swaps skip the first delay.
                if(ranking_set_time < 20){ //直後のディレイ



				}else if(ranking_set_time < 20 + 20){ //スクロール表示

						// The player's row moves up and slot ranking_backnum moves down by the
						// same amount. After 20 calls they have traded places. For this to line
						// up, ranking_backnum must name the slot one pitch above set_rank_main.
						set_rank_main.transform.localPosition += new Vector3(0f, (n_pos / 20f) , 0f); //  本来の座標 + (本来のサイズ / 100f) * ranking_move
						GameObject set_rank_sub = set_mask.transform.Find("set_rank" + ranking_backnum).gameObject;
						set_rank_sub.transform.localPosition -= new Vector3(0f, (n_pos / 20f) , 0f); //  本来の座標 + (本来のサイズ / 100f) * ranking_move 

				}

                // The move sound plays on the first movement call of each swap, while SE is
                // enabled.
                if(ranking_set_time == 20 && menu.player_se == true) rank_move01.PlayOneShot(rank_move01.clip);

				ranking_set_time++;
				// Rank labels only change at the end of a cycle, so the text stays fixed while the
				// rows are moving.
				if(ranking_set_time == 20 + 30){ //ランキングの位置並び替え

                  ranking_set_time = 20;

  					  string[] data = ranking_web_data.Split(':');
					    string[] data_member = data[2].Split('@');
					    string[] data_now = data[3].Split(',');
					    int now_score = int.Parse(data_now[0]);
					    // ranking_move is used as an index into data_member. It starts at 5 and
					    // counts down, so the entries read are 5, 4, 3, 2 and then 1.
					    string[] set_ranking = data_member[(int)ranking_move].Split(',');
					    string[] set_member = data_member[0].Split(',');


              //swap_ranking------------
							GameObject rank_array0 = set_rank_main.transform.Find("rank").gameObject;
							string this_num = rank_array0.GetComponent<Text>().text;
							//swap_ranking-----

              GameObject set_rank = set_mask.transform.Find("set_rank" + ranking_backnum).gameObject;

							GameObject rank_array = set_rank.transform.Find("rank").gameObject;
              GameObject rank_array3 = set_rank.transform.Find("rank_img").gameObject;


              // Field [6] of that entry is the rank shown on the row being pushed down after the
              // player passes it.
              rank_array.GetComponent<Text>().text = string.Empty + set_ranking[6];//テキスト

              // Ranks 1 to 3 set a frame sprite and a crown sprite on the passed row. Any other
              // rank shows the number text and hides the crown.
              if(int.Parse(set_ranking[6]) == 1){
			          set_rank.GetComponent<Image>().sprite = rankImage1;	
		            rank_array3.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "1st", "png");  
              }else if(int.Parse(set_ranking[6]) == 2){
		            set_rank.GetComponent<Image>().sprite = rankImage2;
				        rank_array3.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "2nd", "png");  
              }else if(int.Parse(set_ranking[6]) == 3){
		            set_rank.GetComponent<Image>().sprite = rankImage3;
				        rank_array3.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "3rd", "png");  
              }else{
		            set_rank.GetComponent<Image>().sprite = rankImage_not;
					      rank_array.SetActive(true);
				        rank_array3.SetActive(false);
              }
		          rank_array3 = set_rank_main.transform.Find("rank_img").gameObject;       //メインの順位



              // The player's row takes field [0] of the passed entry as its new rank. Parsing and
              // concatenating strips leading zeros, so "05" is shown as "5".
              rank_array0.GetComponent<Text>().text = string.Empty + int.Parse(set_ranking[0]);//テキスト

              // Reaching ranks 1 to 3 hides the player's number text and shows the matching crown.
              // Other ranks bring the number text back.
              if(int.Parse(set_ranking[0]) == 1) {
                   set_rank_main.GetComponent<Image>().sprite = rankImage1;	
                   rank_array0.SetActive(false);
		               rank_array3.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "1st", "png");  
                   rank_array3.SetActive(true);
               }else if(int.Parse(set_ranking[0]) == 2) {
		               set_rank_main.GetComponent<Image>().sprite = rankImage2;
					         rank_array0.SetActive(false);
				           rank_array3.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "2nd", "png");  
                   rank_array3.SetActive(true);
               }else if(int.Parse(set_ranking[0]) == 3) {
		               set_rank_main.GetComponent<Image>().sprite = rankImage3;
					         rank_array0.SetActive(false);
				           rank_array3.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleNewMenu, "3rd", "png");  
                   rank_array3.SetActive(true);
               }else{
	               set_rank_main.GetComponent<Image>().sprite = rankImage_not;
					         rank_array0.SetActive(true);
               }

				      // Both counters go down together, so the next swap reads the entry above and
				      // moves the slot above.
				      ranking_move--;
            ranking_backnum--;
			      
        }

      }else{
			  // Once no swaps are left, the tap counter is cleared and control goes to stage 5.
			  tap_time = 0;
			  ranking_set_select = 5;

      }



        break;

    case 4:  //おしのけオブジェクトなど

        break;

    case 5:  //通常のtouch開放
		// In stage 5 touch handling runs on every call until game_endB moves the state on.
		touch_on_Event();
        break;

		}
	}




  /// <summary>
  /// This only acts while stage 5 is running. It sets clear_setnum and clear_settime and moves
  /// ranking_set_select to 6, which no case in ranking_setup handles.
  /// </summary>
  public void game_endB(){ //ランキング終了通知
      if(ranking_set_select == 5) { clear_setnum = 7; clear_settime = -1; ranking_set_select = 6;}
  }






/// <summary>
/// Each call toggles the settings panel, and it only acts when switchcount is 2 or 23. The first
/// call opens the panel. A later call backs out of the give-up check if give_up_flag is set, and
/// otherwise closes the panel.
/// </summary>
public void setting_menu_setup(){  //設定メニュー

    // switchcount is 23 while the panel is open and 2 while it is closed, so calls made in any
    // other state do nothing.
    if((switchcount == 2 || switchcount == 23)){
        // The extra life display is hidden on both opening and closing.
        event_life_point.SetActive(false); //おまけの残機表示を消す

	  // setting_menu_flag tracks whether the panel is shown. It is set when the panel opens and
	  // cleared only when it closes.
	  if(!setting_menu_flag){

        setting_menu.GetComponent<Image>().sprite = setting_img2;
		// The English art replaces the default sprite when start.la_chenge is 1.
		if(start.la_chenge == 1) setting_menu.GetComponent<Image>().sprite = eg_setting_img2;

						// switchcount is set to 23 before control_panel_reset(1) runs, so the open
						// state is recorded first.
						switchcount = 23;
		        control_panel_reset(1);

				setting_menu_flag = true;
		        setting_menu.SetActive(true);           //メニュー登場
		        if(menu.player_se == true) menu_select05m.PlayOneShot(menu_select05m.clip);
				GameObject music_set =  setting_menu.transform.Find("bgm_set").gameObject; 
				GameObject select_set =  setting_menu.transform.Find("se_set").gameObject; 
				GameObject history_set =  setting_menu.transform.Find("gameout_set").gameObject;    //スイッチ呼び出し

		        music_set.SetActive(true);          //BGMスイッチ起動
		        select_set.SetActive(true);         //SEスイッチ起動
		        history_set.SetActive(true);        //折替スイッチ起動


				// All four give-up controls start hidden, so the panel always opens on the switch
				// view.
				GameObject z_text =  setting_menu.transform.Find("give_up_yes").gameObject; 
				GameObject zz_text =  setting_menu.transform.Find("give_up_no").gameObject; 
		        z_text.SetActive(false);         //非表示
		        zz_text.SetActive(false);         //非表示

				GameObject zzz_text =  setting_menu.transform.Find("give_up_text").gameObject; 
		        zzz_text.SetActive(false);         //非表示
				GameObject zzzz_text =  setting_menu.transform.Find("give_up_checkt").gameObject; 
		        zzzz_text.SetActive(false);         //非表示











      }else{

		    if(menu.player_se == true) menu_back05.PlayOneShot(menu_back05.clip);


				// When give_up_flag is set, this call returns to the switch view with the panel
				// still open, and the give-up controls are hidden again.
				if(give_up_flag){	

					setting_menu.GetComponent<Image>().sprite = setting_img2;
		            if(start.la_chenge == 1) setting_menu.GetComponent<Image>().sprite = eg_setting_img2;

				                  GameObject zzzz_text =  setting_menu.transform.Find("give_up_checkt").gameObject; 
		                  zzzz_text.SetActive(false);         //非表示


	                    GameObject zzz_text =  setting_menu.transform.Find("give_up_text").gameObject; 
		                  zzz_text.SetActive(false);         //非表示


						GameObject z_text =  setting_menu.transform.Find("give_up_yes").gameObject; 
						GameObject zz_text =  setting_menu.transform.Find("give_up_no").gameObject; 
		                  z_text.SetActive(false);         //非表示
		                  zz_text.SetActive(false);         //非表示

						life_point.SetActive(false);           //残機表示を消す

						setting_back.SetActive(false);


				       GameObject music_set =  setting_menu.transform.Find("bgm_set").gameObject; 
				       GameObject select_set =  setting_menu.transform.Find("se_set").gameObject; 
				       GameObject history_set =  setting_menu.transform.Find("gameout_set").gameObject;    //スイッチ呼び出し

		                  music_set.SetActive(true);          //BGMスイッチ起動
		                  select_set.SetActive(true);         //SEスイッチ起動
		                  history_set.SetActive(true);        //折替スイッチ起動

		                  // Staying at 23 keeps the panel treated as open, so the next call closes
		                  // it.
		                  switchcount = 23;
						  give_up_flag = false;



				}else{


						GameObject z_text =  setting_menu.transform.Find("give_up_yes").gameObject; 
						GameObject zz_text =  setting_menu.transform.Find("give_up_no").gameObject; 
		                  z_text.SetActive(false);         //非表示
		                  zz_text.SetActive(false);         //非表示

						life_point.SetActive(false);           //残機表示を消す

						// The life display and the back layer are hidden before the panel itself
						// closes.
						setting_back.SetActive(false);


	  		            give_up_flag = false;



					                // Returning to 2 lets a later call open the panel again
					                // through the first branch.
					                switchcount = 2;
						              give_up_flag = false;

				                    setting_menu_flag = false;

				                    setting_menu.SetActive(false);           //メニュー閉じる
				}

			}



	}
}






	/// <summary>
	/// An argument of 1 flips BGM and 2 flips SE, each also switching its button between the
	/// menu_on and menu_off sprites. Any other value changes nothing but still plays the tap sound.
	/// </summary>
	public void environmental_change(int select_num){   //引数の値で設定を変更する（1・・・音楽，２・・　選択音）

		if(select_num == 1){  //BGM
        GameObject music_set =  setting_menu.transform.Find("bgm_set").gameObject; 
				if(menu.player_bgm == true){


		        // volume_mute is set to 30 in both directions of the BGM toggle.
		        volume_mute = 30;
						menu.player_bgm = false;
		            music_set.GetComponent<Image>().sprite = menu_off;


				}else{

		        volume_mute = 30;
						// Turning BGM back on also sets AudioSource.volume to 1.
						AudioSource.volume  = 1f;
						menu.player_bgm = true;
		            music_set.GetComponent<Image>().sprite = menu_on;



				}

		}

		// The SE toggle only flips menu.player_se and swaps its button sprite.
		if(select_num == 2){  //選択音

			GameObject select_set =  setting_menu.transform.Find("se_set").gameObject; 


				if(menu.player_se == true){

						menu.player_se = false;

		                select_set.GetComponent<Image>().sprite = menu_off;

				}else{

						menu.player_se = true;

		                select_set.GetComponent<Image>().sprite = menu_on;
				}


		}

		// This check runs after the toggle. Turning SE off is therefore silent, and turning it on
		// plays the tap as confirmation.
		if(menu.player_se == true) tap_01.PlayOneShot(tap_01.clip);


}


}
