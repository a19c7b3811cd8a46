using UnityEngine;

public class loadVR : MonoBehaviour {

	// Use this for initialization
	void Start () {
	// Loads the VR scene two seconds after this scene starts.
	Invoke("cargar",2);	
	}
	void cargar(){
	Application.LoadLevel("VR");
	}
	
		

}
