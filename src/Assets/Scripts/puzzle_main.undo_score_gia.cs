/*
 * Frame-driven display helpers for the puzzle screen: they undo or clear panel-drag state, draw
 * counters as digit sprites, fly collected energy balls to a box, and animate score gains. Each
 * counter is split into decimal digits, least significant first, and digit n goes to the child
 * named "num_n", whose sprite is num_images[digit]. The two animations keep per-object frame
 * counters between calls, so they advance one step per call and reset their own counters when
 * finished. The score animation reaches the digits through setScore_check, and each finished ball
 * feeds getcoin into getCoin_setup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public partial class puzzle_main : MonoBehaviour
{
    /// <summary>
    /// パネルの操作を戻す
    /// </summary>
    /// <param name="select_num">1 か 2</param>
    void control_panel_reset(int select_num)
    {
        // パネルを動かしていない
        if (select_num == 1)
        {
            control_time = 0;
            //移動途中に指を離したときは移動前のパネルの位置に戻します。
            if (control_pm_time > 0 &&0 < control_number)
            {
                _instance[control_number].transform.localPosition = new Vector3(control_pm_backX, control_pm_backY, _instance[control_number].transform.localPosition.z);
            }
            control_pm_time = 0;
            control_panel.SetActive(false);
        }

        // パネルを動かした
        if (select_num == 2)
        {
            // After a real move, clear every piece of drag state, including the saved back
            // position, so the next drag starts from scratch.
            control_way = 0;
            control_number = 0;
            control_pm_backX = 0;
            control_pm_backY = 0;
            control_setup = false;
            union_flag = false;
            unique_control = 0;
        }
    }

    /// <summary>
    /// チケット数を更新する
    /// </summary>
    void setFlick_check()
    {
        // Digits come out ones-first: with a count of 7, a[0] is 7.
        int d = start.Digit(flick_count);
        int num = flick_count;
        int[] a = new int[12];
        for (int i = 0; i < d; i++)
        {
            a[i] = num % 10;
            num /= 10;
        }
        for (int i = 0; i < 2; i++)
        {
            if (i < d && d > 0)
            {
                set_flick.transform.Find("num_" + (i + 1)).gameObject.SetActive(true);
                set_flick.transform.Find("num_" + (i + 1)).gameObject.GetComponent<Image>().sprite = num_images[a[i]];
            }
            else
            {
                // Unlike the other counters, unused ticket slots are not hidden; they show the
                // zero sprite. A count of 7 is drawn as num_1 = 7 and num_2 = 0.
                set_flick.transform.Find("num_" + (i + 1)).gameObject.GetComponent<Image>().sprite = num_images[0];
            }
        }
    }
    /// <summary>
    /// ギャラクティックエナジーの数を更新する
    /// </summary>
    public void setGia_check(int coins)
    {
        int d = start.Digit(coins);
        int num = coins;
        int[] a = new int[12];
        for (int i = 0; i < d; i++)
        {
            a[i] = num % 10;
            num /= 10;
        }
        // Slots above the digit count are hidden, so no leading zeros appear: 345 sets
        // num_1..num_3 to 5, 4, 3 and hides num_4..num_8.
        for (int i = 0; i < 8; i++)
        {
            if (i < d)
            {
                set_gia.transform.Find("num_" + (i + 1)).gameObject.SetActive(true);
                set_gia.transform.Find("num_" + (i + 1)).gameObject.GetComponent<Image>().sprite = num_images[a[i]];
            }
            else
            {
                set_gia.transform.Find("num_" + (i + 1)).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// ギャラクティックエナジーを集める演出
    /// </summary>
    void eb_giapower_setup()
    {
        // Index 0 is never animated; slots 1 to 32 each run their own frame counter.
        for (int i = 1; i < 33; i++)
        {
            if (ErekiBall_giapower[i].gameObject.activeSelf)
            {
                if (eb_giapower_time[i] < 30)
                {
                    if (eb_giapower_time[i] == 0)
                    {
                        // The start position is captured on the first frame, so every step is the
                        // same 1/30 of one fixed offset.
                        eb_pos[i] = ErekiBall_giapower[i].transform.localPosition;
                    }
                    float positionX = 0;
                    float positionY = 0;
                    positionX = eb_pos[i].x + del_Panel_setting.transform.localPosition.x - get_deedbox.transform.localPosition.x;
                    positionY = eb_pos[i].y + del_Panel_setting.transform.localPosition.y - get_deedbox.transform.localPosition.y;
                    // After 30 equal steps the ball has moved by the whole offset, ending at
                    // get_deedbox's position minus del_Panel_setting's, which is the box in the
                    // panel's local space.
                    ErekiBall_giapower[i].transform.localPosition -= new Vector3(positionX / 30, positionY / 30, 0);
                }
                eb_giapower_time[i]++;
                // Frames 30 to 50 hold the ball still; on the 51st the coin is counted and the
                // slot is freed for reuse.
                if (eb_giapower_time[i] > 50)
                {
                    getcoin++;
                    getCoin_setup(getcoin);
                    eb_giapower_time[i] = 0;
                    ErekiBall_giapower[i].gameObject.SetActive(false);
                    eb_giapower_count--;
                }
            }
        }
    }

    /// <summary>
    /// 得点数を上昇させる演出
    /// 30 フレーム
    /// </summary>
    void score_movement()
    {
        float score_size = w * 0.025f / 227 * 312;
        // 計算前の処理
        if (score_move_time == 0)
        {
            set_score.transform.localPosition = new Vector3(w * 0.05f, h * 0.44f, 0);
            set_score.transform.localScale = new Vector3(2, 2, 2);
            // 計算前の処理
            score_get_count = score_count;
            score_plus_count = score_count - score_back_count;
            if (score_plus_count == 0)
            {
                // With no gain, jumping past 30 makes this same call's increment trigger the final
                // reset at once.
                score_move_time = 31;
            }
        }
        if (score_move_time < 30)
        {
            // Frames 0 to 9 grow the scale from 2 to 3 while moving up-right; frames 10 to 29
            // shrink it back to 2 along the same distance, so the transform ends where it started.
            if (score_move_time < 10)
            {
                set_score.transform.localPosition += new Vector3(w * 0.02f / 10, score_size * 2 / 10, 0);
                set_score.transform.localScale += new Vector3(0.1f, 0.1f, 0);
            }
            if (score_move_time >= 10 && score_move_time < 30)
            {
                set_score.transform.localPosition += new Vector3(-w * 0.02f / 20, -score_size * 2 / 20, 0);
                set_score.transform.localScale += new Vector3(-0.05f, -0.05f, 0);
            }
            // Only 30 steps of score_plus_count / 60 run, so the shown value rises by about half
            // the gain; a gain of 600 climbs by 10 per frame to +300 before the final snap.
            score_back_count += score_plus_count / 60;
            setScore_check();
        }
        score_move_time++;
        if (score_move_time > 30)
        {
            set_score.transform.localPosition = new Vector3(w * 0.05f, h * 0.44f, 0);
            set_score.transform.localScale = new Vector3(2, 2, 2);
            // Snap to the captured target so the display ends exact whatever the stepping left
            // over.
            score_back_count = score_get_count;
            setScore_check();
            score_move_time = 0;
            score_move_flag = false;
        }
    }


    /// <summary>
    /// 得点を更新する
    /// </summary>
    void setScore_check()
    {
        // The shown score is truncated to an integer and drawn in at most six slots.
        int d = start.Digit((int)score_back_count);
        int num = (int)score_back_count;
        int[] a = new int[12];
        for (int i = 0; i < d; i++)
        {
            a[i] = num % 10;
            num /= 10;
        }
        for (int i = 0; i < 6; i++)
        {
            if (i < d)
            {
                set_score.transform.Find("num_" + (i + 1)).gameObject.SetActive(true);
                set_score.transform.Find("num_" + (i + 1)).gameObject.GetComponent<Image>().sprite = num_images[a[i]];
            }
            else
            {
                set_score.transform.Find("num_" + (i + 1)).gameObject.SetActive(false);
            }
        }
    }
}
