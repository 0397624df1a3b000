using System;
using UnityEngine;

[Serializable]
public class framerateControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so the 60 frame cap applies before any Start or Update runs.
    /// </summary>
    public virtual void Awake() => Application.targetFrameRate = 60;

    // Use this for initialization
    public virtual void Start()
    {

    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    public virtual void Main()
    {
    }
}
