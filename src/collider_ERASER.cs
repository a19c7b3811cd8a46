using UnityEngine;
using System.Collections.Generic;
//Ésta clase es para borrar los colliders del mapa que no necesitas.
//utiliza en tu escena un script vacío llamado collider_ERASER.cs Si ya tienes uno en la escena, no hay necesidad de crear más.
//find busca todos los gameobjects de la escena que tengan collider y clearCollider les borra el collider, excepto a los que tienen la tag "Player".
[ExecuteInEditMode]
public class collider_ERASER : MonoBehaviour {

public bool find;
public bool clearCollider;
public List<GameObject> colliders=new List<GameObject>();
// Use this for initialization
void Start () {

}

// Update is called once per frame
void Update () {
// One-shot inspector toggles: each resets itself, so the scan or removal runs once per tick, and
// in edit mode too.
if(find){
find=false;
colliders.Clear();
Collider[] encontrados=FindObjectsOfType(typeof(Collider)) as Collider[];
for(int i=0;i<encontrados.Length;i++){
// An object with two colliders is added twice, so each entry below removes one of them.
colliders.Add(encontrados[i].gameObject);
}


}
if(clearCollider){
clearCollider=false;
for(int i=0;i<colliders.Count;i++){
	if(colliders[i].transform.tag!="Player"){
		// DestroyImmediate is needed because Destroy is not allowed in edit mode.
		DestroyImmediate(colliders[i].GetComponent<Collider>());
	}
}

}	


}
}
