// The start: it plays the host's part. It builds in code the scenes that the scripts name, with blank named
// placeholders for clips and textures, runs the stand-in's frame loop, delivers what physics and a player
// would, and prints what each job did.
using System;
using System.Globalization;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using static Scenes;

/// <summary>
/// Each VR build stores its scripts and colliders here for Program and the tests; loading VIDEO or
/// VR_INTRO leaves these fields pointing at the last VR scene's objects, which NewScene has already
/// dropped from GameObject.scene.
/// </summary>
public static class Scenes {
	public static ClimaTiempo clima;
	public static moverVR player;
	public static pjVR cpu;
	public static zonaVR[] zones;
	public static setCurvaVelocidad curve;
	public static obstaculo_grande obstacle;
	public static Renderer water;
	public static Renderer horizon;
	public static collider_ERASER eraser;
	public static Collider shoes,jump,norun;

	// Builds a level as a scene load would; MENU has no script in this project and stays empty.
	public static void Load(string level){
		// NewScene empties GameObject.scene, drops pending Invoke and coroutine calls and zeroes
		// timeSinceLevelLoad, so the old level's scripts get no more frames; a name that matches
		// no branch, such as MENU, leaves the scene empty.
		Application.NewScene();
		if(level=="VIDEO"){
			Make("video","Untagged").AddComponent<playVideo>();
		}else if(level=="VR_INTRO"){
			Make("intro","Untagged").AddComponent<loadVR>();
		}else if(level=="VR"){
			VR();
		}
	}

	/// <summary>
	/// Objects join GameObject.scene in the order they are made, and Frame wakes scripts in that
	/// order, so the controller made first sets get before any later Awake runs; every field below
	/// is set before the first Frame.
	/// </summary>
	static void VR(){
		Make("curvedWorld","Untagged").AddComponent<CurvedWorld_GlobalController>();
		GameObject p=Trigger("player","VR").gameObject;
		player=p.AddComponent<moverVR>();
		GameObject c=Make("clima","Untagged");
		c.AddComponent<AudioSource>();
		clima=c.AddComponent<ClimaTiempo>();
		clima.jugador=p.transform;
		clima.velocidadJugador=10;
		clima.velocidadCurvatura=3;
		clima.musica=Assets<AudioClip>("zona0","zona1","zona2","zona3","meta");
		clima.cambioZona=Assets<AudioClip>("cambioZona")[0];
		clima.audios=Assets<AudioClip>("coinc","teleton");
		clima.monedas=new Transform[]{Prefab("COIN"),Prefab("TELETON")};
		clima.nieve=Make("nieve","Untagged").AddComponent<ParticleSystem>();

		// The CPU runner goes along beside the player.
		GameObject r=Trigger("cpu","Player").gameObject;
		// The parent setter keeps the world position, here the origin. From then on the runner's
		// position is the player's plus its localPosition, which the tests read as the runner's
		// own movement.
		r.transform.parent=p.transform;
		r.AddComponent<Animation>();
		cpu=r.AddComponent<pjVR>();
		cpu.corre=Assets<AnimationClip>("corre")[0];
		cpu.win=Assets<AnimationClip>("win")[0];
		cpu.velocidad=1.5f;
		cpu.puedeAdelantar=true;
		shoes=Trigger("zapatos","ZAPATOS");
		shoes.transform.parent=r.transform;
		cpu.zapatosAgua=new Transform[]{shoes.transform};

		zones=new zonaVR[4];
		for(int i=0;i<4;i++){
			zones[i]=Trigger("zona"+(i+1),"Untagged").gameObject.AddComponent<zonaVR>();
		}
		zones[3].ultima=true;
		curve=Trigger("curva","Untagged").gameObject.AddComponent<setCurvaVelocidad>();
		curve.Altibajo=-5;
		curve.Curvas=8;
		curve.nuevaVelocidadCurvatura=3;
		curve.nuevaVelocidadJugador=20;

		GameObject o=Trigger("obstaculo","obstaculo").gameObject;
		// Made a child before obstaculo_grande is added, so it is already in the obstacle's child
		// list; the tests expect it as obstaculo.
		Make("roca","Untagged").transform.parent=o.transform;
		obstacle=o.AddComponent<obstaculo_grande>();
		obstacle.rotarSegunOrientacion=true;
		obstacle.ocultarEnAgua=true;

		// The Renderer supplies the Material whose texture animaTextura sets; the Collider tagged
		// WATER is what Touch passes to other scripts.
		water=Trigger("agua","WATER").gameObject.AddComponent<Renderer>();
		animaTextura a=water.gameObject.AddComponent<animaTextura>();
		a.texturas=Assets<Texture>("agua0","agua1","agua2");
		a.velocidad=0.1f;
		jump=Trigger("bote","CPUJUMP");
		norun=Trigger("noCorre","NORUN");
		horizon=Make("horizonte","Untagged").AddComponent<Renderer>();
		horizon.gameObject.AddComponent<texture_offset>();
		eraser=Make("eraser","Untagged").AddComponent<collider_ERASER>();
	}

	/// <summary>
	/// The GameObject constructor already adds the Transform and puts the object into
	/// GameObject.scene, so every Make belongs to the current scene.
	/// </summary>
	static GameObject Make(string name,string tag){
		GameObject g=new GameObject(name);
		g.tag=tag;
		return g;
	}
	static Collider Trigger(string name,string tag){
		return Make(name,tag).AddComponent<Collider>();
	}
	// A prefab is an asset, not a scene object.
	static Transform Prefab(string tag){
		GameObject g=Trigger(tag.ToLower(),tag).gameObject;
		GameObject.scene.Remove(g);
		return g.transform;
	}
	// Blank placeholders, named.
	static T[] Assets<T>(params string[] names) where T:UnityEngine.Object,new(){
		T[] a=new T[names.Length];
		for(int i=0;i<names.Length;i++){
			a[i]=new T();
			a[i].name=names[i];
		}
		return a;
	}

	public static void Run(float seconds){
		// The frame count is seconds over deltaTime, rounded: at 0.02 s, Run(5) is 250 frames and
		// Run(0.02f) is one.
		for(int i=0;i<Math.Round(seconds/Time.deltaTime);i++){Application.Frame();}
	}
	// Runs until a script asks for a level, at most a minute, and gives that level.
	public static string RunToNextLevel(){
		// LoadLevel only appends to Application.levels, so a rise in the count marks a new
		// request; 3000 frames of 0.02 s make the minute. The level is not loaded here: the caller
		// passes the result to Load.
		int asked=Application.levels.Count;
		for(int i=0;i<3000 && Application.levels.Count==asked;i++){Application.Frame();}
		return Application.levels.Count==asked?null:Application.levels[Application.levels.Count-1];
	}
	// Physics' part: other enters (or leaves) the trigger of target.
	public static void Touch(Component target,Component other,bool enter=true){
		// SendMessage reaches every MonoBehaviour on target's object, even an inactive one, with
		// the first Collider of other's object; if that object has none, the scripts get null.
		target.gameObject.SendMessage(enter?"OnTriggerEnter":"OnTriggerExit",other.GetComponent<Collider>());
	}
	public static Collider[] Colliders(){
		// FindObjectsOfType builds its array with Collider as the element type, so the as cast
		// succeeds; inactive objects and removed ones, such as the prefabs, are left out.
		return UnityEngine.Object.FindObjectsOfType(typeof(Collider)) as Collider[];
	}
}

public static class Program {
	static CurvedWorld_GlobalController cw;

	/// <summary>
	/// Up to two decimals in invariant culture: 1.456 gives "1.46" and 3 gives "3".
	/// </summary>
	static string N(float f){return f.ToString("0.##",CultureInfo.InvariantCulture);}
	static string Bend(){return "bend "+N(cw._V_CW_X_Bend_Size_GLOBAL)+"/"+N(cw._V_CW_Y_Bend_Size_GLOBAL);}

	public static void Main(){
		Screen.width=2560;
		Screen.height=1440;
		Load("VIDEO");
		string next=RunToNextLevel();
		Console.WriteLine("intro video: played "+Handheld.movie+", screen "+Screen.width+"x"+Screen.height+", asks for "+next);
		Console.WriteLine("MENU: no script of it in this project; going on with VR_INTRO, as the menu would");
		Load("VR_INTRO");
		next=RunToNextLevel();
		Console.WriteLine("VR_INTRO: after "+N(Time.timeSinceLevelLoad)+" s asks for "+next);
		// Loads whatever VR_INTRO asked for; the lines below read player, clima, cpu and other
		// fields that only a VR load sets.
		Load(next);
		// One frame runs Awake and Start on the new scripts, so the state read below exists.
		Run(0.02f);

		Transform me=player.transform;
		AudioSource audio=clima.audio;
		cw=CurvedWorld_GlobalController.get;
		int[] lanes=new int[3];
		Collider coin=null,teleton=null;
		foreach(Collider c in Colliders()){
			if(c.tag!="COIN" && c.tag!="TELETON"){continue;}
			// The int cast comes before the division, which maps x -3, 0 and 3 to lanes 0, 1 and
			// 2; any other x would land in a wrong lane or outside the array.
			lanes[(int)c.transform.position.x/3+1]++;
			if(c.tag=="COIN"){coin=c;}else{teleton=c;}
		}
		Console.WriteLine("coins laid: "+(lanes[0]+lanes[1]+lanes[2])+"; in lane -3: "+lanes[0]+", 0: "+lanes[1]+", 3: "+lanes[2]);
		Console.WriteLine("start: fog "+N(cw._V_CW_Fog_Density_GLOBAL)+", player speed "+N(player.velocidad)+", music "+audio.clip.name+" loops "+audio.loop);
		Run(5);
		Console.WriteLine("5 s: waiting "+clima.espera+", "+Bend()+", player z "+N(me.position.z));
		Run(1);
		Console.WriteLine("6 s: player y "+N(me.position.y)+" z "+N(me.position.z)+", CPU runner's local z "+N(cpu.transform.localPosition.z));
		Touch(curve,me);
		Run(1);
		Console.WriteLine("curve trigger, 1 s later: "+Bend()+", player speed "+N(player.velocidad));
		Run(3);
		Console.WriteLine("3 s later: "+Bend());
		Touch(me,coin);
		Touch(me,teleton);
		Run(1);
		Console.WriteLine("coins touched: shown "+coin.gameObject.activeSelf+"/"+teleton.gameObject.activeSelf+", one-shots "+Names(audio)+", player x "+N(me.position.x));

		Animation anim=cpu.GetComponent<Animation>();
		Touch(cpu,water);
		string line="CPU runner: shoes in water "+shoes.gameObject.activeSelf;
		Touch(cpu,water,false);
		Touch(cpu,jump);
		line+=", out "+shoes.gameObject.activeSelf+"; jump plays "+anim.clip.name+" at "+N(anim["win"].speed);
		Touch(cpu,jump,false);
		Touch(cpu,norun);
		Console.WriteLine(line+", then "+anim.clip.name+"; after NORUN may overtake "+cpu.puedeAdelantar);

		GameObject o=obstacle.gameObject;
		line="obstacle: child "+obstacle.obstaculo.name+", faces z "+N((o.transform.rotation*Vector3.forward).z);
		Touch(obstacle,water);
		line+=", shown after water "+o.activeSelf;
		o.SetActive(true);
		Touch(obstacle,shoes);
		Console.WriteLine(line+", after shoes "+o.activeSelf);
		Console.WriteLine("water texture "+water.material.mainTexture.name+", horizon offset "+N(horizon.material.mainTextureOffset.x));

		for(int i=0;i<4;i++){
			Touch(zones[i],me);
			Run(0.1f);
			Console.WriteLine("zone trigger "+(i+1)+": zone "+clima.zona+", music "+audio.clip.name+", snow "+(clima.nieve.gameObject.activeSelf && clima.nieve.isPlaying)+", moving "+clima.mover);
		}
		float z=me.position.z;
		Run(1);
		Console.WriteLine("finish: player moved "+N(me.position.z-z)+" in 1 s, CPU runner plays "+anim.clip.name+", one-shots "+Names(audio));

		int before=Colliders().Length;
		eraser.find=true;
		Run(0.02f);
		eraser.clearCollider=true;
		Run(0.02f);
		Console.WriteLine("eraser: "+before+" colliders, "+eraser.colliders.Count+" found, "+Colliders().Length+" left");
		// Escape is held for one frame and released before the touch, so the quit flag and the
		// level request come from separate frames.
		Input.keys.Add(KeyCode.Escape);
		Run(0.02f);
		Input.keys.Clear();
		Input.touchCount=1;
		next=RunToNextLevel();
		Console.WriteLine("Escape: quit "+Application.quit+"; a touch after the finish asks for "+next+"; levels asked: "+string.Join(", ",Application.levels));
	}

	/// <summary>
	/// All one-shots so far, separated by spaces, e.g. "coinc teleton".
	/// </summary>
	static string Names(AudioSource audio){
		string names="";
		foreach(AudioClip c in audio.oneShots){names+=" "+c.name;}
		return names.Trim();
	}
}
