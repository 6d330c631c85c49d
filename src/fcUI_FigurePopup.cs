/*
 * Popup listing one fcUI_FigureItem per FigureType and walking the figure link through its steps.
 * Messages reach _BindFunction and start a step. The init and ready steps fall through to
 * _ConnectBluetooth once their prerequisite already exists. The connect callbacks rebuild the item
 * list, restart a two-minute idle timer, and pass received data to fcPelreRa.ActivateCode.
 * _rev_data carries the current code into the connect popup. Closing sets a flag so the disconnect
 * it causes shows no message box.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


/// <summary>
/// Popup that drives the figure link flow: Bluetooth init, pelrera readiness, connection, and
/// code activation. Each step is started by a bound sub type message, and closing the window tears
/// the link down.
/// </summary>
public class fcUI_FigurePopup : fcUI_PopupBase
{
    public enum fcE_Sub_Type
    {
        InitBuluetooth = 0,
        ReadyPelreRa,
        ConnectBluetooth,
        Scanner_ReturnComplete,
        OpenFigureConnectPopup,
        ClearCode
    };

    public enum SubFigureType
    {
        None = 0
    };

    public enum FigureType
    {
        Connect_Figure = 0,     //피규어 연결
        Call_Figure,            //호출
        Lock_Figure,            //잠금
        Buy_Figure,             //구매 - N/A

        Count
    };

    [SerializeField]
    Text _txtTitle = null;

    [SerializeField]
    fcUIButton _btnCover = null;

    [SerializeField]
    fcUIButton _btnClose = null;

    [SerializeField]
    fcUI_ScrollRect _scrollRect = null;
    [SerializeField]
    GridLayoutGroup _grid = null;

    /// <summary>
    /// The running idle-timeout coroutine, or null. It is always stopped before a new one starts,
    /// so at most one runs.
    /// </summary>
    Coroutine _coTimeCheck = null;

    /// <summary>
    /// _CloseWindow sets this flag before disconnecting, so the disconnect callback skips the
    /// "connection lost" message box. The callback clears it afterwards, and _OpenUI also resets it
    /// to false.
    /// </summary>
    bool _isDonotlaunchPopupDuringDisconnect = false;
    List<fcUI_FigureItem> _lstFigureItem = new List<fcUI_FigureItem>();

    /// <summary>
    /// Holds the last code received from the link or accepted by the scanner, and is passed as the
    /// parameter when the connect popup opens. It is emptied on open, on ClearCode and on a
    /// rejected scan.
    /// </summary>
    string _rev_data = string.Empty;

    string _scan = string.Empty;

    string _result = string.Empty;

    /// <summary>
    /// Time of the last link activity. _TimeCheck_Co measures idle time from this value.
    /// </summary>
    System.DateTime _curTime = System.DateTime.Now;

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_Lobby_FigurePopup; } }

    protected override void OnAwake()
    {
        if (_txtTitle)
        {
            _txtTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Figure_Title");
        }

        if(_btnClose)
        {
            _btnClose.onClick.AddListener(_CloseWindow);
        }

        if(_btnCover)
        {
            _btnCover.onClick.AddListener(_CloseWindow);
        }
    }

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);

        // The flag is reset on every open, so a flag left set by an earlier close does not hide a
        // real disconnect.
        _isDonotlaunchPopupDuringDisconnect = false;

        _rev_data = string.Empty;
        
        _SetData();
    }

    /// <summary>
    /// Stamps the current time, then replaces any running timer. It runs on connect and on every
    /// received data packet, so the link is dropped only after two minutes with no data.
    /// </summary>
    void RefreshTimeoutCheck()
    {        
        _curTime = System.DateTime.Now;

        if (_coTimeCheck != null)
        {
            StopCoroutine(_coTimeCheck);
            _coTimeCheck = null;
        }

        _coTimeCheck = StartCoroutine( _TimeCheck_Co() );
    }

    IEnumerator _TimeCheck_Co()
    {
        while (true)
        {
            System.TimeSpan ts = (System.DateTime.Now - _curTime);
            // The loop polls every 0.1 s. For example, after a connect with no data, at 2 min 0.1
            // s TotalMinutes passes 2 and the link is disconnected within about one poll.
            if (ts.TotalMinutes > 2f )
            {
                fcBluetoothLE.p_instance.DisconnectBT();
                break;
            }
            yield return new WaitForSeconds( 0.1f );
        }
        // The handle is cleared after a timeout, so later stop calls in _CloseWindow or the
        // disconnect callback are skipped.
        _coTimeCheck = null;
    }

    protected override void _CloseWindow()
    {
        // The flag is set before DisconnectBT(false), so a disconnect callback raised by this
        // close already sees it and stays silent.
        fcPelreRa.ClearLinkCode();

        _isDonotlaunchPopupDuringDisconnect = true;

        if (fcBluetoothLE.p_instance != null )
            fcBluetoothLE.p_instance.DisconnectBT(false);

        if (_coTimeCheck != null)
        {
            StopCoroutine(_coTimeCheck);
            _coTimeCheck = null;
        }

        base._CloseWindow();
    }

    /// <summary>
    /// Reuses items by index and creates only the missing ones, so repeated calls never add
    /// duplicates. The first call builds four items. If the prefab fails to load, it returns before
    /// touching the list or the content size.
    /// </summary>
    void _SetData()
    {

        if (_scrollRect)
        {
            _scrollRect.ResetMovePosition();
        }

        string resource_name = "UI_FigureItem";
        GameObject goPrefab = fcResourceManager.LoadPrefab(resource_name);

        if (goPrefab == null)
        {
            return;
        }

        int item_count = (int)FigureType.Count;
        for (int i = 0; i < item_count; i++)
        {
            fcUI_FigureItem item_component = null;
            if (i < _lstFigureItem.Count )
            {
                item_component = _lstFigureItem[i];
            }
            else
            {
                GameObject goItem = null;
                fcUIUtil.CreateUIInstanceObject(out goItem, goPrefab, null);

                //스크롤에 아이템 붙임
                item_component = goItem.GetComponent<fcUI_FigureItem>();
                _AddScrollItem(goItem);

                _lstFigureItem.Add(item_component);
            }

            // The enabled state is recomputed on every call from the current Bluetooth and pelrera
            // state, so rebuilding after a connect or disconnect updates the buttons.
            if (item_component)
            {
                FigureType figType = (FigureType)i;

                bool enable = false;

                switch(figType)
                {
                    case FigureType.Connect_Figure:
                    case FigureType.Call_Figure:
                        // Connect and Call are enabled only when the Bluetooth instance exists,
                        // the pelrera is ready and the link is connected. Lock is always
                        // disabled, and Buy is left false by default.
                        enable = (fcBluetoothLE.p_instance != null && fcPelreRa.IsReady && fcBluetoothLE.p_instance.p_connected);  
                        break;
                    case FigureType.Lock_Figure:
                        enable = false;
                        break;
                }
                
                item_component.SetData( (FigureType)i, enable);
            }
        }
        _UpdateContentSize();
    }

    void _UpdateContentSize()
    {
        if (_scrollRect)
        {
            _scrollRect.UpdateContentObjectSize();
        }

        // This runs after UpdateContentObjectSize and overwrites the content height with a value
        // taken from the grid. For example, cellSize.y 100, spacing.y 10 and 4 items give 4×100 +
        // 3×10 = 430.
        if (_scrollRect && _scrollRect.content && _grid)
        {
            float new_height = _grid.cellSize.y * _lstFigureItem.Count + _grid.spacing.y * (_lstFigureItem.Count - 1);

            _scrollRect.content.sizeDelta = new Vector2(_scrollRect.content.sizeDelta.x, new_height);
        }
    }

    #region ScrollView

    void _AddScrollItem(GameObject goItem)
    {
        // Parenting under the content lets the GridLayoutGroup place the item. The scale is then
        // forced to one after the reparent.
        fcUIUtil.ChangeParent(goItem, _scrollRect.content.gameObject);
        goItem.transform.localScale = Vector3.one;
    }

    #endregion

    /// <summary>
    /// The waiting message is shown on both paths. The connect success callback closes it. When no
    /// Bluetooth instance exists, this only calls InitBluetoothLE and does not connect.
    /// </summary>
    void _InitBluetooth()
    {
        fcUI_WaitingMessageManager.instance.Show(10f);

        if (fcBluetoothLE.p_instance == null)
        {
            fcBluetoothLE.InitBluetoothLE();
        }
        else
        {
            _ConnectBluetooth();
        }        
    }

    /// <summary>
    /// Same pattern as _InitBluetooth: if pelrera is not ready, only Init_PelreRa runs. Otherwise
    /// it goes straight to connecting.
    /// </summary>
    void _ReadyPelreRa()
    {
        if (fcPelreRa.IsReady == false)
        {
            fcPelreRa.Init_PelreRa();
        }else
        {
            _ConnectBluetooth();
        }
    }

    void _ConnectBluetooth()
    {
        // The four callbacks, in argument order, handle: connected, disconnected, data received
        // and scan result.
        fcBluetoothLE.p_instance.ConnectBT(
            () =>
            {
                _SetData();
                RefreshTimeoutCheck();
                fcUI_WaitingMessageManager.instance.Close();
            },
            ()=>
            {
                // The user is told about the drop only when the popup did not cause it by closing.
                if (_isDonotlaunchPopupDuringDisconnect == false)
                {
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox("연결이 끊겼습니다. 다시 연결 해주세요.", fcE_MESSAGEBOX_TYPE.OK);
                }
                _isDonotlaunchPopupDuringDisconnect = false;

                if (_coTimeCheck != null)
                {
                    StopCoroutine(_coTimeCheck);
                    _coTimeCheck = null;
                }

                // Rebuilding after a drop re-evaluates p_connected, so the Connect and Call items
                // follow the new link state.
                _SetData();
            },
            (data)=>{
                // Each received packet restarts the idle timer and shows the waiting message.
                // Scanner_ReturnComplete closes that message once the code is checked.
                RefreshTimeoutCheck();
                fcUI_WaitingMessageManager.instance.Show(10f);
                _rev_data = data;
                fcPelreRa.ActivateCode(_rev_data);
            },
            (scan)=>{
                _scan = scan;
            }
        );
    }
        
    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            // The init and ready steps rebuild the list after starting. ConnectBluetooth rebuilds
            // before calling ConnectBT, which needs fcBluetoothLE.p_instance.
            case fcE_Sub_Type.InitBuluetooth:       
                _InitBluetooth();
                _SetData();
                break;

            case fcE_Sub_Type.ReadyPelreRa:
                _ReadyPelreRa();
                _SetData();
                break;

            case fcE_Sub_Type.ConnectBluetooth:
                _SetData();
                _ConnectBluetooth();
                break;

            // A true _data_bool1 means the scanned code was accepted, and fcPelreRa._Code is
            // kept. Otherwise the code is dropped and the user is told it does not exist.
            case fcE_Sub_Type.Scanner_ReturnComplete:
                if (ui_info._data_bool1)
                {
                    _rev_data = fcPelreRa._Code;
                }
                else
                {
                    _rev_data = string.Empty;
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox("존재하지 않는 코드입니다", fcE_MESSAGEBOX_TYPE.OK);
                }
                _SetData();

                // The connect popup is reopened with the new code only if it is already open and
                // active. Otherwise nothing extra opens.
                fcUI_FigureConnectPopup connectPopup = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_FigureConnectPopup>(fcE_UI_Type.Popup_Hero_Lobby_FigureConnectPopup);
                if (connectPopup != null && connectPopup.IsActiveSelf )
                {
                    fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_FigureConnectPopup, _rev_data, fcE_Canvas_SortOrder.Popup);
                }

                // Closes the waiting message shown by the data-received callback.
                fcUI_WaitingMessageManager.instance.Close();
                break;

            case fcE_Sub_Type.OpenFigureConnectPopup:
                // Opens the connect popup with whatever _rev_data holds, which may be empty.
                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_FigureConnectPopup, _rev_data, fcE_Canvas_SortOrder.Popup);
                break;

            case fcE_Sub_Type.ClearCode:
                // Clears only the locally held code. fcPelreRa.ClearLinkCode is called only when
                // the window closes.
                _rev_data = string.Empty;
                _SetData();
                break;
        }
    }
}
