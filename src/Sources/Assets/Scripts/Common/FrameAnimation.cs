/*
 * Cycles a UITexture through a list of textures every intervalTime seconds. After each loop it
 * holds the first frame for an extra dealyTime. It also runs in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class FrameAnimation : MonoBehaviour 
{
    [SerializeField]
    private UITexture m_uiTexture;
    [SerializeField]
    private List<Texture> m_texs;
    private float m_timeCount = 0;
    private int m_frameIndex = 0;

    private bool m_bWait = false;

    public float intervalTime = 0.2f;
    public float dealyTime = 0.5f;
	// Use this for initialization
	void Start () {
        m_timeCount = 0;
        m_frameIndex = 0;
        m_uiTexture.mainTexture = m_texs[m_frameIndex];
        m_uiTexture.MakePixelPerfect();
	}
	
	// Update is called once per frame
	void Update () 
    {
        m_timeCount += Time.deltaTime;

        if (m_bWait)
        {
            if (m_timeCount >= dealyTime)
            {
                m_bWait = false;
                m_timeCount = 0;
            }
        }
        else
        {
            if (m_timeCount >= intervalTime)
            {
                m_timeCount = 0;
                // Increments, then wraps. With 4 textures, frame 3 goes to 0, which starts the
                // wait, so frame 0 stays up for dealyTime plus intervalTime.
                m_frameIndex = (m_frameIndex += 1) % m_texs.Count;



                m_uiTexture.enabled = false;
                m_uiTexture.mainTexture = m_texs[m_frameIndex];
                m_uiTexture.enabled = true;
                if (m_frameIndex == 0)
                {
                    m_bWait = true;
                }
            }
        }
	}
}
