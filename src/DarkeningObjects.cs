/*
 * Variant of DarkeningObject that drives several renderers at once, starting them all at
 * blackColor and blending toward white.
 */
using UnityEngine;

public class DarkeningObjects : DarkeningObject
{
    /// <summary>
    /// This array hides the base class's single private renderer field under the same name.
    /// </summary>
    public MeshRenderer[] meshRendererReference;
    // Use this for initialization
    void Start()
    {

        // White is fixed as the bright end, so ChangeColor(1) gives white and ChangeColor(0.5)
        // gives the color halfway between blackColor and white.
        terminalColor = Color.white;
 
            for (int i = 0; i < meshRendererReference.Length; i++)
            {
                Material n_material = new Material(Shader.Find(meshRendererReference[i].material.shader.name));
                Texture n_texture = meshRendererReference[i].material.mainTexture;
                meshRendererReference[i].material = n_material;
                meshRendererReference[i].material.mainTexture = n_texture;
                meshRendererReference[i].material.color = blackColor;
            }
         
    }

    public override void ChangeColor(float _value)
    {
        for (int i = 0; i < meshRendererReference.Length; i++)
        {
            //Le lerp c'est dans l'autre sens pour une raison totalement obscure
            meshRendererReference[i].material.color = Color.Lerp(blackColor, terminalColor, _value);
        }
    }
}
