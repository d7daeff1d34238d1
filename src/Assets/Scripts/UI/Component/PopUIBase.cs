/*
 * Base class for popup windows. Open and Close play sounds and toggle the object. Close also fires
 * OnCloseEvent once. GetParam reads typed values from the optional parameter table passed to Open.
 */
using System;
using UnityEngine;
using System.Collections;

public class PopUIBase : MonoBehaviour
{
    /// <summary>
    /// One-shot handler. Close clears it after calling, so a handler set for one opening does not
    /// run on the next.
    /// </summary>
    public Action OnCloseEvent;

    public virtual void Init()
    {
    }

    public virtual void Open(Hashtable param = null)
    {
        MusicManager.Instance.PlaySE("open_pop_windows");
        transform.SetActive(true);
    }

    public virtual void Close()
    {
        MusicManager.Instance.PlaySE("close_pop_windows");
        gameObject.SetActive(false);
        if (OnCloseEvent != null)
        {
            OnCloseEvent();
            OnCloseEvent = null;
        }
    }

    protected T GetParam<T>(Hashtable param, object key)
    {
        if (param == null)
            return default(T);
        // A null table or a missing key gives default(T). A stored value of another type makes the
        // cast throw.
        return param.ContainsKey(key) ? (T)param[key] : default(T);
    }
}
