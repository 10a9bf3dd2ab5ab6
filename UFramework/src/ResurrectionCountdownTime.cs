/*
 * Component whose Update is empty; it holds no state and does nothing each frame.
 */
using UnityEngine;

public class ResurrectionCountdownTime : MonoBehaviour
{
    void Update()
    {

    }
}
