/*
 * Animates a UI Image's material texture offset at a constant rate, adding scaled frame time to
 * the offset in LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollMaterial : MonoBehaviour
{
    public int materialIndex = 0;
    public CanvasRenderer ourRenderer;
    public Image ourImage;
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";

    Vector2 uvOffset = Vector2.zero;

    void Start()
    {
    }

    void LateUpdate()
    {
        uvOffset += (uvAnimationRate * Time.deltaTime);
        ourImage.material.SetTextureOffset(textureName, uvOffset);
    }
}
