/*
 * Turns a panel's pending unique attribute into its actual attribute and animates the change.
 * unique_panel_setup scans the board and passes each occupied cell to chain_unique_panel_setup.
 * That method moves the value from unique_add_panel into unique_panel, triggers enemy motion,
 * sound, particles, clear-target counting and the sprite swap, and claims the first free
 * uniE_anime slot. Each call to uni_animation then advances every claimed slot by one step. The
 * shared state is uniE_anime, uniE_anime_time, uniE_count and uniE_anime_flag, and uni_animation
 * clears the flag once no slot is busy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public partial class puzzle_main : MonoBehaviour
{
	void uni_animation()
    {
        // Stays true only if none of the first uniE_count slots holds a panel index, so the whole
        // animation ends when every slot is idle.
        bool flag_end = true;
        for (int a = 0; a < uniE_count; a++)
        {
            if (uniE_anime[a] > 0)
            {
                flag_end = false;//1パネル以上あるので継続する

                // On a slot's first step the panel moves under del_Panel_setting and is scaled to
                // zero, so it is hidden for steps 0 to 9.
                if (uniE_anime_time[a] == 0)//初期処理
                {
                    _instance[uniE_anime[a]].transform.SetParent(del_Panel_setting.transform, false);
					_instance[uniE_anime[a]].transform.localScale =new Vector3(0.0f,0.0f,0.0f);
                }
                if (uniE_anime_time[a] < 30)
                {
                    // Steps 0 to 29 each add 12 degrees, so 30 steps give one full 360-degree
                    // turn.
                    panel_inImage[uniE_anime[a]].transform.Rotate(new Vector3(0, 0, 1), 12.0f);		//回転
                }
                if (uniE_anime_time[a] < 10)
                {

                }
                else if (uniE_anime_time[a] < 20)
                {
                    // At step 10 the scale grows from zero to 0.11·pW, and at step 11 it is reset
                    // to pW before growing again.
                    if(uniE_anime_time[a] == 11)
                    {
						_instance[uniE_anime[a]].transform.localScale = new Vector3(pW, pW, 1.0f);//サイズ設定
					}
					// Each step adds pW·0.11, so steps 11 to 19 reach about 1.99·pW.
					_instance[uniE_anime[a]].transform.localScale += new Vector3(pW * 1.1f / 10.0f,pW * 1.1f / 10.0f, 0.0f);         //拡大
                }
                else if (uniE_anime_time[a] < 30)
                {
					// Ten steps (20 to 29) each remove about 0.116·pW, taking the scale from about
					// 1.99·pW down to about 0.83·pW.
					_instance[uniE_anime[a]].transform.localScale -= new Vector3(pW * 1.1f / 9.5f,pW * 1.1f / 9.5f, 0.0f);            //縮小
                }
                else if (uniE_anime_time[a] < 38)
                {
					// Eight slower steps (30 to 37) remove a quarter as much each, ending near
					// 0.60·pW.
					_instance[uniE_anime[a]].transform.localScale -= new Vector3(pW * 1.1f / 9.5f * 0.25f,pW * 1.1f / 9.5f * 0.25f, 0.0f);
                }
                else
                {
                    // At step 38 the panel's rotation and scale are restored, it goes back under
                    // Panel_setting, and its slot is freed.
                    panel_inImage[uniE_anime[a]].transform.rotation = Quaternion.Euler(0, 0, 0);		//回転を戻す
					_instance[uniE_anime[a]].transform.localScale = new Vector3(pW, pW, 1.0f);       //縮小を戻す
                    _instance[uniE_anime[a]].transform.SetParent(Panel_setting.transform, false);
                    uniE_anime[a] = 0;
                }
                uniE_anime_time[a]++;
                // The timer was just incremented, so a freed slot has its timer zeroed here and is
                // ready for the next panel.
                if (uniE_anime[a] == 0)
                {
                    uniE_anime_time[a] = 0;
                }
            }
        }
        if (flag_end)
        {
            uniE_count = 0;
            uniE_anime_flag = false;// アニメーション中のパネルがなくなった
        }
    }



    //ユニークパネルを塗る
    void chain_unique_panel_setup(int i,int j)
    {
        // Nothing happens unless the cell holds a panel and that panel has a pending unique
        // attribute waiting in unique_add_panel.
        if (panelToDrawable[i, j] > 0 && unique_add_panel[panelToDrawable[i, j]] > 0)
        {
            unique_panel[panelToDrawable[i, j]] = unique_add_panel[panelToDrawable[i, j]];//ユニーク(属性付加)
            unique_add_panel[panelToDrawable[i, j]] = 0;		//塗料クリア
            if (painting_panel_out[i, j] == 1)
            {
                Del_grass(i, j, 1);//草を除去する
            }
            // Once the game is cleared, no enemy reaction is started. If an enemy action is
            // already running with motion 9, motion 22 is queued as the back animation instead.
            if (!gameclear_flag)
            {
                if (!enemy_action)
                {
                    enemy_action = true;
                    enemy_a_num = 22;//コドラやSHADOWの動きモーション
                }
                else if (enemy_a_num == 9)
                {
                    enemy_back_a_num = 22;//バックアニメーション
                }
            }



            unique_add_flag = false;	//付加パネルは一次お休みをする
            // Looks for the first free animation slot, up to MAIN_PANEL slots. If every slot is
            // busy, the panel gets no spin animation, no sound and no counting.
            bool flag = true;
            int a = 0;
            while (flag)
            {
                if (uniE_anime[a] == 0)
                {
                    if (menu.player_se)
                    {
                        if (!special_panel_05.isPlaying)
                        {
                            special_panel_05.PlayOneShot(special_panel_05.clip);
                        }
                    }

                    // The attribute statistics are counted only when clear_setnum is 1.
                    if (clear_setnum == 1)
                    {
                        add_type_count[unique_panel[panelToDrawable[i, j]]]++;	//付加パネル解析
                        add_setup_count++;	//特殊パネル設置
                    }
                    flag = false;
                    uniE_anime_flag = true;
                    uniE_anime[a] = panelToDrawable[i, j];
                    uniE_anime_time[a] = 0;
                    uniE_count++;			//エレキボールループカウント
                }
                a++;
                if (a >= MAIN_PANEL)
                {
                    break;
                }
            }
            // When several panels are placed at once, the first inactive aura effect among indices
            // 1 to 32 is placed on the panel. Setting b to 33 stops the search after one effect.
            if (clear_setnum > 1)//複数設置ならば
            {
                //オーラ発生
                eb_giapower_count++;
                for (int b = 1; b < 33; b++)//エレキボールのマックスまで
                {
                    if (ErekiBall_giapower[b].gameObject.activeSelf == false)
                    {//停止中ならば
                        ErekiBall_giapower[b].transform.localPosition = _instance[panelToDrawable[i, j]].transform.localPosition;//位置調整
                        ErekiBall_giapower[b].gameObject.SetActive(true);//有効化
                        ErekiBall_giapower[b].Play();//発動開始
                        b = 33;//ループ終了
                    }
                }
            }
            // Each unique type has its own effect object in uniE_set, indexed by the new
            // unique_panel value.
            uniE_set[unique_panel[panelToDrawable[i, j]]].transform.localPosition = _instance[panelToDrawable[i, j]].transform.localPosition;//位置調整
            uniE_set[unique_panel[panelToDrawable[i, j]]].gameObject.SetActive(true);//有効化
            uniE_set[unique_panel[panelToDrawable[i, j]]].Play();				//発動開始



            // A color of 0 never counts as a match, even when chara_attribute is also 0.
            if (chara_attribute == panelToColor[i, j] && panelToColor[i, j] > 0)
            {
				//属性一致時のパワー処理
				powrE_setup[powrE_count] = 2;
                powrE_count++;
            }



            /*ゲームクリア対象の場合(ターゲット数で判定)*/
            for (int c = 0; c < gameclear; c++)
            {
                //ユニークパネルを塗った時の処理
                if (gameclear_target[c] == 1)
                {
                    // Obstacle 12 is skipped for every target, so it never adds to any count.
                    if (obstacle_panel[i, j] == 12)
                    { //透明壁ならば
                        continue;//無効化
                    }
                    if (panelToColor[i, j] > 0)
                    {
                        if (panelToColor[i, j] == gametarget[c])
                        { //指定ターゲットと一致
                            gameclear_count_s[c]++; //一致数を計上する
                        }
                    }
                }
            }
            // This reads the color before it is reset below. The sprite copied here is the panel's
            // old look, because the sprite swap happens afterward.
            if (gametarget1 == panelToColor[i, j])
            {		//指定ターゲットと一致
                _del_panel[panelToDrawable[i, j]].SetActive(true);
                if (_del_panel[panelToDrawable[i, j]] != null)
                {
                    GameObject image1 = _instance[panelToDrawable[i, j]].transform.Find("Image").gameObject;
                    GameObject child = _del_panel[panelToDrawable[i, j]].transform.Find("Image").gameObject;
                    child.GetComponent<SpriteRenderer>().sprite = image1.GetComponent<SpriteRenderer>().sprite;
                    _del_panel[panelToDrawable[i, j]].transform.localPosition = _instance[panelToDrawable[i, j]].transform.localPosition;//位置
                    _del_panel[panelToDrawable[i, j]].transform.localScale = _instance[panelToDrawable[i, j]].transform.localScale;
                }
            }

            //ユニーク付加時のパネル属性リセット
            panelToColor[i, j] = 0;
            // The color is cleared only after the target checks above, which need the old color.
            // From here on the panel is treated as having no color.
            panelToColor[i, j] = 0;

            // The sprite is chosen by unique type: 1 uses b_image4, 2 uses b_image1, 3 uses
            // b_image2, 4 uses b_image7, 5 uses b_image3 and 7 uses b_image6. Type 6 and any other
            // value keep the current sprite.
            if (unique_panel[panelToDrawable[i, j]] == 1)
            {//アクセラレーションポッド
                GameObject image1 = _instance[panelToDrawable[i, j]].transform.Find("Image").gameObject;
                image1.GetComponent<SpriteRenderer>().sprite = b_image4;							//画像変更
            }

            if (unique_panel[panelToDrawable[i, j]] == 2)
            {//ファイヤー
                GameObject image1 = _instance[panelToDrawable[i, j]].transform.Find("Image").gameObject;
                image1.GetComponent<SpriteRenderer>().sprite = b_image1;							//画像変更
            }
            if (unique_panel[panelToDrawable[i, j]] == 3)
            {//マルチ
                GameObject image1 = _instance[panelToDrawable[i, j]].transform.Find("Image").gameObject;
                image1.GetComponent<SpriteRenderer>().sprite = b_image2;							//画像変更
            }
            if (unique_panel[panelToDrawable[i, j]] == 4)
            {//アイスバレット
                GameObject image1 = _instance[panelToDrawable[i, j]].transform.Find("Image").gameObject;
                image1.GetComponent<SpriteRenderer>().sprite = b_image7;							//画像変更
            }
            if (unique_panel[panelToDrawable[i, j]] == 5)
            {//バリア
                GameObject image1 = _instance[panelToDrawable[i, j]].transform.Find("Image").gameObject;
                image1.GetComponent<SpriteRenderer>().sprite = b_image3;							//画像変更
            }
            if (unique_panel[panelToDrawable[i, j]] == 7)
            {//ウォール
                GameObject image1 = _instance[panelToDrawable[i, j]].transform.Find("Image").gameObject;
                image1.GetComponent<SpriteRenderer>().sprite = b_image6;							//画像変更
            }
        }
    }



    //ユニークパネルを塗る
    void unique_panel_setup()
    {
        // Only cells from MAIN_MOVE_MIN_X/Y up to, but not including, MAX_X/MAX_Y are visited.
        for (int i = MAIN_MOVE_MIN_X; i < MAX_X; i++)
        {
            for (int j = MAIN_MOVE_MIN_Y; j < MAX_Y; j++)
            {
                // Cells without a panel index are skipped. The called method also skips panels
                // that have no pending attribute.
                if (panelToDrawable[i, j] > 0)
                {//ユニークパネルを塗る
                    chain_unique_panel_setup(i, j);
                }
            }
        }
    }
}
