/*
 * Runs a target enumerator as a coroutine on its owner, exposing each yielded value through
 * result.
 */
using System.Collections;
using UnityEngine;

public class CoroutineWrapper
{

    public UnityEngine.Coroutine coroutine { get; private set; }
    public object result;
    private IEnumerator target;
    public CoroutineWrapper(MonoBehaviour owner, IEnumerator target)
    {
        this.target = target;
        this.coroutine = owner.StartCoroutine(Run());
    }

    private IEnumerator Run()
    {
        while (target.MoveNext())
        {
            // After the target ends, the last yielded value remains here.
            result = target.Current;
            yield return result;
        }
    }

}
