/*
 * Counts elapsed time from Start and, once it passes m_Seconds, loads m_LevelName a single time
 * through the older Application calls.
 */
using System;
using UnityEngine;

[Serializable]
public partial class WaitLoadLevel : MonoBehaviour
{
    public string m_LevelName;
    public bool m_Additive;
    public float m_Seconds;
    public float m_StartTime;
    public bool m_Switched;

    public virtual void Start()
    {
        m_Switched = false;
        m_StartTime = 0;
    }

    public virtual void Update()
    {
        m_StartTime += Time.deltaTime;
        // This is the same as m_StartTime > m_Seconds, so a zero or negative m_Seconds fires on
        // the first frame.
        if (!(m_StartTime <= m_Seconds) && !m_Switched)
        {
            // Set before loading so that later frames skip this branch.
            m_Switched = true;
            if (m_Additive)
                Application.LoadLevelAdditive(m_LevelName);
            else
                Application.LoadLevel(m_LevelName);
        }
    }

    public virtual void OnClick()
    {

    }

    public virtual void Main()
    {
    }
}
