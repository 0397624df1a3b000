/*
 * Declares a MonoBehaviour whose only member, Start, does nothing.
 */
using UnityEngine;

public class P31CoroutineSurrogate : MonoBehaviour
{
    void Start () 
    {
    }
}
