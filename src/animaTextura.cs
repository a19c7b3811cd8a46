using UnityEngine;
using System.Collections;

public class animaTextura : MonoBehaviour {
//Anima la textura del sprite de Agua
	public Texture[] texturas;
	public float velocidad=0.05f;
	// Use this for initialization
	void Start () {
		StartCoroutine("texturiza");
	}
	
	/// <summary>
	/// Loops forever, wrapping to index 0; an empty texturas array throws on the first frame.
	/// </summary>
	IEnumerator texturiza(){
		int i=0;	
		while(true){

			renderer.material.mainTexture=texturas[i];
			if(i<texturas.Length-1){
			i++;
			}else{
			i=0;
			}
		
		yield return new WaitForSeconds( velocidad );
		
		}

	}
			

}
