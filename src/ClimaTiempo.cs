using UnityEngine;
using VacuumShaders.CurvedWorld;


public class ClimaTiempo : MonoBehaviour {

	//Este script sirve para decorar el ambiente: curvatura del mundo, música por zona, nieve y monedas
	//Se ajusta a lo que prefieras con sonidos, nieve, etc
    public static ClimaTiempo current; //Para llamarlo desde otros scripts;
	/// <summary>
	/// Starts at -1 because Start calls iniciaMusica, which raises it to 0 for the first zone.
	/// </summary>
	public int zona=-1; //inicia en 0
	public bool mover=true;//Esto funciona para pausar el juego al final
	public bool espera=true;//Esto solo es una espera para que se carguen todos los elementos en el cpu luego pasa a false
	public AudioClip[] audios;
	public Transform[] monedas;//se instancian al azar a lo largo del recorrido al iniciar
	public Transform jugador;
	private moverVR jugadorVR;
	public float bendX=10;
	public float bendY=15;
	public ParticleSystem nieve;
	private float actualBendX;
	private float actualBendY;
	public float velocidadJugador;//la determinas desde los eventos
	public float velocidadCurvatura;//idem
	public AudioClip cambioZona;
	public AudioClip[] musica;
	private int indiceMusica=0;
	private bool bendX_suma;
	private bool bendX_resta;
	private bool bendY_suma;
	private bool bendY_resta;


	void Awake () {
	jugadorVR=jugador.GetComponent<moverVR>();
	// Set in Awake so other scripts can use it from their Start or Update.
	ClimaTiempo.current=this; //definimos la instancia de la clase para usar desde otros scripts luego,,, ej ClimaTiempo.current.final();
    float posicion=50;
	float extra=10;
	int vueltaColor=4;
	int bloque=0;
	int PosAnterior=0;
	int[] pos=new int[]{-3,0,3};
	
		// 280 slots, 10 units apart from z=50, so the last one is at z=2840. Slots 31–49, 91–119
		// and 161–189 stay empty.
		for(int i=0;i<280;i++){
			bool hayMoneda= true;
			
			if((i > 30 && i< 50 )||( i > 90 && i < 120) || ( i > 160 && i < 190)){
				hayMoneda=false;
			}
									
			if(hayMoneda){
				Transform coin= Instantiate(monedas[Random.Range(0,monedas.Length)],Vector3.zero,Quaternion.identity) as Transform;
				Vector3 temp=coin.position;
				temp.x=PosAnterior;
				temp.y=1;
				temp.z=posicion;
				// The lane (-3, 0 or 3) is drawn after the coin's x is set, so the first run has 6
				// coins and later runs have 5. The count carries across empty slots.
				if(bloque>vueltaColor){
				PosAnterior=pos[Random.Range(0,pos.Length)];
				bloque=0;
				}
				coin.position=temp;
				bloque++;
			}
			posicion=posicion+extra;
		}
	}

	void Start (){
	CurvedWorld_GlobalController.get._V_CW_Fog_Density_GLOBAL=1;
	// Pushes the inspector speeds to the player; jugador must carry moverVR.
	cambiaVelocidad(velocidadJugador,velocidadCurvatura);
	iniciaMusica();

	}

	

	void FixedUpdate(){
	efectoCurvo();
	
	// Snow only after Start and three zone triggers. Outside zone 3 it is stopped and hidden every
	// fixed step.
	if(zona==3){
	nieve.gameObject.SetActive(true);
	if(!nieve.isPlaying){
	nieve.Play();	
	}

	}else{
	nieve.Stop();
	nieve.gameObject.SetActive(false);
	}
	}
     void Update(){
	if(!mover){
	   if (Input.touchCount>0){
		// After final, any touch returns to the intro scene.
		Application.LoadLevel("VR_INTRO");
	   }
	}
	 
	}
public void iniciaMusica(){
		zona++;
		audio.Stop();
		audio.clip=musica[indiceMusica];
		audio.loop=true;
		audio.Play();
		audio.PlayOneShot(cambioZona);		
		// final reads musica[indiceMusica] without advancing it, so musica needs one clip more
		// than the number of iniciaMusica calls.
		indiceMusica++;
}

public void final(){
	audio.Stop();
	audio.clip=musica[indiceMusica];
	audio.loop=true;
	audio.Play();
	audio.PlayOneShot(cambioZona);
	mover=false;	
}

void efectoCurvo(){
	// Nothing bends until moverVR clears espera, five seconds after start.
	if(!espera){
	// Whichever direction runs first clears the opposite flag, so once the target is passed
	// neither branch runs and the value is rounded instead of swinging back. Until the first
	// cambiaDireccionCurvatura every flag is false and the bend stays at 0.
	if(actualBendX<bendX && bendX_suma){
		bendX_resta=false;
		actualBendX+=Time.deltaTime*velocidadCurvatura;
	}else if(actualBendX>bendX && bendX_resta){
			bendX_suma=false;
			actualBendX-=Time.deltaTime*velocidadCurvatura;
	}else{
	actualBendX=Mathf.Round(actualBendX);

	}
	
	if(actualBendY<bendY && bendY_suma){
		bendY_resta=false;
		actualBendY+=Time.deltaTime*velocidadCurvatura;
	}else if(actualBendY>bendY && bendY_resta){
			bendY_suma=false;
			actualBendY-=Time.deltaTime*velocidadCurvatura;
	}else{
	actualBendY=Mathf.Round(actualBendY);

	}
	
	CurvedWorld_GlobalController.get._V_CW_X_Bend_Size_GLOBAL=actualBendX;
	CurvedWorld_GlobalController.get._V_CW_Y_Bend_Size_GLOBAL=actualBendY;
	}
}
public void cambiaVelocidad(float velJ=0,float velC=0){
	velocidadJugador=velJ;
	velocidadCurvatura=velC;
	jugadorVR.velocidad=velJ;


}
public void cambiaDireccionCurvatura(float x,float y){

bendX=x;
bendY=y;
bendX_suma=true;
bendX_resta=true;
bendY_suma=true;
bendY_resta=true;

}



public void suena(string nombreAudio){
//Utilizar esta función para reproducir sonidos externos, es decir no los reproduce automáticamente, los invocas desde otro script como ClimaTiempo.current.suena("noise1");
	foreach (AudioClip aud in audios){
			// The first clip whose name matches plays once; an unknown name plays nothing.
			if(aud.name==nombreAudio){
			audio.PlayOneShot(aud);
			return;
			}

	}

}


}
