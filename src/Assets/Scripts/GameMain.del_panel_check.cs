/*
 * Once per call, each panel slot from 1 to 59 is pushed along local z while its force value is
 * nonzero, faded once past z 8, and reset and hidden once past z 21, which also updates a cluster
 * label and counts the removal.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GameMain : MonoBehaviour {

	void del_panel_check() {
		for( int i=1 ; i < 60 ; i++ ) {
			// A nonzero force value doubles as the moving flag, and resetting it to zero stops the
			// push.
			if( del_ForcePower[i] >= 1.0f ) {
				del_ForcePower[i] += 35.0f;
				_del_panel[i].GetComponent<Rigidbody>().AddForce( 0.0f, 0.0f, 35.0f, ForceMode.Force );
			}
			if( _del_panel[i].transform.localPosition.z > 8.0f ) {
				Color col = _del_panel[i].GetComponent<Renderer>().material.color;
				_del_panel[i].GetComponent<Renderer>().material.color = new Color( col.r, col.g, col.b, del_alpha[i] );
				// The alpha is applied before it drops, so from 0.85 a panel takes about 21 calls
				// to reach zero.
				del_alpha[i] -= 0.04f;
			}
			if( _del_panel[i].transform.localPosition.z > 21.0f ) {
				_del_panel[i].transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
				Color col = _del_panel[i].GetComponent<Renderer>().material.color;
				del_alpha[i] = 0.85f;
				_del_panel[i].GetComponent<Renderer>().material.color = new Color( col.r, col.g, col.b, del_alpha[i] );
				_del_panel[i].GetComponent<Rigidbody>().angularVelocity = new Vector3( 0.0f, 0.0f, 0.0f );
				_del_panel[i].GetComponent<Rigidbody>().isKinematic = true;
				_del_panel[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
				del_ForcePower[i] = 0.0f;
				_del_panel[i].SetActive( false );

				//クラスター算段管理
				if( delpanel_color[i] > 0 ) {
					// The label index is the color minus one, but gravity_stock uses the color
					// itself, so color 3 writes gravity_stock[3] into label 2.
					cluster_data_text[delpanel_color[i]-1].GetComponent<Text>().text = "×" + gravity_stock[delpanel_color[i]];

					cluster_p_moveFlam[delpanel_color[i]-1] = 20;
				}

				del_counts++;
			}
		}
	}
}
