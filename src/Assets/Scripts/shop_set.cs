/*
 * Runs an in-game shop screen in Unity. Start lays out the UI from asset-bundle sprites, and then
 * each frame advances a state machine held in menu_switchcount: the panel slides in (30), scrolls
 * by dragging while open (31), waits on purchase processing (36, 32), shows a result popup (33)
 * and slides out (29). The button handlers shop_setup, menu_button and narutomi_touch move between
 * those states. A second state machine in speak_select slides the character up, grows a speech
 * bubble and types out lines loaded from CSV resources. OnPurchaseCompleted turns a store receipt
 * into form fields and sends them through HttpPost, and the reply text chooses the popup and the
 * coin amount added to puzzle_main.player_g. moveTime counts frames inside each animated state and
 * must be 0 when state 29, 30 or 33 begins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.MiniJSON;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.IO;






public class shop_set : MonoBehaviour {


	private float w;
	private float h;

	private GameObject narutomi_obj;
	private GameObject serihu;
	public Text serihu_text;
	public Text testReturn;

	public GameObject not_touch;

	/// <summary>
	/// Only indices 0 to 5 are used by Start and touch_shop_Event, one per purchasable item bar.
	/// </summary>
	public GameObject[] shop_itemBar = new GameObject[8];
	public GameObject[] shop_itemBarImg = new GameObject[8];





	private int counts = 1;
	public GameObject shop_back;
	public GameObject shop_scroll;

	public GameObject shop_select;

	public Sprite narutomi_1;

	public Sprite narutomi_2;

	public Text outText;
	public Text jsonText;
	public Text signatureText;
    private int player_coin;

	private string narutomi_text = string.Empty;

	private int get_shopnum;
	private AssetBundle assetBundleShop;

	/// <summary>
	/// Selects the CSV line set for load_csv_narutomi: 1 is used on opening the shop, 5 after a
	/// successful purchase (which also swaps to the narutomi_2 sprite), and 2 to 4 are chosen at
	/// random between idle lines.
	/// </summary>
	private int speak_type = 1;
	/// <summary>
	/// Step of the speech state machine in narutomi_speak: 1 loads text, 2 types it, 3 waits, 4
	/// slides the character up and 5 grows the bubble before returning to 1.
	/// </summary>
	private int speak_select = 1;
	private bool shop_scroll_check = false;
	private float shop_scroll_move = 0f;
	/// <summary>
	/// Upper limit for shop_scroll's local y, set in Start; the lower limit is 0.
	/// </summary>
	private float shop_scroll_max = 0f;

	/// <summary>
	/// Usable panel width: the screen width, or 9/16 of the height on wide screens (see Start).
	/// </summary>
	private float wpos;


	private int speak_time = 0;
	private int movesp_time = 0;
	/// <summary>
	/// Frame counter for the animated shop states; shopset compares it to exact values such as 0,
	/// 20 and 22, so it must be reset to 0 before entering those states.
	/// </summary>
	private float moveTime = 0;
	private int menu_switch_num = 0;
	/// <summary>
	/// Shop state read by shopset and the button handlers; 30 is the starting value, so the panel
	/// slides in on the first frames, and 31 is the only state in which the item list and the
	/// character respond.
	/// </summary>
	private int menu_switchcount = 30;
	private bool moveflag = false;
	/// <summary>
	/// Coins granted by the last server reply; state 33 treats a positive value as success and 0 as
	/// an interrupted purchase.
	/// </summary>
	private int shop_return_gia = 0;


	private Vector3 currentTapPoint;
	private Vector3 tapPoint;
	private Vector3 mag;
	private Vector3 now_mag;
	private float tap_time = 0f;
	/// <summary>
	/// Vertical drag distance of the most recent moving frame, kept as the starting speed for the
	/// release glide.
	/// </summary>
	private float in_now_move = 0f;
	/// <summary>
	/// Remaining glide speed after release; it shrinks by in_now_move/15 each frame until it
	/// reaches 0.
	/// </summary>
	private float end_now_move = 0f;
	// Use this for initialization
	void Start () {
		// Sprites are looked up as "name.png" through GetSpriteFromAssetBundle, so a null bundle
		// yields a null sprite and not an exception.
		Sprite back_button= GetSpriteFromAssetBundle (date_get.assetBundleMenuButton, "back_02", "png");
		narutomi_1 = GetSpriteFromAssetBundle (menu.assetBundleShop, "shop_09", "png");
		narutomi_2= GetSpriteFromAssetBundle (menu.assetBundleShop, "shop_10", "png");
		w = (float)Screen.width;
		h = (float)Screen.height;

		float fw = w;

		// The layout is designed for 1080 by 1722 units, so hh is that height scaled to the screen
		// width (1080 wide gives 1722).
		float hh = (w/1080)*1722;
		float ampx = 0f;
		float sizeHeight = w*0.9f*0.15f;

		// On screens shorter than the design ratio, the height becomes 90% of the screen and the
		// width is derived from it; for example, 1080x1600 gives hh = 1440 and fw = 1440/1722*1080
		// ≈ 903.
		if (h < (w / 1080) * 1722) { ampx = 1; hh=h*0.9f; fw = ((h * 0.9f) / 1722) * 1080; sizeHeight = fw * 0.9f *0.15f; }

			wpos  = this.w;

			float h_judge = w / h;

			// Screens wider than 7:10 take their panel width from a 9:16 box, so 1536x2048 (ratio
			// 0.75) gives wpos = 2048*9/16 = 1152.
			if (h_judge > (7f / 10f)) {
				wpos = h * (9f / 16f);
			}

			float serihu_x = w/1080*504;
			float serihu_y = w/1080*619;

		GameObject title = shop_select.transform.Find ("title").gameObject;
			title.GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleShop, "shop_01", "png");
			title.GetComponent<RectTransform> ().sizeDelta = new Vector2 (fw/1080*700, fw/1080*300);
			title.transform.localPosition = new Vector3 (0, ((hh * 0.8f )/ 2) - (((fw/1080) * 300) * 0.25f) , 0);
			title.SetActive (false);

			GameObject shop_set = shop_select.transform.Find ("shop_set").gameObject;
			shop_set.GetComponent<RectTransform>().sizeDelta = new Vector2 (this.wpos, (hh * 0.6f));
			shop_set.transform.localPosition = new Vector3 (0, h*0.05f, 0);

			narutomi_obj = shop_select.transform.Find ("narutomi").gameObject;
			narutomi_obj.GetComponent<RectTransform> ().sizeDelta = new Vector2 (serihu_x, serihu_y);
			// The character starts with its centre half its own height below the bottom edge,
			// fully off screen, until speech step 4 slides it up.
			narutomi_obj.transform.localPosition = new Vector3 ((fw / 2) * 0.556f, - ((h / 2)+serihu_y/2), 0f);
			narutomi_obj.GetComponent<Image> ().sprite = narutomi_1;
			float text_x = w/1080*738;
			float text_y = w / 1080 * 483;
			serihu = narutomi_obj.transform.Find ("serihu").gameObject;
			// The speech bubble starts with zero vertical scale and is grown by speech step 5.
			serihu.transform.localScale = new Vector3 (1,0, 1);
			serihu.GetComponent<RectTransform> ().sizeDelta = new Vector2(text_x, text_y);
			serihu.transform.localPosition = new Vector3 (-((fw/2)*0.85f), -((hh/2)*0.063f), 0);
			serihu.GetComponent<Image> ().sprite = GetSpriteFromAssetBundle(menu.assetBundleShop, "shop_11", "png");
			serihu_text.GetComponent<RectTransform> ().sizeDelta = new Vector2(fw * 0.535f, hh * 0.184f);
			serihu_text.transform.localPosition = new Vector3((fw / 2) * 0.0125f, (hh / 2) * -0.031f, 0);
			serihu_text.fontSize = (int)(fw * 0.034f);
			GameObject taho = serihu.transform.Find ("Image").gameObject;
			taho.GetComponent<RectTransform> ().sizeDelta = new Vector2(fw/1080*393, fw/1080*70);
			taho.transform.localPosition = new Vector3(-((fw / 2) * 0.185f), (hh / 2) * 0.18f, 0);
			taho.GetComponent<Image> ().sprite = GetSpriteFromAssetBundle(menu.assetBundleShop, "shop_12", "png");


			//画像変更
			GameObject default_image = shop_select.transform.Find ("Image").gameObject;
			default_image.GetComponent<RectTransform> ().sizeDelta = new Vector2(fw ,hh);
			default_image.transform.localPosition = new Vector3 (0, -(hh * 0.075f), 0);
			default_image.GetComponent<Image> ().sprite = GetSpriteFromAssetBundle(menu.assetBundleShop, "shop_13", "png");

			//課金処理終了(初期値)
			GameObject shop_end =  shop_select.transform.Find ("shop_end").gameObject;
			// The result popup is reused for the processing, success, already-bought and
			// interrupted messages set in shop_setup, shopset and HttpPost.
			shop_end.GetComponent<RectTransform>().sizeDelta = new Vector2(this.wpos * 0.8f, h * 0.387f);
			shop_end.transform.localPosition = new Vector3 (0, 0, 0);
			shop_end.GetComponent<Image> ().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuBacks, "popwaku_001", "png");

			//complete,elaborated,backIのサイズ
			Text complete = shop_end.transform.Find ("complete").gameObject.GetComponent<Text> ();
			complete.GetComponent<RectTransform>().sizeDelta = new Vector2(w * 0.8f, h * 0.3f);
			complete.fontSize = (int)((w * 0.8f) / 15f);
			complete.transform.localPosition = new Vector3 (0, (h/2f)*0.262f, 0);


			Text elaborated = shop_end.transform.Find ("elaborated").gameObject.GetComponent<Text> ();
			elaborated.GetComponent<RectTransform>().sizeDelta = new Vector2(w * 0.8f, h * 0.3f);
			elaborated.fontSize = (int)((w * 0.8f) / 17.5f);
			elaborated.transform.localPosition = new Vector3 (0, 0, 0);

			GameObject backI  = shop_end.transform.Find ("backI").gameObject;
			backI.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w * 0.3f, (w*0.3f / 365) * 137);
			float position_play = (elaborated.transform.localPosition.y) - ((w * 0.3f / 365) * 137);
			backI.transform.localPosition = new Vector3 (0,- (h/2f)*0.227f, 0);
			backI.GetComponent<Image> ().sprite = GetSpriteFromAssetBundle(date_get.assetBundleMenuButton, "bt_004", "png");

			GameObject retry  = shop_end.transform.Find ("retry").gameObject;
			retry.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w * 0.3f, (w*0.3f / 365) * 137);
			position_play = (elaborated.transform.localPosition.y) - ((w * 0.3f / 365) * 137);
			retry.transform.localPosition = new Vector3 (0, position_play, 0);
			retry.GetComponent<Image> ().sprite =GetSpriteFromAssetBundle(date_get.assetBundleMenuButton, "bt_004", "png");

			float backx = this.wpos / 1080 * 177;
			float backy = this.wpos / 1080 * 177;
		// The back button stays hidden until state 30 shows it as the panel slides in.
		shop_back.SetActive (false);
		shop_back.GetComponent<RectTransform>().sizeDelta =  new Vector2 (backx, backy);
			shop_back.transform.localPosition = new Vector3 ((fw * 0.5f) - (backx/ 2), ((h * 0.8f) / 2) - (backy / 2), 0);
		shop_back.GetComponent<Image> ().sprite = back_button;

			// Y of the first item bar: the top of a 60%-height area less three quarters of a bar
			// height. For 1080x1920 that is 576 - 257.25 = 318.75.
			float shopobjh = (((h * 0.6f) / 2) - ((w / 1080) * 343)*0.75f);

			float[] shopyosa = { 150, 189, 185, 185 };
			float[] shophigh = { 108, 125, 140, 177 };

			// The scroll range is four bar pitches (bar height 343 units plus 10% gap); with wpos
			// 1080 that is 343*1.1*4 = 1509.2.
			shop_scroll_max = ((wpos / 1080) *  343)*1.1f *4;
			// Six bars get sprites shop_02 to shop_07 and are stacked downward by one pitch each,
			// so with wpos 1080 consecutive bars are 377.3 apart.
			for (int i = 0; i < 6; i++) {
				shop_itemBar [i].GetComponent<RectTransform> ().sizeDelta = new Vector2 (this.wpos / 1080 * 901, this.wpos / 1080 * 343);
				shop_itemBarImg [i].GetComponent<RectTransform> ().sizeDelta = new Vector2 (this.wpos / 1080 * 901, this.wpos / 1080 * 343);
				shop_itemBarImg [i].GetComponent<Image>().sprite = GetSpriteFromAssetBundle(menu.assetBundleShop, "shop_0" + (i + 2), "png");
				float mo_x = (fw / 1080) * 527;
				float mo_y = (this.wpos / 1080) * 343*1.1f;

				shop_itemBar [i].transform.localPosition = new Vector3 (0, 0, 0);
				shop_itemBarImg [i].transform.localPosition = new Vector3 (0, shopobjh, 0);
				shopobjh -= mo_y;
				shop_itemBar [i].SetActive(true);
			}

	}
	
	// Update is called once per frame
	void Update () {
		if (counts == 1) {
			counts = 2;
		}

		// All per-frame shop behaviour, including the speech animation, runs through shopset.
		shopset ();

	}

	//ナルトミが喋ってる
	private void narutomi_speak(){
		switch (this.speak_select) {
		case 1:
			Debug.Log ("speak load" + this.speak_type);
			load_csv_narutomi (this.speak_type);
			speak_select = 2;
			break;
		case 2:
			if (narutomi_text != string.Empty) {
				// speak_time/5 indexes the character to show, and a character is appended only
				// when speak_time is a multiple of 5. A 3-character line therefore adds letters on
				// frames 0, 5 and 10 and moves to the waiting step at frame 15.
				if (narutomi_text.Length > (speak_time / 5)) {

					if (speak_time % 5 == 0) {
						serihu_text.text += narutomi_text [(speak_time / 5)];
					}
				} else {
					speak_select = 3;
					this.speak_time = 0;
				}
				this.speak_time++;

			}
			break;
		case 3:
			speak_time++;
			// Waits 183 frames after typing ends, then clears the text and loads a random line
			// set; Random.Range with integers excludes its upper bound, so speak_type is 2, 3 or
			// 4.
			if (speak_time > 182) {
				serihu_text.text = string.Empty;
				speak_select = 1;
				speak_type = UnityEngine.Random.Range (2, 4+1);
				speak_time = 0;
			}
			break;
		case 4:
			movesp_time++;
			float serihu_y = w/1080*619;
			float mozo = -((h / 2) - serihu_y/2);
			// The start and target positions differ by exactly serihu_y, so rising by serihu_y/10
			// per frame reaches the target in about 10 frames, where the position is snapped to
			// it.
			if (narutomi_obj.transform.localPosition.y < mozo) {
				narutomi_obj.transform.localPosition += new Vector3 (0, serihu_y/10, 0);
			} else {
				narutomi_obj.transform.localPosition = new Vector3 (w/2*0.556f, mozo, 0);
				speak_select = 5;
				movesp_time = 0;
				Debug.Log ("test");
			}
			break;
		case 5:
			// Grows the bubble by 0.1 in y per frame from 0, then snaps it to full scale and
			// starts loading text at step 1.
			if (serihu.transform.localScale.y < 1) {
				serihu.transform.localScale += new Vector3 (0, 0.1f, 0);
			} else {
				serihu.transform.localScale = new Vector3 (1, 1, 1);
				speak_select = 1;
			}


			break;
		}
	}


	public void narutomi_touch(){
		// Setting speak_time to 183 makes the next step-3 frame exceed 182 at once, so a tap skips
		// the wait and starts the next line.
		if (menu_switchcount == 31) {
			speak_select = 3;
			speak_time = 183;
		}
	}







	/***********************シュープ*******************/
	/***********************シュープ*******************/
	/***********************シュープ*******************/
	/***********************シュープ*******************/
	private void shopset(){
		// Speech runs only while the shop is open and idle, so it pauses during purchase
		// processing and the result popup.
		if (menu_switchcount == 31) {
			narutomi_speak ();
		}
		switch (menu_switchcount) {
		case 29:
			if (moveTime == 0) {
				not_touch.SetActive (true);
			}
			// Slides the panel down by h/20 for 20 frames (one full screen height), idles two
			// frames, and at frame 22 hides it and sets state 30. moveTime is set to -1 so the
			// increment below leaves it at 0 for the next opening.
			if (moveTime < 20) {
				shop_select.transform.localPosition += new Vector3 (0, -(h / 20), 0);
				shop_back.SetActive (false);
			} else if (moveTime == 22) {
				moveflag = false;
				menu_switch_num = 4;
				menu_switchcount = 30;
				moveTime = -1;
				shop_select.gameObject.SetActive (false);
			}
			moveTime++;
			break;
		case 33: //購入完了
			if (moveTime == 0) {
				// This block runs once per result: moveTime is 0 only when HttpPost or shop_setup
				// has just entered state 33, and it is incremented at the end. A negative amount
				// matches neither branch.
				if (shop_return_gia > 0) {
					menu_switchcount = 33;
					GameObject shop_end = shop_select.transform.Find ("shop_end").gameObject;
					shop_end.SetActive (true);
					Text complete = shop_end.transform.Find ("complete").gameObject.GetComponent<Text> ();
					complete.text = "購入が完了しました";
					complete.text = "Purchase is complete";
					Text elaborated = shop_end.transform.Find ("elaborated").gameObject.GetComponent<Text> ();
                    player_coin = puzzle_main.player_g;
					// Shows the balance before and after the grant, and then adds the grant to
					// puzzle_main.player_g and clears shop_return_gia so the same reply is not
					// counted twice.
					elaborated.text =  player_coin + "　→　" + (player_coin + shop_return_gia);
                    player_coin += shop_return_gia;
					GameObject backI = shop_end.transform.Find ("backI").gameObject;
					backI.SetActive (true);
					puzzle_main.player_g += shop_return_gia;
					puzzle_main.check_shops = true;
					shop_return_gia = 0;
					speak_type = 5;
					speak_select = 1;
					speak_time = 0;
					serihu_text.text = string.Empty;
					moveTime += 1;
				} else if (shop_return_gia == 0) {
					menu_switchcount = 33;
					Debug.Log("失敗");
					GameObject shop_end = shop_select.transform.Find ("shop_end").gameObject;
					shop_end.SetActive (true);
					Text complete = shop_end.transform.Find ("complete").gameObject.GetComponent<Text> ();
					complete.text = "課金処理を中断しました";
					complete.text = "Charging process was interrupted";
					Text elaborated = shop_end.transform.Find ("elaborated").gameObject.GetComponent<Text> ();

					elaborated.text = "";
					speak_select = 3;


					GameObject backI = shop_end.transform.Find ("backI").gameObject;
					backI.SetActive (true);

					moveTime += 1;
				}
			}
			break;
		case 34:
				break;
		case 36:
			break;
		case 31:
			touch_shop_Event ();
			break;
		case 30:
			if (moveTime == 0) {
				not_touch.SetActive (true);
				speak_select = 4;
				speak_type = 1;
				speak_time = 0;
				serihu_text.text = string.Empty;
				moveflag = true;
				shop_back.SetActive (true);
				// Places the panel one screen height below its rest position; 20 frames of +h/20
				// bring it back to y = 0.
				shop_select.transform.localPosition = new Vector3 (0 ,-(h * (1f)), 0);
			}
			if (moveTime < 20) {
				float shop_setw = this.w * 0.9f;
				float shop_seth = shop_setw;

				shop_select.transform.localPosition -= new Vector3 (0, - (h / 20), 0);
			} else if (moveTime == 22) {
				menu_switchcount = 31;
				not_touch.SetActive (false);
			}
			moveTime++;
			break;
		}
	}

	private void touch_shop_Event(){
		// Scrolling uses the mouse-button API, which Unity also reports for a single touch.
		int tap_n = Input.touches.Count(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
		if (Input.GetMouseButton (0)) {
			currentTapPoint = Input.mousePosition;
			if (tap_time == 0f) {
				tapPoint = Input.mousePosition;
			}
			tap_time += Time.deltaTime;
			
			// tapPoint is moved to the current point at the end of each moving frame, so now_mag
			// is the distance moved since the previous frame, not since the press.
			now_mag = currentTapPoint - tapPoint;
			if ( now_mag.y > 0  || now_mag.y < 0  ) {
				float now_movepoint = now_mag.y;
				in_now_move = now_movepoint;
				if (now_movepoint > 0) {
					// Movement is checked against the limit before it is applied, so one frame can
					// overshoot and the next frame in that direction snaps back to the limit.
					if (shop_scroll.transform.localPosition.y < shop_scroll_max) {
						shop_scroll_move += now_movepoint;
					shop_scroll.transform.localPosition += new Vector3 (0, now_movepoint, 0);
				} else {
					shop_scroll.transform.localPosition = new Vector3 (0, shop_scroll_max, 0);
				}
				
				
			} else if (now_movepoint < 0) {
				if (shop_scroll.transform.localPosition.y > 0) {
						shop_scroll_move -= now_movepoint;
					shop_scroll.transform.localPosition += new Vector3 (0, now_movepoint, 0);
				} else {
					shop_scroll.transform.localPosition = new Vector3 (0, 0, 0);
				}
				
			}
				if (shop_scroll_check == false) {
					// After the drag has covered 1% of a bar height (3.43 units when wpos is
					// 1080), the item bars are deactivated so the press isn't treated as a bar
					// selection; release turns them back on.
					if (shop_scroll_move > (wpos / 1080) * 343 * (0.01f) ) {
						shop_scroll_check = true;
						for (int i = 0; i < 6; i++) {
							shop_itemBar[i].SetActive(false);
						}
					}
				}
				tapPoint = currentTapPoint;
			}

		}

		if (Input.GetMouseButtonUp (0)) {
			tap_time = 0;
			shop_scroll_move = 0f;

			if (shop_scroll_check == true) {
				shop_scroll_check = true;
				for (int i = 0; i < 6; i++) {
					shop_itemBar [i].SetActive (true);
				}
			}
			// The last frame's drag becomes the glide speed. A final move of 30 glides 30, 28, ...
			// 2 over 15 frames, 240 units in total, stopping early at either scroll limit.
			end_now_move = in_now_move;
			shop_scroll_check = false;
			
		}
		if (end_now_move > 0) {

			if (shop_scroll.transform.localPosition.y < shop_scroll_max ) {
				
				shop_scroll.transform.localPosition += new Vector3 (0, end_now_move, 0);
				end_now_move -= in_now_move/15;
				if (end_now_move <= 0) {
					end_now_move = 0;
					in_now_move = 0;
				}
			} else {
				shop_scroll.transform.localPosition = new Vector3 (0, shop_scroll_max, 0);
				end_now_move = 0;
				in_now_move = 0;
			}
		}
		if (end_now_move < 0) {
			if (shop_scroll.transform.localPosition.y > 0 ) {


				shop_scroll.transform.localPosition += new Vector3 (0, end_now_move, 0);
				end_now_move -= in_now_move/15;
				if (end_now_move >= 0) {
					end_now_move = 0;
					in_now_move = 0;
				}
			} else {
				shop_scroll.transform.localPosition = new Vector3 (0, 0, 0);
				end_now_move = 0;
				in_now_move = 0;
			}
		}
	}







	/***********************シュープ*******************/
	/***********************シュープ*******************/
	/***********************シュープ*******************/
	/***********************シュープ*******************/
	/***********************シュープ*******************/














	public void shop_setup(int shopnum){
		// The state checks run in sequence, so a change made in one block can match a later block
		// in the same call. For example, -2 in state 36 sets state 33 and then also runs the
		// state-33 handling of -2, whose moveTime of 23 keeps shopset from showing the popup
		// again.
		if (menu_switchcount == 36) {
				if (shopnum == -3) {
				   not_touch.SetActive (false);
					menu_switchcount = 31;
				GameObject shop_end = shop_select.transform.Find ("shop_end").gameObject;
				shop_end.SetActive(false);
					// Any moveTime other than 0 or 22 is ignored in state 31; 23 matches neither.
					moveTime = 23;

				}
				if (shopnum == -1) {
					menu_switchcount = 31;
				}

				if (shopnum == -2) {
					GameObject shop_end = shop_select.transform.Find ("shop_end").gameObject;
					shop_end.SetActive(true);
					Text complete = shop_end.transform.Find ("complete").gameObject.GetComponent<Text> ();
					complete.text = "課金処理を中断しました";
					complete.text = "Charging process was interrupted";
					moveTime = 0;
					menu_switchcount = 33;
				}
		}
		if (menu_switchcount == 32) {
			if (shopnum == -6) {
				// Resends the stored receipt from the on-screen text fields as Base64; the state
				// is left at 32, so the server reply decides what happens next.
				string shop_test = this.outText.gameObject.GetComponent<Text> ().text;
					byte[] bytes = System.Text.Encoding.UTF8.GetBytes (shop_test);
					//base64エンコード
					string encoded = Convert.ToBase64String (bytes);

					byte[] decodedBytes = Convert.FromBase64String (encoded);
					string decoded_shoptest = System.Text.Encoding.UTF8.GetString (decodedBytes);

					string url = "https://game-server.example/setup/egios_returns/shop_return.php";
					if ( Application.platform == RuntimePlatform.Android) {
						url = "https://game-server.example/setup/egios_returns/shop_return_a.php";
					}

					Dictionary<string, string> post = new Dictionary<string, string>();
					// The device identifier from start.gameids is sent with every receipt post.
					post.Add("uuid",start.gameids);


					if (Application.platform == RuntimePlatform.Android) {
					byte[] bytes1 = System.Text.Encoding.UTF8.GetBytes (this.jsonText.text);
					//base64エンコード
					string encoded1 = Convert.ToBase64String (bytes1);
					byte[] bytes2 = System.Text.Encoding.UTF8.GetBytes (this.signatureText.text);
					//base64エンコード
					string encoded2 = Convert.ToBase64String (bytes2);
						post.Add("receipt",encoded1);
						post.Add("signature",encoded2);
					} else {
						post.Add("receipt", encoded);
					}

					//シュップ確認
					StartCoroutine(HttpPost(url,post));
				}
			
		}

		if (menu_switchcount == 31) {
			// Starting a purchase shows a "processing" popup with no close button and blocks input
			// through not_touch until shop_setup or the server reply changes the state.
			if (shopnum == 0) {
				not_touch.SetActive (true);
				GameObject shop_end = shop_select.transform.Find ("shop_end").gameObject;
				shop_end.SetActive (true);
				Text complete = shop_end.transform.Find ("complete").gameObject.GetComponent<Text> ();
				complete.text = "処理中...";
				// Each pair of assignments keeps only the later English text.
				complete.text = "processing";
				Text elaborated = shop_end.transform.Find ("elaborated").gameObject.GetComponent<Text> ();

				elaborated.text = "";
				GameObject backI = shop_end.transform.Find ("backI").gameObject;

				backI.SetActive (false);
				menu_switchcount = 36;
			}

		}
		if (menu_switchcount == 33) {
			if (shopnum == -3) {
				//購入完了
				Debug.Log("test");
					not_touch.SetActive (false);
					menu_switchcount = 31;
				GameObject shop_end = shop_select.transform.Find ("shop_end").gameObject;
				shop_end.SetActive(false);
					moveTime = 23;
			}
			if (shopnum == -1) {
					moveTime = 0;
					// Closing with -1 from the result popup starts the slide-out animation of
					// state 29 from frame 0.
					menu_switchcount = 29;
					GameObject shop_end = shop_select.transform.Find ("shop_end").gameObject;
					shop_end.SetActive(false);
			}
			if (shopnum == -2) {
				GameObject shop_end = shop_select.transform.Find ("shop_end").gameObject;
				shop_end.SetActive(true);
				Text complete = shop_end.transform.Find ("complete").gameObject.GetComponent<Text> ();
				complete.text = "課金処理を中断しました";
				complete.text = "Charging process was interrupted";
				// moveTime 23 keeps shopset's state-33 block from running and replacing this
				// message.
				moveTime = 23;
				GameObject backI = shop_end.transform.Find ("backI").gameObject;
				backI.SetActive (true);
			}
		}
	}




	/// <summary>
	/// The file name is always built with the "_eg" suffix except for -1, which loads na_text_se.
	/// Type 5 also switches to the second character sprite.
	/// </summary>
	public void load_csv_narutomi(int num){
		string file_n = "CSV/na/na_text"+num;

		file_n = "CSV/na/na_text"+num+"_eg";

		if (num == -1) {
			file_n = "CSV/na/na_text_se";
		}
		if (num == 5) {
			narutomi_obj.GetComponent<Image> ().sprite = narutomi_2;
		} else {
			narutomi_obj.GetComponent<Image> ().sprite = narutomi_1;
		}

		TextAsset csvFile; // CSVファイル
		csvFile = Resources.Load (file_n) as TextAsset;
		StringReader reader = new StringReader(csvFile.text);
		string aa = string.Empty;
		int i=0;


		// Lines are joined with "\n" and without a trailing newline, so "a" and "b" on two lines
		// become "a\nb" whatever line endings the file uses.
		while (reader.Peek () > (-1)) {
			var vajt = reader.ReadLine();
			if (i > 0) {
				aa += "\n";
			}

			aa += vajt;
			i++;

		}


		// A non-empty result starts typing on the next step-2 frame.
		narutomi_text = aa;


	}



	// Called when the purchase completes successfully.
	public void OnPurchaseCompleted(Product product) {
		string[] id = product.definition.id.Split('.');
		Dictionary<string, object> user = Json.Deserialize(product.receipt) as Dictionary<string, object>;
		// Maps each product identifier to item numbers 1 to 6 for the server; an identifier not
		// listed keeps the value from the previous purchase.
		if (product.definition.id == "cguitem100") {

			get_shopnum = 1;

		}
		if (product.definition.id == "cguitem600") {

			get_shopnum = 2;

		}
		if (product.definition.id == "cguitem960") {

			get_shopnum = 3;

		}
		if (product.definition.id == "cguitem1400") {

			get_shopnum = 4;

		}
		if (product.definition.id == "cguitem2000") {

			get_shopnum = 5;

		}
		if (product.definition.id == "cguitem4000") {

			get_shopnum = 6;

		}
		// The receipt JSON holds the store payload under "Payload". On Android this payload is
		// itself JSON with "json" and "signature" fields.
		string purchase_data = (string)user["Payload"];

		string iv = "YOUR_32_CHAR_IV_PLACEHOLDER_XXXX";
		string key = "YOUR_32_CHAR_KEY_PLACEHOLDER_XXX";

		// The payload is encrypted and then decrypted again, and other platforms send the
		// decrypted text de_test as the receipt.
		string en_test = EncryptRJ256 (iv,key,purchase_data);

		string de_test = DecryptRJ256 (iv,key,en_test);



		// Encode the input string into bytes
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes (purchase_data);
		//base64エンコード
		string encoded = Convert.ToBase64String (bytes);

		byte[] decodedBytes = Convert.FromBase64String (encoded);
		string decoded = System.Text.Encoding.UTF8.GetString (decodedBytes);

		string url = "https://game-server.example/setup/egios_returns/shop_return.php";


		Dictionary<string, string> post = new Dictionary<string, string>();


		if (Application.platform == RuntimePlatform.Android) {
			url = "https://game-server.example/setup/egios_returns/shop_return_a.php";
			Dictionary<string, object> user_a = Json.Deserialize(purchase_data) as Dictionary<string, object>;
			string json = (string)user_a["json"];
			string signature = (string)user_a["signature"];

			post.Add("receipt",string.Empty + json);
			post.Add("signature" ,string.Empty + signature);
			post.Add("item_record" ,string.Empty + get_shopnum);
		} else {
			post.Add("receipt", de_test);
			post.Add("item_record" ,string.Empty + get_shopnum);
		}
		post.Add("uuid",start.gameids);

		// StartCoroutine runs HttpPost only until its first yield, and CheckTimeOut yields at
		// least once, so state 32 is set before any reply handling can change it.
		StartCoroutine(HttpPost(url,post));
		menu_switchcount = 32;

	}

	/// <summary>
	/// Sends the fields as a form POST and waits up to 5 seconds. The reply text is searched for
	/// prefixes that set the result state and message.
	/// </summary>
	private IEnumerator HttpPost(string url,Dictionary<string,string> post)
	{   
		// フォームの設定
		WWWForm form = new WWWForm();




		foreach(KeyValuePair<string, string> post_arg in post)
		{


			form.AddField(post_arg.Key, post_arg.Value);


		}




		WWW www = new WWW(url, form);

		yield return StartCoroutine(CheckTimeOut(www,url,5.0f));

		// On a network error the form data is serialized and handed to timeout_check.time_outdata
		// with the URL.
		if (www.error != null){
			Debug.Log("HttpPost NG: " + www.error);
			string postds = timeout_check.Serialize<Dictionary<string,string>> (post);
			timeout_check.time_outdata (url, postds);
		}else if (www.isDone){
			if (www.text.IndexOf ("shop_return:") >= 0) {
				moveTime = 0;
				menu_switchcount = 33;
				// Takes the amount between the first colon and the first '@'; "shop_return:600@x"
				// yields 600.
				string[] sag = www.text.Split (':');
				string[] btcn = sag [1].Split ('@');
				shop_return_gia = int.Parse (btcn [0]);
			}

			if (www.text.IndexOf ("shop_end:") >= 0) {
				// For "shop_end:" replies the text after the first '@' is the new balance, as in
				// "shop_end:1@2500" giving 2500. An empty value is shown but not parsed.
				string[] sag = www.text.Split (':');
				string[] btcn = sag [1].Split ('@');
				GameObject shop_end = shop_select.transform.Find ("shop_end").gameObject;
				shop_end.SetActive(true);
				Text complete = shop_end.transform.Find ("complete").gameObject.GetComponent<Text> ();
				complete.text = "既に購入が完了しています";
				complete.text = "Purchase has already been completed";
				Text elaborated = shop_end.transform.Find ("elaborated").gameObject.GetComponent<Text> ();

				elaborated.text = player_coin + "　→　" + btcn[1];
				if (btcn [1] != string.Empty) {
					player_coin = int.Parse (btcn [1]);
				}



				GameObject backI = shop_end.transform.Find ("backI").gameObject;
				backI.SetActive (true);


			}
			if (www.text.IndexOf ("shop_err:") >= 0) {
					// Shows the raw reply in testReturn. moveTime is not reset, so shopset's
					// state-33 block does not override this message.
					menu_switchcount = 33;
				    testReturn.text = www.text;
				    Debug.Log("失敗");
				GameObject shop_end = shop_select.transform.Find ("shop_end").gameObject;
				shop_end.SetActive(true);
				Text complete = shop_end.transform.Find ("complete").gameObject.GetComponent<Text> ();
				complete.text = "課金処理を中断しました";
				complete.text = "Charging process was interrupted";
				GameObject backI = shop_end.transform.Find ("backI").gameObject;
				backI.SetActive (true);
			}
		}
	}


	/// <summary>
	/// Yields once per frame until the request finishes or the timeout has passed, then yields one
	/// more frame.
	/// </summary>
	private IEnumerator CheckTimeOut(WWW www, string urls, float timeout)
	{
		float requestTime = Time.time;
		while (!www.isDone) {
			if (Time.time - requestTime < timeout){
				yield return null;
			}else{
				Debug.Log("TimeOut " + urls);
				break;
			}
		}
		yield return null;
	}




	public void menu_button () {
		// The panel can close only from the idle state 31; during a slide, processing or the popup
		// this does nothing.
		if (menu_switchcount == 31) {
			menu_switchcount = 29;
			moveTime = 0;
		}
	}

	/// <summary>
	/// Mirror of EncryptRJ256 with the same cipher settings. The output buffer is the size of the
	/// ciphertext, and a single Read fills it.
	/// </summary>
	public string DecryptRJ256(string prm_key, string prm_iv, string prm_text_to_decrypt)
	{
		string text_to_decrypt = prm_text_to_decrypt;

		RijndaelManaged RijndaelCipher = new RijndaelManaged();

		RijndaelCipher.Padding = PaddingMode.Zeros;
		RijndaelCipher.Mode = CipherMode.CBC;
		// KeySize and BlockSize of 256 need the UTF-8 key and IV strings to be 32 bytes each.
		RijndaelCipher.KeySize = 256;
		RijndaelCipher.BlockSize = 256;

		byte[] key = new byte[0];
		byte[] iv = new byte[0];

		key = System.Text.Encoding.UTF8.GetBytes(prm_key); //文字列をbyte型配列に変換
		iv = System.Text.Encoding.UTF8.GetBytes(prm_iv); //文字列をbyte型配列に変換

		ICryptoTransform decryptor = RijndaelCipher.CreateDecryptor(key, iv);

		byte[] encrypted = Convert.FromBase64String(text_to_decrypt);

		byte[] decryptedFromJavascript = new byte[encrypted.Length];

		MemoryStream msDecrypt = new MemoryStream(encrypted);

		CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
		csDecrypt.Read(decryptedFromJavascript, 0, decryptedFromJavascript.Length);

		return System.Text.Encoding.UTF8.GetString(decryptedFromJavascript);
	}


	/// <summary>
	/// Encrypts UTF-8 text with Rijndael using a 256-bit block, CBC and zero padding, and returns
	/// Base64. FlushFinalBlock writes the padded last block before the stream is read out.
	/// </summary>
	public string EncryptRJ256(string prm_key, string prm_iv, string prm_text_to_encrypt)
	{
		string text_to_encrypt = prm_text_to_encrypt;

		RijndaelManaged RijndaelCipher = new RijndaelManaged();

		RijndaelCipher.Padding = PaddingMode.Zeros;
		RijndaelCipher.Mode = CipherMode.CBC;
		RijndaelCipher.KeySize = 256;
		RijndaelCipher.BlockSize = 256;

		byte[] encrypted = new byte[0];
		byte[] toEncryptArray = new byte[0];
		byte[] key = new byte[0];
		byte[] iv = new byte[0];

		key = System.Text.Encoding.UTF8.GetBytes(prm_key); //文字列をbyte型配列に変換
		iv = System.Text.Encoding.UTF8.GetBytes(prm_iv); //文字列をbyte型配列に変換

		ICryptoTransform cTransform = RijndaelCipher.CreateEncryptor(key, iv);

		MemoryStream msEncrypt = new MemoryStream();
		CryptoStream csEncrypt = new CryptoStream(msEncrypt, cTransform, CryptoStreamMode.Write);

		toEncryptArray = System.Text.Encoding.UTF8.GetBytes(text_to_encrypt);
		csEncrypt.Write(toEncryptArray, 0, toEncryptArray.Length);
		csEncrypt.FlushFinalBlock();

		encrypted = msEncrypt.ToArray();

		return Convert.ToBase64String(encrypted);
	}


	/// <summary>
	/// Loads "assetName.exp" from the bundle, so ("shop_09", "png") looks up "shop_09.png". A null
	/// bundle causes a NullReferenceException, which is caught and returns null.
	/// </summary>
	public Sprite GetSpriteFromAssetBundle(AssetBundle setA, string assetName, string exp)
	{
		try {
			return setA.LoadAsset<Sprite>(string.Format("{0}." + exp, assetName));
		
		} catch (NullReferenceException) {
			return null;
		}
	}

}
