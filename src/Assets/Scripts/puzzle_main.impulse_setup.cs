/*
 * Steps grid-cell shake animations forward by one tick per call. For each cell of the MAX_X by
 * MAX_Y grid, a nonzero impulse_lag_box value holds the cell back and is counted down. A cell with
 * no lag and a positive impulse_check_box code instead moves the transform of
 * _instance[impulse_number_box[i,j]] by an offset chosen from that code and the cell's
 * impulse_times counter. Each offset pattern sums to zero, so the object ends where it began. When
 * no cell is still running or waiting, impulse_check_flag is cleared.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

	public partial class puzzle_main: MonoBehaviour {

		/// <summary>
		/// Cell arrays are read and written in place, and a finished cell is reset here to code 0
		/// and time 0.
		/// </summary>
		void impulse_setup(){
			bool play_flag = false;
			// scale sets the amplitude for codes 1 to 8. Each five-tick phase moves pW*0.2 in
			// total, pW*0.04 per tick, so with pW = 100 the object travels 20 units out and 20
			// back, twice.
			float scale = 0.2f;
			for(int i = 0; i < MAX_X; i++) {
				for(int j = 0; j < MAX_Y; j++)
				{
					// Lag is checked first, so a cell with both lag and a code waits until the lag
					// reaches 0 before its timer advances.
					if(impulse_lag_box[i,j] == 0){
						if(impulse_check_box[i,j] > 0){
							// Code 9 is a horizontal jitter with step pW*0.05. Tick 0 shifts half
							// a step +x, odd ticks step -x, even ticks step +x, and tick 19 shifts
							// half a step -x. Ticks 1 to 18 hold nine of each, so ticks 0 to 19
							// sum to zero.
							if(impulse_check_box[i,j] == 9){
								// A negative time moves nothing but is still incremented below, so
								// it works as a start delay counted in ticks, for every code.
								if(impulse_times[i,j] < 0) {}
								else if(impulse_times[i,j] < 20){
									if(impulse_times[i,j] == 0) _instance[impulse_number_box[i,j]].transform.localPosition += new Vector3(pW*0.05f/2,0,0);
									else if(impulse_times[i,j] == 19) _instance[impulse_number_box[i,j]].transform.localPosition-= new Vector3(pW*0.05f/2,0,0);
									else if(impulse_times[i,j] % 2 == 0) _instance[impulse_number_box[i,j]].transform.localPosition += new Vector3(pW*0.05f,0,0);
									else _instance[impulse_number_box[i,j]].transform.localPosition -= new Vector3(pW*0.05f,0,0);
								}
							}
							// Codes 1 to 8 share one shape: out for ticks 0 to 4, back for 5 to 9,
							// out again for 10 to 14, back for 15 to 19. Code 8 moves +x and +y
							// first.
							if(impulse_check_box[i,j] == 8){
								if(impulse_times[i,j] < 0) {}
								else if(impulse_times[i,j] < 5) _instance[impulse_number_box[i,j]].transform.localPosition += new Vector3(pW*scale/5,pW*scale/5,0);
								else if(impulse_times[i,j] < 10) _instance[impulse_number_box[i,j]].transform.localPosition -= new Vector3(pW*scale/5,pW*scale/5,0);
								else if(impulse_times[i,j] < 15) _instance[impulse_number_box[i,j]].transform.localPosition += new Vector3(pW*scale/5,pW*scale/5,0);
								else if(impulse_times[i,j] < 20) _instance[impulse_number_box[i,j]].transform.localPosition -= new Vector3(pW*scale/5,pW*scale/5,0);
							}
							// Code 5 moves +x and -y first.
							if(impulse_check_box[i,j] == 5){
								if(impulse_times[i,j] < 0) {}
								else if(impulse_times[i,j] < 5) _instance[impulse_number_box[i,j]].transform.localPosition +=
									new Vector3(pW*scale/5,-(pW*scale)/5,0);
								else if(impulse_times[i,j] < 10) _instance[impulse_number_box[i,j]].transform.localPosition -= 
									new Vector3(pW*scale/5,-(pW*scale)/5,0);
								else if(impulse_times[i,j] < 15) _instance[impulse_number_box[i,j]].transform.localPosition +=
									new Vector3(pW*scale/5,-(pW*scale)/5,0);
								else if(impulse_times[i,j] < 20) _instance[impulse_number_box[i,j]].transform.localPosition -=
									new Vector3(pW*scale/5,-(pW*scale)/5,0);
							}
							// Code 7 is the reverse of code 5, moving -x and +y first.
							if(impulse_check_box[i,j] == 7){
								if(impulse_times[i,j] < 0) {}
								else if(impulse_times[i,j] < 5) _instance[impulse_number_box[i,j]].transform.localPosition -=
									new Vector3(pW*scale/5,-(pW*scale)/5,0);
								else if(impulse_times[i,j] < 10) _instance[impulse_number_box[i,j]].transform.localPosition +=
									new Vector3(pW*scale/5,-(pW*scale)/5,0);
								else if(impulse_times[i,j] < 15) _instance[impulse_number_box[i,j]].transform.localPosition -=
									new Vector3(pW*scale/5,-(pW*scale)/5,0);
								else if(impulse_times[i,j] < 20) _instance[impulse_number_box[i,j]].transform.localPosition +=
									new Vector3(pW*scale/5,-(pW*scale)/5,0);
							}
							// Code 6 is the reverse of code 8, moving -x and -y first.
							if(impulse_check_box[i,j] == 6){
								if(impulse_times[i,j] < 0) {}
								else if(impulse_times[i,j] < 5) _instance[impulse_number_box[i,j]].transform.localPosition -=
									new Vector3(pW*scale/5,pW*scale/5,0);
								else if(impulse_times[i,j] < 10) _instance[impulse_number_box[i,j]].transform.localPosition += 
									new Vector3(pW*scale/5,pW*scale/5,0);
								else if(impulse_times[i,j] < 15) _instance[impulse_number_box[i,j]].transform.localPosition -=
									new Vector3(pW*scale/5,pW*scale/5,0);
								else if(impulse_times[i,j] < 20) _instance[impulse_number_box[i,j]].transform.localPosition +=
									new Vector3(pW*scale/5,pW*scale/5,0);
							}
							// Codes 1 and 2 move along x only, 1 toward +x first and 2 toward -x
							// first.
							if(impulse_check_box[i,j] == 1){
								if(impulse_times[i,j] < 0) {}
								else if(impulse_times[i,j] < 5) _instance[impulse_number_box[i,j]].transform.localPosition += new Vector3(pW*scale/5,0,0);
								else if(impulse_times[i,j] < 10) _instance[impulse_number_box[i,j]].transform.localPosition -= new Vector3(pW*scale/5,0,0);
								else if(impulse_times[i,j] < 15) _instance[impulse_number_box[i,j]].transform.localPosition += new Vector3(pW*scale/5,0,0);
								else if(impulse_times[i,j] < 20) _instance[impulse_number_box[i,j]].transform.localPosition -= new Vector3(pW*scale/5,0,0);
							}
							if(impulse_check_box[i,j] == 2){
								if(impulse_times[i,j] < 0) {}
								else if(impulse_times[i,j] < 5) _instance[impulse_number_box[i,j]].transform.localPosition -= new Vector3(pW*scale/5,0,0);
								else if(impulse_times[i,j] < 10) _instance[impulse_number_box[i,j]].transform.localPosition += new Vector3(pW*scale/5,0,0);
								else if(impulse_times[i,j] < 15) _instance[impulse_number_box[i,j]].transform.localPosition -= new Vector3(pW*scale/5,0,0);
								else if(impulse_times[i,j] < 20) _instance[impulse_number_box[i,j]].transform.localPosition += new Vector3(pW*scale/5,0,0);
							}
							// Codes 3 and 4 move along y only, 3 toward +y first and 4 toward -y
							// first.
							if(impulse_check_box[i,j] == 3){
								if(impulse_times[i,j] < 0) {}
								else if(impulse_times[i,j] < 5) _instance[impulse_number_box[i,j]].transform.localPosition += new Vector3(0,pW*scale/5,0);
								else if(impulse_times[i,j] < 10) _instance[impulse_number_box[i,j]].transform.localPosition -= new Vector3(0,pW*scale/5,0);
								else if(impulse_times[i,j] < 15) _instance[impulse_number_box[i,j]].transform.localPosition += new Vector3(0,pW*scale/5,0);
								else if(impulse_times[i,j] < 20) _instance[impulse_number_box[i,j]].transform.localPosition -= new Vector3(0,pW*scale/5,0);
							}
							if(impulse_check_box[i,j] == 4){
								if(impulse_times[i,j] < 0) {}
								else if(impulse_times[i,j] < 5) _instance[impulse_number_box[i,j]].transform.localPosition -= new Vector3(0,pW*scale/5,0);
								else if(impulse_times[i,j] < 10) _instance[impulse_number_box[i,j]].transform.localPosition += new Vector3(0,pW*scale/5,0);
								else if(impulse_times[i,j] < 15) _instance[impulse_number_box[i,j]].transform.localPosition -= new Vector3(0,pW*scale/5,0);
								else if(impulse_times[i,j] < 20) _instance[impulse_number_box[i,j]].transform.localPosition += new Vector3(0,pW*scale/5,0);
							}
							// Time 20 applies no offset, so after that tick the counter becomes 21
							// and the cell is cleared. A run therefore lasts 21 ticks plus any
							// negative start.
							impulse_times[i,j]++;
							if(impulse_times[i,j] > 20){
								impulse_check_box[i,j] = 0;
								impulse_times[i,j] = 0; 
							}
						}
					}
					else {
						// A cell in lag neither moves nor advances its timer on this tick.
						impulse_lag_box[i,j]--;
					}
					// Any cell with a pending code or remaining lag keeps the effect alive. A cell
					// whose lag has just dropped to 0 still counts if its code is set.
					if(impulse_check_box[i,j] > 0 || impulse_lag_box[i,j] > 0) play_flag = true;
				}
			}
			// The flag is only lowered here, once every cell in the grid has settled.
			if(!play_flag){
				impulse_check_flag = false;
			}
		}
	}
