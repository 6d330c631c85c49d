/*
 * Builds a scrollable reward list. Awake creates one group item prefab under the content object
 * and gives it the default content size as its minimum size. CreateRewardList passes the list to
 * that group item, then restarts a coroutine. The coroutine waits until the group item reports
 * that its child positions are done, resizes the content object and then fires
 * listenerCreateRewardListDone.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class fcUI_RewardListScrollRect : fcUI_ScrollRect {

    protected fcUI_RewardListGroupItem _rewardListGroupItem;

    protected UnityEvent _listenerCreateRewardListDone = new UnityEvent();

    public fcUI_RewardListGroupItem rewardListGroupItem { get { return _rewardListGroupItem; } }
    public UnityEvent listenerCreateRewardListDone { get { return _listenerCreateRewardListDone; } }

    //==================================================
    protected override void Awake() {
        base.Awake();

        GameObject rewardListGroupItemObj = null;
        // The group item is created once here and reused by every later CreateRewardList call.
        fcUIUtil.CreateUIInstanceObject(out rewardListGroupItemObj, fcResourceManager.LoadPrefab(AssetName.Prefab.REWARDLIST_GROUPITEM), content.gameObject);
        _rewardListGroupItem = rewardListGroupItemObj.GetComponent<fcUI_RewardListGroupItem>();
        if (_rewardListGroupItem) {
            _rewardListGroupItem.minimumSize = defaultContentSize;
        }
    }
    //==========
    protected override void OnDestroy() {
        base.OnDestroy();

        _listenerCreateRewardListDone.RemoveAllListeners();
    }
    //==================================================
    public void CreateRewardList( ref List<fcUI_RewardInfo> rewardList) {
        if(_rewardListGroupItem) {
            _rewardListGroupItem.CreateRewardList(ref rewardList);

            // The coroutine is stopped by name before it is restarted, so repeated calls leave one
            // pending resize and the done event fires once, for the latest list. Unity can't start
            // coroutines on an inactive object, so a hidden list gets no resize and no event.
            StopCoroutine("_UpdateContentSize");
            if(gameObject.activeInHierarchy) {
                StartCoroutine("_UpdateContentSize");
            }

        }
    }
    //==========
    IEnumerator _UpdateContentSize() {
        if(_rewardListGroupItem == null) {
            yield break;
        }

        // Lets one frame pass before isUpdateChildPositionDone is first polled. After that it is
        // checked once per frame.
        yield return null;

        while(!_rewardListGroupItem.isUpdateChildPositionDone) {
            yield return null;
        }

        UpdateContentObjectSize();

        _listenerCreateRewardListDone.Invoke();
    }

}
