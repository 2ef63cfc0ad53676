using System.Collections;					//今回の処理では使用しない予定のライブラリ
using System.Collections.Generic;				//辞書型にかかわるライブラリ
using UnityEngine;						//Unityの動作にかかわるライブラリ
using UnityEngine.SceneManagement;				//シーン管理変数にかかわるライブラリ
using UnityEngine.UI;						//Unityに搭載されているUIボタンを使うためのライブラリ
#if UNITY_IOS
using UnityEngine.Advertisements;				//広告にかかわるライブラリ　※iOS版限定
#endif
#if UNITY_ANDROID
using UnityEngine.Advertisements;				//広告にかかわるライブラリ　※Android版限定
#endif

//メニュー画面を動作させるプログラム
public partial class menu : MonoBehaviour {

	//「メニューを閉じる」ボタンが押されたときの処理
	public void close_notice(){
		//【メニュー画面の下のところを押して、メニュー画面を縮こまらせる】

		//【縮む必要があるとき】縮む動きでなければ、何の動きもしない
		if(menu_switchcount==50){
			//【どの画面からメニューボタンを押したか】
			//<1>ステージからメニューボタンが押された場合
			if(back_menuswichs==12){
				stage_back.SetActive(true);
				menu_switch_num = 5;
			}
			//<2>ステージ以外からメニューボタンが押された場合
			else{
				event_set.SetActive(true);
				baner.SetActive(true);
				menu_switch_num = 4;
			}
			//どこから押したか記憶していた数字で、switchcountを塗り替える
			menu_switchcount=back_menuswichs;
			//もろもろ非アクティブにする
			setting_bar.SetActive(false);
		}
	}
	//メルマ機能を動かすための処理
    void mall_setup()
    {
        switch (menu_switchcount)
        {
            case 1://メルマをダウンロードしていいか判断
                if (mail_list_flag)
                {
                    news_check = 1;
                    menu_switchcount = 2;//メルマを利用する画面へ
                    mail_list.SetActive(true);//簡易的な情報群を出力
                    GameObject gg = mail_mains.transform.Find("RawImage").gameObject;
                    gg.SetActive(false);
                }
                break;
            case 2://たっち
                touch_mail_Event();//タッチ判定
                break;
            case 3://メールをダウンロードする
                if (mail_main_flag && mail_item_flag)
                {
                    menu_switchcount = 4;
                    mail_mains.SetActive(true);//メールの本体を表示
                    mail_main_text.SetActive(true);
                    mail_main_text.GetComponent<Text>().text = mail_mainData;//メールの本体を格納した変数をテキストに入れて表示
                    string[] mail_item_temp = mail_itemData.Split('@');
                    for (int i = 1; i < 9; i++)
                    {//何アイテムか分からないので、とりあえず全部表示を消す
                        mail_main_item[i].SetActive(false);
                    }
                    if (int.Parse(mail_item_temp[0]) > 0)
                    {
                        float dataX = -(wpos * 0.3f);
                        float dataY = wpos * 0.2f;
                        int forCount = int.Parse(mail_item_temp[0]);
                        string[] mail_item_temp2 = mail_item_temp[1].Split('&');

                        for (int arraycount = 0; arraycount < int.Parse(mail_item_temp[0]); arraycount++)
                        {
                            if (arraycount % 3 == 0)
                            {
                                if (forCount >= 3)
                                {
                                    dataX = -(wpos * 0.3f);
                                }
                                else if (forCount == 2)
                                {
                                    dataX = -(wpos * 0.3f / 2);
                                }
                                else if (forCount == 1)
                                {
                                    dataX = 0;
                                }
                            }

                            string[] itemdata = mail_item_temp2[arraycount].Split(',');
                            if (int.Parse(itemdata[0]) > 0)
                            {
                                mail_main_item[int.Parse(itemdata[0])].transform.localScale = new Vector3(1, 1, 1);
                                mail_main_item[int.Parse(itemdata[0])].SetActive(true);
                                mail_main_item[int.Parse(itemdata[0])].transform.localPosition = new Vector3(dataX, dataY, 0);
                                GameObject g = mail_main_item[int.Parse(itemdata[0])].transform.Find("Text").gameObject;
                                g.GetComponent<Text>().text = "×" + itemdata[1];
                                g.SetActive(true);
                                if (int.Parse(itemdata[0]) == 8)
                                {//8番だったら数字じゃなくて文字「Minute」に表示を変える
                                    g.GetComponent<Text>().text = itemdata[1] + "Minute";
                                }
                                dataX = dataX + wpos * 0.3f;
                                forCount--;
                                if (arraycount == 2 || arraycount == 5 || arraycount == 8)
                                {
                                    dataY = dataY - wpos * 0.175f;
                                }

                            }
                        }
                    }
                    if (mail_max > 1)
                    {
                        //複数のメールが来た時
                        string[] mail_temp = player_mail_list.Split(',');
                        string[] mail_temp2 = mail_temp[mail_select_num].Split('@');
                        if (int.Parse(mail_temp2[3]) > 0)
                        {
                            string url = "https://game-server.example/setup/mail/" + mail_temp2[3] + "/image.png";//画像のリンク
                            GameObject rawimage = mail_mains.transform.Find("RawImage").gameObject;//画像のリンクを入れる変数を作る
                            rawimage.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos / 1080 * 1000, wpos / 1080 * 800);//画像の大きさをぴたっとあわせる
                            StartCoroutine(dl_image(url, rawimage));//テクスチャを表示
                        }

                    }
                    else
                    {
                        string[] mail_temp = player_mail_list.Split('@');
                        string[] mail_temp2 = mail_listData.Split('@');
                        if (int.Parse(mail_temp[3]) > 0)
                        {
                            string url = "https://game-server.example/setup/mail/" + mail_temp[3] + "/image.png";//画像のリンク
                            GameObject rawimage = mail_mains.transform.Find("RawImage").gameObject;//画像のリンクを入れる変数を作る
                            rawimage.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos / 1080 * 1000, wpos / 1080 * 800);//画像の大きさをぴたっとあわせる
                            StartCoroutine(dl_image(url, rawimage));//テクスチャを表示
                        }

                    }
                }
                break;
            case 5://アイテムを獲得する
                if (mail_getitem_flag)
                {
                    string[] mail_talkData = mail_itemData.Split('@');
                    if (mail_item_time == 0)
                    {
                        if (int.Parse(mail_talkData[0]) > 1)
                        {
                            string[] mail_itemData = mail_talkData[1].Split('&');

                            for (int forCount = 0; forCount < int.Parse(mail_talkData[0]); forCount++)
                            {
                                string[] mail_af = mail_itemData[forCount].Split(',');

                                int temp = int.Parse(mail_af[0]);
                                mail_credit(temp, int.Parse(mail_af[1]));
                                GameObject g = mail_main_item[temp].transform.Find("Text").gameObject;
                                g.SetActive(false);
                                mail_item_moveX[temp] = w / 2 * 0.256f - mail_main_item[temp].transform.localPosition.x;
                                mail_item_moveY[temp] = h / 2 * 0.95f - mail_main_item[temp].transform.localPosition.y + wpos / 1080 * 1722 * 0.175f;
                                mail_item_movetime[temp] = -(forCount * 10);
                            }

                        }
                        else
                        {
                            string[] mail_data = mail_talkData[1].Split(',');
                            int temp = int.Parse(mail_data[0]);
                            mail_credit(temp, int.Parse(mail_data[1]));
                            GameObject g = mail_main_item[temp].transform.Find("Text").gameObject;
                            g.SetActive(false);
                            mail_item_moveX[temp] = w / 2 * 0.256f - mail_main_item[temp].transform.localPosition.x;
                            mail_item_moveY[temp] = h / 2 * 0.95f - mail_main_item[temp].transform.localPosition.y;
                            mail_item_movetime[temp] = 0;
                        }
                    }
                    if (mail_item_time > 10)
                    {
                        if (int.Parse(mail_talkData[0]) > 1)
                        {
                            string[] mail_itemData = mail_talkData[1].Split('&');

                            for (int forCount = 0; forCount < int.Parse(mail_talkData[0]); forCount++)
                            {
                                string[] mail_af = mail_itemData[forCount].Split(',');

                                int temp = int.Parse(mail_af[0]);
                                if (mail_item_movetime[temp] < 21)
                                {//受取ボタンにカーソルを関係なく引き寄せられる演出を実装
                                    if (mail_item_movetime[temp] >= 0)
                                    {
                                        mail_main_item[temp].transform.localScale -= new Vector3(0.025f, 0.025f, 0);
                                        mail_main_item[temp].transform.localPosition += new Vector3(mail_item_moveX[temp] / 20, mail_item_moveY[temp] / 20, 0);
                                    }
                                    mail_item_movetime[temp]++;
                                    if (mail_item_movetime[temp] > 20)
                                    {
                                        if (temp == 6)
                                        {
                                            setCoin_check();
                                        }
                                        mail_main_item[temp].SetActive(false);
                                    }
                                }
                            }

                        }
                        else
                        {
                            string[] mail_data = mail_talkData[1].Split(',');
                            int temp = int.Parse(mail_data[0]);
                            if (mail_item_movetime[temp] < 21)
                            {
                                if (mail_item_movetime[temp] >= 0)
                                {
                                    mail_main_item[temp].transform.localPosition += new Vector3(mail_item_moveX[temp] / 20, mail_item_moveY[temp] / 20, 0);
                                    mail_main_item[temp].transform.localScale -= new Vector3(0.025f, 0.025f, 0);
                                }
                                mail_item_movetime[temp]++;
                                if (mail_item_movetime[temp] > 20)
                                {
                                    if (temp == 6)
                                    {
                                        setCoin_check();
                                    }
                                    mail_main_item[temp].SetActive(false);
                                }
                            }
                        }

                    }
                    if (mail_item_time < 20)
                    {//アイテムを獲得した旨の表示を出す
                        mail_message.transform.localScale += new Vector3(0.05f, 0.05f, 0);
                    }
                    if (mail_item_time >= 80 && mail_item_time < 100)
                    {//オブジェクトを消す
                        mail_message.transform.localScale -= new Vector3(0.05f, 0.05f, 0);
                    }
                    mail_item_time++;
                    if (mail_item_time > 100)
                    {
                        mail_message.SetActive(false);
                        menu_switchcount = 4;
                        mail_getitem_flag = false;
                        mail_item_time = 0;
                    }
                }
                break;
            case 6://回収完了表示
                if (mail_item_time < 20)
                {
                    mail_announce.transform.localScale += new Vector3(0.05f, 0.05f, 0);
                }
                mail_item_time++;
                if (mail_item_time > 20)
                {
                    menu_switchcount = 7;
                }
                break;

            case 8://一気にアイテムを全回収
                if (mail_getitem_flag)
                {
                    string[] mail_talkData = mail_itemData.Split('@');
                    if (mail_item_time == 0)
                    {
                        mail_oll_itemlist.SetActive(true);
                        mail_oll_itemlist.transform.localScale = new Vector3(0, 0, 1);
                        for (int i = 1; i < 10; i++)
                        {
                            mail_oll_item[i].SetActive(false);
                        }
                        float x = 0;
                        if (int.Parse(mail_talkData[0]) > 1)
                        {
                            x = x - int.Parse(mail_talkData[0]) * (wpos * 0.05f);
                            string[] mail_itemData = mail_talkData[1].Split('&');

                            for (int forCount = 0; forCount < int.Parse(mail_talkData[0]); forCount++)
                            {
                                string[] mail_af = mail_itemData[forCount].Split(',');
                                int temp = int.Parse(mail_af[0]);
                                mail_credit(temp, int.Parse(mail_af[1]));
                                GameObject g = mail_oll_item[temp].transform.Find("Text").gameObject;
                                mail_oll_item[temp].transform.localScale = new Vector3(1, 1, 1);
                                mail_oll_item[temp].transform.localPosition = new Vector3(x, wpos * 0.1f, 0);
                                mail_oll_item[temp].SetActive(true);
                                g.SetActive(false);
                                mail_item_moveX[temp] = w / 2 * 0.256f - mail_oll_item[temp].transform.localPosition.x;
                                mail_item_moveY[temp] = h / 2 * 0.95f - mail_oll_item[temp].transform.localPosition.y;
                                mail_item_movetime[temp] = -(forCount * 10);
                                x = x + wpos * 0.1f;
                            }

                        }
                        else
                        {
                            string[] mail_data = mail_talkData[1].Split(',');
                            int temp = int.Parse(mail_data[0]);
                            mail_credit(temp, int.Parse(mail_data[1]));
                            GameObject g = mail_oll_item[temp].transform.Find("Text").gameObject;
                            mail_oll_item[temp].transform.localScale = new Vector3(1, 1, 1);
                            mail_oll_item[temp].SetActive(true);
                            mail_oll_item[temp].transform.localPosition = new Vector3(0f, wpos * 0.1f, 0);
                            g.SetActive(false);
                            mail_item_moveX[temp] = w / 2 * 0.256f - mail_oll_item[temp].transform.localPosition.x;
                            mail_item_moveY[temp] = h / 2 * 0.95f - mail_oll_item[temp].transform.localPosition.y;
                            mail_item_movetime[temp] = 0;
                        }
                    }
                    if (mail_item_time < 10)
                    {
                        mail_oll_itemlist.transform.localScale += new Vector3(0.1f, 0.1f, 1);
                    }
                    int sc = 0;
                    if (int.Parse(mail_talkData[0]) > 4)
                    {
                        sc = (int.Parse(mail_talkData[0]) - 4) * 20;
                    }
                    if (mail_item_time > 30)
                    {
                        if (int.Parse(mail_talkData[0]) > 1)
                        {
                            string[] mail_itemData = mail_talkData[1].Split('&');

                            for (int forCount = 0; forCount < int.Parse(mail_talkData[0]); forCount++)
                            {
                                string[] mail_af = mail_itemData[forCount].Split(',');

                                int temp = int.Parse(mail_af[0]);
                                if (mail_item_movetime[temp] < 21)
                                {
                                    if (mail_item_movetime[temp] >= 0)
                                    {
                                        mail_oll_item[temp].transform.localScale -= new Vector3(0.025f, 0.025f, 0);
                                        mail_oll_item[temp].transform.localPosition += new Vector3(mail_item_moveX[temp] / 20, mail_item_moveY[temp] / 20, 0);
                                    }
                                    mail_item_movetime[temp]++;
                                    if (mail_item_movetime[temp] > 20)
                                    {
                                        if (temp == 6)
                                        {
                                            setCoin_check();
                                        }
                                        mail_oll_item[temp].SetActive(false);
                                    }
                                }
                            }

                        }
                        else
                        {
                            string[] mail_data = mail_talkData[1].Split(',');
                            int temp = int.Parse(mail_data[0]);
                            if (mail_item_movetime[temp] < 21)
                            {
                                if (mail_item_movetime[temp] >= 0)
                                {
                                    mail_oll_item[temp].transform.localPosition += new Vector3(mail_item_moveX[temp] / 20, mail_item_moveY[temp] / 20, 0);
                                    mail_oll_item[temp].transform.localScale -= new Vector3(0.025f, 0.025f, 0);
                                }
                                mail_item_movetime[temp]++;
                                if (mail_item_movetime[temp] > 20)
                                {
                                    if (temp == 6)
                                    {
                                        setCoin_check();
                                    }
                                    mail_oll_item[temp].SetActive(false);
                                }
                            }
                        }

                    }
                    if (mail_item_time >= 90 + sc && mail_item_time < 110 + sc)
                    {
                        mail_announce.transform.localScale -= new Vector3(0.05f, 0.05f, 0);
                    }
                    mail_item_time++;
                    if (mail_item_time > 110 + sc)
                    {
                        mail_announce.SetActive(false);
                        menu_switchcount = 1;
                        menu_switchcount = 1;
                        mail_getitem_flag = false;
                        mail_list_flag = false;
                        mail_main_flag = false;
                        mail_item_flag = false;
                        mail_mains.SetActive(false);
                        mail_main_text.SetActive(false);
                        mail_title.SetActive(false);
                        string url = "https://game-server.example/setup/returns/egios_mail_sets2.php";
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            if (start.amazon_check == 1)
                            {//amazonへの配慮
                            }
                            else
                            {
                                url = "https://game-server.example/setup/egios_returns/egios_mail_sets2.php";
                            }

                        }
                        else
                        {
                            url = "https://game-server.example/setup/egios_returns/egios_mail_sets2.php";
                        }
                        
                        Dictionary<string, string> postKey = new Dictionary<string, string>();
                        postKey.Add("uuid", start.gameids);
                        StartCoroutine(HttpPost(url, postKey));
                        mail_setlist.SetActive(true);
                        mail_list.SetActive(true);
                    }
                }
                break;
        }
    }

    //プレゼントを持ち物へ（1～5 アイテム、6 ギア、7 スカウトチケット）
    void mail_credit(int temp, int count)
    {
        if (temp >= 1 && temp <= 5)
        {
            player_itemList[temp] = player_itemList[temp] + count;
        }
        if (temp == 6)
        {
            player_coin = player_coin + count;
        }
        if (temp == 7)
        {
            player_gatya = player_gatya + count;
        }
    }

}
