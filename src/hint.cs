/*
 * Hides itself once active for over two seconds, resetting its timer.
 */
using UnityEngine;

public class hint : MonoBehaviour
{
    private void Update()
    {
        timer += Time.deltaTime;
        if (timer > 2)
        {
            timer = 0;
            gameObject.SetActive(false);
        }
        
    }
    private float timer = 0;
}
