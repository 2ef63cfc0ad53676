/*
 * Each frame, touch handling runs only while switchcount equals 2.
 */
using UnityEngine;

public partial class puzzle_main : MonoBehaviour
{
    void Update()
    {
        if (switchcount == 2)
        {
            touchEvent();
        }
    }
}
