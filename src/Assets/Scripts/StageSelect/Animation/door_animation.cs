/*
 * Runs the door transition on the stage-select screen: two side doors, a spinning center door with
 * a logo quad, and a separate logo, all sized from the screen in Start. Start leaves them either
 * closed or open and transparent, depending on the static aout_move. Other code drives the
 * animation through the statics: door_anima plus Aselectnum 1 plays the opening sequence and 2
 * plays the closing one. Update advances the chosen sequence by one step per frame, using
 * door_time as a frame counter and alpha_time as the fade level. The statics carry the state and
 * the center rotation from one instance to the next.
 */
using UnityEngine;

public class door_animation : MonoBehaviour
{
    /// <summary>
    /// Frame counter for the current sequence; it runs 0 to 60 and is reset to 0 when a sequence
    /// ends.
    /// </summary>
    private int door_time;
    private float w;
    private float h;
    public bool flag=false;
    private bool loop_on=false;

    public AudioSource gate_close;
    public AudioSource gate_open;
    public AudioSource gate_loop;

    public GameObject changeover;
    public GameObject left_door;
    public GameObject right_door;
    public GameObject center_door;
    public GameObject center_logo;

    /// <summary>
    /// Fade level of the center door, its quad and the logo, changed by 0.02 per frame, so a full
    /// fade takes about 50 frames.
    /// </summary>
    private float alpha_time = 1;
    public static bool outcheck = true;

    /// <summary>
    /// The sequence only runs while door_anima is true and Aselectnum is above 0; 1 opens the doors
    /// and 2 closes them.
    /// </summary>
    public static bool door_anima = false;
    public static int Aselectnum = 0;

    /// <summary>
    /// True once a close has finished, which keeps the center door spinning in Update and makes
    /// Start build the doors closed and opaque.
    /// </summary>
    public static bool aout_move = false;
    public static bool move_stop = false;
    /// <summary>
    /// Static, so Start can restore the center door's angle and the spin continues where it
    /// stopped.
    /// </summary>
    public static Quaternion getC_rotate = Quaternion.identity; //中心扉の角度取得用
    // Use this for initialization
    void Start()
    {
        gate_close.volume = 0.65f;
        gate_open.volume = 0.65f;

        door_time = 0;
        alpha_time = 1f;

        w = Screen.width;
        h = Screen.height;

        if (Application.platform == RuntimePlatform.WindowsPlayer && start.gamechecks==1)
        {
            // On the Windows player with start.gamechecks equal to 1, every size below is computed
            // from 60% of the screen.
            w = w * 0.6f;
            h = h * 0.6f;
        }

        // Each door keeps a 1080:1857 shape at 1% wider than the screen; for example, w=1080 and
        // h=1920 give door_h 1857, below h, so both grow by 1920/1857, giving about 1127.8 by 1920
        // and covering the full height.
        float door_w = w + (w * 0.01f);
        float door_h = w / 1080 * 1857;

        float logokakuritu = 0;
        if (h > door_h)
        {
            logokakuritu = h / door_h;
            door_h = h;
            door_w = door_w * logokakuritu;
        }
        left_door.transform.localPosition = new Vector3(0, 0, 0);
        left_door.transform.localScale = new Vector3(door_w, door_h, 1);
        right_door.transform.localPosition = new Vector3(0, 0, 0);
        right_door.transform.localScale = new Vector3(door_w, door_h, 1);

        // The center door is square, at 1.1 times the door width.
        center_door.transform.localScale=new Vector3(door_w*1.1f,door_w*1.1f,1);

        center_door.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1f); //中心扉不透明
        center_door.transform.rotation = getC_rotate;
        GameObject child = center_door.transform.Find("Quad").gameObject;
        child.transform.localScale = new Vector3(0.8f, 0.8f, 1); //ロゴのサイズ
        float logo_w = w;
        float logo_h = logo_w / 1080 * 1122;

        center_logo.transform.localScale = new Vector3(logo_w, logo_h, 1);
        
        // Not closed: doors hidden and parked at ±0.75w, the open positions the opening sequence
        // slides them to, with everything transparent and alpha_time 0, which the close sequence
        // needs to start.
        if(aout_move==false)
        {
            left_door.SetActive(false);
            right_door.SetActive(false);
            alpha_time = 0;

            left_door.transform.localPosition = new Vector3(-(w * 0.75f), 0, 0);
            right_door.transform.localPosition = new Vector3((w * 0.75f), 0, 0);
            center_door.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
            child.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
            center_logo.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // loop_on latches true the first time flag is set while start.selectdata is above 0.
        if (loop_on == false && flag == true)
        {
            if (start.selectdata > 0)
            {
                loop_on = true;
            }
        }
        
        // move_stop takes priority over a running sequence, which takes priority over the idle
        // spin; each spin turns the center door one degree per frame about z.
        if (move_stop == true)
        {
            getC_rotate = center_door.transform.rotation;
            center_door.transform.Rotate(new Vector3(0, 0, 1), 1);
            
        }
        else if (door_anima == true && Aselectnum > 0)
        {
            door_animation_set(Aselectnum);
        }
        else if (aout_move == true)
        {
            getC_rotate = center_door.transform.rotation;
            center_door.transform.Rotate(new Vector3(0, 0, 1), 1);
        }
    }

    /// <summary>
    /// Moves the transition on by one frame for the given selection; it must be called every frame
    /// until the sequence clears door_anima.
    /// </summary>
    void door_animation_set(int selects)
    {
        if (selects == 1)
        {
            if (door_time == 0)
            {
                // First frame of the opening: both doors appear closed at the center and fully
                // opaque.
                left_door.SetActive(true);
                left_door.transform.localPosition = new Vector3(0, 0, 0);
                right_door.SetActive(true);
                right_door.transform.localPosition = new Vector3(0, 0, 0);
                alpha_time = 1f;

                gate_loop.Stop();
            }

            if(door_time==2 && menu.player_se==true)
            {
                gate_open.Play();
            }

            // For the first 30 frames the closed doors only spin.
            if (door_time < 30)
            {
                center_door.transform.Rotate(new Vector3(0, 0, 1), 1);
                getC_rotate = center_door.transform.rotation;
                door_time++;
            }
            else if (alpha_time > 0)
            {
                // Then the center fades out over about 50 frames while the doors slide apart by
                // w*0.75/30 per frame for 30 frames, reaching ±0.75w.
                alpha_time -= 0.02f;
                center_door.transform.Rotate(new Vector3(0, 0, 1), 1);
                getC_rotate = center_door.transform.rotation;
                center_door.GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha_time);
                GameObject child = center_door.transform.Find("Quad").gameObject;
                child.GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha_time);

                // The logo stays opaque until the fade passes 0.5, then follows it down.
                if (alpha_time < 0.5f)
                {
                    center_logo.GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha_time);
                }


                if (door_time < 60)
                {
                    left_door.transform.localPosition -= new Vector3((w * 0.75f) / 30, 0, 0);
                    right_door.transform.localPosition += new Vector3((w * 0.75f) / 30, 0, 0);
                    
                    door_time++;
                }
            }
            else
            {
                // Fade done: everything is hidden and the counters are zeroed, so a later close
                // starts from alpha_time 0.
                aout_move = false;
                door_anima = false;
                left_door.SetActive(false);
                right_door.SetActive(false);
                center_door.SetActive(false);
                center_logo.SetActive(false);
                alpha_time = 0;
                door_time = 0;
            }
        }

        if (selects == 2)
        {
            // The setup runs only while alpha_time is exactly 0, the value left by Start or by the
            // end of an opening; it puts the doors back at ±0.75w.
            if (alpha_time == 0)
            {
                gate_loop.Stop();
                left_door.SetActive(true);
                right_door.SetActive(true);
                left_door.transform.localPosition = new Vector3(-(w * 0.75f), 0, 0);
                right_door.transform.localPosition = new Vector3((w * 0.75f), 0, 0);
                center_door.SetActive(true);
                center_logo.SetActive(true);

                if (menu.player_se == true)
                {
                    gate_close.Play();
                }
            }

            // Fade in over about 50 frames; during the first 30 the doors slide inward from ±0.75w
            // to 0.
            if (alpha_time < 1)
            {
                
                alpha_time += 0.02f;
                center_door.transform.Rotate(new Vector3(0, 0, 1), 1);
                getC_rotate = center_door.transform.rotation;
                center_door.GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha_time);
                GameObject child = center_door.transform.Find("Quad").gameObject;
                child.GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha_time);

                // The logo only appears once the fade passes 0.5.
                if(alpha_time>0.5f)
                {
                    center_logo.GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha_time);
                }

                if (door_time < 30)
                {
                    left_door.transform.localPosition += new Vector3((w * 0.75f) / 30, 0, 0);
                    right_door.transform.localPosition -= new Vector3((w * 0.75f) / 30, 0, 0);
                    door_time++;
                } 
            }
            else
            {
                
                // After full opacity, door_time goes from 30 to 60 with 30 more frames of
                // spinning.
                if(door_time < 60)
                {
                    center_door.transform.Rotate(new Vector3(0, 0, 1), 1);
                    getC_rotate = center_door.transform.rotation;
                    door_time++;
                }
                else
                {
                    // Closing done: aout_move hands the spin to Update, and clearing Aselectnum
                    // stops the sequence from restarting.
                    door_anima = false;
                    aout_move = true;
                    Aselectnum = 0;
                    alpha_time =0;
                    door_time = 0;
                }
            }

        } 
    }
}
