/*
 * Tints one mesh between a black color and its starting color: Start swaps in a fresh material
 * that keeps the shader and main texture, and ChangeColor blends by a 0 to 1 value.
 */
using UnityEngine;

public class DarkeningObject : MonoBehaviour
{
    public Color terminalColor;

    public Color blackColor;

    private MeshRenderer meshRendererReference;

    // Use this for initialization
    void Start()
    {
        meshRendererReference = this.gameObject.GetComponent<MeshRenderer>();

        Material n_material = new Material(Shader.Find(meshRendererReference.material.shader.name));
        Texture n_texture = meshRendererReference.material.mainTexture;
        // The material's color before the swap becomes the full-brightness end of the blend.
        terminalColor = meshRendererReference.material.color;

        meshRendererReference.material = n_material;
        meshRendererReference.material.mainTexture = n_texture;
    }
    
    public virtual void  ChangeColor(float _value)
    {

        //Le lerp c'est dans l'autre sens pour une raison totalement obscure
        meshRendererReference.material.color = Color.Lerp(blackColor, terminalColor, _value);
    }
}
