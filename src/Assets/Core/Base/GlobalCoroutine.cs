/*
 * Starts coroutines on the shared GlobalCoroutine instance instead of on the caller's own
 * MonoBehaviour.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 全局携程
/// </summary>
public class GlobalCoroutine : GlobalMonoSingleton<GlobalCoroutine>
{
    public void PlayCoroutine(IEnumerator ie)
    {
        StartCoroutine(ie);
    }
}
