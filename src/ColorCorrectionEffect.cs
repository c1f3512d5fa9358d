/*
 * Binds textureRamp to the inherited material as _RampTex, then blits the camera image through
 * that material.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Color Correction (Ramp)")]
public class ColorCorrectionEffect : ImageEffectBase
{
	public Texture textureRamp;

	// Called by camera to apply image effect
	void OnRenderImage( RenderTexture source , RenderTexture destination  ){
		material.SetTexture("_RampTex", textureRamp);
		Graphics.Blit (source, destination, material);
	}
}
