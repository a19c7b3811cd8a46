using UnityEngine;

public class obstaculo_grande : MonoBehaviour {
//Un gameobject vacío con éste script, y la tag "obstaculo" si se prefiere 
//uno de los dos o los dos. "Ocultarenagua"=desaparece al contacto con el agua;
//"rotarsegunorientación"=al iniciar gira el obstaculo 180 grados al azar;
//aqui se maneja el prefab propiamente dicho, sólo hay que instanciarlo;
public Transform obstaculo;
private Transform cachedTransform;
private Vector3 posicionInicial;
[Range(0,10)]
public float rangoDeMovimiento;
public bool rotarSegunOrientacion;
public bool ocultarEnAgua;

	// Use this for initialization
	void Awake () {
	cachedTransform=transform;
	// Falls back to the first child; an object with no children throws here.
	if(obstaculo==null){
	obstaculo=cachedTransform.GetChild(0);
	}
	}

	void Start () {
		variacion();
	}
public void variacion(){
  int variacion=Random.Range(0,100);

  if(rotarSegunOrientacion){
  // Random.Range on ints gives 0–99, so 51–99 (49 in 100) keep the rotation and 0–50 (51 in 100)
  // turn it 180 degrees.
  cachedTransform.rotation= variacion>50?cachedTransform.rotation:cachedTransform.rotation*Quaternion.Euler(0f,180,0f);
  }
}

void OnTriggerEnter(Collider col){	
	if(ocultarEnAgua && col.tag=="WATER"){
		print("... Destruido en agua : "+transform.name);
	 // This hides the object carrying this script, not only obstaculo.
	 gameObject.SetActive(false);
	}
	// ZAPATOS hides the object whether or not ocultarEnAgua is set.
	if(col.tag=="ZAPATOS"){
		print("... toco los zapatos : "+transform.name);
		gameObject.SetActive(false);
	}

}


}
