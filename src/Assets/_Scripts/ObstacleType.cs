/*
 * Attaches a single public frozenCount value to a game object.
 */
using UnityEngine;

public class ObstacleType : MonoBehaviour {

	public FrozenCountType frozenCount ;
}
