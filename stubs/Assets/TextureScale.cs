// Stand-in for the TextureScale script: resizes a texture in place, each new pixel blended from
// the four nearest old ones (bilinear, corners kept).
using UnityEngine;

/// <summary>
/// Each new pixel samples source position x * (w - 1) / (newWidth - 1), so going from 4 wide to 7
/// steps by 0.5 and keeps both edge columns.
/// </summary>
public static class TextureScale
{
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        Color[] src = tex.GetPixels();
        int w = tex.width;
        int h = tex.height;
        float xRatio = (w - 1) / (float)Mathf.Max(1, newWidth - 1);
        float yRatio = (h - 1) / (float)Mathf.Max(1, newHeight - 1);
        Color[] dst = new Color[newWidth * newHeight];
        for (int y = 0; y < newHeight; y++)
        {
            float fy = y * yRatio;
            int y0 = Mathf.FloorToInt(fy);
            int y1 = Mathf.Min(y0 + 1, h - 1);
            for (int x = 0; x < newWidth; x++)
            {
                float fx = x * xRatio;
                int x0 = Mathf.FloorToInt(fx);
                int x1 = Mathf.Min(x0 + 1, w - 1);
                Color bottom = Color.Lerp(src[y0 * w + x0], src[y0 * w + x1], fx - x0);
                Color top = Color.Lerp(src[y1 * w + x0], src[y1 * w + x1], fx - x0);
                dst[y * newWidth + x] = Color.Lerp(bottom, top, fy - y0);
            }
        }
        tex.Resize(newWidth, newHeight);
        tex.SetPixels(dst);
        tex.Apply();
    }
}
