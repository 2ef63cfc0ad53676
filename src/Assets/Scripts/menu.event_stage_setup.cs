/*
 * Fills the stage-select popup for an event stage. It takes the player's character from the comma
 * and '&' separated database strings and shows their level, experience gauge, skill colour and
 * item slots. It also shows the stage number, the clear targets and the round read from
 * event_set_stage_data. It reads only fields already on the class and writes its results to child
 * objects found by name and to puzzle_main's static event fields. No Find result is null-checked,
 * and int.Parse on a short or malformed record throws partway through, leaving the popup half set
 * up.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class menu : MonoBehaviour {

    void event_stage_setup(){

        stage_select_move = 1;

        stage_select_menu.SetActive(true);
        // The menu is activated at zero scale, so it renders nothing until something else scales
        // it up.
        stage_select_menu.transform.localScale = new Vector3(0,0,0);
        rankup_menu_open = false;
        GameObject back_img = stage_select_menu.transform.Find("button").gameObject;
        // Sprites are loaded by name from assetBundleNewMenu, so the start button and the gauge
        // frame below depend on that bundle already being loaded.
        stage_start.GetComponent<Image>().sprite = this.GetSpriteFromAssetBundle(assetBundleNewMenu,"new_event_13","png");
        GameObject stage_name = stage_clear.transform.Find("stage_name").gameObject;

        stage_name.SetActive(true);

        // puzzle_main receives the event id and types here, and the event stage id further down.
        puzzle_main.event_stages = event_id_num;
        puzzle_main.event_types = back_event_types;
        event_getcheck = event_id_num;

        GameObject num_clear_text = stage_clear.transform.Find("Image").gameObject;
        num_clear_text.SetActive(true);
        stage_text.SetActive(false);

        int DNum = start.Digit(stage_clear_number);

        int Num = stage_clear_number;

        int[] DA = new int[ 12 ];

        // Splits a number into decimal digits with the least significant first: 345 gives DA =
        // [5,4,3]. DNum from start.Digit sets how many slots are filled, and DA holds at most 12.
        for(int tmp=0; tmp<DNum; tmp++){
            DA[tmp] = Num%10;
            Num = Num/10;
        }

        float realH = w/h;
        float stage_pos_space = wpos*0.28f;
        float realW = stage_pos_space/316f*102f;
        float realW2 = 0f;
        // Base unit for digit spacing: 28% of wpos scaled by 82/334. With wpos 1000,
        // stage_pos_space is 280 and realW3 is about 68.7.
        float realW3 = stage_pos_space/334f*82f;

        // In the '&' separated character record, field 1 is the display name and field 2 the
        // attribute (1–5). Fields 4, 5, 6, 12 and 13 are skill strings picked by level below.
        string[] database_chara = oll_chara_database [player_chara_id].Split ('&');
        GameObject chara_gegi =  stage_select_menu.transform.Find("chara_gegi").gameObject;
        GameObject chara_name =  chara_gegi.transform.Find("chara_name").gameObject;
        chara_name.GetComponent<Text>().text = database_chara[1];

        string[] stage_database_data;
        // Comma-separated stage record. Field 0 is the stage id and field 2 the displayed stage
        // number. Fields 4/6/8 are target types with "id@count" in 5/7/9, and field 10 is the
        // round.
        stage_database_data = event_set_stage_data.Split(","[0]);

        puzzle_main.event_stageid = int.Parse(stage_database_data[0]);

        puzzle_main.rankup_stages=0;

        rankup_flag = false;
        setup_data = string.Empty;

        // Finds the status record whose first field equals player_chara_id; if several match, the
        // last one wins. If none matches, setup_data stays empty, the split below yields one
        // element, and split_data[3] throws IndexOutOfRangeException.
        for(int tmp=0; tmp<chara_data_count; tmp++){
            if(chara_database_status[tmp] != string.Empty ){
                string[] split_data1 = chara_database_status[tmp].Split (',');

                int database_id = int.Parse(split_data1[0]);

                if(database_id == player_chara_id){
                    setup_data = chara_database_status[tmp];
                }
            }
        }

        //タマゴキャラライフ
        if(event_player_life>2){
            // Lives only switch icons on, never off: a life of 3 or more shows all three, 2 shows
            // life_2 and life_3, and 0 shows none.
            event_life_1.SetActive(true);
        }
        if(event_player_life>1){
            event_life_2.SetActive(true);
        }
        if(event_player_life>0){
            event_life_3.SetActive(true);
        }

        string[] split_data = setup_data.Split (',');

        // Status fields used here: 1 is database_charaRN, 2 is chara_requirement, 3 is the level,
        // 4 is the current experience, and 6 is parsed both as rankup_stages_check and as
        // chara_move_buy.
        int empirical_lv = int.Parse (split_data[3]);
        float emprical_now = float.Parse (split_data[4]);

        int rankup_stages_check = int.Parse (split_data[6]);

        GameObject empirical_num = stage_select_menu.transform.Find("emprical_num").gameObject;

        float numv = 0;

        // Each emprical_value row is "level,span,threshold". For the matching level, the gauge
        // fraction is (span - (threshold - now)) / span. With span 100, threshold 500 and now 450,
        // that is (100 - 50) / 100 = 0.5. If no row matches, numv stays 0.
        for(int tmp=0; tmp<emprical_value_count; tmp++ ){

            string[] emprical_split = emprical_value[tmp].Split(","[0]);

            if(int.Parse(emprical_split[0])==empirical_lv){

                float numvv = float.Parse(emprical_split[1]) - (float.Parse(emprical_split[2]) - emprical_now);
                numv = numvv / float.Parse(emprical_split[1]);
            }
        }

        GameObject gage_main = chara_gegi.transform.Find("gage_main").gameObject;

        // Level 200 forces a full gauge. Levels 100–199 keep the computed fraction but use the max
        // sprite, and lower levels use the normal sprite.
        if(empirical_lv==200){
            gage_main.GetComponent<Image>().fillAmount = 1f;
            gage_main.GetComponent<Image>().sprite = empirical_gagi_max_img;
        }else if(empirical_lv>=100){
            gage_main.GetComponent<Image>().fillAmount = numv;
            gage_main.GetComponent<Image>().sprite = empirical_gagi_max_img;
        }else{
            gage_main.GetComponent<Image>().fillAmount = numv;
            gage_main.GetComponent<Image>().sprite = empirical_gagi_img;
        }

        GameObject chara_card_img = chara_gegi.transform.Find("Image").gameObject;

        int chara_move_buy=int.Parse(split_data[6]);

        // The card frame is chosen from chara_move_buy first and the level second. Level ≥100 with
        // a positive value gives frame 03, a positive value alone gives 02, and anything else
        // gives 01.
        if(empirical_lv>=100 && chara_move_buy>0){
            chara_card_img.GetComponent<Image>().sprite = name_waku_03;
        }else if(chara_move_buy>0){
            chara_card_img.GetComponent<Image>().sprite = name_waku_02;
        }else{
            chara_card_img.GetComponent<Image>().sprite = name_waku_01;
        }

        DNum = start.Digit(empirical_lv);

        Num = empirical_lv;

        DA = new int[ 12 ];

        for(int tmp=0; tmp<DNum; tmp++){
            DA[tmp] = Num%10;
            Num = Num/10;
        }

        // Start offset that centres the level digits, with one digit step = realW3/94*78*0.7.
        // Three digits start one step left of centre, two digits half a step left, and one digit
        // at centre.
        if(DNum==3){
            realW2 = -(realW3/94f*78f*0.7f);
        }else if(DNum==2){
            realW2 = -(realW3/94f*78f*0.7f/2f);
        }else{
            realW2 = 0f;
        }

        // Walks slots num_3 down to num_1, so the most significant digit is placed first and each
        // shown digit moves one step right. For level 45 (DA = [5,4]), num_3 is hidden, num_2
        // shows 4 at -step/2, and num_1 shows 5 at +step/2.
        for(int DA_count=2; DA_count>-1; DA_count--){
            int DA_count2 = DA_count+1;

            GameObject num_text = empirical_num.transform.Find("num_"+DA_count2).gameObject;
            if(DNum>DA_count){
                num_text.transform.localPosition = new Vector3( realW2,-(realW3*0.15f),0f);
                num_text.GetComponent<Image>().sprite =num_images_s[DA[DA_count]];
                num_text.SetActive(true);
                realW2 = realW2+(realW3/94f*78f*0.7f);
            }else{
                num_text.SetActive(false);
            }
        }

        database_charaRN = int.Parse(split_data[1]);
        chara_requirement = int.Parse(split_data[2]);

        GameObject gia_data = stage_select_menu.transform.Find("gia_data").gameObject;
        GameObject gia = gia_data.transform.Find("gia").gameObject;
        gia.GetComponent<Image>().sprite = this.GetSpriteFromAssetBundle(assetBundleNewMenu,"new_event_12","png");
        gia.transform.localPosition = new Vector3(wpos*0.08f,0f,0f);
        GameObject meter = gia_data.transform.Find("meter").gameObject;
        GameObject skill_gia_img = gia_data.transform.Find("icon").gameObject;


        // The 0.477 factors cancel to requirement / RN * 0.477, which is offset by 0.187 on the
        // meter. Requirement 5 and RN 10 give 0.2385, so the fill is 0.4255. The division is in
        // float, so an RN of 0 gives a non-finite value rather than an exception.
        skill_gage_num = chara_requirement*0.477f/(database_charaRN*0.477f)*0.477f;

        meter.GetComponent<Image>().fillAmount = 0.187f+skill_gage_num;

        // Meter and attribute icon are given sprites but left hidden here.
        meter.SetActive(false);
        skill_gia_img.SetActive(false);

        // Attributes 1–5 pick matching icon and meter sprites. Any other value leaves whatever
        // sprites the objects already had.
        if(int.Parse(database_chara[2])==1){
            skill_gia_img.GetComponent<Image>().sprite = attribute_image1;
            meter.GetComponent<Image>().sprite = skill_gagi_img_1;
        }
        if(int.Parse(database_chara[2])==2){
            skill_gia_img.GetComponent<Image>().sprite = attribute_image2;
            meter.GetComponent<Image>().sprite = skill_gagi_img_2;
        }
        if(int.Parse(database_chara[2])==3){
            skill_gia_img.GetComponent<Image>().sprite = attribute_image3;
            meter.GetComponent<Image>().sprite = skill_gagi_img_3;
        }
        if(int.Parse(database_chara[2])==4){
            skill_gia_img.GetComponent<Image>().sprite = attribute_image4;
            meter.GetComponent<Image>().sprite = skill_gagi_img_4;
        }
        if(int.Parse(database_chara[2])==5){
            skill_gia_img.GetComponent<Image>().sprite = attribute_image5;
            meter.GetComponent<Image>().sprite = skill_gagi_img_5;
        }

        string chara_data_skill="";
        int chara_data_num=0;

        if(empirical_lv>=100){
            chara_data_skill = database_chara[6];
            chara_data_num = 2;
        } else if(empirical_lv>=50){
            chara_data_skill = database_chara[5];
            chara_data_num = 1;
        } else {
            chara_data_skill = database_chara[4];
            chara_data_num = 0;
        }

        // Picks the skill string by level tier: ≥100 uses field 13 with tier 2, ≥75 uses 12, ≥50
        // uses 6, and ≥25 uses 5, each with tier 1. Below 25 it uses field 4, and chara_data_num
        // keeps the 0 set above.
        if(empirical_lv>=100){
            chara_data_skill = database_chara[13];
            chara_data_num = 2;
        }else if(empirical_lv>=75){
            chara_data_skill = database_chara[12];
            chara_data_num = 1;
        } else if(empirical_lv>=50){
            chara_data_skill = database_chara[6];
            chara_data_num = 1;
        } else if(empirical_lv>=25){
            chara_data_skill = database_chara[5];
            chara_data_num = 1;
        } else {
            chara_data_skill = database_chara[4];
        }

        int skill_color=0;

        // A skill string containing '@' has two comma-separated parts, and the type is field 1 of
        // each. Type 2 paired with a second type 3, or 3 paired with 2, becomes colour 3 (gold).
        // Without '@', the raw type is kept for values not remapped below, while in the '@' form
        // such values leave the colour at 0.
        if(0 <= chara_data_skill.IndexOf("@")){

            string[] skill_kai_split = chara_data_skill.Split('@');

            string[] skill_split = skill_kai_split[0].Split (',');

            if(int.Parse(skill_split[1])==1){
                skill_color=4;//紫
            }
            if(int.Parse(skill_split[1])==2){
                skill_color=1;//赤
                string[] skill_split2 = skill_kai_split[1].Split (',');
                if(int.Parse(skill_split2[1])==3){
                    skill_color=3;//金
                }
            }
            if(int.Parse(skill_split[1])==3){
                skill_color=2;//青
                string[] skill_split2 = skill_kai_split[1].Split (',');
                if(int.Parse(skill_split2[1])==2){
                    skill_color=3;//金
                }
            }
            if(int.Parse(skill_split[1])==5){
                skill_color=5;//緑
            }
            if(int.Parse(skill_split[1])==6){
                skill_color=6;//オレンジ
            }
        }else{
            string[] skill_split = chara_data_skill.Split (',');
            skill_color = int.Parse(skill_split[1]);
            if(int.Parse(skill_split[1])==1){
                skill_color=4;//紫
            }
            if(int.Parse(skill_split[1])==2){
                skill_color=1;//赤
            }
            if(int.Parse(skill_split[1])==3){
                skill_color=2;//青
            }
            if(int.Parse(skill_split[1])==5){
                skill_color=5;//緑
            }
            if(int.Parse(skill_split[1])==6){
                skill_color=6;//オレンジ
            }
        }

        GameObject skill_icon = gia_data.transform.Find("skill_icon").gameObject;

        // Colour 0 leaves the icon sprite unchanged. Otherwise skill_icons holds three tier
        // sprites per colour: gold (3) at tier 2 gives index (3-1)*3+2 = 8.
        if(skill_color>0){

            int skill_icon_cou = ((skill_color-1)*3)+chara_data_num;
            skill_icon.GetComponent<Image>().sprite = skill_icons[skill_icon_cou];
        }

        skill_icon.SetActive(false);

        GameObject item_setting = stage_select_menu.transform.Find("item_set").gameObject;
        GameObject item_box = stage_select_menu.transform.Find("item_box").gameObject;
        GameObject item_box_img = item_box.transform.Find("item_set6").gameObject;

        // Slot 1 always copies item_set6's sprite. Slot 2 opens at level 30 and slot 3 at level
        // 50, each only while its item_slot_open flag is false; otherwise the slot shows
        // item_slot_not and its box is hidden.
        GameObject item1_icon = item_setting.transform.Find("items_1").gameObject;
        item1_icon.GetComponent<Image>().sprite = item_box_img.GetComponent<Image>().sprite;
        GameObject item2_icon = item_setting.transform.Find("items_2").gameObject;
        if(empirical_lv>=30 && !item_slot_open1){
            item2_icon.GetComponent<Image>().sprite = item_box_img.GetComponent<Image>().sprite;
            item2_box.SetActive(true);
        }else{
            item2_icon.GetComponent<Image>().sprite = item_slot_not;
            item2_box.SetActive(false);
        }

        GameObject item3_icon = item_setting.transform.Find("items_3").gameObject;
        if(empirical_lv>=50 && !item_slot_open2){
            item3_icon.GetComponent<Image>().sprite = item_box_img.GetComponent<Image>().sprite;
            item3_box.SetActive(true);
        }else{
            item3_icon.GetComponent<Image>().sprite = item_slot_not;
            item3_box.SetActive(false);
        }

        // Marks item_set1..item_set5 as selected where item_setcheck is positive. It only switches
        // markers on, so earlier selections are not cleared here.
        for(int count=1; count<6; count++){
            if(item_setcheck[count]>0){
                item_box = stage_select_menu.transform.Find("item_box").gameObject;
                item_box_img = item_box.transform.Find("item_set"+count).gameObject;

                GameObject item_check = item_box_img.transform.Find("select_c").gameObject;
                item_check.SetActive(true);
            }
        }

        int image_count1=0;
        int[] image_dir=new int[3];

        int image_count2=0;
        int[] image_dir2=new int[3];

        // Counts the non-empty positive target types in fields 4, 6 and 8. Type 1 is recorded in
        // image_dir and other types in image_dir2, both at the running image_count position. For
        // example, "1", "3", "" gives image_dir[0]=1, image_dir2[1]=1 and image_count 2.
        int image_count=0;
        if(stage_database_data[4]!=string.Empty){
            if(int.Parse(stage_database_data[4])>0){
                if(int.Parse(stage_database_data[4])==1){
                    image_count1=image_count1+1;
                    image_dir[image_count]=image_count1;
                }else{
                    image_count2=image_count2+1;
                    image_dir2[image_count]=image_count2;
                }
                image_count=image_count+1;
            }
        }
        if(stage_database_data[6]!=string.Empty){
            if(int.Parse(stage_database_data[6])>0){
                if(int.Parse(stage_database_data[6])==1){
                    image_count1=image_count1+1;
                    image_dir[image_count]=image_count1;
                }else{
                    image_count2=image_count2+1;
                    image_dir2[image_count]=image_count2;
                }
                image_count=image_count+1;
            }
        }
        if(stage_database_data[8]!=string.Empty){
            if(int.Parse(stage_database_data[8])>0){

                if(int.Parse(stage_database_data[8])==1){
                    image_count1=image_count1+1;
                    image_dir[image_count]=image_count1;
                }else{
                    image_count2=image_count2+1;
                    image_dir2[image_count]=image_count2;
                }
                image_count=image_count+1;
            }
        }
            
        // The stage number uses up to four digit slots, with step realW3/94*65. Each shown digit
        // moves half a step before and after it is placed, so centres fall at 0.5, 1.5, ... steps
        // from 0. Stage 12 puts "1" in num_2 at 0.5 step and "2" in num_1 at 1.5 steps.
        DNum = start.Digit(int.Parse(stage_database_data[2]));

        Num = int.Parse(stage_database_data[2]);

        DA = new int[ 12 ];

        for(int tmp=0; tmp<DNum; tmp++){
            DA[tmp] = Num%10;
            Num = Num/10;
        }

        realW2 = 0f;
        for(int DA_count=3; DA_count>-1; DA_count--){
            int DA_count2 = DA_count+1;

            GameObject num_text = stage_name.transform.Find("num_"+DA_count2).gameObject;
            if(DNum>DA_count){
                float tmp2 = realW3/94f*65f/2f;
                realW2 = realW2+tmp2;
                num_text.transform.localPosition = new Vector3( realW2,-(realW3*0.15f),0f);
                num_text.GetComponent<Image>().sprite =num_images_s[DA[DA_count]];
                num_text.SetActive(true);
                realW2 = realW2+(realW3/94f*65f/2f);
            }else{
                num_text.SetActive(false);
            }
        }

        float per_width = wpos*0.8f;
        float per_height = h*0.4f;

        float targetSetScale = wpos*0.25f;
        float per_width2 = (targetSetScale/871f)*554f;
        int clear_space = (int)(per_width*0.08f);
        float clear_pos = -(per_width/2f)+(targetSetScale/2f);
        float clear_pos2 = 0;

        // Starting x for the first target depends on how many there are: 0 for one, -0.75 wide for
        // two, and -1.125 wide for three, where the width here is wpos*0.25.
        if(image_count==1){
            clear_pos = 0f;
        }
        if(image_count==2){
            clear_pos = -(targetSetScale*0.75f);
        }
        if(image_count==3){
            clear_pos = -(targetSetScale*0.75f*1.5f);
        }

        if(image_count2==1){
            clear_pos2 = 0f;
        }
        if(image_count2==2){
            clear_pos2 = -(targetSetScale*0.75f);
        }
        if(image_count2==3){
            clear_pos2 = -(targetSetScale*0.75f*1.5f);
        }

        // Targets share one y: 49.1% of half the height above centre.
        float clear_pos3 = h/2f*0.491f;//1216/2477

        for(int count=0; count<image_count; count++){
            int count2 = count+1;

            if(image_dir[count]>0){
                // targetSetScale is reset to wpos/1080*871 before it is used for spacing, so the
                // step differs from the wpos*0.25 used for the start position.
                targetSetScale = wpos/1080f*871f;
                per_width2 = wpos/1080f*554f;
            }else{
                targetSetScale = wpos/1080f*871f;
                per_width2 = wpos/1080f*554f;
            }

            // Target n reads its type from field 4+2n and its "id@count" from the next field, for
            // n below image_count.
            int stage_array = 4+(count*2);

            GameObject clear_target_boxs = stage_clear.transform.Find("target_"+count2).gameObject;
            clear_target_boxs.SetActive(true);
            clear_target_boxs.transform.localScale = new Vector3(1,1,1);
            clear_target_boxs.transform.localPosition = new Vector3( clear_pos,clear_pos3,0f);

            if(stage_database_data[stage_array]=="1"){
                string[] clear_data = stage_database_data[stage_array+1].Split("@"[0]);
                int clear_chara_num = int.Parse(clear_data[0]);
                // Type 1 uses the id directly as the index into tareget1_images. Each sprite box
                // is wpos*0.25 wide with a 544/871 aspect.
                clear_target_boxs.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.25f, (wpos*0.25f/871f*544f));
                clear_target_boxs.GetComponent<Image>().sprite =tareget1_images[clear_chara_num];
            }
            if(stage_database_data[stage_array]=="4"){
                string[] clear_data = stage_database_data[stage_array+1].Split("@"[0]);
                int clear_chara_num = int.Parse(clear_data[0]);

                clear_target_boxs.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.25f, (wpos*0.25f/871f*544f));

                // Type 4 maps specific ids to fixed sprite indices, and any unlisted id falls back
                // to index 1.
                if(clear_chara_num==20){
                    clear_target_boxs.GetComponent<Image>().sprite =tareget4_images[3];
                } else if(clear_chara_num==21){
                    clear_target_boxs.GetComponent<Image>().sprite =tareget4_images[4];
                } else if(clear_chara_num==22){
                    clear_target_boxs.GetComponent<Image>().sprite =tareget4_images[6];
                } else if(clear_chara_num==23){
                    clear_target_boxs.GetComponent<Image>().sprite =tareget4_images[7];
                } else if(clear_chara_num==31){
                    clear_target_boxs.GetComponent<Image>().sprite =tareget4_images[5];
                } else if(clear_chara_num==30){
                    clear_target_boxs.GetComponent<Image>().sprite =tareget4_images[2];
                } else if(clear_chara_num==32){
                    clear_target_boxs.GetComponent<Image>().sprite =tareget4_images[8];
                } else if(clear_chara_num==33){
                    clear_target_boxs.GetComponent<Image>().sprite =tareget4_images[10];
                } else if(clear_chara_num==24){
                    clear_target_boxs.GetComponent<Image>().sprite =tareget4_images[9];
                } else {
                    clear_target_boxs.GetComponent<Image>().sprite =tareget4_images[1];
                }
            }
            if(stage_database_data[stage_array]=="3"){
                string[] clear_data = stage_database_data[stage_array+1].Split("@"[0]);
                int clear_chara_num = int.Parse(clear_data[0]);
                clear_target_boxs.GetComponent<RectTransform>().sizeDelta = new Vector2(wpos*0.25f, (wpos*0.25f/871f*544f));

                // Type 3 accepts ids 1–3 only; other ids leave the previous sprite in place.
                if(clear_chara_num==1){
                    clear_target_boxs.GetComponent<Image>().sprite =tareget3_images[1];
                }
                if(clear_chara_num==2){
                    clear_target_boxs.GetComponent<Image>().sprite =tareget3_images[2];
                }
                if(clear_chara_num==3){
                    clear_target_boxs.GetComponent<Image>().sprite =tareget3_images[3];
                }
            }
            if(stage_database_data[stage_array]=="2"){
                // Type 2 sizes from w rather than wpos and always shows tareget2_images[0].
                clear_target_boxs.GetComponent<RectTransform>().sizeDelta = new Vector2(w*0.25f, ((w*0.25f)/871f*544f));
                clear_target_boxs.GetComponent<Image>().sprite =tareget2_images[0];
            }

            GameObject clear_target_text_boxs = stage_clear.transform.Find("taget_text"+count2).gameObject;
            clear_target_text_boxs.SetActive(true);
            // Count text box is a square of clear_space*5, where clear_space =
            // (int)(wpos*0.8*0.08).
            clear_target_text_boxs.GetComponent<RectTransform>().sizeDelta = new Vector2(clear_space*5f, clear_space*5f);
            if(image_dir[count]>0){
                
                // Moves x for the next target by 0.34375 of the width when there are three
                // targets, otherwise 0.4125. With wpos 1080 and two targets, the first sits at
                // -202.5 and the second at -202.5 + 871*0.4125 ≈ 156.8.
                if(image_count>=3){
                    clear_pos = clear_pos+(targetSetScale*0.275f)+((targetSetScale*0.25f)*0.275f);
                }else{
                    clear_pos = clear_pos+(targetSetScale*0.275f)+((targetSetScale*0.5f)*0.275f);
                }

                

                // The count text sits right of its target by wpos*0.055 and slightly below it
                // (y*0.957).
                clear_target_text_boxs.transform.localPosition = new Vector3( clear_target_boxs.transform.localPosition.x+((wpos*0.25f)*0.22f),clear_target_boxs.transform.localPosition.y*0.957f,0f);
            }else{
                
                if(image_count>=3){
                    clear_pos = clear_pos+(targetSetScale*0.275f)+((targetSetScale*0.25f)*0.275f);
                }else{
                    clear_pos = clear_pos+(targetSetScale*0.275f)+((targetSetScale*0.5f)*0.275f);
                }

                clear_target_text_boxs.transform.localPosition = new Vector3( clear_target_boxs.transform.localPosition.x+((wpos*0.25f)*0.22f),clear_target_boxs.transform.localPosition.y*0.957f,0f);
            }

            // The number shown is the count after '@'; a field without '@' throws here.
            string[] clear_text_data = stage_database_data[stage_array+1].Split("@"[0]);
            int NumTextNum = int.Parse(clear_text_data[1]);

            GameObject Num_TextNums = clear_target_text_boxs.transform.Find("Text").gameObject;

            Num_TextNums.GetComponent<Text>().text = string.Empty+NumTextNum;
        }

        // Hides target and text slots from image_count+1 up to 3. With no targets this hides slots
        // 1–3, and with three it hides none.
        for(int count=image_count+1; count<4; count++){
            int count2 = count;
            GameObject clear_target_boxs = stage_clear.transform.Find("target_"+count2).gameObject;
            clear_target_boxs.SetActive(false);
            GameObject clear_target_text_boxs = stage_clear.transform.Find("taget_text"+count2).gameObject;
            clear_target_text_boxs.SetActive(false);
        }

        GameObject round_num = stage_select_menu.transform.Find("round").gameObject;
        GameObject round_img = round_num.transform.Find("round_img").gameObject;
        // Round defaults to 1 when field 10 is empty or not positive, and the value indexes
        // round_image directly, so index 0 is never used here.
        int round_num2=1;
        if(stage_database_data[10]!=string.Empty){
            if(int.Parse(stage_database_data[10])>0){
                round_num2 = int.Parse(stage_database_data[10]);
            }
        }
        round_img.GetComponent<Image>().sprite = round_image[round_num2];

        GameObject coming = stage_select_menu.transform.Find("coming_soon").gameObject;
        coming.SetActive(false);
    }
}
