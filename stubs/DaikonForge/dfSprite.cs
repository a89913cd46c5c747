// Stand-in for Daikon Forge GUI: dfSprite, dfSlicedSprite, dfTextureSprite, dfWebSprite; they hold the image they would draw.
using UnityEngine;

public class dfSprite : dfControl
{
	public string spriteName;

	public string SpriteName { get { return spriteName; } set { spriteName = value; } }
}

public class dfSlicedSprite : dfSprite { }

public class dfTextureSprite : dfControl
{
	public Texture texture;
	public Texture Texture { get { return texture; } set { texture = value; } }
}

public class dfWebSprite : dfTextureSprite
{
}
