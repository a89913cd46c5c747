using UnityEngine;

/// <summary>
/// Scrolls one material's texture every LateUpdate and can ripple the mesh vertices in Update.
/// </summary>
public class skriptaReka : MonoBehaviour {
 
	public Vector2 uvAnimationRate = new Vector2( 0.05f, -0.1f );

	bool talasanje = false;
	bool uprosceno = false;
	float skala = 0.01F;
	float frekvencijaTalasanja = 2.5f;
	Vector3[] verteksi;
	string textureName = "_MainTex";
	Vector2 uvOffset= Vector2.zero;
	Vector3 vertex = Vector3.zero;
	int materijal = 0;
	float dY;
	float doprinosX;
	float doprinosY;

	void Update()
	{

		if( talasanje ){
			Mesh mesh = GetComponent<MeshFilter>().mesh;

			// The first vertex read is kept as the rest pose. Each frame's offsets are applied to
			// it, not to the last result, so the waves do not build up.
			if( verteksi == null ) {
				verteksi = mesh.vertices;
			}
				
			Vector3[] eksv = new Vector3[verteksi.Length];
			
			if ( uprosceno ){
				// uprosceno, jer su nam poznate vrednosti za y koordinate verteksa (z u blenderu)
				// znaci odmah mozemo koristiti sinus funkciju 
				dY = Mathf.Sin( Time.time * frekvencijaTalasanja ) * skala;

			}
			for( int i=0; i < eksv.Length; i++ ) {									
				vertex = verteksi[i];
				if ( !uprosceno ){
					// Two sine waves phased by x and z put neighbouring vertices out of step. The
					// height change is at most 2 * skala = 0.02.
					doprinosX = Mathf.Sin( Time.time * frekvencijaTalasanja + verteksi[i].x ) * skala;
					doprinosY = Mathf.Sin( Time.time * frekvencijaTalasanja + verteksi[i].z ) * skala;

					vertex.y	+= doprinosX + doprinosY;
				} else
				// znaci dY je zapravo vrednost f(t) = sin( t ) za svakocije 
				// iscrtavanje frejma, ocigledno je to ista vrednost za sve verteksa  
					vertex.y	+= dY;

				eksv[i] = vertex;
			}
			mesh.vertices = eksv;
			// Normals are recomputed only for the per-vertex wave, because a uniform y shift
			// leaves them unchanged.
			if ( !uprosceno )
				mesh.RecalculateNormals();	
		}
	}
	 
	void LateUpdate()
	{
		// The offset is never wrapped. A rate of (0.05, -0.1) moves it by (-0.05, +0.1) per
		// second.
		uvOffset -= uvAnimationRate * Time.deltaTime;
		if( renderer.enabled )
		{
			renderer.materials[ materijal ].SetTextureOffset( textureName, uvOffset );
		}
	}
}
