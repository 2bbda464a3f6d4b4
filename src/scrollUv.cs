/*
 * Scrolls a texture by adding uvAnimationRate times the frame time to an offset each frame and
 * applying it to textureName. The default rate of (1, 0) moves one full tile along U every second.
 */
using UnityEngine;

public class scrollUv : MonoBehaviour {

	public Material mat;
	private Vector2 uvOffset = Vector2.zero;
	public Vector2 uvAnimationRate = new Vector2(1.0f,0.0f);
	public string textureName = "_MainTex";

	void Start() {
		if( mat == null ) {
			// Renderer.material gives this renderer its own material instance, so other objects
			// that share the material do not scroll.
			mat = GetComponent<Renderer>().material;
		}
	}
	void LateUpdate() {
		uvOffset += (uvAnimationRate * Time.deltaTime);
		mat.SetTextureOffset(textureName, uvOffset);
	}
}
