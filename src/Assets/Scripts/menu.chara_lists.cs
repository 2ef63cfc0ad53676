/*
 * Drives the character-list screens as a step-by-step state machine: chara_lists looks at
 * menu_switchcount, and each call advances one tick. Animated cases use moveTime as a tick
 * counter. They spread a total slide over 20 or 30 calls, then set menu_switchcount to the next
 * state. backup_menus holds the state to return to after picking a member; while it is non-zero,
 * the exit paths restore it instead of going home. chara_no_setup writes up to three digit sprites
 * for a number. scout_anauns_check switches the scout screen between states 200 and 18.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class menu : MonoBehaviour
{
	void chara_lists()
	{
		switch( menu_switchcount ){
		case 592:	// ガチャに移動
			// Only rotates the gear by 0.6 degrees per call; menu_switchcount is not changed here.
			picbook_gia.transform.Rotate (new Vector3 (0, 0, 1), 0.6f );		// 図鑑ギアの初回クリック
			break;
		case 39:	// メインメニューにキャラクターを戻す
			// moveTime == 0 marks the first tick of the state, so one-time setup is done only
			// here.
			if( moveTime == 0 ){
				moveflag = true;
			}
			// Ticks 0 to 19 each move 1/20 of the total distance. With w = 1080, menu1_moveY drops
			// 19.44 per tick, 388.8 in all.
			if( moveTime < 20 ){
				float VALUE1 = (float)(w * 0.90f);		// 移動座標を求めるための元数
				float XWZ1 = VALUE1;
				menu1_moveY -= (float)(XWZ1 * 0.4f / 20);
				if( backup_menus > 0 ){
					stage_select_menu.transform.localPosition += new Vector3( 0, -(float)(h/20) , 0 );
				}

				float PXR2_WZ = (float)(0.50555556f * w); 			//キャラ一覧画像座標を移動
				// Scales the list image's width to its height using a 546:572 ratio. With w = 1080
				// the width is 546 and the height is 572.
				float PXR3_WZ = (float)(PXR2_WZ / 546 * 572);
				// The bound is checked before adding, so the last step can overshoot h + PXR3_WZ
				// by up to one step.
				if( h + (float)(PXR3_WZ) > listC_data.transform.localPosition.y ){
					listC_data.transform.localPosition += new Vector3( 0 , (float)((h + PXR3_WZ)/20) , 0 );
				}
				// Moves menber_select down by h*0.875 in total, undoing the rise from case 40.
				menber_select.transform.localPosition += new Vector3( 0 , -(float)(h * 0.875f / 20) , 0 );	//メンバー確認の移動座標を移動

			}else{
				// If a return state is stored, control goes back to it instead of the main menu.
				if( backup_menus > 0 ){		// Backup有り時ステージ開始
					tapPoint = Vector3.zero;
					swipe_TapPoint = Vector3.zero;
					delay_swipe_TapPoint = Vector3.zero;

					menu_switch_num = 5;		// 操作タップ用
					// The stored state must be copied before backup_menus is cleared on the next
					// line.
					menu_switchcount = backup_menus;
					backup_menus = 0;
					listC_data.SetActive(false);
					menber_select.SetActive(false);
					chara_elaborated.SetActive(false);
					limit_over.SetActive(false);
					menber_back.SetActive(false);
					stage_back.SetActive(true);
				}else{
					moveflag = false;
					menber_back.SetActive(false);
					menber_select.SetActive(false);
					menu_switchcount = 1;		// menu1に戻る
					menu_switch_num = 4;		// 操作タップ用
					// Records menuImage1's height after the slide so later tap handling starts
					// from it.
					menuI_YPos = menuImage1.transform.localPosition.y;
				}
			}
			// The increment comes after the branch, so the else part first runs on the tick where
			// moveTime is 20.
			moveTime += 1f;
			break;
		case 45:		// 強制移動タップ
			if( moveTime == 0 ){
				// Switches between types 1 and 2; any value other than 1 becomes 1. The incoming
				// panel is shown before it slides.
				if( chara_select_type == 1 ){
					chara_select_type = 2;
					ml_select2.SetActive(true);
				}else{
					chara_select_type = 1;
					ml_select1.SetActive(true);
				}
				
			}
			// Each tick moves both panels by w*0.95/30; with w = 1080 that is 34.2 per tick, 1026
			// in all. set_movement 1 moves them right, 2 moves them left, and any other value
			// leaves them still.
			if( moveTime < 30 ){
				if( set_movement == 1 ){
					ml_select1.transform.localPosition += new Vector3( (float)(((w*0.90f / 2) + w * 0.5f) / 30) , 0 , 0 );
					ml_select2.transform.localPosition += new Vector3( (float)(((w*0.90f / 2) + w * 0.5f) / 30) , 0 , 0 );
				}
				if( set_movement == 2 ){
					ml_select1.transform.localPosition -= new Vector3( (float)(((w*0.90f / 2) + w * 0.5f) / 30) , 0 , 0 );
					ml_select2.transform.localPosition -= new Vector3( (float)(((w*0.90f / 2) + w * 0.5f) / 30) , 0 , 0 );
				}
			}else{
				// After 30 ticks only the panel for the current chara_select_type stays active.
				menu_switchcount = 40;		// キャラ確認へ移動
				if( chara_select_type == 1 ){
					ml_select2.SetActive(false);
				}else{
					ml_select1.SetActive(false);
				}
			}
			moveTime += 1f;
			break;
		case 40:		// キャラ確認
			if( moveTime == 0 ){
				if( player_se ){
					menu_select01.PlayOneShot (menu_select01.clip);
				}
				// Zero-pads the id to three digits: 7 gives "007", 42 gives "042", 123 stays
				// "123". An id of 0 or below leaves the string empty.
				string IDX_NUM = string.Empty;
				if( player_chara_id >= 100 ){
					IDX_NUM = string.Empty + player_chara_id;
				}else if( player_chara_id >= 10 ){
					IDX_NUM = "0" + player_chara_id;
				}else if( player_chara_id > 0 ){
					IDX_NUM = "00" + player_chara_id;
				}

				// Loads a sprite named like "chara_007_01" from the bundle at the id's index.
				Sprite SP1111 = GetSpriteFromAssetBundle( date_get.assetBundleCharaS[player_chara_id] , "chara_" + IDX_NUM + "_01" , "png" );
				listC_data.GetComponent<Image>().sprite = SP1111;					// 画像変更
				listC_data.SetActive(true);
				menber_select.SetActive(true);

				// Starts one screen height below, then rises h*0.875 over 20 ticks, ending at
				// -0.125h.
				menber_select.transform.localPosition = new Vector3( 0f , -(float)(h*1f) , 0 );

				moveflag = true;
			}


			if( moveTime < 20 ){
				float VALUE1 = (float)(w * 0.90f);		// 移動座標を求めるための元数
				float XWZ1 = VALUE1;
				menu1_moveY += (float)(XWZ1 * 0.4f / 20);
				// Subtracting a negative y moves the panel up.
				menber_select.transform.localPosition -= new Vector3( 0 , -(float)(h*0.875f / 20) , 0 );	//メンバー確認の移動座標を移動

				float PXR_WZ = (float)(0.50555556f * w); 			//キャラ一覧画像座標を移動
				float PXR1_WZ = (float)(PXR_WZ / 546 * 572);

				// The width-to-height ratio picks the stop height. Above 0.6 the list stops near
				// PXR1_WZ*0.4, otherwise near PXR1_WZ/2.
				float SKW = w / h;
				if( SKW > 0.6f ){
					if( PXR1_WZ*0.4f < listC_data.transform.localPosition.y ){
						// Each step is 1/20 of the way from h + PXR1_WZ down to the stop plus
						// 0.1h.
						listC_data.transform.localPosition += new Vector3( 0 , (float)((PXR1_WZ*0.4f + h * 0.1F - (h + PXR1_WZ))/20) , 0 );
					}
				}else{
					if( PXR1_WZ/2 < listC_data.transform.localPosition.y ){
						// With w = 1080 and h = 1920 the ratio is 0.5625, so this branch runs. The
						// step is (286 + 192 - 2492)/20 = -100.7.
						listC_data.transform.localPosition += new Vector3( 0 , (float)((PXR1_WZ/2 + h * 0.1F - (h + PXR1_WZ))/20) , 0 );
					}
				}

				// Raises the stage menu by h in total; cases 39 and 43 lower it again.
				if( backup_menus > 0 ){
					stage_select_menu.transform.localPosition -= new Vector3( 0, -(float)(h/20) , 0 );
				}
			}else{
				menber_back.SetActive(true);
				// Hands control to state 41, which waits for input.
				menu_switchcount = 41;
				tap_time = 0;
				menuI_YPos = menuImage1.transform.localPosition.y;
			}
			moveTime += 1f;
			break;
		case 41:		// キャラ確認タップ状態
			// Each call of state 41 only passes input on to touch_on_Event.
			touch_on_Event();
			break;
		case 42:		// キャラ確認 → メニュー
			if( moveTime == 0 ){
				moveflag = true;

				chara_elaborated.SetActive(false);
				limit_over.SetActive(false);
				menber_back.SetActive(true);
				listC_data.SetActive(true);

				int hsx_Fx = 1;

				// Enables chara_IconObj[1] through [12] (3 x 4); index 0 is not touched.
				for( int i=0; i<3; i++ ){
					for( int ii=0; ii<4; ii++ ){
						chara_IconObj[hsx_Fx].SetActive(true);			//キャラクター表示
						hsx_Fx += 1;
					}
				}
			}
			// Ticks 0 to 9 slide the list up by (h/2 + PXR3_WZ)/10 each. Ticks 10 to 19 slide it
			// back down. Tick 20 moves nothing, and the else branch runs at tick 21.
			if( moveTime <= 20 ){
				if( moveTime < 10 ){
					float PXR2_WZ = (float)(0.50555556f * w); 			//キャラ一覧画像座標を移動
					float PXR3_WZ = (float)(PXR2_WZ / 546 * 572);
					if( h/2 + PXR3_WZ > listC_data.transform.localPosition.y ){
						listC_data.transform.localPosition += new Vector3( 0 , (float)((h/2 + PXR3_WZ)/10) , 0 );
					}
				}else if( moveTime < 20 ){
					// The sprite is swapped once, between the upward and downward slides.
					if( moveTime == 10 ){

						string IDX_NUM = string.Empty;
						if( player_chara_id >= 100 ){
							IDX_NUM = string.Empty + player_chara_id;
						}else if( player_chara_id >= 10 ){
							IDX_NUM = "0" + player_chara_id;
						}else if( player_chara_id > 0 ){
							IDX_NUM = "00" + player_chara_id;
						}

						Sprite SP1111 = GetSpriteFromAssetBundle( date_get.assetBundleCharaS[player_chara_id] , "chara_" + IDX_NUM + "_01" , "png" );

						listC_data.GetComponent<Image>().sprite = SP1111;					// 画像変更
						// The small preview image gets the same sprite as the list image.
						mini_chara.GetComponent<Image>().sprite = SP1111;					// 画像変更
					}
					float PXR4_WZ = (float)(0.50555556f * w); 			//キャラ一覧画像座標を移動
					float PXR5_WZ = (float)(PXR4_WZ / 546 * 572);
					if( PXR5_WZ/2 < listC_data.transform.localPosition.y ){
						// Each step is 1/10 of the way from h/2 + PXR5_WZ down to PXR5_WZ/2 +
						// 0.05h.
						listC_data.transform.localPosition += new Vector3( 0 , (float)((PXR5_WZ/2 + h/2*0.1F - (h/2 + PXR5_WZ))/10) , 0 );
					}
				}
			}else{
				menu_switchcount = 41;
				// Returns to state 41 with Pchecks cleared.
				Pchecks = 0;
				tap_time = 0;
				menuI_YPos = menuImage1.transform.localPosition.y;
			}
			moveTime += 1f;
			break;
		case 43:		// メンバー指定タップ
			// With a stored return state, the chosen character is written into stage_select_menu,
			// which then slides back. Otherwise the else branch returns to the home screen.
			if( backup_menus > 0 ){
				if( moveTime == 0 ){
					listC_data.SetActive(false);
					menber_select.SetActive(false);
					chara_elaborated.SetActive(false);
					menber_back.SetActive(false);

					GameObject obj = stage_select_menu.transform.Find( "chara_set").gameObject;
					GameObject obj2 = obj.transform.Find( "Image").gameObject;
					string VSX1 = string.Empty;

					// The sprite comes from Pchecks, but the name and stats below use
					// player_chara_id.
					if( Pchecks >= 100 ){
						VSX1 = string.Empty + Pchecks;
					}else if( Pchecks >= 10 ){
						VSX1 = "0" + Pchecks;
					}else if( Pchecks > 0 ){
						VSX1 = "00" + Pchecks;
					}

					Sprite MC_SP2 = GetSpriteFromAssetBundle( date_get.assetBundleCharaS[Pchecks] , "chara_" + VSX1 + "_01" , "png" );
					obj2.GetComponent<Image>().sprite = MC_SP2;				// 画像変更
					chara_data.GetComponent<Image>().sprite = MC_SP2;				// 画像変更
					chara_syado.GetComponent<Image>().sprite = MC_SP2;				// 画像変更



					// Entries are '&'-separated. Field 1 is the name, field 2 the attribute 1 to
					// 5, and fields 4, 5, 6, 12 and 13 are skill strings.
					string[] list_data = oll_chara_database[ player_chara_id ].Split('&');
					GameObject obj15 = stage_select_menu.transform.Find( "chara_gegi").gameObject;
					GameObject obj16 = obj15.transform.Find( "chara_name").gameObject;
					obj16.GetComponent<Text>().text = list_data[1];


					setup_data = string.Empty;
					// Scans every owned-character row; the id is field 0, empty rows are skipped,
					// and the last match wins. If nothing matches, setup_data stays empty and
					// CD_set[4] throws IndexOutOfRangeException.
					for( int i=0; i<chara_data_count; i++ ){
						if( chara_database_status[i] != string.Empty ){
							string[] CD_set1 = chara_database_status[i].Split(',');
							int CD1 = int.Parse( CD_set1[0] );
							if( CD1 == player_chara_id ){
								setup_data = chara_database_status[i];			// 保有キャラデータの取得
							}
						}
					}

					// Splits on the char ','. Field 1 is database_charaRN, 2 chara_requirement, 3
					// level, 4 experience, 6 Ex_star.
					string[] CD_set = setup_data.Split("," [0]);

					float EXP_NXD = float.Parse( CD_set[4] );			// 経験値
					int EJ_NXLV = int.Parse( CD_set[3] );			// レベル

					GameObject gmc_obj1 = stage_select_menu.transform.Find( "emprical_num").gameObject;
					float emprpt = 0;
					// Rows read "level,max,threshold". For max 100, threshold 300 and exp 250, the
					// ratio is (100 - 50)/100 = 0.5. With no matching row it stays 0.
					for( int i=0; i<emprical_value_count; i++ ){
						string Emp_set = emprical_value[i];																	//経験値最大値を取得
						string[] ex_set = Emp_set.Split(',');
						   if( int.Parse(ex_set[0]) == EJ_NXLV ){
							   float exp_num = float.Parse(ex_set[1]) - ( float.Parse(ex_set[2]) - EXP_NXD );						//レベル当たり最大経験値 - 残り経験値＝当該経験値
							   emprpt = exp_num / float.Parse(ex_set[1]);				// 経験値ゲージ計算
						   }
					}

					// Digits are stored least significant first, so level 123 gives psn_set {3, 2,
					// 1}.
					int dig = start.Digit(EJ_NXLV);					// 桁数
					int FF1= EJ_NXLV ;
					int[] psn_set = new int[12];
					for( int i = 0 ; i < dig ; i++ ) {
					  psn_set[i] = FF1 % 10 ;
					  FF1 /= 10 ;
					}

					// One digit is (dt2/94*78)*0.7 wide. The start offset is one width left for
					// three digits and half a width for two, which centres the number.
					float ptn_mj = 0;
					float dt1 = (float)( w * 0.28f );
					float dt2 = (float)( dt1 / 334 * 82 );
					if( dig == 3 ){
						ptn_mj = -(float)( ( dt2 / 94 * 78 ) * 0.7f );
					}else if( dig == 2 ){
						ptn_mj = -(float)( ( dt2 / 94 * 78 ) * 0.7f / 2 );
					}else{
						ptn_mj = 0;
					}
					// Counting down puts the highest digit in num_3, the leftmost slot. Each shown
					// digit moves the next one a digit-width to the right, and slots above the
					// digit count are hidden.
					for( int i=2; i>-1 ;i-- ){
						int KK1 = i + 1;
						GameObject gmc_obj = gmc_obj1.transform.Find( "num_" + KK1 ).gameObject;
						if( dig > i ){
							gmc_obj.transform.localPosition = new Vector3( ptn_mj, -(float)(dt2*0.15f) , 0 );
							gmc_obj.GetComponent<Image>().sprite = num_images_s[ psn_set[i] ];
							gmc_obj.SetActive(true);
							ptn_mj += ( dt2 / 94 * 78 ) * 0.7f;
						}else{
							gmc_obj.SetActive(false);
						}
					}
					GameObject gmc_obj2 = obj15.transform.Find( "gage_main" ).gameObject;
					// Level 200 shows a full gauge; from level 100 the max-style sprite is used
					// with the real ratio.
					if( EJ_NXLV == 200 ){
						gmc_obj2.GetComponent<Image>().fillAmount = 1.00f;				// 画像変更
						gmc_obj2.GetComponent<Image>().sprite = empirical_gagi_max_img;				// 画像変更
					}else if( EJ_NXLV >= 100 ){
						gmc_obj2.GetComponent<Image>().fillAmount = emprpt;				// 画像変更
						gmc_obj2.GetComponent<Image>().sprite = empirical_gagi_max_img;				// 画像変更
						
					}else{
						gmc_obj2.GetComponent<Image>().fillAmount = emprpt;				// 画像変更
						gmc_obj2.GetComponent<Image>().sprite = empirical_gagi_img;				// 画像変更
					}

					GameObject gmc_obj3 = obj15.transform.Find( "Image" ).gameObject;
					int Ex_star = int.Parse( CD_set[6] );
					// The frame depends on Ex_star, plus level 100 or more for the third style.
					if( EJ_NXLV >= 100 && Ex_star > 0 ){
						gmc_obj3.GetComponent<Image>().sprite = name_waku_03;				// 画像変更
					}else if( Ex_star > 0 ){
						gmc_obj3.GetComponent<Image>().sprite = name_waku_02;				// 画像変更
					}else{
						gmc_obj3.GetComponent<Image>().sprite = name_waku_01;				// 画像変更
					}

					database_charaRN = int.Parse( CD_set[1] );
					chara_requirement = int.Parse( CD_set[2] );

					GameObject gia_obj = stage_select_menu.transform.Find( "gia_data").gameObject;
					GameObject gage_main = gia_obj.transform.Find("meter").gameObject;
					gage_main.SetActive( true );
					GameObject icon_main = gia_obj.transform.Find("icon").gameObject;

					// This simplifies to chara_requirement / database_charaRN * 0.477. When
					// requirement equals half of RN, the fill is 0.187 + 0.2385 = 0.4255. An RN of
					// 0 gives Infinity or NaN, not an exception, because this is float division.
					skill_gage_num = (float)( chara_requirement * 0.477f / ( database_charaRN * 0.477f ) * 0.477f);		//	全要求溜-現在の要求　/　最大要求値　* 0.477
					gage_main.GetComponent<Image>().fillAmount = (float)( 0.187f + skill_gage_num );				// 画像変更
					// Attribute values outside 1 to 5 leave the icon and gauge sprites unchanged.
					if(int.Parse(list_data[2]) == 1){
						// 属性１場合
						icon_main.GetComponent<Image>().sprite = attribute_image1;				// 画像変更
						gage_main.GetComponent<Image>().sprite = skill_gagi_img_1;				// 画像変更
					}
					if(int.Parse(list_data[2]) == 2){
						// 属性２場合
						icon_main.GetComponent<Image>().sprite = attribute_image2;				// 画像変更
						gage_main.GetComponent<Image>().sprite = skill_gagi_img_2;				// 画像変更
					}
					if(int.Parse(list_data[2]) == 3){
						// 属性３場合
						icon_main.GetComponent<Image>().sprite = attribute_image3;				// 画像変更
						gage_main.GetComponent<Image>().sprite = skill_gagi_img_3;				// 画像変更
					}
					if(int.Parse(list_data[2]) == 4){
						// 属性４場合
						icon_main.GetComponent<Image>().sprite = attribute_image4;				// 画像変更
						gage_main.GetComponent<Image>().sprite = skill_gagi_img_4;				// 画像変更
					}
					if(int.Parse(list_data[2]) == 5){
						// 属性５場合
						icon_main.GetComponent<Image>().sprite = attribute_image5;				// 画像変更
						gage_main.GetComponent<Image>().sprite = skill_gagi_img_5;				// 画像変更
					}

					// Slot 1 always copies item_set6's sprite. Slot 2 needs level 30 and slot 3
					// needs level 50; below that they show item_slot_not and their boxes are
					// hidden.
					GameObject ibx_obj1 = stage_select_menu.transform.Find( "item_box").gameObject;
					GameObject ibx1 = ibx_obj1.transform.Find("item_set6").gameObject;
					GameObject ibx_obj = stage_select_menu.transform.Find( "item_set").gameObject;
					GameObject ibx_obj1_1 = ibx_obj.transform.Find("items_1").gameObject;
					ibx_obj1_1.GetComponent<Image>().sprite = ibx1.GetComponent<Image>().sprite;
					GameObject ibx_obj1_2 = ibx_obj.transform.Find("items_2").gameObject;

					if( EJ_NXLV >= 30 ){
						ibx_obj1_2.GetComponent<Image>().sprite = ibx1.GetComponent<Image>().sprite;
						item2_box.SetActive(true);
					}else{
						ibx_obj1_2.GetComponent<Image>().sprite = item_slot_not;
						item2_box.SetActive(false);
					}

					GameObject ibx_obj1_3 = ibx_obj.transform.Find("items_3").gameObject;
					if( EJ_NXLV >= 50 ){
						ibx_obj1_3.GetComponent<Image>().sprite = ibx1.GetComponent<Image>().sprite;
						item3_box.SetActive(true);
					}else{
						ibx_obj1_3.GetComponent<Image>().sprite = item_slot_not;
						item3_box.SetActive(false);
					}

					// The second chain below overwrites both values, so its thresholds (25, 50,
					// 75, 100) decide the skill. Below 25 the result is field 4 with type 0.
					string skll = string.Empty;
					int skll_type = 0;
					if( EJ_NXLV >= 100 ){
						skll = list_data[6];
						skll_type = 2;
					}else if( EJ_NXLV >= 50 ){
						skll = list_data[5];
						skll_type = 1;
					}else{
						skll = list_data[4];
					}
					if( EJ_NXLV >= 100 ){
						skll = list_data[13];
						skll_type = 2;
					}else if( EJ_NXLV >= 75 ){
						skll = list_data[12];
						skll_type = 1;
					}else if( EJ_NXLV >= 50 ){
						skll = list_data[6];
						skll_type = 1;
					}else if( EJ_NXLV >= 25 ){
						skll = list_data[5];
						skll_type = 1;
					}else{
						skll = list_data[4];							
					}

					int skll_asset = 0;
					// An '@' skill has two comma parts, each with a kind in field 1. Kind 1 maps
					// to 4, and 2 to 1, or to 3 if the second kind is 3. Kind 3 maps to 2, or to 3
					// if the second kind is 2. Kinds 5 and 6 keep their value, and any other kind
					// gives 0.
					if( 0 <= skll.IndexOf("@") ){
						string[] ss1 = skll.Split('@');
						string[] zz1 = ss1[0].Split(',');
						if( int.Parse(zz1[1]) == 1 ){
							skll_asset = 4;
						}if( int.Parse(zz1[1]) == 2 ){
							skll_asset = 1;
							string[] zz2 = ss1[1].Split(',');
							if( int.Parse(zz2[1]) == 3 ){
								skll_asset = 3;
							}
						}if( int.Parse(zz1[1]) == 3 ){
							skll_asset = 2;
							string[] zz2 = ss1[1].Split(',');
							if( int.Parse(zz2[1]) == 2 ){
								skll_asset = 3;
							}
						}if( int.Parse(zz1[1]) == 5 ){
							skll_asset = 5;
						}if( int.Parse(zz1[1]) == 6 ){
							skll_asset = 6;
						}
					}else{
						string[] zz1 = skll.Split(',');
						// Without '@' the raw kind is the default, so kind 4 stays 4, the same as
						// kind 1.
						skll_asset = int.Parse(zz1[1]);
						if( int.Parse(zz1[1]) == 1 ){
							skll_asset = 4;
						}if( int.Parse(zz1[1]) == 2 ){
							skll_asset = 1;
						}if( int.Parse(zz1[1]) == 3 ){
							skll_asset = 2;
						}if( int.Parse(zz1[1]) == 5 ){
							skll_asset = 5;
						}if( int.Parse(zz1[1]) == 6 ){
							skll_asset = 6;
						}
					}

					GameObject ski_obj = gia_obj.transform.Find("skill_icon").gameObject;
					if( skll_asset > 0 ){
						// Each asset has three icons, one per skill_type. Asset 3 with type 1
						// gives index 7; asset 0 leaves the icon unchanged.
						int skrvas = ( skll_asset - 1 ) * 3 + skll_type;

						ski_obj.GetComponent<Image>().sprite = skill_icons[skrvas];				// 画像変更
					}

				}

				if( moveTime < 20 ){
					// Lowers the stage menu by h in total, undoing the rise from case 40.
					stage_select_menu.transform.localPosition += new Vector3( 0, -(float)(h/20) , 0 );
				}else{
					stage_back.SetActive(true);
					menu_switchcount = backup_menus;		// 戻り先設定へ戻る
					menu_switch_num = 5;
					backup_menus = 0;
					moveflag = false;
				}
				moveTime += 1f;
			}else{
				if( moveTime == 0 ){
					chara_elaborated.SetActive(false);

					moveflag = true;

					// Mathf.Cos takes radians. The offset is cos(angle) * w*0.375, and it is taken
					// off the stored height.
					float TGNA_source = (float)( ( Mathf.Cos( setenmpt_ragian[0] ) * (w*0.75f/2) ) );
					menuI_YPos = menuImage1.transform.localPosition.y - TGNA_source;
					string IDX_NUM = string.Empty;
					if( player_chara_id >= 100 ){
						IDX_NUM = string.Empty + player_chara_id;
					}else if( player_chara_id >= 10 ){
						IDX_NUM = "0" + player_chara_id;
					}else if( player_chara_id > 0 ){
						IDX_NUM = "00" + player_chara_id;
					}

					Sprite MC_SP20 = GetSpriteFromAssetBundle( date_get.assetBundleCharaS[player_chara_id] , "chara_" + IDX_NUM + "_01" , "png" );

					chara_data.GetComponent<Image>().sprite = MC_SP20;				// 画像変更
					chara_syado.GetComponent<Image>().sprite = MC_SP20;				// 画像変更
				}
				if( moveTime < 20 ){
					float VALUE1 = (float)(w * 0.90f);		// 移動座標を求めるための元数
					float XWZ1 = VALUE1;
					// Twice case 39's rate, so menu1_moveY drops w*0.72 in total.
					menu1_moveY -= (float)(XWZ1 * 0.4f / 20 * 2 );

					menber_select.transform.localPosition += new Vector3( 0 , -(float)(h*0.875f / 20) , 0 );		//メンバー確認の移動座標を移動

					float PXR2_WZ = (float)(0.50555556f * w); 			//キャラ一覧画像座標を移動
					float PXR3_WZ = (float)(PXR2_WZ / 546 * 572);
					if( h + (float)(PXR3_WZ) > listC_data.transform.localPosition.y ){
						listC_data.transform.localPosition += new Vector3( 0 , (float)((h + PXR3_WZ)/20) , 0 );
					}

				}else{
					menber_back.SetActive(false);
					menber_select.SetActive(false);
					gear.SetActive(true);				// picbook_visibleが隠したホーム（picbook_visible_ofと同じ）
					setmenu.SetActive(true);
					event_set.SetActive(true);
					menuImage1.SetActive(true);
					backImage1.SetActive(true);
					chara_data.SetActive(true);
					chara_syado.SetActive(true);
					menu_switchcount = 1;
					menu_switch_num = 4;
					tap_time = 0;
					moveflag = false;
					float VALUE1 = (float)(w * 0.90f);		// 移動座標を求めるための元数
					float XWZ1 = VALUE1;
					// Sets menu1_moveY to an absolute w*0.45 instead of leaving the summed value.
					menu1_moveY = (float)(XWZ1 / 2);
					menuI_YPos = menuImage1.transform.localPosition.y;
				}
				moveTime += 1f;
			}
			break;
		}
	}

	/// <summary>
	/// charaNum's digits go into children num_1 (ones) to num_3. Only the lowest three digits are
	/// shown, and dig from start.Digit is used as the digit count. Unused slots get the zero
	/// sprite. They are hidden only when selects is 2, and otherwise keep their current active
	/// state.
	/// </summary>
	void chara_no_setup( GameObject charaNo , int charaNum , int selects )
	{		// キャラクター番号設置配置
		int dig = start.Digit(charaNum);								// 桁数
		int FF1 = charaNum ;
		int[] psn_set = new int[12];
		for( int i = 0 ; i < dig ; i++ ) {
			psn_set[i] = FF1 % 10 ;
			FF1 /= 10 ;
		}
		for( int i=0; i<3 ;i++ ){
			int KK1 = i + 1;
			GameObject num_obj = charaNo.transform.Find( "num_" + KK1 ).gameObject;
			if( dig > i ){
				num_obj.GetComponent<Image>().sprite = num_images_cn[ psn_set[i] ];
				num_obj.SetActive(true);
			}else{
				num_obj.GetComponent<Image>().sprite = num_images_cn[ 0 ];
				if( selects == 2 ){
					num_obj.SetActive(false);
				}
			}
		}
	}

	public void scout_anauns_check( int selects )
	{
		// Each switch runs only from the matching state, so repeated calls do nothing. Because the
		// two branches need different selects values, one call cannot undo the other.
		if( selects == 1 && menu_switchcount == 200 ){		// スカウトに戻る処理
			menu_switchcount = 18;
			if( player_se ){
				select_01.PlayOneShot (select_01.clip);
			}
			scout_back.SetActive(false);		// もへじ画像非表示
			scout_anauns.SetActive(true);
			scout_alpha.SetActive (true);		//黒もやを表示
		}
		if( selects == 2 && menu_switchcount == 18 ){
			if( player_se ){
				menu_back05.PlayOneShot (menu_back05.clip);
			}
			menu_switchcount = 200;
			scout_anauns.SetActive(false);
			scout_alpha.SetActive (false);		//黒もやを非表示
			scout_back.SetActive(true);			// もへじ画像表示
		}
	}
}
