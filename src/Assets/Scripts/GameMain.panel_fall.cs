/*
 * Settles the board after matches and animates attack effects. panel_movement slides balls toward
 * the side chosen by gravity (1 to 4), then refills the cells left empty with balls taken from a
 * pool of unused indices. It does not move anything itself: it only records travel distances,
 * timers, order values and start positions in shared arrays such as efect_locomotion, moveCount_b
 * and movementdata_f. Each call of efect_power moves every active effect one step along a curve
 * toward the targeted enemy, keeping its progress in the efect_* arrays between calls.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GameMain : MonoBehaviour {

	/// <summary>
	/// Handles one gravity direction per call. In each case the scan starts on the side balls move
	/// toward, so the neighbour in front of a cell is always handled before the cell itself. Any
	/// gravity value other than 1 to 4 only clears conbo_data.
	/// </summary>
	void panel_movement()//フィールド上の移動などの管理
	{
		//配列をクリアする
		for(int x=0;x<MAIN_PANEL;x++)conbo_data[x] = 0;

		// Each case runs the same three passes along a different axis: mark balls that can move,
		// count the empty cells in each lane, then refill those cells.
		switch(gravity)
		{
		// Gravity 1: balls move toward larger x, and a lane is one column test_ycol.
		case 1:		//落下して移動したあと補充するもの
			//落下を行う
			for ( int test_xrow = MAIN_MOVE_MAX_X-1 ; test_xrow > -1 ; test_xrow -- )  
			{
				for ( int test_ycol = MAIN_MOVE_MIN_Y ; test_ycol < MAIN_MOVE_MAX_Y ; test_ycol ++ )  
				{
					//連鎖判定とすぐに移動できるかを格納する配列を初期化する
					combocheck_data[test_xrow,test_ycol] = 0;
					panelToTarget[test_xrow,test_ycol] = 0;
					stockcheck_data[test_xrow,test_ycol] = 0;	
					// A ball qualifies only if the cell just past it at x+1 is empty. Its travel
					// distance is move_num from panel_setCheck times the 0.88 cell spacing, so 3
					// cells gives 2.64. Without FallCheck, movementdata_f becomes one more than
					// the value of the ball just past (box_xNum, box_yNum).
					if(panelToDrawable[test_xrow+1,test_ycol] == 0 && panelToDrawable[test_xrow,test_ycol] > 0)//動かせる玉がある　移動先に空きスペースがある
					{
						//画像描画の順番情報を格納する動かすパネルの画像番号情報を取ってくる
						int panelmove = panelToDrawable[test_xrow,test_ycol];
						//すすむ数を数える
						int move_num = panel_setCheck(test_xrow,test_ycol,gravity);
						//動かせる事前情報としてmovementdataに移動パネル数＋１する
						if(FallCheck) movementdata_f[panelmove] = 1;
						else          movementdata_f[panelmove] = movementdata_f[panelToDrawable[box_xNum+1,box_yNum]] + 1;
						//描画してよいパネルを表示する
						_instance[panelmove].SetActive(true);
						//移動する情報を格納する
						movement_bollnum ++;
						//移動時間を格納する配列を初期化する
						moveCount_b[panelmove] = 0;
						//移動量を取るパネル番号情報からパネルすすむ数*間隔
						efect_locomotion[panelmove] = move_num * 0.88f;
					}
				}
			}
			//行ごとの空きスペースを数える
			for ( int test_xrow = MAIN_MOVE_MAX_X-1 ; test_xrow > -1 ; test_xrow -- )  
			{
				for ( int test_ycol = MAIN_MOVE_MIN_Y ; test_ycol < MAIN_MOVE_MAX_Y ; test_ycol ++ )  
				{
					// The count runs after the fall pass, so it is the number of new balls this
					// column needs.
					if(panelToDrawable[test_xrow,test_ycol] == 0) enmpt_panel[test_ycol] ++;
				}
			}

			//ボールを生成して補充する
			for ( int test_xrow = MAIN_MOVE_MAX_X-1 ; test_xrow > -1 ; test_xrow -- )  
			{
				for ( int test_ycol = MAIN_MOVE_MIN_Y ; test_ycol < MAIN_MOVE_MAX_Y ; test_ycol ++ )  
				{
					// Every cell still empty gets a new ball. Random.Range with int arguments
					// excludes the upper bound, so colors run from 1 to COLOR_SET-1.
					if(panelToDrawable[test_xrow,test_ycol] == 0)
					{
						//色をランダムに決める
						panelToColor[test_xrow,test_ycol] = Random.Range(1,COLOR_SET);
						// Resets the per-cell check state so the new ball carries nothing over
						// from the ball that left this cell.
						panel_checkset(test_xrow,test_ycol);
						//使っていないボールを取り出す
						setball --;
						// delball works as a stack of free ball indices, with setball as its size,
						// so decrementing first takes the top entry. setball must be above zero
						// here, or delball[-1] is out of range.
						panelToDrawable[test_xrow,test_ycol] = delball[setball];
						// Zeroing the slot marks that index as taken.
						delball[setball] = 0;
						int newball = panelToDrawable[test_xrow,test_ycol];
						// Renderer.material gives this renderer its own material instance, so the
						// emission, texture and alpha changes below affect only this ball.
						Material ball_mat = _instance[newball].GetComponent<Renderer>().material;
						// Sets the emission to black so no glow from the ball's earlier use
						// remains.
						ball_mat.SetColor("_EmissionColor", new Color(0,0,0));
						//色に合わせた画像を設定する
						if(panelToColor[test_xrow,test_ycol] == 1) ball_mat.mainTexture = image1;
						if(panelToColor[test_xrow,test_ycol] == 2) ball_mat.mainTexture = image2;
						if(panelToColor[test_xrow,test_ycol] == 3) ball_mat.mainTexture = image3;
						if(panelToColor[test_xrow,test_ycol] == 4) ball_mat.mainTexture = image4;
						if(panelToColor[test_xrow,test_ycol] == 5) ball_mat.mainTexture = image5;
						Color ball_color = ball_mat.color;
						// Only the alpha changes, to 0.9; the RGB tint is kept.
						ball_mat.color = new Color(ball_color.r,ball_color.g,ball_color.b,0.9f);
						//枠の外なら表示しない
						if(!(test_xrow == 0 || test_ycol == 0 || test_xrow == MAIN_MOVE_MAX_X || test_ycol == MAIN_MOVE_MAX_Y)) _instance[newball].SetActive(true);
						// A pooled ball keeps whatever rotation and scale it had before, so both
						// are reset here.
						_instance[newball].transform.eulerAngles = new Vector3(0,0,0);
						_instance[newball].transform.localScale = new Vector3(Scale,Scale,Scale);
						// Without FallCheck the value chains from the ball at x+1. The scan
						// reached that ball first, so a run of refills in one column counts up 2,
						// 3 and so on behind the ball in front.
						if(FallCheck) movementdata_f[newball] = 1;
						else          movementdata_f[newball] = movementdata_f[panelToDrawable[test_xrow+1,test_ycol]] + 1;
						// panelToTarget marks the cell as newly filled. The fall pass reset the
						// other cells in the scanned range to 0.
						panelToTarget[test_xrow,test_ycol] = newball;
						moveCount_b[newball] = 0;
						// Every refill in one column travels the same distance, the column's empty
						// count times 0.88. Refills differ only in their start position.
						efect_locomotion[newball] = enmpt_panel[test_ycol] * 0.88f;
						dellpanel_counts[test_ycol] ++;
						// set_count is this ball's order in its column. It starts 0.06 + 0.88 ×
						// set_count before setPanelPos[0] - 3.45 in x, so the first refill starts
						// 0.94 back and the second 1.82 back, in a line off the board.
						float set_count = dellpanel_counts[test_ycol];
						movement_bollnum ++;
						//枠の外から移動させる
						_instance[newball].transform.localPosition = new Vector3(setPanelPos[0]-3.45f-(0.06f+0.88f*set_count),setPanelPos[test_ycol]-3.6f,0.6f);
					}
				}
			}
			//数えた空きスペースをクリアする
			for(int i=0;i<10;i++)
			{
				// The lane counters are cleared for the next call; only the first 10 lanes are
				// reset.
				dellpanel_counts[i] = 0;
				enmpt_panel[i] = 0;
			}

			break;
			
		// Gravity 2 mirrors case 1: balls move toward smaller x. The scan runs upward from
		// MAIN_MOVE_MIN_X because each ball looks at x-1.
		case 2:		//落下して移動したあと補充するもの
			//落下を行う
			for ( int test_xrow = MAIN_MOVE_MIN_X ; test_xrow < MAX_X ; test_xrow ++ )  
			{
				for ( int test_ycol = MAIN_MOVE_MIN_Y ; test_ycol < MAIN_MOVE_MAX_Y ; test_ycol ++ )  
				{
					//連鎖判定とすぐに移動できるかを格納する配列を初期化する

					stockcheck_data[test_xrow,test_ycol] = 0;
					combocheck_data[test_xrow,test_ycol] = 0;
					panelToTarget[test_xrow,test_ycol] = 0;
					// The cell in front is at x-1, so distances and movementdata_f chains run
					// toward smaller x.
					if(panelToDrawable[test_xrow-1,test_ycol] == 0 && panelToDrawable[test_xrow,test_ycol] > 0)//動かせる玉がある　移動先に空きスペースがある
					{
						//画像描画の順番情報を格納する動かすパネルの画像番号情報を取ってくる
						int panelmove = panelToDrawable[test_xrow,test_ycol];
						//すすむ数を数える
						int move_num = panel_setCheck(test_xrow,test_ycol,gravity);
						//動かせる事前情報としてmovementdataに移動パネル数＋１する
						if(FallCheck) movementdata_f[panelmove] = 1;
						else          movementdata_f[panelmove] = movementdata_f[panelToDrawable[box_xNum-1,box_yNum]] + 1;
						//描画してよいパネルを表示する
						_instance[panelmove].SetActive(true);
						//移動する情報を格納する
						movement_bollnum ++;
						//移動時間を格納する配列を初期化する
						moveCount_b[panelmove] = 0;
						//移動量を取るパネル番号情報からパネルすすむ数*間隔
						efect_locomotion[panelmove] = move_num * 0.88f;
					}
				}
			}
			//行ごとの空きスペースを数える
			for ( int test_xrow = MAIN_MOVE_MIN_X ; test_xrow < MAX_X ; test_xrow ++ )  
			{
				for ( int test_ycol = MAIN_MOVE_MIN_Y ; test_ycol < MAIN_MOVE_MAX_Y ; test_ycol ++ )  
				{
					// Empty cells are counted per column, as in case 1.
					if(panelToDrawable[test_xrow,test_ycol] == 0) enmpt_panel[test_ycol] ++;
				}
			}
			//ボールを生成して補充する
			for ( int test_xrow = MAIN_MOVE_MIN_X ; test_xrow < MAX_X ; test_xrow ++ )  
			{
				for ( int test_ycol = MAIN_MOVE_MIN_Y ; test_ycol < MAIN_MOVE_MAX_Y ; test_ycol ++ )  
				{
					if(panelToDrawable[test_xrow,test_ycol] == 0)
					{
						//色をランダムに決める
						panelToColor[test_xrow,test_ycol] = Random.Range(1,COLOR_SET);
						panel_checkset(test_xrow,test_ycol);
						//使っていないボールを取り出す
						setball --;
						// Takes the top free index from the same pool used by the other cases.
						panelToDrawable[test_xrow,test_ycol] = delball[setball];
						delball[setball] = 0;
						int newball = panelToDrawable[test_xrow,test_ycol];
						Material ball_mat = _instance[newball].GetComponent<Renderer>().material;
						ball_mat.SetColor("_EmissionColor", new Color(0,0,0));
						//色に合わせた画像を設定する
						if(panelToColor[test_xrow,test_ycol] == 1) ball_mat.mainTexture = image1;
						if(panelToColor[test_xrow,test_ycol] == 2) ball_mat.mainTexture = image2;
						if(panelToColor[test_xrow,test_ycol] == 3) ball_mat.mainTexture = image3;
						if(panelToColor[test_xrow,test_ycol] == 4) ball_mat.mainTexture = image4;
						if(panelToColor[test_xrow,test_ycol] == 5) ball_mat.mainTexture = image5;
						//枠の外なら表示しない
						if(!(test_xrow == 0 || test_ycol == 0 || test_xrow == MAIN_MOVE_MAX_X || test_ycol == MAIN_MOVE_MAX_Y)) _instance[newball].SetActive(true);
						_instance[newball].transform.eulerAngles = new Vector3(0,0,0);
						_instance[newball].transform.localScale = new Vector3(Scale,Scale,Scale);
						// Chains from the ball at x-1, which this upward scan has already set.
						if(FallCheck) movementdata_f[newball] = 1;
						else          movementdata_f[newball] = movementdata_f[panelToDrawable[test_xrow-1,test_ycol]] + 1;
						panelToTarget[test_xrow,test_ycol] = newball;
						moveCount_b[newball] = 0;
						efect_locomotion[newball] = enmpt_panel[test_ycol] * 0.88f;
						dellpanel_counts[test_ycol] ++;
						// New balls start past setPanelPos[MAIN_MOVE_MAX_X] - 3.45 in x, 0.9
						// further for each refill, so set_count 2 adds 1.8.
						float set_count = dellpanel_counts[test_ycol];
						movement_bollnum ++;
						//枠の外から移動させる
						_instance[newball].transform.localPosition = new Vector3(setPanelPos[MAIN_MOVE_MAX_X]-3.45f+0.9f*set_count,setPanelPos[test_ycol]-3.6f,0.6f);
					}
				}
			}
			//数えた空きスペースをクリアする
			for(int i=0;i<10;i++)
			{
				dellpanel_counts[i] = 0;
				enmpt_panel[i] = 0;
			}

			break;
			
		// Gravity 3: balls move toward larger y. Lanes are x columns, and the scan runs y downward
		// from MAIN_MOVE_MAX_Y-1.
		case 3:		//落下して移動したあと補充するもの
			//落下を行う
			for ( int test_ycol = MAIN_MOVE_MAX_Y-1 ; test_ycol > -1 ; test_ycol -- )  
			{
				for ( int test_xrow = MAIN_MOVE_MIN_X ; test_xrow < MAIN_MOVE_MAX_X ; test_xrow ++ )  
				{
					//連鎖判定とすぐに移動できるかを格納する配列を初期化する
					combocheck_data[test_xrow,test_ycol] = 0;
					stockcheck_data[test_xrow,test_ycol] = 0;
					panelToTarget[test_xrow,test_ycol] = 0;
					// The cell in front is at y+1.
					if(panelToDrawable[test_xrow,test_ycol+1] == 0 && panelToDrawable[test_xrow,test_ycol] > 0)//動かせる玉がある　移動先に空きスペースがある
					{
						//画像描画の順番情報を格納する動かすパネルの画像番号情報を取ってくる
						int panelmove = panelToDrawable[test_xrow,test_ycol];
						//すすむ数を数える
						int move_num = panel_setCheck(test_xrow,test_ycol,gravity);
						//動かせる事前情報としてmovementdataに移動パネル数＋１する
						if(FallCheck) movementdata_f[panelmove] = 1;
						else          movementdata_f[panelmove] = movementdata_f[panelToDrawable[box_xNum,box_yNum+1]] + 1;
						//描画してよいパネルを表示する
						_instance[panelmove].SetActive(true);
						//移動する情報を格納する
						movement_bollnum ++;
						//移動時間を格納する配列を初期化する
						moveCount_b[panelmove] = 0;
						//移動量を取るパネル番号情報からパネルすすむ数*間隔
						efect_locomotion[panelmove] = move_num * 0.88f;
					}
				}
			}
			//行ごとの空きスペースを数える
			for ( int test_ycol = MAIN_MOVE_MAX_Y-1 ; test_ycol > -1 ; test_ycol -- )  
			{
				for ( int test_xrow = MAIN_MOVE_MIN_X ; test_xrow < MAIN_MOVE_MAX_X ; test_xrow ++ )  
				{
					// Empty cells are counted per test_xrow here, since lanes run along y.
					if(panelToDrawable[test_xrow,test_ycol] == 0) enmpt_panel[test_xrow] ++;
				}
			}

			//ボールを生成して補充する
			for ( int test_ycol = MAIN_MOVE_MAX_Y-1 ; test_ycol > -1 ; test_ycol -- )  
			{
				for ( int test_xrow = MAIN_MOVE_MIN_X ; test_xrow < MAIN_MOVE_MAX_X ; test_xrow ++ )  
				{
					if(panelToDrawable[test_xrow,test_ycol] == 0)
					{
						//色をランダムに決める
						panelToColor[test_xrow,test_ycol] = Random.Range(1,COLOR_SET);
						panel_checkset(test_xrow,test_ycol);
						//使っていないボールを取り出す
						setball --;
						panelToDrawable[test_xrow,test_ycol] = delball[setball];
						delball[setball] = 0;
						int newball = panelToDrawable[test_xrow,test_ycol];
						Material ball_mat = _instance[newball].GetComponent<Renderer>().material;
						ball_mat.SetColor("_EmissionColor", new Color(0,0,0));
						//色に合わせた画像を設定する
						if(panelToColor[test_xrow,test_ycol] == 1) ball_mat.mainTexture = image1;
						if(panelToColor[test_xrow,test_ycol] == 2) ball_mat.mainTexture = image2;
						if(panelToColor[test_xrow,test_ycol] == 3) ball_mat.mainTexture = image3;
						if(panelToColor[test_xrow,test_ycol] == 4) ball_mat.mainTexture = image4;
						if(panelToColor[test_xrow,test_ycol] == 5) ball_mat.mainTexture = image5;
						//枠の外なら表示しない
						if(!(test_xrow == 0 || test_ycol == 0 || test_xrow == MAIN_MOVE_MAX_X || test_ycol == MAIN_MOVE_MAX_Y)) _instance[newball].SetActive(true);
						_instance[newball].transform.eulerAngles = new Vector3(0,0,0);
						_instance[newball].transform.localScale = new Vector3(Scale,Scale,Scale);
						// Chains from the ball at y+1, already set by the downward scan.
						if(FallCheck) movementdata_f[newball] = 1;
						else          movementdata_f[newball] = movementdata_f[panelToDrawable[test_xrow,test_ycol+1]] + 1;
						panelToTarget[test_xrow,test_ycol] = newball;
						moveCount_b[newball] = 0;
						// The travel distance uses the empty count of this lane.
						efect_locomotion[newball] = enmpt_panel[test_xrow] * 0.88f;
						dellpanel_counts[test_xrow] ++;
						// Each refill starts at its lane's x, and 0.9 × set_count below
						// setPanelPos[0] - 3.6 in y, so refills enter from the low-y side.
						float set_count = dellpanel_counts[test_xrow];
						movement_bollnum ++;
						//枠の外から移動させる
						_instance[newball].transform.localPosition = new Vector3(setPanelPos[test_xrow]-3.45f,setPanelPos[0]-3.6f-0.9f*set_count,0.6f);
					}
				}
			}
			//数えた空きスペースをクリアする
			for(int i=0;i<10;i++)
			{
				dellpanel_counts[i] = 0;
				enmpt_panel[i] = 0;
			}

			break;
			
		// Gravity 4 mirrors case 3: balls move toward smaller y. The scan runs upward from
		// MAIN_MOVE_MIN_Y because each ball looks at y-1.
		case 4:		//落下して移動したあと補充するもの
			//落下を行う
			for ( int test_ycol = MAIN_MOVE_MIN_Y ; test_ycol < MAX_Y ; test_ycol ++ )  
			{
				for ( int test_xrow = MAIN_MOVE_MIN_X ; test_xrow < MAIN_MOVE_MAX_X ; test_xrow ++ )  
				{
					//連鎖判定とすぐに移動できるかを格納する配列を初期化する
					combocheck_data[test_xrow,test_ycol] = 0;
					stockcheck_data[test_xrow,test_ycol] = 0;
					panelToTarget[test_xrow,test_ycol] = 0;
					// The cell in front is at y-1.
					if(panelToDrawable[test_xrow,test_ycol-1] == 0 && panelToDrawable[test_xrow,test_ycol] > 0)//動かせる玉がある　移動先に空きスペースがある
					{
						//画像描画の順番情報を格納する動かすパネルの画像番号情報を取ってくる
						int panelmove = panelToDrawable[test_xrow,test_ycol];
						//すすむ数を数える
						int move_num = panel_setCheck(test_xrow,test_ycol,gravity);
						//動かせる事前情報としてmovementdataに移動パネル数＋１する
						if(FallCheck) movementdata_f[panelmove] = 1;
						else          movementdata_f[panelmove] = movementdata_f[panelToDrawable[box_xNum,box_yNum-1]] + 1;
						//描画してよいパネルを表示する
						_instance[panelmove].SetActive(true);
						//移動する情報を格納する
						movement_bollnum ++;
						//移動時間を格納する配列を初期化する
						moveCount_b[panelmove] = 0;
						//移動量を取るパネル番号情報からパネルすすむ数*間隔
						efect_locomotion[panelmove] = move_num * 0.88f;
					}
				}
			}
			//行ごとの空きスペースを数える
			for ( int test_ycol = MAIN_MOVE_MIN_Y ; test_ycol < MAX_Y ; test_ycol ++ )  
			{
				for ( int test_xrow = MAIN_MOVE_MIN_X ; test_xrow < MAIN_MOVE_MAX_X ; test_xrow ++ )  
				{
					if(panelToDrawable[test_xrow,test_ycol] == 0) enmpt_panel[test_xrow] ++;
				}
			}
			//ボールを生成して補充する
			for ( int test_ycol = MAIN_MOVE_MIN_Y ; test_ycol < MAX_Y ; test_ycol ++ )  
			{
				for ( int test_xrow = MAIN_MOVE_MIN_X ; test_xrow < MAIN_MOVE_MAX_X ; test_xrow ++ )  
				{
					if(panelToDrawable[test_xrow,test_ycol] == 0)
					{
						//色をランダムに決める
						panelToColor[test_xrow,test_ycol] = Random.Range(1,COLOR_SET);
						panel_checkset(test_xrow,test_ycol);
						//使っていないボールを取り出す
						setball --;
						panelToDrawable[test_xrow,test_ycol] = delball[setball];
						delball[setball] = 0;
						int newball = panelToDrawable[test_xrow,test_ycol];
						Material ball_mat = _instance[newball].GetComponent<Renderer>().material;
						ball_mat.SetColor("_EmissionColor", new Color(0,0,0));
						//色に合わせた画像を設定する
						if(panelToColor[test_xrow,test_ycol] == 1) ball_mat.mainTexture = image1;
						if(panelToColor[test_xrow,test_ycol] == 2) ball_mat.mainTexture = image2;
						if(panelToColor[test_xrow,test_ycol] == 3) ball_mat.mainTexture = image3;
						if(panelToColor[test_xrow,test_ycol] == 4) ball_mat.mainTexture = image4;
						if(panelToColor[test_xrow,test_ycol] == 5) ball_mat.mainTexture = image5;
						//枠の外なら表示しない
						if(!(test_xrow == 0 || test_ycol == 0 || test_xrow == MAIN_MOVE_MAX_X || test_ycol == MAIN_MOVE_MAX_Y)) _instance[newball].SetActive(true);
						_instance[newball].transform.eulerAngles = new Vector3(0,0,0);
						_instance[newball].transform.localScale = new Vector3(Scale,Scale,Scale);
						// Chains from the ball at y-1, set earlier in this upward scan.
						if(FallCheck) movementdata_f[newball] = 1;
						else          movementdata_f[newball] = movementdata_f[panelToDrawable[test_xrow,test_ycol-1]] + 1;
						panelToTarget[test_xrow,test_ycol] = newball;
						moveCount_b[newball] = 0;
						efect_locomotion[newball] = enmpt_panel[test_xrow] * 0.88f;
						dellpanel_counts[test_xrow] ++;
						// Each refill starts 0.9 × set_count above setPanelPos[MAIN_MOVE_MAX_Y] -
						// 3.6 in y.
						float set_count = dellpanel_counts[test_xrow];
						movement_bollnum ++;
						//枠の外から移動させる
						_instance[newball].transform.localPosition = new Vector3(setPanelPos[test_xrow]-3.45f,setPanelPos[MAIN_MOVE_MAX_Y]-3.6f+0.9f*set_count,0.6f);
					}
				}
			}
			//数えた空きスペースをクリアする
			for(int i=0;i<10;i++)
			{
				dellpanel_counts[i] = 0;
				enmpt_panel[i] = 0;
			}

			break;
		}
	}











	/// <summary>
	/// Called for each refilled cell before its ball is placed; sets the five per-cell status
	/// values to zero.
	/// </summary>
	void panel_checkset(int x,int y)//補充するパネルのチェック情報を初期化する
	{
		color_check_box[x,y] = 0;
		panel_end_moves[x,y] = 0;
		panel_end_speed[x,y] = 0.0f;
		delcheck_data[x,y] = 0;
		panelTotalDCount[x,y] = 0;
	}

	/// <summary>
	/// Each active effect first heads off at a fixed angle, then turns by gyration_speed per call
	/// toward the midpoint between itself and the targeted enemy. After that it flies straight and
	/// is removed once its y passes the target's y.
	/// </summary>
	void efect_power()//パネルを制限時間内でつなぐことができたときに攻撃する
    {

		// Ktata and y hold the distances to the target, and page_x and page_y the midpoint. Every
		// effect in the loop reuses them.
		float y=0,page_y=0,page_x=0,Ktata=0;
        for(int en = 0; en < MAIN_PANEL ; en ++)
        {
            //パネルが有効なら移動量を持たせて動かす
            if(efect_set[en] == true)
            {
				// Runs once per launch: stores the midpoint and its angle, and starts the heading
				// at 0.4 radians whatever the target direction.
				if(efect_move[en] == false)
				{
					//目的値-エフェクトの基準値
					Ktata = ((enemy_panel[target_enemy].transform.localPosition.x)-efect_powar[en].transform.localPosition.x);
					y = ((enemy_panel[target_enemy].transform.localPosition.y)-efect_powar[en].transform.localPosition.y);
					//（対象+元位置）/2 =currveの中間地点
					page_x = ((enemy_panel[target_enemy].transform.localPosition.x)-Ktata/2);
					page_y = ((enemy_panel[target_enemy].transform.localPosition.y)-y/2);


					//エフェクトが飛ぶ座標を格納する
					float Atan = Mathf.Atan2((page_y)-efect_powar[en].transform.localPosition.y, (page_x)-efect_powar[en].transform.localPosition.x);
					//エフェクトが飛ぶ配列を格納する
					efect_x[en] = page_x;                        
					efect_y[en] = page_y;
					// efect_y2 and efect_x2 hold half-distances only until the next call, when the
					// type-0 branch replaces them with the target position. The end test cannot
					// fire before then, because efect_c_ragian is true.
					efect_y2[en] = y/2;
					efect_x2[en] = Ktata/2;
					efect_ragian[en] = Atan;
					efect_t_ragian[en] = 0.4f;
					efect_c_ragian[en] = true;
					efect_time[en] = 0;
					efect_move[en] = true;
					// Type 0 means the turn direction is not chosen yet.
					efect_ragian_type[en] = 0;
				}
				
                //gameobjectのローカルポジション（パネルと同じ座標を使う）の格納
                Vector3 t_position = efect_powar[en].transform.localPosition;

                // Skipped on the launch call, so the first step uses the 0.4 heading unchanged.
                if(efect_time[en] > 0)
				{

					// Recomputes the midpoint from the current position and picks the turn from
					// the angle's sign: type 1 turns the heading up, type 2 down. An angle of
					// exactly 0 leaves type 0, so this repeats on the next call.
					if(efect_ragian_type[en] == 0)
					{
						Ktata = ((enemy_panel[target_enemy].transform.localPosition.x)-efect_powar[en].transform.localPosition.x);
						// page_y holds the y distance first and is then overwritten with the
						// midpoint y.
						page_y = ((enemy_panel[target_enemy].transform.localPosition.y)-efect_powar[en].transform.localPosition.y);
						//（対象+元位置）/2 currveの地点
						page_x = ((enemy_panel[target_enemy].transform.localPosition.x)-Ktata/2);
						page_y = ((enemy_panel[target_enemy].transform.localPosition.y)-page_y/2);

						//エフェクトが飛ぶ座標を格納する
						float Atan = Mathf.Atan2((page_y)-efect_powar[en].transform.localPosition.y, (page_x)-efect_powar[en].transform.localPosition.x);
						//エフェクトが飛ぶ座標を格納する配列を格納する
						efect_x[en] = page_x;                        
						efect_y[en] = page_y;
						// From here on efect_y2 is the target's y, which the end test reads.
						efect_y2[en] = enemy_panel[target_enemy].transform.localPosition.y;
						efect_x2[en] = enemy_panel[target_enemy].transform.localPosition.x;
						efect_ragian[en] = Atan;
						if(efect_ragian[en] > 0)efect_ragian_type[en] = 1;
						if(efect_ragian[en] < 0)efect_ragian_type[en] = 2;
					}

					#region//カーブ飛翔処理


					// While curving, the heading moves by gyration_speed per call toward
					// efect_ragian, which stays fixed once the type is set. With 1.107 and a speed
					// of 0.1, it steps from 0.4 to 1.2 in 8 calls and stops curving on the 9th.
					if(efect_c_ragian[en])
						{
							if(efect_ragian_type[en] == 1)
							{
								if(efect_t_ragian[en] < efect_ragian[en])
								{
									efect_t_ragian[en] += gyration_speed;
								}
								else
								{
									// Once the heading passes the angle, it snaps to the direction
									// of the midpoint seen from the current position and curving
									// stops, so later calls fly straight.
									Ktata = ((enemy_panel[target_enemy].transform.localPosition.x)-efect_powar[en].transform.localPosition.x);
									page_y = ((enemy_panel[target_enemy].transform.localPosition.y)-efect_powar[en].transform.localPosition.y);
									//（対象+元位置）/2 currveの地点
									page_x = ((enemy_panel[target_enemy].transform.localPosition.x)-Ktata/2);
									page_y = ((enemy_panel[target_enemy].transform.localPosition.y)-page_y/2);

									float Atan = Mathf.Atan2((page_y)-efect_powar[en].transform.localPosition.y, 
										      (page_x)-efect_powar[en].transform.localPosition.x);
									efect_x[en] = page_x;                        
									efect_y[en] = page_y;
									efect_t_ragian[en] =  Atan;
									efect_c_ragian[en] = false;
								}
							}
							if(efect_ragian_type[en] == 2)
							{
								// Mirror of type 1 for a negative angle: the heading decreases
								// until it drops to efect_ragian.
								if(efect_t_ragian[en] > efect_ragian[en])
								{
									efect_t_ragian[en] -= gyration_speed;
								}
								else
								{
									Ktata = ((enemy_panel[target_enemy].transform.localPosition.x)-efect_powar[en].transform.localPosition.x);
									page_y = ((enemy_panel[target_enemy].transform.localPosition.y)-efect_powar[en].transform.localPosition.y);
									//（対象+元位置）/2 currveの地点
									page_x = ((enemy_panel[target_enemy].transform.localPosition.x)-Ktata/2);
									page_y = ((enemy_panel[target_enemy].transform.localPosition.y)-page_y/2);

									float Atan = Mathf.Atan2((page_y)-efect_powar[en].transform.localPosition.y, 
										      (page_x)-efect_powar[en].transform.localPosition.x);
									efect_x[en] = page_x;                        
									efect_y[en] = page_y;
									efect_t_ragian[en] =  Atan;
									efect_c_ragian[en] = false;
								}
							}
						}
						#endregion	
				}

				// Within this method only efect_time being above zero is read, marking that the
				// launch call has passed.
				efect_time[en] ++;


					// Each call moves the effect move_speed units along its current heading.
					t_position.x += (Mathf.Cos(efect_t_ragian[en]))*move_speed;
					t_position.y += (Mathf.Sin(efect_t_ragian[en]))*move_speed;
				//カーブを終えて目標の座標を越えたらエフェクトを消す
				if(t_position.y > efect_y2[en] && !efect_c_ragian[en])
					{
						// The effect ends only after curving stops and its y passes efect_y2. It
						// is cleared, its flags reset, its position snapped to the target and
						// efect_count reduced by one.
						efect_powar[en].Clear();
						efect_time[en] = 0;
						efect_set[en] = false; 
						efect_move[en] = false;
						t_position.x = enemy_panel[target_enemy].transform.localPosition.x;     
                        t_position.y = enemy_panel[target_enemy].transform.localPosition.y;
                        efect_count --;
                    }
                //ゲームオブジェクトに計算した最終地点の座標を格納する
                efect_powar[en].transform.localPosition = t_position;
            }   
        }
    }
}
