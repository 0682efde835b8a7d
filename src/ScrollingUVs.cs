/*
 * Scrolls the texture offset of every material in mat at uvAnimationRate per second, and fades
 * their shared tint toward the color last passed to SetColor.
 */
using UnityEngine;

public class ScrollingUVs : MonoBehaviour
{
    private string textureName = "_MainTex";
    private string colorName = "_TintColor";
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public Material[] mat;

    Color targetColor;
    Color currentColor;

    Vector2 uvOffset = Vector2.zero;

    private float timer;
    void Start()
    {
        currentColor= mat[0].GetColor(colorName);
        targetColor = currentColor;
    }

    public void SetColor(Color target)
    {
        timer = 0;
        // The fade restarts from the previous target color, not from the color shown partway
        // through a fade.
        currentColor =targetColor;
        targetColor = target;
        targetColor.a = .75f;
    }
    void LateUpdate()
    {
        timer += Time.deltaTime;
        uvOffset += (uvAnimationRate * Time.deltaTime);
       
        for (int i = 0; i < mat.Length; i++)
        {
            mat[i].SetTextureOffset(textureName, uvOffset);
            // Lerp clamps timer to 1, so the fade completes after one second; at 0.5 s it is
            // halfway.
            mat[i].SetColor(colorName, Color.Lerp(currentColor, targetColor,timer/1));
        }
    }
}
