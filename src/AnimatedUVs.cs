/*
 * Scrolls one material's texture offset each frame by uvAnimationRate times speed and the frame
 * time, resetting x to zero once it reaches one.
 */
using UnityEngine;

public class AnimatedUVs : MonoBehaviour {
	
	public int materialIndex = 0;
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public string textureName = "_MainTex";
	public float speed = 1.0f;
	
	Vector2 uvOffset = Vector2.zero;
	
	void LateUpdate() {
		uvOffset += (uvAnimationRate*Time.deltaTime)*speed;
		if(uvOffset.x >= 1f){
			uvOffset.x = 0;
		}
		if( renderer.enabled )
		{
			renderer.materials[ materialIndex ].mainTextureOffset = uvOffset;
		}
			
	}
}
