/*
 * Motion blur effect component of the fight window's camera. The fight window holds a reference
 * to it and nothing more is asked of it.
 */
using UnityEngine;

public class MotionBlurEffects : MonoBehaviour
{
}
