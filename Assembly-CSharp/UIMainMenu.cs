/*
 * Holds the scene name and load mode that OnClick uses, switching scenes through the older
 * Application level-loading calls.
 */
using System;
using UnityEngine;

[Serializable]
public partial class UIMainMenu : MonoBehaviour
{
    /// <summary>
    /// Must match the name of a scene included in the build.
    /// </summary>
    public string m_LevelName;
    public bool m_Additive;

    // Use this for initialization
    public virtual void Start()
    {

    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    public virtual void OnClick()
    {
        if (m_Additive)
            Application.LoadLevelAdditive(m_LevelName);
        else
            Application.LoadLevel(m_LevelName);
    }

    public virtual void Main()
    {
    }
}
