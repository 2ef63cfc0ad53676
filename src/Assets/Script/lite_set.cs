/*
 * Plays a one-shot grow, hold and shrink-fade effect on the e_lite image, counted in frames.
 * set_animation only raises the flag. lite_size and setX/setY supply the size and the start
 * position, and the position is read on the first frame only. At the end the effect hides e_lite
 * and deactivates this object, so this object must be active again for another run.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GameObject))]
public class lite_set : MonoBehaviour {

    public GameObject e_lite;

    public bool seton = false;
    float movetime = 0.0f;
    public float getSize = 0.0f;
    public float setX = 0.0f;
    public float setY = 0.0f;

    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update()
    {
        
        if (seton)
        {
            if (movetime == 0f)
            {
                e_lite.transform.localScale = new Vector3(1, 1, 1);
                e_lite.transform.localPosition = new Vector3(setX, setY, -1f);
                e_lite.GetComponent<Image>().color = new Color(1f, 1f, 1f,0.75f);
                e_lite.SetActive(true);
            }
                // Frames with movetime 0 to 20 grow the image 21 times, 21 to 40 hold it, and 41
                // to 50 shrink it and cut alpha by 0.09 each, taking 0.75 to 0 or below by the
                // ninth such frame.
                if (movetime <= 20f)
            {
                e_lite.transform.localScale += new Vector3(getSize / 20f, getSize / 20f, 1f);
            }
            else if(movetime > 40f)
            {
                e_lite.transform.localScale -= new Vector3(getSize / 10f, getSize / 10f, 1f);
                Image _e_lite = e_lite.GetComponent<Image>();
                _e_lite.color -= new Color(0f, 0f, 0f, 9f/100f);
            }
            movetime += 1f;

            // This is reached after the frame with movetime 50, so one run lasts 51 frames.
            if (movetime > 50)
            {
                Debug.Log("on");
                e_lite.SetActive(false);
                seton = false;
                movetime = 0;
                this.gameObject.SetActive(false);

            }
        }
    }

    public void lite_size(float size)
    {
        // A size of 0.5 gives getSize 1, so each growth frame adds 0.05 to the x and y scale.
        getSize = size * 2.0f;
    }

    public void set_animation()
    {
        seton = true;
        Debug.Log("set_anima");
    }

}
