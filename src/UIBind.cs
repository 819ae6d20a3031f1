/*
 * Hooks Unity's Resources.Load into PageMgr as its synchronous UI loader.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Assertions;
using System;
using DG.Tweening;
using UnityEngine.Events;

public class UIBind : MonoBehaviour {
    /// <summary>
    /// The first Bind call sets this flag, so later calls do nothing.
    /// </summary>
    private static bool isBind = false;

    static Func<string, UnityEngine.Object> fl;

    public static void Bind() {
        if (!isBind) {
            isBind = true;
            PageMgr.delegateSyncLoadUI = Resources.Load;
        }
    }
}
