// Stand-in for the Unity engine, a host that is not rebuilt here: only the members that the scripts in src/ call,
// under Unity's names. No physics, rendering, sound or video: contacts come through SendMessage, and what would be
// seen or heard is recorded. Members marked "own" are the stand-in's, for the host's part (frame loop, scene loading).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;

	// A new scene object with the original's name, tag and components, placed there.
	public static Object Instantiate(Object original,Vector3 position,Quaternion rotation){
		// Unity also copies the object's children and names the copy with "(Clone)" added; this
		// copies only the components after the Transform, each shallowly, and keeps the original
		// name.
		Component part=(Component)original;
		GameObject from=part.gameObject;
		GameObject copy=new GameObject(from.name);
		copy.tag=from.tag;
		for(int i=1;i<from.components.Count;i++){
			Component c=(Component)from.components[i].MemberwiseClone();
			c.gameObject=copy;
			copy.components.Add(c);
		}
		copy.transform.position=position;
		copy.transform.rotation=rotation;
		return copy.components[from.components.IndexOf(part)];
	}

	// An array of that element type, with the components of that type on active objects.
	public static Object[] FindObjectsOfType(Type type){
		List<Component> found=new List<Component>();
		foreach(GameObject g in GameObject.scene){
			if(!g.activeSelf){continue;}
			foreach(Component c in g.components){
				if(type.IsInstanceOfType(c)){found.Add(c);}
			}
		}
		Object[] result=(Object[])Array.CreateInstance(type,found.Count);
		for(int i=0;i<found.Count;i++){result[i]=found[i];}
		return result;
	}

	/// <summary>
	/// Unity destroys the whole object when given a GameObject; here only a Component is removed,
	/// and anything else is ignored.
	/// </summary>
	public static void DestroyImmediate(Object obj){
		Component c=obj as Component;
		if(c!=null){c.gameObject.components.Remove(c);}
	}
}

public class GameObject : Object {
	public static List<GameObject> scene=new List<GameObject>();//own: the loaded scene's objects
	public List<Component> components=new List<Component>();//own
	public string tag="Untagged";
	public Transform transform;
	public bool activeSelf=true;

	public GameObject(string name){
		this.name=name;
		transform=AddComponent<Transform>();
		scene.Add(this);
	}
	public void SetActive(bool value){activeSelf=value;}
	public T GetComponent<T>() where T:Component{
		foreach(Component c in components){
			if(c is T){return (T)c;}
		}
		return null;
	}
	public T AddComponent<T>() where T:Component,new(){
		T c=new T();
		c.gameObject=this;
		components.Add(c);
		return c;
	}
	// Calls that method, private ones too, on each script of the object.
	public void SendMessage(string methodName,object value){
		// Unity's SendMessage skips inactive objects; this one calls the scripts whether the
		// object is active or not.
		foreach(Component c in components.ToArray()){
			MonoBehaviour m=c as MonoBehaviour;
			if(m!=null){m.Call(methodName,value);}
		}
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform{get{return gameObject.transform;}}
	public string tag{get{return gameObject.tag;}}
	public new string name{get{return gameObject.name;}}
	public AudioSource audio{get{return GetComponent<AudioSource>();}}
	public Renderer renderer{get{return GetComponent<Renderer>();}}
	public T GetComponent<T>() where T:Component{return gameObject.GetComponent<T>();}
}

// Positions are kept relative to the parent; the parent's rotation is not applied to its children.
public class Transform : Component {
	private Transform up;
	private List<Transform> children=new List<Transform>();
	public Vector3 localPosition;
	public Quaternion rotation=Quaternion.identity;

	public Transform parent{
		get{return up;}
		set{Vector3 keep=position;up=value;value.children.Add(this);position=keep;}
	}
	public Vector3 position{
		get{return up==null?localPosition:up.position+localPosition;}
		set{localPosition=up==null?value:value-up.position;}
	}
	public void Translate(Vector3 translation){position=position+rotation*translation;}
	public Transform GetChild(int index){return children[index];}
}

public class MonoBehaviour : Component {
	internal bool awoken;//own

	public void Invoke(string methodName,float time){Application.Later(this,methodName,null,time);}
	public void StartCoroutine(string methodName){Application.Step(this,(IEnumerator)Call(methodName,null));}
	public static void print(object message){Console.WriteLine(message);}

	internal object Call(string method,object arg){//own: runs one of the script's messages
		MethodInfo m=GetType().GetMethod(method,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
		if(m==null){return null;}
		object[] args=m.GetParameters().Length==0?null:new object[]{arg};
		return m.Invoke(this,BindingFlags.DoNotWrapExceptions,null,args,null);
	}
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds){this.seconds=seconds;}
}

public static class Application {
	public static List<string> levels=new List<string>();//own: each level asked for
	public static bool quit;//own
	/// <summary>
	/// Only records the name, where Unity would load that scene.
	/// </summary>
	public static void LoadLevel(string name){levels.Add(name);}
	/// <summary>
	/// Only sets the flag, where Unity ends the running player.
	/// </summary>
	public static void Quit(){quit=true;}

	// own, the host's part: the calls that Invoke and the coroutines leave for later
	private class Pending {public MonoBehaviour who;public string method;public IEnumerator routine;public float due;}
	private static List<Pending> pending=new List<Pending>();

	internal static void Later(MonoBehaviour who,string method,IEnumerator routine,float delay){
		pending.Add(new Pending{who=who,method=method,routine=routine,due=Time.timeSinceLevelLoad+delay});
	}
	internal static void Step(MonoBehaviour who,IEnumerator routine){
		if(!routine.MoveNext()){return;}
		WaitForSeconds wait=routine.Current as WaitForSeconds;
		Later(who,null,routine,wait==null?0:wait.seconds);
	}

	// own: loading a scene drops the old scene's objects and pending calls
	public static void NewScene(){
		GameObject.scene.Clear();
		pending.Clear();
		Time.timeSinceLevelLoad=0;
	}

	// own: one frame, which is also one fixed step
	public static void Frame(){
		List<MonoBehaviour> fresh=new List<MonoBehaviour>();
		foreach(MonoBehaviour m in Scripts()){
			if(!m.awoken){
				m.awoken=true;
				fresh.Add(m);
				m.Call("Awake",null);
			}
		}
		foreach(MonoBehaviour m in fresh){m.Call("Start",null);}
		// FixedUpdate runs exactly once per frame here, where Unity may run it zero or several
		// times in one frame.
		foreach(MonoBehaviour m in Scripts()){m.Call("FixedUpdate",null);}
		foreach(MonoBehaviour m in Scripts()){m.Call("Update",null);}
		Time.timeSinceLevelLoad+=Time.deltaTime;
		foreach(Pending p in pending.ToArray()){
			if(p.due>Time.timeSinceLevelLoad+0.001f){continue;}
			pending.Remove(p);
			if(p.routine==null){p.who.Call(p.method,null);}else{Step(p.who,p.routine);}
		}
	}
	private static List<MonoBehaviour> Scripts(){
		List<MonoBehaviour> list=new List<MonoBehaviour>();
		foreach(GameObject g in GameObject.scene.ToArray()){
			if(!g.activeSelf){continue;}
			foreach(Component c in g.components){
				if(c is MonoBehaviour){list.Add((MonoBehaviour)c);}
			}
		}
		return list;
	}
}

public static class Time {
	public static float deltaTime=0.02f;
	public static float timeSinceLevelLoad;
}

public static class Random {
	private static System.Random rng=new System.Random();
	public static int seed{set{rng=new System.Random(value);}}
	/// <summary>
	/// The max is excluded, as in Unity, but the numbers for a seed come from System.Random, not
	/// from Unity's generator.
	/// </summary>
	public static int Range(int min,int max){return rng.Next(min,max);}
}

public static class Input {
	public static int touchCount;
	public static List<KeyCode> keys=new List<KeyCode>();//own: the keys the host holds down
	public static bool GetKey(KeyCode key){return keys.Contains(key);}
	/// <summary>
	/// True on every frame the key is held, whereas Unity's GetKeyDown is true only on the frame it
	/// went down.
	/// </summary>
	public static bool GetKeyDown(KeyCode key){return keys.Contains(key);}
}

public static class Screen {
	public static int width=1280;
	public static int height=720;
	/// <summary>
	/// Applies at once and ignores fullscreen, whereas Unity applies a resolution change when the
	/// current frame ends.
	/// </summary>
	public static void SetResolution(int width,int height,bool fullscreen){Screen.width=width;Screen.height=height;}
}

public static class Handheld {
	public static string movie;//own: the movie asked for
	public static void PlayFullScreenMovie(string path,Color bgColor,FullScreenMovieControlMode controlMode){movie=path;}
}

public static class Mathf {
	public static float Round(float f){return (float)Math.Round(f);}
}

public struct Vector2 {
	public float x,y;
	public Vector2(float x,float y){this.x=x;this.y=y;}
	public static Vector2 zero{get{return new Vector2(0,0);}}
}

public struct Vector3 {
	public float x,y,z;
	public Vector3(float x,float y,float z){this.x=x;this.y=y;this.z=z;}
	public static Vector3 zero{get{return new Vector3(0,0,0);}}
	public static Vector3 forward{get{return new Vector3(0,0,1);}}
	public static Vector3 operator+(Vector3 a,Vector3 b){return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z);}
	public static Vector3 operator-(Vector3 a,Vector3 b){return new Vector3(a.x-b.x,a.y-b.y,a.z-b.z);}
	public static Vector3 operator*(Vector3 a,float d){return new Vector3(a.x*d,a.y*d,a.z*d);}
	public static Vector3 MoveTowards(Vector3 current,Vector3 target,float maxDistanceDelta){
		Vector3 d=target-current;
		float length=(float)Math.Sqrt(d.x*d.x+d.y*d.y+d.z*d.z);
		if(length<=maxDistanceDelta){return target;}
		return current+d*(maxDistanceDelta/length);
	}
}

public struct Quaternion {
	public float x,y,z,w;
	public Quaternion(float x,float y,float z,float w){this.x=x;this.y=y;this.z=z;this.w=w;}
	public static Quaternion identity{get{return new Quaternion(0,0,0,1);}}
	// Degrees; turns about z, then x, then y.
	public static Quaternion Euler(float x,float y,float z){
		double h=Math.PI/360;
		double cx=Math.Cos(x*h),sx=Math.Sin(x*h),cy=Math.Cos(y*h),sy=Math.Sin(y*h),cz=Math.Cos(z*h),sz=Math.Sin(z*h);
		return new Quaternion((float)(cy*sx*cz+sy*cx*sz),(float)(sy*cx*cz-cy*sx*sz),(float)(cy*cx*sz-sy*sx*cz),(float)(cy*cx*cz+sy*sx*sz));
	}
	public static Quaternion operator*(Quaternion a,Quaternion b){
		return new Quaternion(a.w*b.x+a.x*b.w+a.y*b.z-a.z*b.y,a.w*b.y+a.y*b.w+a.z*b.x-a.x*b.z,a.w*b.z+a.z*b.w+a.x*b.y-a.y*b.x,a.w*b.w-a.x*b.x-a.y*b.y-a.z*b.z);
	}
	public static Vector3 operator*(Quaternion q,Vector3 v){
		Vector3 u=new Vector3(q.x,q.y,q.z);
		Vector3 t=Cross(u,v)*2;
		return v+t*q.w+Cross(u,t);
	}
	private static Vector3 Cross(Vector3 a,Vector3 b){return new Vector3(a.y*b.z-a.z*b.y,a.z*b.x-a.x*b.z,a.x*b.y-a.y*b.x);}
}

public struct Color {
	public static Color black{get{return new Color();}}
}

public enum KeyCode {Escape=27}
public enum FullScreenMovieControlMode {CancelOnInput=1}

public class RangeAttribute : Attribute {
	public RangeAttribute(float min,float max){}
}
public class ExecuteInEditModeAttribute : Attribute {}

public class Texture : Object {}
public class Texture2D : Texture {}
public class AudioClip : Object {}
public class AnimationClip : Object {}
public class GUIStyle {}
public class Collider : Component {}

// Records what would be heard: the clip, whether it loops and plays, and each one-shot.
public class AudioSource : Component {
	public AudioClip clip;
	public bool loop;
	public bool isPlaying;
	public List<AudioClip> oneShots=new List<AudioClip>();//own
	public void Play(){isPlaying=true;}
	public void Stop(){isPlaying=false;}
	public void PlayOneShot(AudioClip clip){oneShots.Add(clip);}
}

public class ParticleSystem : Component {
	public bool isPlaying;
	public void Play(){isPlaying=true;}
	public void Stop(){isPlaying=false;}
}

public class AnimationState {
	public float speed=1;
}

public class Animation : Component {
	public AnimationClip clip;
	public bool isPlaying;
	private Dictionary<string,AnimationState> states=new Dictionary<string,AnimationState>();
	public AnimationState this[string name]{
		get{
			// An unknown name gives a new state with speed 1 here, whereas Unity gives null.
			if(!states.ContainsKey(name)){states[name]=new AnimationState();}
			return states[name];
		}
	}
	public void Play(){isPlaying=true;}
	public void Stop(){isPlaying=false;}
}

public class Material {
	public Texture mainTexture;
	public Vector2 mainTextureOffset;
}

public class Renderer : Component {
	public Material material=new Material();
}

}
