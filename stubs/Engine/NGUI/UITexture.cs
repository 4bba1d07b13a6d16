// Stand-in for NGUI's UITexture: a widget showing a texture (held, not drawn).
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}
