// Replacement for the global controller of the Curved World shader package (VacuumShaders): a scene object that
// holds the fog and bend values that ClimaTiempo writes. The real one hands them to the shaders; there is no renderer here.
using UnityEngine;

namespace VacuumShaders.CurvedWorld {

public class CurvedWorld_GlobalController : MonoBehaviour {
	public static CurvedWorld_GlobalController get;
	public float _V_CW_Fog_Density_GLOBAL;
	public float _V_CW_X_Bend_Size_GLOBAL;
	public float _V_CW_Y_Bend_Size_GLOBAL;

	void Awake(){
	get=this;
	}
}

}
