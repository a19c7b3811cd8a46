using UnityEngine;

public class setCurvaVelocidad : MonoBehaviour {
//Solamente un gameobject con este script; se activa cuando entra el objeto con la etiqueta "VR" y maneja los valores de varianza de velocidad del jugador y curvatura
//Altibajo-Curvas determinan a donde se mueve el jugador visualmente
//nuevavelocidadcurvatura=la velocidad con que cambia la curvatura del plano
//nuevavelocidades El jugador corriendo
	[Range(-20,20)]
	public float Altibajo;
	[Range(-20,20)]
	public float Curvas;
	[Range(-40,40)]
	public float nuevaVelocidadCurvatura;
	[Range(-40,40)]
	public float nuevaVelocidadJugador;




	void OnTriggerEnter(Collider col) {
	if(col.tag=="VR"){
	 print(". . . . . . New Curve Speed");
	// Altibajo goes to bendX and Curvas to bendY. cambiaVelocidad also sets velocidadCurvatura,
	// the rate the bend moves toward these targets. Each entry re-applies the values.
	ClimaTiempo.current.cambiaDireccionCurvatura(Altibajo,Curvas);		
	ClimaTiempo.current.cambiaVelocidad(nuevaVelocidadJugador,nuevaVelocidadCurvatura);
	
	}
	}
	
	

}
