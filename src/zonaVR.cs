using UnityEngine;

public class zonaVR : MonoBehaviour {
//En la esquina del plano en cualquier parte que desees, lo mejor es en el borde inicial de la zona un gameobject con este script; se activa con el objeto de tag VR
public bool ultima;//si esta seteado va al final del circuito
 void OnTriggerEnter(Collider col){
 if(col.tag=="VR"){
	// Each other entry advances zona and the music index. ultima plays the final clip and stops
	// all movement.
	if(ultima){
		ClimaTiempo.current.final();
	}else{
		ClimaTiempo.current.iniciaMusica();
		}	
	}

	}

}
