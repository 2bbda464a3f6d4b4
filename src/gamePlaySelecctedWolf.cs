/*
 * Sets this renderer's main texture in Awake from PlayerSelection_Script.Z, loading one of three
 * wolf textures from Resources for 0, 1 or 2. Any other value leaves the material unchanged.
 */
using UnityEngine;

public class gamePlaySelecctedWolf : MonoBehaviour {

	public Texture[] mesh;
	void Start () 
	{
		print(PlayerSelection_Script.Z);
	}
	void Awake() 
	{
		if(PlayerSelection_Script.Z==0)
		{
			gameObject.GetComponent<Renderer>().material.mainTexture=(Texture)Resources.Load("wolfTex_04");
		}
		if(PlayerSelection_Script.Z==1)
		{
			gameObject.GetComponent<Renderer>().material.mainTexture=(Texture)Resources.Load("wolfTex_01");
		}
		if(PlayerSelection_Script.Z==2)
		{
			gameObject.GetComponent<Renderer>().material.mainTexture=(Texture)Resources.Load("wolfTex_02");
		}
	}
}
