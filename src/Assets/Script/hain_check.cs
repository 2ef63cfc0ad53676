/*
 * Makes the skill_hani image pulse red by raising and lowering its alpha one step per frame while
 * that object is active; while it is inactive the value freezes and the pulse resumes from there.
 */
using UnityEngine;
using UnityEngine.UI;

public class hain_check : MonoBehaviour {
    /// <summary>
    /// 1 means the alpha is rising, 2 means it is falling.
    /// </summary>
    int alpha_check = 1;
    float alpha_set = 0.1f;
    public GameObject skill_hani;
	// Use this for initialization
	void Start () {
        skill_hani.GetComponent<Image>().color = new Color(255f/255f, 0f/255f, 0f, alpha_set);
    }
	
	// Update is called once per frame
	void Update () {
        if (skill_hani.activeSelf)
        {
            if (alpha_check == 1)
            {
                skill_hani.GetComponent<Image>().color = new Color(255f / 255f, 0f / 255f, 0f, alpha_set);
                // The step is 0.4/60 per frame, so a full rise from 0 to 0.4 takes about 60
                // frames, and the speed follows the frame rate.
                alpha_set = alpha_set + 0.4f / 60f;
                if (alpha_set >= 0.4f)
                {
                    alpha_check = 2;
                }
            }
            // This is a plain if, so in the frame the rise reaches 0.4 this branch also runs and
            // the fall starts at once.
            if (alpha_check == 2)
            {
                skill_hani.GetComponent<Image>().color = new Color(255f / 255f, 0f / 255f, 0f, alpha_set);
                alpha_set = alpha_set - 0.4f / 60f;
                if (alpha_set < 0f)
                {
                    alpha_check = 1;
                }
            }
        }

    }
}
