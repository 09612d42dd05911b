// Stand-in for NGUI's drawn widgets (UIWidget, UILabel, UISprite, UI2DSprite, UITexture), UIAtlas, UIDrawCall, UIPanel and UICamera.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
    public float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }
    public int depth { get; set; }
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    public void SetDimensions(int w, int h) { width = w; height = h; }
    /// <summary>Asks for the widget to be drawn again; nothing is drawn headless.</summary>
    public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
    [SerializeField] Font mTrueTypeFont;
    public string text { get; set; } = "";
    public Color effectColor { get; set; } = Color.black;
    public Font trueTypeFont { get => mTrueTypeFont; set => mTrueTypeFont = value; }
}

/// <summary>A sprite sheet asset.</summary>
public class UIAtlas : Object { }

public class UISprite : UIWidget
{
    public UIAtlas atlas { get; set; }
    public string spriteName { get; set; }
}

public class UI2DSprite : UIWidget
{
    /// <summary>The sprite to show (NGUI swaps it in at its next update).</summary>
    public Sprite nextSprite { get; set; }
}

public class UIDrawCall
{
    public delegate void OnRenderCallback(Material mat);
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;
    public Texture mainTexture { get => mTexture; set => mTexture = value; }
    /// <summary>Raised each frame the texture is drawn (active, enabled and holding a texture).</summary>
    public UIDrawCall.OnRenderCallback onRender;
    // Headless there is no draw-call material, so the callback gets null.
    void LateUpdate() { if (mTexture != null) onRender?.Invoke(null); }
}

public class UIPanel : MonoBehaviour
{
    /// <summary>Offset of the clipped view (what a scroll view has scrolled to).</summary>
    public Vector2 clipOffset { get; set; }
}

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> enabledCameras = new List<UICamera>();
    void OnEnable() => enabledCameras.Add(this);
    void OnDisable() => enabledCameras.Remove(this);
    /// <summary>The camera of the first enabled UI camera (null when there is none).</summary>
    public static Camera mainCamera => enabledCameras.Where(c => c).Select(c => c.GetComponent<Camera>()).FirstOrDefault();
}
