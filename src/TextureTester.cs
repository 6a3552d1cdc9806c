/*
 * Test component that, when C is pressed, passes its five character diffuse textures to
 * TextureCombiner.CombineCharacterTextures and keeps the result in combinedTexture.
 */
using UnityEngine;

public class TextureTester : MonoBehaviour {

	public Texture2D baseDiffuse;
	public Texture2D headDiffuse;
	public Texture2D torsoDiffuse;
	public Texture2D armsDiffuse;
	public Texture2D legsDiffuse;
	
	public Texture2D combinedTexture;

	void Awake() {
	    		
	}
	
	public void CombineTextures() {
		combinedTexture = TextureCombiner.CombineCharacterTextures(baseDiffuse, headDiffuse, torsoDiffuse, armsDiffuse, legsDiffuse);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.C)) {
			CombineTextures();
		}
	}
}
