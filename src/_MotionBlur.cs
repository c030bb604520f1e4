using UnityEngine;

/// <summary>
/// Accumulation motion blur: each frame is blended into a persistent texture with _AccumOrig set to
/// one minus the blur weight, then shown. EnableMotionBlur and DisableMotionBlur start optional
/// fades, during which Update ramps mediumBlurAmout linearly over smoothTime; the fade-out ends by
/// disabling the component, and OnDisable then frees the texture and material.
/// </summary>
public class _MotionBlur : MonoBehaviour {

    public float blurAmount = 0.8f;
    public bool smoothIn = true;
    public bool smoothOut = true;
    public float smoothTime = 0.5f;

    public Shader shader;
    private Material mat;

    private RenderTexture accumTexture;

    private bool startSmoothIn;
    private float smoothInEndTime;

    private bool startSmoothOut;
    private float smoothOutEndTime;
    public float mediumBlurAmout;

	void OnEnable ()
    {
        // Without render texture support the component turns itself off before any material
        // exists.
        if(!SystemInfo.supportsRenderTextures)
        {
            this.enabled = false;
            return;
        }

        mat = new Material(shader);
        mat.hideFlags = HideFlags.HideAndDontSave;
	}

    void OnDisable()
    {
        DestroyImmediate(accumTexture);
        accumTexture = null;
        DestroyImmediate(mat);
    }

    public void EnableMotionBlur()
    {
        enabled = true;
        startSmoothOut = false;
        if(smoothIn)
        {
            startSmoothIn = true;
            smoothInEndTime = Time.time + smoothTime;
        }
    }

    public void DisableMotionBlur()
    {
        if(smoothOut)
        {
            smoothOutEndTime = Time.time + smoothTime;
            startSmoothOut = true;
        }
        else
        {
            enabled = false;
        }
    }

    void Update()
    {
        if (smoothIn && startSmoothIn)
        {
            if (Time.time > smoothInEndTime)
            {
                startSmoothIn = false;
            }
            // Progress is elapsed time over smoothTime; with smoothTime 0.5 and blurAmount 0.8,
            // 0.25 seconds in gives 0.5 and a weight of 0.4.
            mediumBlurAmout = Mathf.Lerp(0f, blurAmount, (Time.time + smoothTime - smoothInEndTime) / smoothTime);
        }

        if (smoothOut && startSmoothOut)
        {
            if (Time.time > smoothOutEndTime)
            {
                startSmoothOut = false;
                enabled = false;
            }
            // Remaining time over smoothTime, so the weight falls from blurAmount to zero as the
            // fade ends.
            mediumBlurAmout = Mathf.Lerp(0f, blurAmount, (smoothOutEndTime - Time.time) / smoothTime);
        }

    }
	
	void OnRenderImage (RenderTexture src, RenderTexture dst)
    {
        // Rebuilt on first use or when the frame size changes, and seeded with the current frame
        // so blending starts from it.
        if(accumTexture == null || accumTexture.width != src.width || accumTexture.height != src.height)
        {
            DestroyImmediate(accumTexture);
            accumTexture = new RenderTexture(src.width, src.height, 0);
            accumTexture.hideFlags = HideFlags.HideAndDontSave;
            Graphics.Blit(src, accumTexture);
        }

        if(startSmoothIn || startSmoothOut)
        {
            mediumBlurAmout = Mathf.Clamp(mediumBlurAmout, 0.0f, 1.0f);
            mat.SetFloat("_AccumOrig", 1 - mediumBlurAmout);
        }
        else
        {
            blurAmount = Mathf.Clamp(blurAmount, 0.0f, 1.0f);
            mat.SetFloat("_AccumOrig", 1.0f - blurAmount);
        }

        Graphics.Blit(src, accumTexture, mat);
        Graphics.Blit(accumTexture, dst);
	}
}
