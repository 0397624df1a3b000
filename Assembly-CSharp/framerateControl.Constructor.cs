/*
 * Asks for 60 frames per second across the application as soon as this component's object wakes.
 */
using UnityEngine;

[System.Serializable]
public class framerateControl : MonoBehaviour
{
    public framerateControl () {}
    public virtual void Awake ()
    {
        Application.targetFrameRate = 60;
    }

    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {
    }
}
