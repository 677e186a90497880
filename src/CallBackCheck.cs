/*
 * Waits at least one physics step, then keeps waiting while the given player's sound effect is
 * still playing, and only then runs the callback, so the action follows the end of the sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public static class CallBackCheck
{

    public static IEnumerator Checking(CuePlayAtomExPlayer audio,UnityAction callback)
    {
        do
        {
            yield return new WaitForFixedUpdate();
        } while (audio.GetIsPlayingSE());

        callback();
    }

}
