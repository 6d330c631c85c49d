/*
 * Checks whether the player can afford a cost in carats, gold, mileage or honor and, when they
 * can't, can show a localized message box about the shortfall. Each check compares the player's
 * current balance with the cost, fills the shared fcGameText temp text by SetText followed by
 * Replace calls, and opens a box whose answer goes to one of the _Confirm handlers. An optional
 * callback is parked on one static event; the handler runs it only on OK and then clears the event
 * on every answer. Carat and gold boxes offer OK/Cancel and then open the carat shop shortcut,
 * while mileage and honor boxes show OK only and navigate nowhere.
 */
using UnityEngine;
using UnityEngine.Events;

//=====================================================
// 결제 체크하는 메세지 박스들(ex:: 다이아가 없어요 등등...)
//====================================================

internal static class fcPaymentConfirm
{
    /// <summary>
    /// Shared by every check in this class. Listeners added by each failed check before the box is
    /// answered pile up here and all run on the next OK, because the event is cleared only when a
    /// handler runs.
    /// </summary>
    static UnityEvent _onListenerClickOK = new UnityEvent();
  
    /// <summary>
    /// Returns true when the current carats are at least the cost, so equal amounts pass. Example:
    /// 50 held against a cost of 100 fails, and the box reads cost 100 and have 50 as formatted by
    /// ConvertNumberToString. When isShowMessage is false it only tests the balance and adds no
    /// listener.
    /// </summary>
    public static bool CheckCarat(int carat, bool isShowMessage = true, UnityAction call = null)
    {
        if (fcSingleton<fcPlayerInfo>.Instance.CurrentCarat < carat)
        {
            if (isShowMessage == true)
            {
                fcGameText.SetText("UI_PaymentError_NotEnoughCarat");
                fcGameText.Replace("{CostCarat}", fcUIUtil.ConvertNumberToString(carat));
                fcGameText.Replace("{HaveCarat}", fcUIUtil.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.CurrentCarat));

                // The callback is added after the box is opened. This relies on the answer
                // arriving later, from a click, so the listener is already attached when
                // _ConfirmChargeCarat runs.
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcGameText.p_temp_text, fcE_MESSAGEBOX_TYPE.OKCANCEL, _ConfirmChargeCarat);

                if (call != null)
                {
                    _onListenerClickOK.AddListener(call);
                }
            }

            // This also returns false when no box is shown, so callers get the same result either
            // way.
            return false;
        }

        return true;
    }

    /// <summary>
    /// Handles the answer from any carat box. On OK it runs the parked callbacks first and only
    /// then opens the carat shop shortcut.
    /// </summary>
    static void _ConfirmChargeCarat(fcE_MESSAGEBOX_CONFIRM_TYPE result)
    {
        if (result == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            _onListenerClickOK.Invoke();
            fcSingleton<fcUIManager>.Instance.SetShortcutContent(ShortcutContent.Shop_Carat);
        }

        // The event is cleared on OK and on any other answer alike, so a cancelled callback does
        // not fire on a later box.
        _onListenerClickOK.RemoveAllListeners();
    }

    /// <summary>
    /// Same rules as CheckCarat but for gold. openSound, together with 0f, goes only to this
    /// ShowMessageBox overload, which CheckCost's gold branch does not use.
    /// </summary>
    public static bool CheckGold(int gold, bool isShowMessage = true, UnityAction call = null, string openSound = "")
    {
        if (fcSingleton<fcPlayerInfo>.Instance.CurrentGold < gold)
        {
            if (isShowMessage == true)
            {
                fcGameText.SetText("UI_PaymentError_NotEnoughGold");
                fcGameText.Replace("{CostGold}", fcUIUtil.ConvertNumberToString(gold));
                fcGameText.Replace("{HaveGold}", fcUIUtil.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.CurrentGold));

                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcGameText.p_temp_text, fcE_MESSAGEBOX_TYPE.OKCANCEL, _ConfirmChargeGold, 0f, openSound);

                if (call != null)
                {
                    _onListenerClickOK.AddListener(call);
                }
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Handles the answer from any gold box, with the same invoke-then-clear order as the carat
    /// handler.
    /// </summary>
    static void _ConfirmChargeGold(fcE_MESSAGEBOX_CONFIRM_TYPE result)
    {
        if (result == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            _onListenerClickOK.Invoke();
            // A confirmed gold shortfall opens the carat shop shortcut, not a gold one.
            fcSingleton<fcUIManager>.Instance.SetShortcutContent(ShortcutContent.Shop_Carat);
        }

        _onListenerClickOK.RemoveAllListeners();
    }

    /// <summary>
    /// Dispatches on the cost type and repeats the matching balance check inline. Carat and gold
    /// failures reuse _ConfirmChargeCarat and _ConfirmChargeGold, while mileage and honor use the
    /// OK-only handlers. A passing check breaks out of the switch and returns true at the end.
    /// </summary>
    public static bool CheckCost(CostType type, int value, bool isShowMessage = true, UnityAction call = null)
    {
        switch(type)
        {
            case CostType.Carat:
                {
                    if (fcSingleton<fcPlayerInfo>.Instance.CurrentCarat < value)
                    {
                        if (isShowMessage == true)
                        {
                            fcGameText.SetText("UI_PaymentError_NotEnoughCarat");
                            fcGameText.Replace("{CostCarat}", fcUIUtil.ConvertNumberToString(value));
                            fcGameText.Replace("{HaveCarat}", fcUIUtil.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.CurrentCarat));

                            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcGameText.p_temp_text, fcE_MESSAGEBOX_TYPE.OKCANCEL, _ConfirmChargeCarat);

                            if (call != null)
                            {
                                _onListenerClickOK.AddListener(call);
                            }
                        }

                        return false;
                    }
                }
                break;

            case CostType.Gold:
                {
                    if (fcSingleton<fcPlayerInfo>.Instance.CurrentGold < value)
                    {
                        if (isShowMessage == true)
                        {
                            fcGameText.SetText("UI_PaymentError_NotEnoughGold");
                            fcGameText.Replace("{CostGold}", fcUIUtil.ConvertNumberToString(value));
                            fcGameText.Replace("{HaveGold}", fcUIUtil.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.CurrentGold));

                            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcGameText.p_temp_text, fcE_MESSAGEBOX_TYPE.OKCANCEL, _ConfirmChargeGold);

                            if (call != null)
                            {
                                _onListenerClickOK.AddListener(call);
                            }
                        }

                        return false;
                    }
                }
                break;

            case CostType.Mileage:
                {
                    if (fcSingleton<fcPlayerInfo>.Instance.CurrentMileage < value)
                    {
                        if (isShowMessage == true)
                        {
                            fcGameText.SetText("UI_PaymentError_NotEnoughMileage");
                            fcGameText.Replace("{CostMileage}", fcUIUtil.ConvertNumberToString(value));
                            fcGameText.Replace("{HaveMileage}", fcUIUtil.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.CurrentMileage));

                            // This box has only an OK button, and its handler only runs the
                            // callback, with no shop shortcut.
                            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcGameText.p_temp_text, fcE_MESSAGEBOX_TYPE.OK, _ConfirmMileageOK);

                            if (call != null)
                            {
                                _onListenerClickOK.AddListener(call);
                            }
                        }

                        return false;
                    }
                }
                break;
            case CostType.Honor:
                {
                    if (fcSingleton<fcPlayerInfo>.Instance.CurrentHonor < value)
                    {
                        if (isShowMessage == true)
                        {
                            fcGameText.SetText("UI_PaymentError_NotEnoughHonor");
                            fcGameText.Replace("{CostHonor}", fcUIUtil.ConvertNumberToString(value));
                            fcGameText.Replace("{HaveHonor}", fcUIUtil.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.CurrentHonor));

                            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcGameText.p_temp_text, fcE_MESSAGEBOX_TYPE.OK, _ConfirmHonorOK);

                            if (call != null)
                            {
                                _onListenerClickOK.AddListener(call);
                            }
                        }

                        return false;
                    }
                }
                break;
            // ItemKey and any unlisted type always count as unaffordable, and no message is shown.
            case CostType.ItemKey:
            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// Runs the parked callbacks only on OK and clears them whatever the answer. _ConfirmMileageOK
    /// below follows the same logic.
    /// </summary>
    static void _ConfirmHonorOK(fcE_MESSAGEBOX_CONFIRM_TYPE type)
    {
        if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            _onListenerClickOK.Invoke();
        }

        _onListenerClickOK.RemoveAllListeners();
    }

    static void _ConfirmMileageOK(fcE_MESSAGEBOX_CONFIRM_TYPE type)
    {
        if(type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            _onListenerClickOK.Invoke();
        }

        _onListenerClickOK.RemoveAllListeners();
    }
}
