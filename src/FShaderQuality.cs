/*
 * Caps the shader LOD of this renderer's shared material by a quality level, taken from
 * QualityManager when useDeviceQuality is set. Because maximumLOD is set on the shader, every
 * material using that shader is affected.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class FShaderQuality : MonoBehaviour {

	public Material sharedMaterial ;
	public FShaderQualityType shaderQuality ;

	public bool useDeviceQuality = true ;

	public void UpdateShader() {

		// Levels above Medium get 301, levels above Low get 201, and all others get 101.
		if( shaderQuality > FShaderQualityType.Medium ) {
			sharedMaterial.shader.maximumLOD = 301 ;
		}
		else if( shaderQuality > FShaderQualityType.Low ) {
			sharedMaterial.shader.maximumLOD = 201 ;
		}
		else {
			sharedMaterial.shader.maximumLOD = 101 ;
		}
	}

	// Use this for initialization
	public void Awake () {
		if( useDeviceQuality ) {
			if( QualityManager.CurrentQuality == Quality.High )
				shaderQuality = FShaderQualityType.High ;
			else if( QualityManager.CurrentQuality == Quality.Medium )
				shaderQuality = FShaderQualityType.Medium ;
			else if( QualityManager.CurrentQuality == Quality.Low )
				shaderQuality = FShaderQualityType.Low ;
		}

		sharedMaterial = this.renderer.sharedMaterial ;
		if( sharedMaterial ) {
			UpdateShader() ;
		}
	}
}
