// Stand-in for the Curved World shader package (VacuumShaders.CurvedWorld): the controller holds the
// bend and its pivot, as the shaders would read them; nothing is drawn.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        public float _V_CW_Bend_X;
        public float _V_CW_Bend_Y;
        public Transform pivotPoint;
    }

    public class CurvedWorld_EagleEye : MonoBehaviour
    {
    }
}
