using System.Collections;
using UnityEngine;

public static class CoroutineUtilities
{
    // A custom implimentation of WaitForSeconds since Time.Timescale
    // effects the default time tracker
    public static IEnumerator WaitForRealTime(float delay)
    { 
        while (true)
        {
            // Unscaled clock, so a delay of 2 lasts two real seconds even while Time.timeScale is
            // 1.5.
            float pauseEndTime = Time.realtimeSinceStartup + delay;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
            break;
        }
    }
}
