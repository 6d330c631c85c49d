/*
 * Contract for a timed step run on a parent GameObject, plus end and preload hooks.
 */
using UnityEngine;
using DG.Tweening;

public interface fcFrameBase
{
    float p_frameTime { get; set; }

    void Execute(GameObject parent, float currentTime, bool isVisible);
    void EndProcess(GameObject parent);
    void CollectPreloadAsset();
}
