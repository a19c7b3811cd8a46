using UnityEngine;

public class playVideo : MonoBehaviour {

    public Texture2D iconoSkip;
    public GUIStyle estiloBoton;
    public bool Loop=false;
    public string Level;
    public string VideoAndroidIos;
    public bool pasarDirecto;
    float reglaH;
    int ratio=0;
    private bool empezo;
    private bool escalado;

   

void Start () {
// Overrides any value set in the inspector.
VideoAndroidIos="jm1.mp4";
// Unity pauses while the movie plays, so Update runs only after it ends or is tapped.
Handheld.PlayFullScreenMovie(VideoAndroidIos,Color.black, FullScreenMovieControlMode.CancelOnInput);
}
	
	// Update is called once per frame
	void Update () {
	if(Time.timeSinceLevelLoad>0.1f){
	if(!escalado){
	// Runs once; screens wider than 1280 go to half width and height, e.g. 2560x1440 becomes
	// 1280x720.
	if(Screen.width>1280){
	 Screen.SetResolution(Screen.width/2,Screen.height/2,true);//reduce a la mitad la resolución de la pantalla
	}
	
	escalado=true;
	}
	Application.LoadLevel("MENU");
	 
	}
	
	}


}
