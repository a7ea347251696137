/*
 * Scales the attached UISprite uniformly whenever the screen's height-to-width ratio changes, and
 * disables itself if no UISprite is present.
 */
using UnityEngine;

public class SpriteStretch : MonoBehaviour
{
    private UISprite    uiSprite        = null;
	private float       fCurRate        = 1.0f;

    void OnEnable()
    {
        uiSprite = gameObject.GetComponent<UISprite>();
        if (uiSprite == null)
        {
            this.enabled = false;
            return;
        }

		// Resetting to 1 makes the next Update rescale unless the ratio works out to exactly 1.
		fCurRate = 1;
    }

    void Update()
    {
        // At 1024×768, 0.75 × 1.7777777 ≈ 1.333 is used as is. At 2400×1080, 0.45 × 1.7777777 =
        // 0.8 is below 1, so 2.222 × 0.5625 = 1.25 is used instead.
        float dRate = ((float)UnityEngine.Screen.height / UnityEngine.Screen.width) * 1.7777777f;
        if (fCurRate != dRate)
        {
            fCurRate = dRate;

            dRate = dRate < 1 ? ((float)UnityEngine.Screen.width / UnityEngine.Screen.height) * 0.5625f : dRate;
            if (uiSprite)
            {
                uiSprite.transform.localScale = new Vector3(dRate, dRate, 1);
            }
            else
            {
                this.enabled = false;
            }
        }
    }
}
