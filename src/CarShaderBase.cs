/*
 * Runs even in the editor and limits the shared material's shader LOD every frame from carQuality:
 * above Medium uses 501, Medium uses 301, and anything lower uses 201.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CarShaderBase : MonoBehaviour {

	public Material sharedMaterial;
	public CarQuality carQuality = CarQuality.High;

	public void UpdateShader() 
	{
		if(carQuality > CarQuality.Medium) {
			// maximumLOD is set on the Shader, so it affects every material using that shader.
			sharedMaterial.shader.maximumLOD = 501;
		}
		else if(carQuality > CarQuality.Low) {
			sharedMaterial.shader.maximumLOD = 301;
		}
		else {
			sharedMaterial.shader.maximumLOD = 201;
		}
			
	}

	public void Update()
	{
		if(sharedMaterial) {
			UpdateShader();
		}
	}

}
