using UnityEngine;

public class pjVR : MonoBehaviour {
//Este personaje es el j1 que aparece en la VR en las diferentes zonas
private Animation _anim;
public AnimationClip corre;
public AnimationClip win;
public float velocidad;
public Transform[] zapatosAgua;//tenis o zapatillas o botas si hay agua
private bool unico;
private bool mover;
private int direccion=1;
public bool puedeAdelantar;//si está en true el personaje puede adelantarse al jugador, sino se queda atrás

	void Awake () {
	_anim=GetComponent<Animation>();
	}
	void Start(){
		foreach(Transform t in zapatosAgua){
		 t.gameObject.SetActive(false);	
		}
	}
	
	// Update is called once per frame
	void Update () {
	// The win animation starts once when the run ends; unico keeps it from restarting every frame.
	if(ClimaTiempo.current.espera){return;}

	if(!ClimaTiempo.current.mover){//si termino el circuito
	if(!unico){
	_anim.clip=win;
	_anim[win.name].speed=velocidad;
	_anim.Play();
	unico=true;
	}
	}

	}

	void OnTriggerEnter(Collider col) {
	if(col.tag=="WATER"){
		foreach(Transform t in zapatosAgua){
		 t.gameObject.SetActive(true);
		}
	}else if(col.tag=="NORUN"){
		// Nothing here sets this back to true. An overtake already under way still finishes,
		// because the check runs only while stopped.
		puedeAdelantar=false;
	}else if(col.tag=="CPUJUMP"){//cuando un bote o algo en el camino le hace saltar pasa la nueva animacion
	print("salta");
	 _anim.Stop();
	// The jump uses the win clip. On exit, corre plays at its own speed.
	_anim.clip=win;
	_anim[win.name].speed=velocidad;
	_anim.Play();

	}else if(col.tag=="COIN"){
	col.gameObject.SetActive(false);
	
	ClimaTiempo.current.suena("coinc");
	
	}else if(col.tag=="TELETON"){
	col.gameObject.SetActive(false);
	
	ClimaTiempo.current.suena("teleton");
	
	}

	}
	void OnTriggerExit(Collider col) {
	if(col.tag=="WATER"){
		foreach(Transform t in zapatosAgua){
		 t.gameObject.SetActive(false);
		}


	}else if(col.tag=="CPUJUMP"){
	 _anim.Stop();
	_anim.clip=corre;
	_anim.Play();
	}
	
	
	}
	void FixedUpdate () {
	// No return here, so the overtake roll below also runs while waiting.
	if(ClimaTiempo.current.espera){transform.Translate(Vector3.forward*Time.deltaTime*5);}

	if(!mover){//Si no se está moviendo
		if(!puedeAdelantar){return;}//falso siempre quedará atràs
		// Random.Range(0,1000) gives 0–999, so only 998 or 999 pass: 2 in 1000 per fixed step.
		if(Random.Range(0,1000)>997){
		mover=true;

		}

	
	return;
	}
	// Goes ahead until local z passes 20, drops back below -10, then stops and waits for the next
	// roll.
	if(transform.localPosition.z>20){
	direccion=-1;	

	}else if(transform.localPosition.z<-10){
	direccion=1;
	mover=false;

	}
	transform.Translate(Vector3.forward*Time.deltaTime*5*direccion);

	}
		

}
