// Stand-in for the RCC vehicle-physics asset's car controller, not the asset itself: a behaviour
// whose enabled switch CameraViewScript turns off and on; it drives nothing.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
}
