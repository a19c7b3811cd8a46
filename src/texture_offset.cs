using UnityEngine;

public class texture_offset : MonoBehaviour {
//Para realizar el efecto de ir hacia el horizonte utiliza un mesh 3D y texturas....
//Dicho plano solamente crees que se mueve pero en realidad es un efecto a través de texturas Tiling y offset que son auténticas.
//El Delay se puede animar desde el editor de Unity en las animaciones del plano.(las texturas de los planos fueron repetidas y dibujadas a mano)
//Solamente al plano le apuntas el material que es con texture offset desde la usualidad del material en los parámetros del shader que debes elegir.

private Renderer mesh;
public float delay=0.1f;
	// Use this for initialization
	void Start () {
	mesh=transform.renderer;
	}
	
	// Update is called once per frame
	void Update () {
		// The new offset is delay units per second past the old one. With delay 0.1 at 60 frames
		// per second, each frame adds about 0.0017.
		float offsetX=mesh.material.mainTextureOffset.x+Time.deltaTime*delay;
		if(offsetX>delay){
		mesh.material.mainTextureOffset=Vector2.zero;
		}else{
		mesh.material.mainTextureOffset=new Vector2(offsetX,0);
		}
	
	}
}
