using UnityEngine;

/// <summary>
/// Loops through a grid of frames on the main texture at _fps, counting from when Start ran.
/// </summary>
public class SpriteLoop : MonoBehaviour {
	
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
	
	/// <summary>
	/// The frame wraps over the grid. With 4x4 frames at 8 fps, 2.5 s gives 20 % 16 = frame 4,
	/// which is column 0, row 1.
	/// </summary>
	void Update()
	{
		// Calculate current index
		index = (int)((Time.timeSinceLevelLoad-lastKnownTime)* _fps % (_uvTieX*_uvTieY));
		// Repeat when exhausting all frames
		if(index != _lastIndex){
			// Split into horizontal and vertical index
			int uIndex = index % _uvTieX;
			// Rows count from the top. Row 1 of a 4-row sheet has v offset 1 - 0.25 - 0.25 = 0.5.
			int vIndex = index / _uvTieX;
			
			// Build offset
			// v coordinate is the bottom of the image in opengl so we need to invert.
			Vector2 offset = new Vector2(uIndex * _size.x, 1.0f - _size.y - vIndex * _size.y);
		
			// The material is touched only when the frame changes.
			_myRenderer.material.SetTextureOffset ("_MainTex", offset);
			_myRenderer.material.SetTextureScale ("_MainTex", _size);
			_lastIndex = index;
		}
	}
}
