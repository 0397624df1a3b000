/*
 * Loads the scene named m_LevelName when OnClick runs, adding it to the open scenes or replacing
 * them.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public partial class UIMainMenu : MonoBehaviour
{
    public UIMainMenu () {}

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnClick()
    {
        // Additive mode keeps current scenes loaded, while the single-argument call unloads them
        // first.
        if (m_Additive)
            SceneManager.LoadScene (m_LevelName, LoadSceneMode.Additive);
        else
            SceneManager.LoadScene (m_LevelName);
    }
}
