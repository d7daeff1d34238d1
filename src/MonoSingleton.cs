/*
 * Exposes the most recently enabled instance of T as Instance; the reference is set in OnEnable
 * and cleared in OnDisable, so it is null while disabled.
 */
using UnityEngine;

/*
 * * 类名：MonoSingleton
 * * 功能描述：继承这个类即可在Unity中获得单例模式的支持
 */

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
    //单例实例
    private static T m_instance;
    public static T Instance
    {
        get
        {   
            return m_instance;
        }
    }

	protected virtual void OnEnable()
	{
		m_instance = this as T;
	}

    void OnDisable()
    {
        m_instance = null;
    }
}
