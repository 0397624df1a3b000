/*
 * Loads m_LevelName once, a set number of seconds after Start, by adding up frame times in Update.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public partial class WaitLoadLevel : MonoBehaviour
{
    public WaitLoadLevel () {}

    public virtual void Start()
    {
        m_Switched = false;
        m_StartTime = 0;
    }

    public virtual void Update()
    {
        m_StartTime += Time.deltaTime;

        // The comparison is strictly greater, so with m_Seconds = 2 at 60 fps the load fires on
        // the first frame past two seconds.
        if (m_StartTime > m_Seconds && !m_Switched)
        {
            m_Switched = true;

            if (m_Additive)
                SceneManager.LoadScene (m_LevelName, LoadSceneMode.Additive);
            else
                SceneManager.LoadScene (m_LevelName);
        }
    }

    public virtual void OnClick()
    {
    }
}
