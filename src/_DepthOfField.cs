using UnityEngine;

/// <summary>
/// Post effect that blurs each frame into blurRT with blurShader, then passes that blur as _BlurTex
/// to dofShader while copying the frame to the output; both materials are made in Start and
/// destroyed with the component.
/// </summary>
public class _DepthOfField : MonoBehaviour {

    public Shader dofShader;
    private Material dofMat;

    public Shader blurShader;
    private Material blurMat;
    public RenderTexture blurRT;

    void Start ()
    {
        blurMat = new Material(blurShader);
        dofMat = new Material(dofShader);

    }

    void OnDestroy()
    {
        Destroy(blurMat);
        Destroy(dofMat);
    }

	
	void OnRenderImage (RenderTexture src, RenderTexture dst)
    {
        // Created only once, at the first frame's size, and never resized afterwards.
        if(blurRT == null)
        {
            blurRT = new RenderTexture(src.width, src.height, 16);
        }

        blurMat.SetVector("offsets", new Vector4(1.5f / Screen.width, 2f / Screen.height, 0, 0));
        Graphics.Blit(src, blurRT, blurMat);

        dofMat.SetTexture("_BlurTex", blurRT);
        Graphics.Blit(src, dst, dofMat);

    }

}
