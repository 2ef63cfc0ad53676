/*
 * Two menu helpers: stage_pos centres the stage select panel, and music_setting plays or stops the
 * menu BGM to match player_bgm.
 */
using UnityEngine;

public partial class menu : MonoBehaviour
{
	private float massbat_time = 48f;	//スカウト歯車の回転（20フレームで一回転）
	private int tutria_count;		//チュートリアルの進み

	//ステージ選択画面を画面中央へ
	private void stage_pos ()
	{
		stage_select_menu.transform.localPosition = new Vector3 (0, 0, 0);
	}

	//BGM設定を反映
	private void music_setting ()
	{
		if (player_bgm) {
			AudioSource.volume = 1f;
			if (!AudioSource.isPlaying) {
				AudioSource.Play ();
			}
		} else {
			AudioSource.Stop ();
		}
	}
}
