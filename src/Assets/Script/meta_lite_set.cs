/*
 * Runs a repeating 171-frame cycle that fades this object's Image in and out together with the
 * skill_icon_back image.
 */
using UnityEngine;
using UnityEngine.UI;

public class meta_lite_set : MonoBehaviour {
    GameObject meta_lite;
    public GameObject skill_icon_back;

    /// <summary>
    /// times counts frames within the cycle; alpha is kept in 0..255 units and divided by 255 when
    /// applied.
    /// </summary>
    float times = 0;
    float alpha = 0;
	// Use this for initialization
	void Start () {
        transform.localScale = new Vector3(1, 1, 1);
        

    }

    void Update()
    {
        
        // 60 frames × 4.25 = 255 covers the full alpha range; frames 60–89 hold, 90–149 fall by
        // the same steps and 150–170 wait.
        if (times < 60.0f)
        {
            GetComponent<Image>().color = new Color(1f, 1f, 1f, alpha / 255);
            Image skill_icon_back_image = skill_icon_back.GetComponent<Image>();
            // This is a relative change, so the alpha of skill_icon_back depends on its value when
            // the cycle starts.
            skill_icon_back_image.color += new Color(0f, 0f, 0f, 4.25f/255.0f);
            alpha += 4.25f;
        }
        else if(times >= 90.0f && times < 150f)
        {
            GetComponent<Image>().color = new Color(1f, 1f, 1f, alpha / 255);
            Image skill_icon_back_image = skill_icon_back.GetComponent<Image>();
            skill_icon_back_image.color -= new Color(0f, 0f, 0f, 4.25f / 255.0f);
            alpha -= 4.25f;
        }
        times += 1.0f;
        if (times > 170.0f)
        {
            times = 0;
        }
    }
}
