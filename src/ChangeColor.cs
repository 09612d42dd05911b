/*
 * Image effect that sets the material's _Color from color and blits each rendered frame through
 * that material into rt.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[ExecuteInEditMode]
public class ChangeColor : ImageEffectBase
{
    [HideInInspector]
    public RenderTexture rt;

    [HideInInspector]
    public Vector4 color;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        material.SetVector("_Color", color);
        Graphics.Blit(source, rt, material);
    }
}
