using UnityEngine;

public class Crosshair : MonoBehaviour
{

    Texture2D m_CrosshairTex;
    Color fillColor = Color.green;
    Vector2 lastKnownCameraViewportSize;
    Rect m_CrosshairRect;

    internal Camera myCamera;
    internal int myIndex;

    void Start()
    {
        // Solid 6x6 texture, drawn in the centre of this player's viewport.
        m_CrosshairTex = new Texture2D(6, 6);
        Color[] pix = m_CrosshairTex.GetPixels();
        for (int i = 0; i < pix.Length; ++i)
        {
            pix[i] = fillColor;
        }

        m_CrosshairTex.SetPixels(pix);
        m_CrosshairTex.Apply();

        // myCamera has to be set before Start runs. GameManager sets it right after AddComponent.
        lastKnownCameraViewportSize = new Vector2(myCamera.pixelWidth, myCamera.pixelHeight);
        CalculateRect();
    }

    void Update()
    {
        // The rect is rebuilt only when the viewport size changes.
        if (lastKnownCameraViewportSize.x != myCamera.pixelWidth || lastKnownCameraViewportSize.y != myCamera.pixelHeight)
        {
            lastKnownCameraViewportSize = new Vector2(myCamera.pixelWidth, myCamera.pixelHeight);
            CalculateRect();
        }
    }

    void CalculateRect()
    {
        // Centres the texture inside the camera's pixel rect. A 800x600 viewport at x offset 800
        // gives a left edge of (800-6)/2+800 = 1197. GUI y counts from the top of the screen, and
        // pixelRect y from the bottom.
        m_CrosshairRect = new Rect((lastKnownCameraViewportSize.x - m_CrosshairTex.width) / 2 + myCamera.pixelRect.x,
                                    Screen.height - myCamera.pixelRect.y - (lastKnownCameraViewportSize.y + m_CrosshairTex.height) / 2,
                                    m_CrosshairTex.width,
                                   m_CrosshairTex.height);
    }

    void OnGUI()
    {
        GUI.DrawTexture(m_CrosshairRect, m_CrosshairTex);

    }

    void OnDestroy() {
        Debug.Log("Destroying crosshair for " + (myIndex + 1));
    }
}
