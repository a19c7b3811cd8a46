/*
 * Drives the player forward at velocidad once ClimaTiempo.current.espera is cleared five seconds
 * after Start, stops when mover turns false, and slides it toward the x of the last coin or
 * TELETON picked up at height 5; pickups are hidden and sound through suena.
 */
using UnityEngine;


public class moverVR : MonoBehaviour {
	//este personaje se mueve hacia adelante en la VR y mantiene la orientación original
	private Transform trans;
	public float velocidad;
	private float coinpos;


	// Use this for initialization
	void Awake () {
	trans=transform;
	

	}

	void Start () {
	Invoke("comienzaTour",5);
		
	}

	void comienzaTour(){
	ClimaTiempo.current.espera=false;		
	}
	
	void FixedUpdate () {
	if(!ClimaTiempo.current.espera && ClimaTiempo.current.mover){
	trans.Translate(Vector3.forward*Time.deltaTime*velocidad);
	// Each physics step moves at most 0.5 units toward that lane, so once at height 5 a shift from
	// x=-3 to 3 takes twelve steps.
	trans.position = Vector3.MoveTowards (trans.position,new Vector3(coinpos,5,trans.position.z),0.5f);

	}

	}
	void OnTriggerEnter(Collider col) {
	if(col.tag=="COIN"){
	col.gameObject.SetActive(false);
	coinpos=col.transform.position.x;
	ClimaTiempo.current.suena("coinc");
	
	}else if(col.tag=="TELETON"){
	col.gameObject.SetActive(false);
	coinpos=col.transform.position.x;
	ClimaTiempo.current.suena("teleton");
	
	}
	}
	void Update () {

	 //Escape android
    if (Input.GetKey(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Escape))
    {
        Application.Quit();
    }
	}
		

}
