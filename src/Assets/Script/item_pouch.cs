/*
 * Scrolls the two child images of _pouch downward every frame while the pouch is active, fades
 * them once they pass y = 0 and wraps them back to y = 0.5 at full opacity.
 */
using UnityEngine;

public class item_pouch : MonoBehaviour {

    public GameObject _pouch;
    GameObject[] _setImg = new GameObject[2];
    SpriteRenderer[] img_setImg = new SpriteRenderer[2];
    // Use this for initialization
    void Start () {
		for(int cnt=0; cnt < 2; cnt++)
        { 
            int num = (cnt + 1);
            // The children must be named Image1 and Image2, or Find returns null here.
            _setImg[cnt] = _pouch.transform.Find("Image" + num).gameObject;
            img_setImg[cnt] = _pouch.transform.Find("Image" + num).gameObject.GetComponent<SpriteRenderer>();
        }
	}
	
	// Update is called once per frame
	void Update () {
		if(_pouch.activeSelf)
        {
            for (int cnt = 0; cnt < 2; cnt++)
            {
                _setImg[cnt].transform.localPosition -= new Vector3(0, 0.011111111f, 0);
                if(_setImg[cnt].transform.localPosition.y <= 0)
                {
                    // This subtracts about 0.0333 per frame, so alpha goes from 1 to 0 in about 30
                    // frames, before the drop from 0 to -0.5 (45 frames) ends.
                    img_setImg[cnt].color -= new Color(0f, 0f, 0f,0.00033333335f * 100);
                }
                if (_setImg[cnt].transform.localPosition.y <= -0.5f)
                {
                    // The wrap restores both the position and an opaque white colour.
                    _setImg[cnt].transform.localPosition = new Vector3(0, 0.5f, 0);
                    img_setImg[cnt].color = new Color(1f, 1f, 1f, 1f);
                }
            }
        }
	}
}
