/*
 * Drives the scenes that Scenes builds through Run, Touch and RunToNextLevel, and checks what the
 * scripts leave behind: one job per test first, then the rules the jobs rest on. The engine keeps
 * its state in statics, so every test but IntroLoader and IntroVideo begins with VR, which clears
 * input, reseeds Random with 7 and loads a fresh VR scene. Application.levels and Application.quit
 * outlive a scene load, so the tests compare request counts or reset quit first. Roll fixes a
 * single random draw where a test needs a chosen outcome.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;
using Xunit;
using static Scenes;

// One test a job on the scenes that the example builds, then the rules the jobs rest on.
// All in one class, so they run one at a time: the engine's state is static.
public class JobTests {
	static CurvedWorld_GlobalController CW{get{return CurvedWorld_GlobalController.get;}}

	/// <summary>
	/// Seed 7 makes every Random.Range draw of the build repeat from run to run; clearing input
	/// keeps a key or touch left by an earlier test from acting.
	/// </summary>
	static ClimaTiempo VR(float seconds){
		Input.keys.Clear();
		Input.touchCount=0;
		Random.seed=7;
		Load("VR");
		Run(seconds);
		return clima;
	}
	// A coin of that kind, in a lane other than the one given.
	static Collider Coin(string tag,float notLane){
		foreach(Collider c in Colliders()){
			if(c.tag==tag && c.transform.position.x!=notLane){return c;}
		}
		return null;
	}
	static string Shot(ClimaTiempo clima){
		return clima.audio.oneShots[clima.audio.oneShots.Count-1].name;
	}

	[Fact]
	public void CoinTrack(){
		VR(0.02f);
		int coins=0,teletons=0;
		foreach(Collider c in Colliders()){
			if(c.tag!="COIN" && c.tag!="TELETON"){continue;}
			if(c.tag=="COIN"){coins++;}else{teletons++;}
			Vector3 p=c.transform.position;
			Assert.Equal(1,p.y);
			Assert.Contains(p.x,new float[]{-3,0,3});
		}
		// The 280 slots, less the gaps of 19, 29 and 29 slots that CoinGapsAndLaneRuns checks,
		// leave 203.
		Assert.Equal(203,coins+teletons);
		Assert.True(coins>0 && teletons>0);
	}

	[Fact]
	public void RunStartAndPlayerRun(){
		ClimaTiempo clima=VR(0.02f);
		Transform me=player.transform;
		Assert.Equal(1,CW._V_CW_Fog_Density_GLOBAL);
		Assert.Equal(10,player.velocidad);
		Assert.Equal("zona0",clima.audio.clip.name);
		Assert.True(clima.audio.loop && clima.audio.isPlaying);
		// With VR's one frame this makes 246 frames, 4.92 s, and the player must still be waiting;
		// ten more frames, 5.12 s, must end the wait.
		Run(4.9f);
		Assert.True(clima.espera);
		Assert.Equal(0,me.position.z);
		Run(0.2f);
		Assert.False(clima.espera);
		float z=me.position.z;
		Run(1);
		// A speed of 10 over 50 frames of 0.02 s gives 10 units, checked to 3 decimals.
		Assert.Equal(10,me.position.z-z,3);
		Assert.Equal(5,me.position.y);
	}

	[Fact]
	public void CoinPickupAndNamedSounds(){
		ClimaTiempo clima=VR(5.1f);
		// Lane 0 is left out because the player starts at x 0, so following the coin has to move
		// the player; the teleton comes from yet another lane for the same reason.
		Collider coin=Coin("COIN",0);
		Collider teleton=Coin("TELETON",coin.transform.position.x);
		Touch(player,coin);
		Assert.False(coin.gameObject.activeSelf);
		Assert.Equal("coinc",Shot(clima));
		Run(1);
		Assert.Equal(coin.transform.position.x,player.transform.position.x);
		Touch(player,teleton);
		Assert.False(teleton.gameObject.activeSelf);
		Assert.Equal("teleton",Shot(clima));
		Run(1);
		Assert.Equal(teleton.transform.position.x,player.transform.position.x);
		int shots=clima.audio.oneShots.Count;
		// After the player touches the CPUJUMP collider, a coin that the CPU runner touches must
		// still hide and add exactly one one-shot.
		Touch(player,jump);
		coin=Coin("COIN",9);
		Touch(cpu,coin);
		Assert.False(coin.gameObject.activeSelf);
		Assert.Equal(shots+1,clima.audio.oneShots.Count);
	}

	[Fact]
	public void CurveAndSpeedChange(){
		VR(5.1f);
		Touch(curve,player);
		Assert.Equal(20,player.velocidad);
		Run(1);
		// One second after the curve trigger, both bends must have moved 3 from 0, toward Altibajo
		// -5 and Curvas 8, checked to one decimal.
		Assert.Equal(-3,CW._V_CW_X_Bend_Size_GLOBAL,1);
		Assert.Equal(3,CW._V_CW_Y_Bend_Size_GLOBAL,1);
	}

	[Fact]
	public void ZoneChangeAndFinish(){
		ClimaTiempo clima=VR(5.1f);
		Touch(zones[0],player);
		Assert.Equal(1,clima.zona);
		Assert.Equal("zona1",clima.audio.clip.name);
		Assert.Equal("cambioZona",Shot(clima));
		Touch(zones[1],player);
		Touch(zones[2],player);
		Touch(zones[3],player);
		Assert.Equal("meta",clima.audio.clip.name);
		Assert.True(clima.audio.loop);
		Assert.False(clima.mover);
		float z=player.transform.position.z;
		Run(1);
		Assert.Equal(z,player.transform.position.z);
		Animation anim=cpu.GetComponent<Animation>();
		Assert.Equal("win",anim.clip.name);
		Assert.True(anim.isPlaying);
	}

	[Fact]
	public void Snow(){
		ClimaTiempo clima=VR(0.1f);
		Assert.False(clima.nieve.gameObject.activeSelf);
		// Three zone triggers during the wait must turn snow on; setting zona to 4 directly then
		// checks that snow is stopped and hidden again.
		for(int i=0;i<3;i++){Touch(zones[i],player);}
		Run(0.02f);
		Assert.True(clima.nieve.gameObject.activeSelf && clima.nieve.isPlaying);
		clima.zona=4;
		Run(0.02f);
		Assert.False(clima.nieve.gameObject.activeSelf || clima.nieve.isPlaying);
	}

	[Fact]
	public void BackToTheIntro(){
		VR(5.1f);
		Touch(zones[3],player);
		Input.touchCount=1;
		Assert.Equal("VR_INTRO",RunToNextLevel());
	}

	[Fact]
	public void CpuRunner(){
		VR(0.02f);
		// Overtaking is off before any frame can move the runner, so the last check measures only
		// its steady 5 units a second.
		cpu.puedeAdelantar=false;
		Transform runner=cpu.transform;
		GameObject worn=shoes.gameObject;
		Assert.False(worn.activeSelf);
		Touch(cpu,water);
		Assert.True(worn.activeSelf);
		Touch(cpu,water,false);
		Assert.False(worn.activeSelf);
		Animation anim=cpu.GetComponent<Animation>();
		Touch(cpu,jump);
		Assert.Equal("win",anim.clip.name);
		Assert.Equal(1.5f,anim["win"].speed);
		Touch(cpu,jump,false);
		Assert.Equal("corre",anim.clip.name);
		float z=runner.localPosition.z;
		Run(1);
		Assert.Equal(5,runner.localPosition.z-z,3);
	}

	[Fact]
	public void Obstacle(){
		VR(0.02f);
		obstaculo_grande o=obstacle;
		Assert.Equal("roca",o.obstaculo.name);
		Touch(o,water);
		Assert.False(o.gameObject.activeSelf);
		o.gameObject.SetActive(true);
		Touch(o,shoes);
		Assert.False(o.gameObject.activeSelf);
	}

	[Fact]
	public void WaterAnimation(){
		VR(0.02f);
		Material m=water.material;
		Assert.Equal("agua0",m.mainTexture.name);
		// Three more frames make 0.08 s, short of the 0.1 s step; each following 0.1 s must show
		// the next texture, wrapping back to agua0 after agua2.
		Run(0.06f);
		Assert.Equal("agua0",m.mainTexture.name);
		string seen="";
		for(int i=0;i<3;i++){
			Run(0.1f);
			seen+=m.mainTexture.name+" ";
		}
		Assert.Equal("agua1 agua2 agua0 ",seen);
	}

	[Fact]
	public void HorizonScroll(){
		VR(0.02f);
		Material m=horizon.material;
		float x=m.mainTextureOffset.x;
		Run(0.5f);
		Assert.Equal(0.05f,m.mainTextureOffset.x-x,3);
	}

	[Fact]
	public void ColliderEraser(){
		VR(0.02f);
		int before=Colliders().Length;
		eraser.find=true;
		Run(0.02f);
		Assert.Equal(before,eraser.colliders.Count);
		eraser.clearCollider=true;
		Run(0.02f);
		Assert.False(eraser.find || eraser.clearCollider);
		Collider[] left=Colliders();
		Assert.Single(left);
		Assert.Equal("Player",left[0].tag);
	}

	[Fact]
	public void IntroLoader(){
		Load("VR_INTRO");
		Assert.Equal("VR",RunToNextLevel());
		Assert.Equal(2,Time.timeSinceLevelLoad,2);
	}

	[Fact]
	public void IntroVideo(){
		Screen.width=5120;
		Screen.height=2880;
		Load("VIDEO");
		Assert.Equal("MENU",RunToNextLevel());
		Assert.Equal("jm1.mp4",Handheld.movie);
		Run(0.1f);
		Assert.Equal(2560,Screen.width);
		Assert.Equal(1440,Screen.height);
	}

	[Fact]
	public void EscapeQuits(){
		VR(0.02f);
		// quit is static and a scene load leaves it set, so it is reset here to keep an earlier
		// test's Escape from passing this one.
		Application.quit=false;
		Input.keys.Add(KeyCode.Escape);
		Run(0.02f);
		Assert.True(Application.quit);
	}

	[Fact]
	public void CoinGapsAndLaneRuns(){
		VR(0.02f);
		float[] lane=new float[280];
		for(int i=0;i<280;i++){lane[i]=9;}
		foreach(Collider c in Colliders()){
			// The slot is (z-50)/10 rounded, so z 50 is slot 0 and z 2840 is slot 279, and a coin
			// beyond that throws; x 9 marks an empty slot because no lane has it.
			if(c.tag=="COIN" || c.tag=="TELETON"){lane[(int)System.Math.Round((c.transform.position.z-50)/10)]=c.transform.position.x;}
		}
		int n=0;
		// before starts at 0, so a first coin outside lane 0 counts as a change at coin 1 and
		// fails the check.
		float before=0;
		for(int i=0;i<280;i++){
			bool gap=(i>=31 && i<=49) || (i>=91 && i<=119) || (i>=161 && i<=189);
			Assert.Equal(gap,lane[i]==9);
			if(gap){continue;}
			n++;
			// The first run holds coins 1-6, each later one 5; a lane can only change where a run starts.
			if(lane[i]!=before){Assert.True(n>=7 && (n-7)%5==0,"lane changed at coin "+n);}
			before=lane[i];
		}
	}

	[Fact]
	public void BendStaysZeroUntilTheCurveThenStopsAtTarget(){
		VR(6);
		Assert.Equal(0,CW._V_CW_X_Bend_Size_GLOBAL);
		Assert.Equal(0,CW._V_CW_Y_Bend_Size_GLOBAL);
		Touch(curve,player);
		bool reachedX=false,reachedY=false;
		for(int i=0;i<300;i++){
			Run(0.02f);
			// Once past its target a bend never swings back past it.
			float x=CW._V_CW_X_Bend_Size_GLOBAL,y=CW._V_CW_Y_Bend_Size_GLOBAL;
			Assert.False(reachedX && x>-5 || reachedY && y<8);
			reachedX=reachedX || x<=-5;
			reachedY=reachedY || y>=8;
		}
		Assert.Equal(-5,CW._V_CW_X_Bend_Size_GLOBAL);
		Assert.Equal(8,CW._V_CW_Y_Bend_Size_GLOBAL);
	}

	[Fact]
	public void OvertakeGoesPast20BackBelowMinus10AndNorunEndsIt(){
		VR(0.02f);
		cpu.puedeAdelantar=false;
		Run(5.1f);
		Transform runner=cpu.transform;
		runner.localPosition=Vector3.zero;
		cpu.puedeAdelantar=true;
		// A draw of 997 must leave the runner at local z 0 for two frames, and a draw of 998 must
		// start an overtake.
		Roll(1000,997);
		Run(0.04f);
		Assert.Equal(0,runner.localPosition.z);
		Roll(1000,998);
		float most=0,least=0;
		for(int i=0;i<1000;i++){
			float last=runner.localPosition.z;
			Run(0.02f);
			most=System.Math.Max(most,runner.localPosition.z);
			least=System.Math.Min(least,runner.localPosition.z);
			// Stops once the runner has gone below 0 and a frame leaves it unmoved, after at most
			// 1000 frames.
			if(least<0 && last==runner.localPosition.z){break;}
		}
		Assert.InRange(most,20f,20.2f);
		Assert.InRange(least,-10.2f,-10f);
		Touch(cpu,norun);
		float z=runner.localPosition.z;
		Run(60);
		Assert.Equal(z,runner.localPosition.z);
	}

	// Seeds Random so that its next Range(0,max) gives value.
	static void Roll(int max,int value){
		// Tries seeds 1, 2 and so on until a fresh generator's first Range(0,max) gives value,
		// then reseeds with that seed so the next call repeats the draw; value must lie in [0,max)
		// or the loop never ends.
		int seed=0;
		do{Random.seed=++seed;}while(Random.Range(0,max)!=value);
		Random.seed=seed;
	}

	[Fact]
	public void ObstacleTurnsUpTo50AndIgnoresWaterUnlessAsked(){
		VR(0.02f);
		obstaculo_grande o=obstacle;
		o.transform.rotation=Quaternion.identity;
		// A draw of 51 must keep the obstacle facing +z, and a draw of 50 must turn it round to
		// face -z.
		Roll(100,51);
		o.variacion();
		Assert.Equal(1,(o.transform.rotation*Vector3.forward).z,3);
		Roll(100,50);
		o.variacion();
		Assert.Equal(-1,(o.transform.rotation*Vector3.forward).z,3);
		o.ocultarEnAgua=false;
		Touch(o,water);
		Assert.True(o.gameObject.activeSelf);
	}

	[Fact]
	public void EraserRemovesBothCollidersOfAnObject(){
		VR(0.02f);
		GameObject o=obstacle.gameObject;
		// A second Collider on the object; GetComponent gives the first it finds, so null means
		// both are gone.
		o.AddComponent<Collider>();
		eraser.find=true;
		Run(0.02f);
		eraser.clearCollider=true;
		Run(0.02f);
		Assert.Null(o.GetComponent<Collider>());
	}

	[Fact]
	public void UnknownSoundEarlyTouchAndScreenEdge(){
		ClimaTiempo clima=VR(5.1f);
		int shots=clima.audio.oneShots.Count;
		clima.suena("nada");
		Assert.Equal(shots,clima.audio.oneShots.Count);
		int asked=Application.levels.Count;
		Input.touchCount=1;
		Run(1);
		Assert.Equal(asked,Application.levels.Count);
		for(int width=1280;width<1282;width++){
			Screen.width=width;
			Screen.height=720;
			Load("VIDEO");
			RunToNextLevel();
			Assert.Equal(width==1280?720:360,Screen.height);
		}
	}
}
