/*
 * Turns a turn's cleared panels into enemy damage and runs the per-frame animations that follow.
 * damage_phase sums each of four characters' attack after skill buffs, minus the target's defence.
 * It scales the sum by panel_count and conbo_num, floors it into the shared damage field, and then
 * calls formatting_skill so buffs last one turn. enemy_damage_check subtracts that field from the
 * target's HP and starts the 60-frame number that enemy_damage_viewer shows; on a kill it starts
 * the enemy_kill countdown that enemy_kill_viewer plays down, then retargets. skill_setup runs one
 * special skill as a step machine on skill_e_count against skill_e_time: it deletes scheduled
 * panels, launches them with physics forces, deals its own damage and brings them back.
 * stage_chenge parses stage and character values from comma strings, and phases hand off through
 * switchcount and stock_switch_nunber.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Linq;

public partial class GameMain : MonoBehaviour
   {
/// <summary>
/// Result goes only into the shared damage field. Both branches below run the same per-character
/// loop over four characters and differ only in the final panel and combo multiplier.
/// </summary>
private void damage_phase(){
        float pla_dam=0;//キャラの個人ダメージ
        damage=0;//合計ダメージを初期化
        // The else branch takes every other conbo_num, including values of 2 and 3 and any value
        // below 1.
        if(conbo_num==1){//消したと同時に持っているスキルをそのときにカウンターが0以上ならそのスキルを発動
        for(var i=0;i<4;i++){//まずそのキャラがスキル持ちか、発動できるか確認
        // Skill slots are read only for characters whose player_skill_counter is above 0; every
        // character still adds damage below.
        if(player_skill_counter[i]>0){//その後、スキル使用系データに変更
        for(var j=0;j<5;j++){//上限5個のスキル枠を確認
        // A slot counts only if its string holds a comma. Fields are read by position: 0 type, 1
        // value, 2 value_type, 4 range. Field 3 is not read, and int.Parse or float.Parse throw if
        // a used field is missing or not numeric.
        if(player_skill_up[i,j].Contains(",")){//contains("")でデータの有無をチェック
    var skill_up=player_skill_up[i,j].Split(','); //可変長配列型から配列型に強制変換
      int skill_type=int.Parse(skill_up[0]);//スキルの種類
      float value=float.Parse(skill_up[1]);//実際の効果値
      int value_type=int.Parse(skill_up[2]);//割合計算の時に使う。1は固定の%アップ。2は倍率アップ。3は攻撃力なら攻撃力分を足す
      int skill_range=int.Parse(skill_up[4]);//1は対象単体。２は対象列。３は対象全体。４は自身
      int enemy_num=0;//スキルの有効対象数値

      // Buff example for player_atk 31: value_type 1 with value 10 adds 3.1; value_type 2 with
      // value 0.5 adds 15.5; any other value_type adds value itself. Additions pile up across
      // slots and persist until formatting_skill clears them.
      if(skill_type==1){//攻撃力のアップの時の処理
            if(value_type==1){//割合計算
            player_skill_atk[i]+=(player_atk[i]*(value/100f));
            }else if(value_type==2){//倍率計算
              player_skill_atk[i]+=(player_atk[i]*value);
            }else{//攻撃力の足し算
              player_skill_atk[i]+=value;
            }
              Debug.Log("バフ"+player_skill_atk[i]);
      }
      // Subtracting from enemy_skill_def lowers the defence used in pla_dam. Range 1 or 2 aims at
      // target_enemy; any other range leaves enemy_num at 0, so enemy slot 0 is changed. The
      // reduction lasts until formatting_skill, so it also lowers defence for the characters
      // handled after this one in the same loop.
      if(skill_type==3){//敵の防御力の弱体化の時の処理
        if(skill_range==1||skill_range==2){//単体・列に効果を与える場合、target_enemyの位置ごと使う値を固定する
              enemy_num=target_enemy;
            }
            if(value_type==1){//割合計算
              enemy_skill_def[enemy_num]-=(enemy_def[enemy_num]*(value/100f));
            }else{//defの足し算
              enemy_skill_def[enemy_num]-=value;
            }
      }
    }
    }
        }
    Debug.Log("キャラ"+i+"　攻撃力="+(player_atk[i]+player_skill_atk[i]));
    // Example: atk 31 plus buff 3.1, against def 27 lowered by 5, gives 34.1 - 22 = 12.1.
    pla_dam=player_atk[i]+player_skill_atk[i]-(enemy_def[target_enemy]+enemy_skill_def[target_enemy]);//攻撃力-防御力が1ターンの消費ターンダメージ
    // Only a negative result is raised to 1; a result of exactly 0 stays 0.
    if(pla_dam<0){//攻撃力が防御力より低いときは1ダメージ確定
      pla_dam=1;
    }
    // gravity picks the column of the weakness table for the target enemy; a 1 there doubles this
    // character's share.
    if(enemy_w_type[target_enemy,gravity]==1){//パネルが相性持ち敵に効果的なら
      pla_dam=pla_dam*2f;//ダメージ2倍
    }
    damage+=pla_dam;//キャラすべての合計ダメージを算出
  }
        // Example: damage 100, panel_count 5, conbo_num 1 gives 100 × (1 + 2 × 0.1) × 1 = 120.
        // With panel_count 3 the first factor is 1, and below 3 it drops under 1.
        float damage_plus=damage*((1f+((panel_count-3)*0.1f))*(1f+((conbo_num-1f)*0.1f)));//ダメージ加算＜（おまけ分３からはじまるので-3）0.1f加算×４つ（同時消し数）＞*＜（0.1f加算×1目は除外＋チェーン数そのものを除外）＞
        damage=damage_plus;//合計ダメージを反映
        // Flooring here makes the value shown by enemy_damage_viewer and subtracted by
        // enemy_damage_check a whole number.
        damage=Mathf.Floor(damage);//切り捨て
        // Clearing the skill values only after the total is final keeps buffs and debuffs to a
        // single damage_phase call.
        formatting_skill();
		}else{//コンボ数２以上の時はコンボの倍率が異なる
		 // Same skill and per-character steps as the conbo_num 1 branch; only the multiplier after
		 // the loop differs.
		 for(var i=0;i<4;i++){//まずそのキャラがスキル持ちか、発動できるか確認
        if(player_skill_counter[i]>0){//その後、スキル使用系データに変更
        for(var j=0;j<5;j++){//上限5個のスキル枠を確認
        if(player_skill_up[i,j].Contains(",")){
    var skill_up=player_skill_up[i,j].Split(','); //可変長配列型から配列型に強制変換
      int skill_type=int.Parse(skill_up[0]);//スキルの種類
      float value=float.Parse(skill_up[1]);//実際の効果値
      int value_type=int.Parse(skill_up[2]);//割合計算の時に使う。1は固定の%アップ。2は倍率アップ。3は攻撃力なら攻撃力分を足す
      int skill_range=int.Parse(skill_up[4]);//1は対象単体。２は対象列。３は対象全体。４は自身
      int enemy_num=0;//スキルの有効対象数値

      // Buffs add to player_skill_atk exactly as in the first branch.
      if(skill_type==1){//攻撃力のアップの時の処理
            if(value_type==1){//割合計算
            player_skill_atk[i]+=(player_atk[i]*(value/100f));
            }else if(value_type==2){//倍率計算
              player_skill_atk[i]+=(player_atk[i]*value);
            }else{//攻撃力の足し算
              player_skill_atk[i]+=value;
            }
              Debug.Log("バフ"+player_skill_atk[i]);
      }
      // Same debuff rule: range 1 or 2 hits target_enemy, any other range changes slot 0.
      if(skill_type==3){//敵の防御力の弱体化の時の処理
        if(skill_range==1||skill_range==2){//単体・列に効果を与える場合、target_enemyの位置ごと使う値を固定する
              enemy_num=target_enemy;
            }
            if(value_type==1){//割合計算
              enemy_skill_def[enemy_num]-=(enemy_def[enemy_num]*(value/100f));
            }else{//defの足し算
              enemy_skill_def[enemy_num]-=value;
            }
      }
    }
    }
        }
    Debug.Log("キャラ"+i+"　攻撃力="+(player_atk[i]+player_skill_atk[i]));
    // Same attack minus defence step, raised to 1 only when negative.
    pla_dam=player_atk[i]+player_skill_atk[i]-(enemy_def[target_enemy]+enemy_skill_def[target_enemy]);//攻撃力-防御力が1ターンの消費ターンダメージ
    if(pla_dam<0){//攻撃力が防御力より低いときは1ダメージ確定
      pla_dam=1;
    }
    if(enemy_w_type[target_enemy,gravity]==1){//パネルが相性持ち敵に効果的なら
      pla_dam=pla_dam*2f;//ダメージ2倍
    }
    damage+=pla_dam;//キャラすべての合計ダメージを算出
  }
        float pandam_bai=0;
        // Above 3 combos each step counts 0.05. Example: damage 200, panel_count 4, conbo_num 5
        // gives 200 × 1.05 × 1.2 = 252.
        if(conbo_num>3){//パネル倍率
        pandam_bai=damage*((1f+((panel_count-3)*0.05f))*(1f+((conbo_num-1f)*0.05f)));
		}else{
		  // For 3 or fewer combos each step counts 0.01. Example: damage 200, panel_count 4,
		  // conbo_num 3 gives 200 × 1.01 × 1.02 = 206.04, floored to 206.
		  pandam_bai=damage*((1f+((panel_count-3)*0.01f))*(1f+((conbo_num-1f)*0.01f)));
		}
        damage=pandam_bai;//合計ダメージを反映
        damage=Mathf.Floor(damage);//切り捨て
        formatting_skill();
		}
		
    }
    /// <summary>
    /// Targets the enemy whose object name is "enemy" plus its index; taps on objects with other
    /// names are ignored.
    /// </summary>
    public void enemy_tap(GameObject obj){
    var name=obj.name;
    if(name.StartsWith("enemy")){
     // Example: "enemy2" becomes "2" and so target 2. A non-numeric suffix makes int.Parse throw.
     target_enemy=int.Parse(name.Replace("enemy",string.Empty));//確定した対象番号を保存　replace("変更前","変更後")
     target_icon.SetActive(true);//ターゲット矢印移動
     target_icon.transform.localPosition=enemy_panel[target_enemy].transform.localPosition;
     // The arrow is copied onto the panel's position and then moved 0.1 toward negative z.
     target_icon.transform.localPosition-=new Vector3(0,0,0.1f);
   Debug.Log("obj"+obj.name);
   
    }
    }
    /// <summary>
    /// Acts only while switchcount is 2 and bomb_gage is above 0; it moves the phase value to 14
    /// and restarts wait_time.
    /// </summary>
    public void bomb_tap(GameObject obj){
     if(switchcount==2&&bomb_gage>0){//必殺ゲージが溜まっているとき
       switchcount=14;//ダメージ判定にジャンプ
       wait_time=0;

     }
    }
    /// <summary>
    /// Zeroes one turn's skill values for four characters and three enemies; damage_phase calls it
    /// once the damage is final.
    /// </summary>
    private void formatting_skill(){
      for(var i=0;i<4;i++){//一ターンごとに入れ直すスキル発動値データはリセットしておく
      player_skill_atk[i]=0;
      player_skill_def[i]=0;
      player_skill_attribute[i]=0;
      }
      for(var i=0;i<3;i++){//敵も同様
        enemy_skill_atk[i]=0;
        enemy_skill_def[i]=0;
      }
  }
  /// <summary>
  /// Runs per frame. Each enemy's enemy_kill, set to kill_time_max by enemy_damage_check, counts
  /// down by 1 per call; each effect fires at a particular value, and nothing runs once it reaches
  /// 0.
  /// </summary>
  private void enemy_kill_viewer(){
       for(var i=0;i<3;i++){
         if(enemy_kill[i]>0){//enemy_killが１以上なら敵の撃破表示演出
          // Because enemy_damage_check sets the counter to kill_time_max and the decrement comes
          // after these checks, the drop runs only on the first call after a kill.
          if(enemy_kill[i]==kill_time_max){//一度だけアイテムドロップ
            // Random.Range with ints excludes the upper bound, so drop_items is 1 to 6 and
            // item_moveing is 1 to 4.
            var drop_items=UnityEngine.Random.Range(1,7);//アイテム0を除外した7つから1つをランダムで出力
            var item_moveing=UnityEngine.Random.Range(1,5);//add_item項目と同じくyoffset+100   -100
            string[] item_ten={string.Empty,"赤のかけら","青のかけら","黄のかけら","緑のかけら","橙のかけら","紫のかけら"};
            // item_moveing is at least 1, so the drop object is shown and counted here.
            // takara_drop is one object shared by all three enemies.
            if(item_moveing>0){//ここにアイテムドロップ動作
              takara_drop.transform.localPosition=enemy_panel[i].transform.localPosition;
              takara_drop.gameObject.SetActive(true);
              takara_drop.transform.localScale=new Vector3(0,0);//大きさを一度ゼロにしておく
              item_total+=1;
              item_seton=true;
            }else{
               item_seton=false;}
            // Adds 1 to 4 of the chosen kind to item_drop.
            item_drop[drop_items]+=item_moveing;
          }
          // Hides the enemy's panel, text, arrow and gauge once the counter reaches
          // kill_enemy_time.
          if(enemy_kill[i]==kill_enemy_time){//すべて動作を完了し全画面への戻りまで来たとき演出要素を削除
          enemy_hp[i]=0;//hp値もリセット
         enemy_text[i].gameObject.SetActive(false);//ダメージ文字表示を削除
         enemy_panel[i].SetActive(false);//敵枠自体を削除
         enemy_setturn[i].SetActive(false);//敵の行動矢印を削除
         EnemyLifeGageW[i].gameObject.SetActive(false);//体力ゲージの枠を削除
         EnemyLifeGage[i].fillAmount=0;//HPゲージ０
          }
          // On the last counted call the shared drop object is hidden and parked at (w,h), and the
          // top item count shows item_total.
          if(enemy_kill[i]==1){//アイテム演出をすべて削除
            takara_drop.gameObject.SetActive(false);
            takara_drop.transform.localPosition=new Vector3(w,h);//画面以下へ送る
            player_data_text[2].text="×"+item_total;//上部画面のアイテム表記を変更
            item_seton=false;
          }
         // Runs only while the counter is above kill_enemy_time. Width shrinks linearly: with
         // kill_enemy_time 20 and counter 35, width is EnemyPoint.x × 15/30, which is half.
         if(enemy_kill[i]>kill_enemy_time){//敵を最小化しながら画面下部に移動
           var enemy_w=(EnemyPoint.x*(((float)enemy_kill[i]-(float)kill_enemy_time)/30));//撃破されてからenemy_kill_max値まではwは変動なし
           // (counter - kill_time_max) is 0 or negative, and the -1 makes the term grow. Thirty
           // calls after the kill, height is EnemyPoint.y × 1.6.
           var enemy_h=(EnemyPoint.y*0.6f)*((float)enemy_kill[i]-kill_time_max)*-1/30;//h変動７０％。-１で反転　
           enemy_panel[i].transform.localScale=new Vector3(enemy_w,EnemyPoint.y+enemy_h); //図＜(（enemy_kill_max=51)-enemy_killカウント<１以下で％までなくなる=50-49=0 0=>0%
           if(item_seton){
               // For the first 15 calls after the kill the drop rises by h × 0.01 per call; for
               // the next 15 it falls by the same step.
               if(enemy_kill[i]>kill_time_max-15){//設定時移動１５フレまで上昇
                 takara_drop.transform.localPosition+=new Vector3(0,h*0.1f/10);
               }else if(enemy_kill[i]>kill_time_max-30){//設定時移動下降１５フレ　残り２０消えるまで
                 takara_drop.transform.localPosition-=new Vector3(0,h*0.1f/10);
               }
               // Drop scale grows from 0 at counter 51 to 1 at counter 31 and is held at 1 after
               // that.
               enemy_w=(enemy_kill[i]-51f)*-1/20;//画面１２％分上昇　0.12=0.6/50　２０フレで最大６０％　2２から１２．１２．０．．と減る
               if(enemy_w>1){//大きさが１を越さないように
                 enemy_w=1;
               }
               takara_drop.transform.localScale=new Vector3(enemy_w,enemy_w);//文字大きさ１００％
             }
      }
      // Each active counter drops by 1 per call, so every threshold above is reached once.
      enemy_kill[i]--;
      }
    }
  }
  //敵のダメージ文字表示
  private void enemy_damage_viewer(){
    // Runs per frame for three enemies. enemy_damage_check sets enemy_damageVR to 60, and the
    // number stays visible until the counter reaches 0.
    for(var i=0;i<3;i++){
      if(enemy_damageVR[i]>0){//enemy_damageVRが設定されていれば６０フレーム（消えるまで）の間だけ表示
        // The text is written only at 60. It shows whatever damage holds at that moment, so damage
        // must still hold the hit when this runs.
        if(enemy_damageVR[i]==60){//六十フレ秒に一度ダメージ数値を挿入
          enemy_text[i].gameObject.SetActive(true);//ダメージ文字
          enemy_text[i].text=string.Empty+damage;//合計ダメージをテキスト書き込み
          enemy_text[i].gameObject.transform.localPosition=enemy_panel[i].transform.localPosition;//座標調整
        }
        enemy_damageVR[i]--;
        // At 0 the text is hidden and parked at (w,h) until the next hit.
        if(enemy_damageVR[i]==0){
          enemy_text[i].gameObject.SetActive(false);//文字を非表示
          enemy_text[i].gameObject.transform.localPosition=new Vector3(w,h);//座標を戻す
        }
      }
    }
  }
    /// <summary>
    /// Applies the shared damage to target_enemy, which must be a valid index when this is called.
    /// </summary>
    private void enemy_damage_check(){
         enemy_hp[target_enemy]-=damage;//合計ダメージをkを参考に指定した敵に与える
         // This ratio goes to the HP gauge only when the enemy survives. A killed enemy's gauge is
         // zeroed by enemy_kill_viewer.
         float hp_check=enemy_hp[target_enemy]/enemy_max_hp[target_enemy];
         enemy_damageVR[target_enemy]=60;//60フレ分のダメージ値
         if(enemy_hp[target_enemy]<=0){
          // Starting the kill countdown here is what drives the drop and shrink steps in
          // enemy_kill_viewer.
          enemy_kill[target_enemy]=kill_time_max;//１で撃破状態。敵を砕いて下画面に降りるまでの時間をここで秒数で指定（ｘ60が秒数）
          target_icon.SetActive(false);//撃破時には敵ターゲット矢を消す
          // Counts the survivors and moves target_enemy off a dead slot. Example: HP [0,50,30]
          // after enemy 0 dies: slot 0 sets the target to -1, slot 1 becomes the target, and the
          // count ends at 2.
          enemy_count=0;//残り敵数カウント整理。あらたにターゲットを確保する
          for(var i=0;i<3;i++){
            if(enemy_hp[i]>0){
              if(target_enemy==-1){//-1は誰もいない。そのままだとエラーが出るので例外処理を行う
                target_enemy=i;
              }
              enemy_count+=1;
            }else{
              if(target_enemy==i){//死んでいる敵をターゲットにし続けるエラー例外処理
                target_enemy=-1;
              }
            }
          }for(var i=0;i<3;i++){//ターゲットの確定後でも、さらに-1だった場合
            if(enemy_hp[i]>0&&target_enemy==-1){
              target_enemy=i;
            }
          }

          // With no enemy left the phase moves to 7 and next_time restarts.
          if(enemy_count<=0){//敵を倒しきったら敵を倒した後、アイテムのかけら表示処理に移る
          switchcount=7;
          next_time=0;
          }
Debug.Log("target_enemy"+target_enemy);
        }else{
        EnemyLifeGage[target_enemy].fillAmount=hp_check;//最大値hpからダメージ割合を算出
      }
  }
         /// <summary>
         /// Fills stage rewards and character stats from comma strings, sets the player's HP gauge,
         /// resets board state when switchcount is 15, and then returns switchcount to 1.
         /// </summary>
         public void stage_chenge() {
         int debug_index=0;
         // debug_index is fixed at 0, so only the else branch runs.
         if(debug_index>0){
   stage_name="北海道";
   stage_nunber="1";
   string debug_stage="1";
   string[] stage_split=debug_stage.Split('%');
   stage_data=stage_split[0];
   enemy_data=stage_split[1];
   chara_data=stage_split[2];
   getEnemyflag=true;
         }else{
      Debug.Log("d");
      stage_data="3,1,200,100,1,1,10,22";
      enemy_data="スライム,1000,110,31,2,1,1,1,1,1,";
      // Each '@'-separated record is name,hp,atk,def,type. The trailing '@' leaves an empty fifth
      // record, and the loop below reads only the first four.
      chara_data="キャラ１,29,31,27,3,@キャラ２,27,29,31,2,@キャラ３,31,27,29,3,@キャラ４,29,29,29,3,@";
		}
      // stage_data fields by position: 1 is the round count, 2 the experience, 3 the gold, and 6
      // the mana reward.
      string[] data=stage_data.Split(',');
      empirical_value=float.Parse(data[2]);//獲得経験値上昇
	  getGold = float.Parse (data [3]);//獲得お金
      getMana = float.Parse (data [6]);//獲得英雄BP
      stage_enemy_num=int.Parse(data[1]);//ステージの進行らウンド数

      stage_enemy_num=1;//test

      int[] p_type_num= new int[4];//プレイヤーのタイプ　１風、２火、３地水は初期値
      string[] data_box=chara_data.Split('@');
      player_max_hp=0;//キャラ総数ｘhpを更新
      for(var i=0;i<4;i++){//キャラクター数ぶん設定する。キャラ数４が初期値
        // Example: "キャラ１,29,31,27,3" gives hp 29, atk 31, def 27 and type 3.
        string[] data_box_in=data_box[i].Split(',');
        players_hp[i]=float.Parse(data_box_in[1]);
        player_atk[i]=float.Parse(data_box_in[2]);
        player_def[i]=float.Parse(data_box_in[3]);
        p_type_num[i]=int.Parse(data_box_in[4]);
        // With the sample data, player_max_hp is 29 + 27 + 31 + 29 = 116.
        player_max_hp+=players_hp[i];
      }
      // HP carries over between stages unless it is 0, in which case it starts full.
      if(player_hp==0){//スタック数が0時（新規挑戦/クリア後）の体力設定
      player_hp=player_max_hp;
      }
      player_data_text[1].text=string.Empty+player_hp+"/"+player_max_hp;
      // Fill ratio example: 58 of 116 gives 0.5.
      float hp=player_hp/player_max_hp;
      PlayerLifeGage.fillAmount=hp;//開始時のプレイヤー操作体力値を設定
      // Board and stock fields are cleared only when arriving from state 15.
      if(switchcount==15){
        stock_panel_select=0;//ストック時パネル２つ目を空に
        one_more_out=false;
        one_more_chance=false;
        one_more_count=0;//一度きりのオマケ計算にもどす
        one_more_time_num=0;//一度きりのオマケ減少をもどす
        one_more_backtime=0;
        one_more_max_time=3000;
        for(var i=0;i<MAIN_PANEL;i++){//消しのデータは0にもどす
        del_comboNum[i]=0;
        del_comboCheck[i]=0;
        del_moveCount[i]=0;
        del_gravity[i]=0;
      }
       // Five stock slots of ten entries each are set back to 0 and false.
       for(var i=0;i<5;i++){//ストックデータはすべて0：false(nullではない)にもどす
       gravity_stock[i]=0;//ストック時の重力リセットポイント
       for(var j=0;j<10;j++){
         stock_plus_check[i,j]=false;//フェーズ失敗時はストックパネルは放棄するので取り消さない
         stockpanel_data[i,j]=0;
       }
     }
       panel_count=0;//連鎖数カウント初期化
       stock_check=0;//ストック時の確認を削除、スイッチ預かりも0にもどす
       movecheck=false;//再度選択できるように設定
       setball=0;//毎フレームでの玉の動き確認用
       next_time=0;//一応次フレに渡す用の値を初期値に戻す（使うことがないようにしたい）
       damage=0;//通常時のダメージ計算
       gravity=0;//移動方向０をリセット
       shot_time=0;//ボールをはじめとした移動オブジェクトの移動時間数を削除、設定時間も削除
       skill_e_time=0;//スキルの発動できる猶予時間をリセット
       del_counts=0;//スキルが消した数もリセット
       skill_e_count=0;//スキルパネルのエフェクトの到達回数を戻す
       one_more.text=string.Empty;
      }
         result_progress=0;//お知らせムーブのデータ判定を0に(リザルトの終了はswichcount番で判別しているため回避行為)
         // Switching to 1 hands control back to map output; result_progress is zeroed before this.
         switchcount=1;//マップ出力に戻す//スイッチを設定
         now_stage=0;
         }//リザルトボタン処理
         /// <summary>
         /// Only setNum 1 has a case: it shows and plays fa_effect at (w × 0.5, h × 0.1). Other
         /// values do nothing.
         /// </summary>
         private void effectCreation(int setNum){
          switch(setNum){
          case 1:
          fa_effect.gameObject.SetActive(true);//行を表示しエフェクトを表示//フェイ演出表示用のメソッド(createではない）
          fa_effect.Play();
          fa_effect.transform.localPosition=new Vector3(w*0.5f,h*0.1f,0);
          break;
        }
        }
        /// <summary>
        /// Called once per frame for setNum 1. It moves the effect left by 6.5; once x passes -1.2w
        /// it stops the effect and raises skill_e_count, which moves skill_setup to its next step.
        /// </summary>
        private void effectMoveSituation(int setNum){
          switch(setNum){
            case 1:
            fa_effect.transform.localPosition-=new Vector3(6.5f,0);
            if(fa_effect.transform.localPosition.x<-(w*1.2f)){//画面外に出たら終了
              fa_effect.gameObject.SetActive(false);//行を表示し処理を停止
              fa_effect.Stop();
              skill_e_count+=1;
            }
            break;
          }
        }
         /// <summary>
         /// Called per frame with the active skill number. skill_e_count is the step and
         /// skill_e_time the clock. Skills 5 and 6 stop by pushing skill_e_time to 1000000, which
         /// fails their guard; skills 1 and 2 end by setting switchcount to 11.
         /// </summary>
         private void skill_setup(int skill_num){
   if(skill_num==5&&skill_e_time<1000000){//横十字スキル
   // Each entry is "time,count,x@y…". Example: "5,1,1@6" deletes one panel, (1,6), when
   // skill_e_time is 5. All 21 entries carry one panel.
   string[] plus_intarval={"5,1,1@6","10,1,2@6","15,1,3@6","20,1,4@6","25,1,5@6","30,1,6@6","35,1,7@6","40,1,1@4","45,1,2@4","50,1,3@4",
                         "65,1,4@4","70,1,5@4","75,1,6@4","80,1,7@4","85,1,1@2","90,1,2@2","95,1,3@2","100,1,4@2","105,1,5@2","110,1,6@2","115,1,7@2",
                         };
                         int panel_time=1;//効果音0.25
                         // Entries are taken in order; an entry fires only on the exact frame
                         // where skill_e_time equals its time, so a skipped value stalls the
                         // sequence.
                         if(skill_e_count<plus_intarval.Length){//目的の消すパネル(plusテキスト配列)の数までループする
                         string[] plus_system=plus_intarval[skill_e_count].Split(',');
                         int plus_time=int.Parse(plus_system[0]);
                         int plus_loopNum=int.Parse(plus_system[1]);
                       if(plus_time==skill_e_time){
                         for(var i=0;i<plus_loopNum;i++){
                               // Panel pairs start at field 2, so the i-th pair is at i + 2.
                               string[] plus_system_in=plus_system[i+2].Split('@');// 7 1 
                               int plus_x=int.Parse(plus_system_in[0]);
                               int plus_y=int.Parse(plus_system_in[1]);
                               new_panel_del(plus_x,plus_y);//削除時間をリセットし指定パネルを削除
                               // skill_e_data counts deletions made here; the launch step waits
                               // until del_counts matches it.
                               skill_e_data+=1;//スキルの消した数をカウント
                      }skill_e_count+=1;//消すスキル列を進める
                               }
                               }else if(skill_e_count==plus_intarval.Length&&del_counts==skill_e_data){//列の配列の最終値に到達
                               // Reached after all 21 entries have fired. Every listed panel gets
                               // 35 force and is released from kinematic with a -z push.
                               fall_panel_revival();//過去に飛び出したパネルの復旧
                               del_move_count=1;//飛び出しフラグを起動
                               for(var i=0;i<plus_intarval.Length;i++){//飛び出すパネルフォースをそろえる
                               string[] plus_system=plus_intarval[i].Split(',');
                               int plus_time=int.Parse(plus_system[0]);
                               int plus_loopNum=int.Parse(plus_system[1]);
                               for(var j=0;j<plus_loopNum;j++){
                               string[] plus_system_in=plus_system[j+2].Split('@');
                               int plus_x=int.Parse(plus_system_in[0]);
                               int plus_y=int.Parse(plus_system_in[1]);
                               del_ForcePower[panelToDrawable[plus_x,plus_y]]+=35f;//消すパネルに力（消し粒子移動力）をプラス
                               _instance[panelToDrawable[plus_x,plus_y]].GetComponent<Rigidbody>().isKinematic=false;//重力を設定を変更
                               _instance[panelToDrawable[plus_x,plus_y]].GetComponent<Rigidbody>().AddForce(0,0,-35,ForceMode.Force);//飛び出しを起動
                                  }
                               }effectCreation(panel_time);//こーかおんを再生開始
                               // The next steps move the effect by effectMoveSituation, which
                               // raises skill_e_count itself when the effect leaves the screen.
                               skill_e_count+=1;
                               }else if(skill_e_count==plus_intarval.Length+1){//指定していたパネルが移動したとき（全部）
                               	effectMoveSituation(panel_time);//被る処理は別メソッドで作成
                               }else if(skill_e_count==plus_intarval.Length+2){//必殺技の到達カウントとフォロー効果
                                        // skill_select counts from 1, so the character index is
                                        // one less.
                                        int panel_attack=skill_select-1;//どの技が使われたのか判定ができるように攻撃したキャラクター画像枠をとらえる
                                        // Only a negative result is raised to 1; a result of 0
                                        // stays 0.
                                        damage=player_atk[panel_attack]-enemy_def[target_enemy];
                                        if(damage<0){
                                          damage=1;//最低１ダメージ
                                        }
                                        // Example: atk 31, def 20 gives 11; with panel_count 4 the
                                        // result is 11 × (1 + 2) = 33. This damage is not floored.
                                        float orate=damage*((1)+(0.5f*panel_count));//消したタイミングを戻す@スキル分のパネルはpanel_countに加算する
                                        damage=orate;//反映
                                        enemy_damage[target_enemy]=20;//ターゲット敵にダメージ
                                        // enemy_damage_check applies the hit and may change
                                        // target_enemy.
                                        enemy_damage_check();//ダメージ確認へ飛ぶ
                                        skill_e_count+=1;//３以上になる＝スキル開始から３５カウント目のパーティクル移動まで
                               }else if(skill_e_count>plus_intarval.Length+2){//飛び出しを完了したら戻るまで
                                 Debug.Log("back");
                               // Counts cells still holding force, so the return ends only when
                               // every launched panel has settled.
                               int checknum=0;//すべてのパネルが移動しきったら判断できるように
                              for(var i=1;i<MAIN_MOVE_MAX_X;i++){
                              for(var j=1;j<MAIN_MOVE_MAX_Y;j++){
                              if(del_ForcePower[panelToDrawable[i,j]]>0){
                                checknum+=1;//削除消し距離が残っていれば実行
                            // A moving panel grows by 0.02 per frame up to a scale of 0.82.
                            if(_instance[panelToDrawable[i,j]].transform.localScale.x<0.82f){
                              _instance[panelToDrawable[i,j]].transform.localScale+=new Vector3(0.02f,0.02f,0.02f);
                            }else{
                              _instance[panelToDrawable[i,j]].transform.localScale=new Vector3(0.82f,0.82f,0.82f);
                            }//飛び出しと戻るまで同座標でパネルを縮小
                            // Below z 0.6 the panel is pinned at 0.6, stopped, made kinematic
                            // again and its force cleared, which takes it out of checknum.
                            if(_instance[panelToDrawable[i,j]].transform.localPosition.z<0.6f){//飛び出したパネルのz値が高くなったら実行
                            float backposx=_instance[panelToDrawable[i,j]].transform.localPosition.x;
                            float backposy=_instance[panelToDrawable[i,j]].transform.localPosition.y;
                            _instance[panelToDrawable[i,j]].transform.localPosition=new Vector3(backposx,backposy,0.6f);
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().AddForce(0,0,del_ForcePower[panelToDrawable[i,j]],ForceMode.Force);
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().velocity=Vector3.zero;//横移動を0に
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().isKinematic=true;//戻ったら固定に戻す
                            del_ForcePower[panelToDrawable[i,j]]=0;//戻るのが完了したらフォルダをデフォルトに戻す
                            }else{
                            // At or above z 0.6 the panel gets another -60 push and 60 more stored
                            // force.
                            del_ForcePower[panelToDrawable[i,j]]+=60f;//60フォース足して飛ばす
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().AddForce(0,0,-60,ForceMode.Force);//パネルを飛ばす
                           }//パネル上部に飛ばす
                           }
                                 }
                               }
                               // Once no panel holds force the skill stops, del_counts is cleared
                               // and stock_switch_nunber becomes 12.
                               if(checknum==0){
                                 skill_e_time=1000000;//スキルの演出を停止
                                 del_counts=0;//過去のスキルの判定を出した削除判定をデフォルトに
                                 stock_switch_nunber=12;//とりこぼしを防ぐために重力移動起動番号に
                               }
                               }
   }
   if(skill_num==6&&skill_e_time<1000000){//全部消しスキル
                                    // Three rows (6, 4, 2) of x 1 to 7 give 21 panels; the final 0
                                    // entry is never read, since the index stops at 20.
                                    int[] jintaix2={1,2,3,4,5,6,7,1,2,3,4,5,6,7,1,2,3,4,5,6,7,0};//整理した座標を用意
                               	int[] jintaiy2={6,6,6,6,6,6,6,4,4,4,4,4,4,4,2,2,2,2,2,2,2,0};
                               	int spe_to_tim=0;//差分
                         // Deletion k fires at skill_e_time 1 + 5k: 1, 6, 11, up to 101 for the
                         // 21st.
                         spe_to_tim=1+(5*skill_e_count);//LastCount,次の到達点を6フレ後。次の到達点は一つ目が１。二つ目が２６(1+(5*5))三つ目が呼応(1+(5*6))
                         if(skill_e_count<21){//目的の消すパネル(plusテキスト配列)の数までループする
                       if(spe_to_tim==skill_e_time){//計算値がスキルの残り時間と同じなら
                         new_panel_del(jintaix2[skill_e_count],jintaiy2[skill_e_count]);//スキルを開始
                               skill_e_count+=1;//次のスキル到達点を目指す
                               }
                               }else if(skill_e_count==21&&del_counts==21){//一文字以外すべて消せたら
                               // Starts only when all 21 deletions are done and del_counts agrees.
                               fall_panel_revival();//床パネルを元に戻しておく/stock用パネルは取り消さない
                               del_move_count=1;//飛び出しを感知させる//飛び出すパネルを飛び出させるのには猶予が凄いのでここで飛び出しの合図を出す
                               for(var i=0;i<21;i++){
                               del_ForcePower[panelToDrawable[jintaix2[i],jintaiy2[i]]]+=35f;//消すパネルに力（消し粒子移動力）をプラス
                               _instance[panelToDrawable[jintaix2[i],jintaiy2[i]]].GetComponent<Rigidbody>().isKinematic=false;//重力を設定を変更
                               _instance[panelToDrawable[jintaix2[i],jintaiy2[i]]].GetComponent<Rigidbody>().AddForce(0,0,-35,ForceMode.Force);//飛び出しを起動
                               }
                               // Same effect start as effectCreation(1), written here directly.
                               fa_effect.gameObject.SetActive(true);//行を表示しエフェクトを表示//フェイ演出表示用のメソッド(createではない）
                               fa_effect.Play();
                               fa_effect.transform.localPosition=new Vector3(w*0.5f,h*0.1f,0);
                               skill_e_count+=1;
                               }else if(skill_e_count==22){//飛び出しが始まったら
                                 // Same move and stop as effectMoveSituation(1); step 23 follows
                                 // once the effect leaves the screen.
                                 fa_effect.transform.localPosition-=new Vector3(6.5f,0);
                               	if(fa_effect.transform.localPosition.x<-(w*1.2f)){
                               	fa_effect.gameObject.SetActive(false);//行を表示し処理を停止
                               	fa_effect.Stop();
                               	skill_e_count+=1;

                               	}
                               }else if(skill_e_count==23){//必殺技の到達カウントとフォロー効果
                                        // Same damage rule as skill 5: attack minus defence,
                                        // raised to 1 only when negative, times 1 + 0.5 ×
                                        // panel_count.
                                        int panel_attack=skill_select-1;//どの技が使われたのか判定ができるように攻撃したキャラクター画像枠をとらえる
                                        damage=player_atk[panel_attack]-enemy_def[target_enemy];
                                        if(damage<0){
                                          damage=1;//最低１ダメージ
                                        }
                                        float orate=damage*((1)+(0.5f*panel_count));//消したタイミングを戻す@スキル分のパネルはpanel_countに加算する
                                        damage=orate;//反映
                                        enemy_damage[target_enemy]=20;//ターゲット敵にダメージ
                                        enemy_damage_check();//ダメージ確認へ飛ぶ
                                        skill_e_count+=1;//３以上になる＝スキル開始から３５カウント目のパーティクル移動まで
                               }else if(skill_e_count>23){//飛び出しを完了したら戻るまで
                               int checknum=0;//すべてのパネルが移動しきったら判断できるように
                              // Same return loop as skill 5, with 60-force pushes.
                              for(var i=1;i<MAIN_MOVE_MAX_X;i++){
                              for(var j=1;j<MAIN_MOVE_MAX_Y;j++){
                              if(del_ForcePower[panelToDrawable[i,j]]>0){
                                checknum+=1;//削除消し距離が残っていれば実行
                            if(_instance[panelToDrawable[i,j]].transform.localScale.x<0.82f){
                              _instance[panelToDrawable[i,j]].transform.localScale+=new Vector3(0.02f,0.02f,0.02f);
                            }else{
                              _instance[panelToDrawable[i,j]].transform.localScale=new Vector3(0.82f,0.82f,0.82f);
                            }//飛び出しと戻るまで同座標でパネルを縮小
                            if(_instance[panelToDrawable[i,j]].transform.localPosition.z<0.6f){//飛び出したパネルのz値が高くなったら実行
                            float backposx=_instance[panelToDrawable[i,j]].transform.localPosition.x;
                            float backposy=_instance[panelToDrawable[i,j]].transform.localPosition.y;
                            _instance[panelToDrawable[i,j]].transform.localPosition=new Vector3(backposx,backposy,0.6f);
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().AddForce(0,0,del_ForcePower[panelToDrawable[i,j]],ForceMode.Force);
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().velocity=Vector3.zero;//横移動を0に
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().isKinematic=true;//戻ったら固定に戻す
                            del_ForcePower[panelToDrawable[i,j]]=0;//戻るのが完了したらフォルダをデフォルトに戻す
                            }else{
                            del_ForcePower[panelToDrawable[i,j]]+=60f;//60フォース足して飛ばす
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().AddForce(0,0,-60,ForceMode.Force);//パネルを飛ばす
                           }//パネル上部に飛ばす
                           }
                                 }
                               }
                               // Stops this skill the same way as skill 5.
                               if(checknum==0){
                                 skill_e_time=1000000;//スキルの演出を停止
                                 del_counts=0;//過去のスキルの判定を出した削除判定をデフォルトに
                                 stock_switch_nunber=12;//とりこぼしを防ぐために重力移動起動番号に
                               }
                               }
   }
   // This skill has no skill_e_time guard; it ends by setting switchcount to 11.
   if(skill_num==1){//ダイヤ型パーティクルスキル
                       	// Step k runs at skill_e_time paty[k]. mods picks the first argument for
                       	// new_panel_del (1 gives 4; 2 gives 3 and 5; 3 gives 2 and 6; 4 gives 1
                       	// and 7), and patx gives the second.
                       	int[] patx={1,2,3,4,5,6,6,5,4,3,2,1,1,2,3,4,5,6,6,5,4,3,2,1};
                       	int[] paty={0,10,20,30,40,50,60,70,80,90,100,110,120,130,140,150,160,170,180,190,200,210,220,230};
                       	int[] mods={1,1,1,1,1,1,2,2 ,2 ,2 ,2,2 ,3 ,3 ,3 ,3 ,3 ,3 ,4,4 ,4 ,4 ,4 ,4};
                               	// Six steps per mods value with 1, 2, 2 and 2 panels give 6 + 12 +
                               	// 12 + 12 = 42 deletions, the count checked below.
                               	if(skill_e_count<24){
                               	if(paty[skill_e_count]==skill_e_time){
                               	if(mods[skill_e_count]==1){
                               	new_panel_del(4,patx[skill_e_count]);//指定箇所のパネルを削除
                               	}
                               	if(mods[skill_e_count]==2){
                               	new_panel_del(3,patx[skill_e_count]);//指定箇所のパネルを削除
                               	new_panel_del(5,patx[skill_e_count]);//指定箇所のパネルを削除
                               }
                               if(mods[skill_e_count]==3){
                               	new_panel_del(2,patx[skill_e_count]);//指定箇所のパネルを削除
                               	new_panel_del(6,patx[skill_e_count]);//指定箇所のパネルを削除
                               }                               
                               if(mods[skill_e_count]==4){
                               	new_panel_del(1,patx[skill_e_count]);//指定箇所のパネルを削除
                               	new_panel_del(7,patx[skill_e_count]);//指定箇所のパネルを削除
                               }
                               skill_e_count+=1;}//一つ一つ確認しているから一つ進むのもこの中
                               }
                               // This check is not chained to the block above, so it can run on
                               // the same call as the last deletion once del_counts reaches 42.
                               if(skill_e_count==24&&del_counts==42){//最終パネルを削除完了
                               swipe_chain();//ここで連鎖数をリセットしアイテムのかけらを出せなくする
                               del_move_count=1;//飛び出しを感知させる//飛び出すパネルを飛び出させるのには猶予が凄いのでここで飛び出しの合図を出す
                               // Every cell from 1 to MAX_X-1 and 1 to MAX_Y-1 is launched, not
                               // only the deleted ones.
                               for(var i=1;i<MAX_X;i++){
                               for(var j=1;j<MAX_Y;j++){
                               del_ForcePower[panelToDrawable[i,j]]+=35f;//消すパネルに力（消し粒子移動力）をプラス
                               _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().isKinematic=false;//重力を設定を変更
                               _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().AddForce(0,0,-35,ForceMode.Force);//飛び出しを起動
                               }
                               }
                               skill_e_count+=1;//パネルが出現していき６４ｘ＜５＞＝３２０(5秒経過）＝最後に出す（420まで行って元に戻るまで
                               }else if(skill_e_count>24){//飛び出しを完了したら戻るまで
                               // Same return loop as skill 5, but each push adds 35 force instead
                               // of 60.
                               int checknum=0;//すべてのパネルが移動しきったら判断できるように
                              for(var i=1;i<MAIN_MOVE_MAX_X;i++){
                              for(var j=1;j<MAIN_MOVE_MAX_Y;j++){
                              if(del_ForcePower[panelToDrawable[i,j]]>0){
                                checknum+=1;//削除消し距離が残っていれば実行
                            if(_instance[panelToDrawable[i,j]].transform.localScale.x<0.82f){
                              _instance[panelToDrawable[i,j]].transform.localScale+=new Vector3(0.02f,0.02f,0.02f);
                            }else{
                              _instance[panelToDrawable[i,j]].transform.localScale=new Vector3(0.82f,0.82f,0.82f);
                            }
                            if(_instance[panelToDrawable[i,j]].transform.localPosition.z<0.6f){//飛び出したパネルのz値が高くなったら実行
                            float backposx=_instance[panelToDrawable[i,j]].transform.localPosition.x;
                            float backposy=_instance[panelToDrawable[i,j]].transform.localPosition.y;
                            _instance[panelToDrawable[i,j]].transform.localPosition=new Vector3(backposx,backposy,0.6f);
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().AddForce(0,0,del_ForcePower[panelToDrawable[i,j]],ForceMode.Force);
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().velocity=Vector3.zero;//横移動を0に
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().isKinematic=true;//戻ったら固定に戻す
                            del_ForcePower[panelToDrawable[i,j]]=0;//戻るのが完了したらフォルダをデフォルトに戻す
                            }else{
                            // Keeps pushing with 35 force until the panel drops below z 0.6.
                            del_ForcePower[panelToDrawable[i,j]]+=35f;//35フォース足して飛ばす
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().AddForce(0,0,-35,ForceMode.Force);//パネルを飛ばす
                           }//パネル上部に飛ばす
                           }
                                 }
                               }
                               // Once all panels have settled, the phase moves to 11.
                               if(checknum==0){
                                 switchcount=11;
                               }
                               }
   }
   // Times are 0, 10, 20, 30 and 40. Step 0 deletes nothing but still advances. Steps 1 to 4 clear
   // rows 1 to 6 under the first arguments 4, then 3 and 5, then 2 and 6, then 1 and 7, for 6 + 12
   // + 12 + 12 = 42 deletions.
   if(skill_num==2){//ダイヤ型パーティクルスキル
                       	int[] patx={0,10,20,30,40,50,60,70,80,90,100,110,120,130,140,150,160,170,180,190,200,210,220,230};
                       	int[] paty={0,1,2,3,4,5,6,7};
                               	// Only the first five entries of each array are read.
                               	if(skill_e_count<5){
                               	if(patx[skill_e_count]==skill_e_time){
                               	if(paty[skill_e_count]==1){
                               	for(var i=1;i<7;i++){
                               	new_panel_del(4,i);//指定箇所のパネルを削除
                               	}}
                               	if(paty[skill_e_count]==2){
                               	for(var i=1;i<7;i++){
                               	new_panel_del(5,i);//指定箇所のパネルを削除
                               	new_panel_del(3,i);//指定箇所のパネルを削除
                               }
                               }
                               if(paty[skill_e_count]==3){
                               	for(var i=1;i<7;i++){
                               	new_panel_del(6,i);//指定箇所のパネルを削除
                               	new_panel_del(2,i);//指定箇所のパネルを削除
                               	}
                               }
                               if(paty[skill_e_count]==4){
                               	for(var i=1;i<7;i++){
                               	new_panel_del(7,i);//指定箇所のパネルを削除
                               	new_panel_del(1,i);//指定箇所のパネルを削除
                               }
                               }
                               skill_e_count+=1;}
                               }
                               // As in skill 1, this check can run on the same call as the last
                               // step once del_counts reaches 42.
                               if(skill_e_count==5&&del_counts==42){//最終パネルを削除完了
                               swipe_chain();//ここで連鎖数をリセットしアイテムのかけらを出せなくする
                               for(var i=1;i<MAX_X;i++){
                               for(var j=1;j<MAX_Y;j++){
                               del_ForcePower[panelToDrawable[i,j]]+=35f;//消すパネルに力（消し粒子移動力）をプラス
                               _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().isKinematic=false;//重力を設定を変更
                               _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().AddForce(0,0,-35,ForceMode.Force);//飛び出しを起動
                               }
                               }
                               // Here del_move_count is set after the launch loop, not before as
                               // in the other skills.
                               del_move_count=1;//飛び出しを感知させる//飛び出すパネルを飛び出させるのには猶予が凄いのでここで飛び出しの合図を出す
                               skill_e_count+=1;
                               }else if(skill_e_count>5){//飛び出しを完了したら戻るまで
                               // Same return loop with 35-force pushes as skill 1.
                               int checknum=0;//すべてのパネルが移動しきったら判断できるように
                              for(var i=1;i<MAIN_MOVE_MAX_X;i++){
                              for(var j=1;j<MAIN_MOVE_MAX_Y;j++){
                              if(del_ForcePower[panelToDrawable[i,j]]>0){
                                checknum+=1;//削除消し距離が残っていれば実行
                            if(_instance[panelToDrawable[i,j]].transform.localScale.x<0.82f){
                              _instance[panelToDrawable[i,j]].transform.localScale+=new Vector3(0.02f,0.02f,0.02f);
                            }else{
                              _instance[panelToDrawable[i,j]].transform.localScale=new Vector3(0.82f,0.82f,0.82f);
                            }
                            if(_instance[panelToDrawable[i,j]].transform.localPosition.z<0.6f){//飛び出したパネルのz値が高くなったら実行
                            float backposx=_instance[panelToDrawable[i,j]].transform.localPosition.x;
                            float backposy=_instance[panelToDrawable[i,j]].transform.localPosition.y;
                            _instance[panelToDrawable[i,j]].transform.localPosition=new Vector3(backposx,backposy,0.6f);
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().AddForce(0,0,del_ForcePower[panelToDrawable[i,j]],ForceMode.Force);
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().velocity=Vector3.zero;//横移動を0に
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().isKinematic=true;//戻ったら固定に戻す
                            del_ForcePower[panelToDrawable[i,j]]=0;//戻るのが完了したらフォルダをデフォルトに戻す
                            }else{
                            del_ForcePower[panelToDrawable[i,j]]+=35f;//35フォース足して飛ばす
                            _instance[panelToDrawable[i,j]].GetComponent<Rigidbody>().AddForce(0,0,-35,ForceMode.Force);//パネルを飛ばす
                           }//パネル上部に飛ばす
                           }
                                 }
                               }
                               // Once all panels have settled, the phase moves to 11.
                               if(checknum==0){
                                 switchcount=11;
                               }
                               }
   }
   
         }
             
}
