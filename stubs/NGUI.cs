// Stand-in for NGUI's widgets: they keep what the scripts set; nothing is drawn.
using UnityEngine;

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public float alpha = 1;
	public void MakePixelPerfect() { }
}
