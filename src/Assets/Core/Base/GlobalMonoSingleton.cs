/*
 * Lazily provides one MonoBehaviour instance per type T. The first access creates a GameObject
 * named after T, marks it DontDestroyOnLoad and adds T to it, while Awake destroys the component
 * of any later duplicate.
 */
using UnityEngine;
public class GlobalMonoSingleton<T>:MonoBehaviour where T:MonoBehaviour , new()
{
	protected static T m_instance;
	public static T Instance
	{
		get{ return GetInstance();}
	}
	
	public static T GetInstance()
	{
		if(m_instance == null)
		{
			var mg =new GameObject(typeof(T).ToString());
            GameObject.DontDestroyOnLoad(mg);
			m_instance = mg.AddComponent<T>();
		}
		return m_instance;
	}
    protected virtual void Awake()
    {
        if (m_instance!= null)
        {
            Destroy(this);
        }
        else { 
            m_instance = this as T;
        }
    }
}
