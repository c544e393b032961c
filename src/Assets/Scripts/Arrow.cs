/*
 * Makes a sprite flicker by swapping its SpriteRenderer between two sprites every FlickerTime
 * seconds, restarting the loop each time the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class Arrow : MonoBehaviour
{
    //REFERENCES
    SpriteRenderer ren;

    //PUBLIC VARIABLE
    public Sprite Sprite1, Sprite2;
    public float FlickerTime = 0.6f;

    IEnumerator BeginFlicker()
    {

        while (true)
        {
            yield return new WaitForSeconds(FlickerTime);

            // Any sprite other than Sprite1, including none, is replaced by Sprite1.
            if (ren.sprite == Sprite1)
                ren.sprite = Sprite2;
            else
                ren.sprite = Sprite1;
        }
    }

    void OnEnable()
    {
        ren = gameObject.GetComponent<SpriteRenderer>();
        // Stops the earlier loop so that enabling the object again runs only one flicker.
        StopAllCoroutines();
        StartCoroutine(BeginFlicker());
    }
}
