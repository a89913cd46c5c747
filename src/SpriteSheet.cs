using UnityEngine;

/// <summary>
/// Like SpriteLoop, but it plays once and destroys its GameObject after frame 35, which is shown even
/// when a slow frame passes over it. It needs at least 36 frames, such as 6x6; otherwise frame 35 is
/// never reached and the object stays.
/// </summary>
public class SpriteSheet : MonoBehaviour {
	
	// Horizontal and vertical number of frames on texture
	public int _uvTieX = 4;
	public int _uvTieY = 4;
	// Frames per second
	public int _fps = 1;
	public int index;
	private Vector2 _size;
	private Renderer _myRenderer;
	private float lastKnownTime;
	private int _lastIndex = -1;

	void Start()
	{
		// Calculate vectors for animation so we can skip calculating it each frame
		_size = new Vector2(1f / _uvTieX, 1f / _uvTieY);
		// Get Renderer component
		_myRenderer = renderer;
		// Check for renderer and material
		if (_myRenderer == null ){
			enabled = false;
		}
		lastKnownTime = Time.timeSinceLevelLoad;
	}
	
	void Update()
	{
		// Calculate current index; it stops at frame 35, so it never wraps past the last frame
		index = (int)(Mathf.Min((Time.timeSinceLevelLoad-lastKnownTime)* _fps, 35) % (_uvTieX*_uvTieY));
		// Show each new frame until frame 35 has been shown
		if(index != _lastIndex && _lastIndex != 35){
			// Split into horizontal and vertical index
			int uIndex = index % _uvTieX;
			int vIndex = index / _uvTieX;
			
			// Build offset
			// v coordinate is the bottom of the image in opengl so we need to invert.
			Vector2 offset = new Vector2(uIndex * _size.x, 1.0f - _size.y - vIndex * _size.y);
		
			_myRenderer.material.SetTextureOffset ("_MainTex", offset);
			_myRenderer.material.SetTextureScale ("_MainTex", _size);
			_lastIndex = index;
		}else if(_lastIndex == 35){
			// The Update after frame 35 is shown destroys the object, so that frame is visible for
			// one rendered frame rather than a full 1/_fps.
			Destroy(gameObject);
		}
	}
}
