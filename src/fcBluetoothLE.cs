/*
 * Wraps a Bluetooth LE plugin as a singleton that scans for one peripheral, connects to it,
 * exchanges text with it and disconnects from it. InitBluetoothLE must run first, because it
 * creates the instance and starts the plugin. ConnectBT then connects to the first scanned device
 * whose name matches, stores its address, service and read characteristic, and subscribes to
 * notifications. Incoming chunks build up in a shared byte buffer and are parsed into strings for
 * the data callback. SendData writes through the stored service, and DisconnectBT clears the
 * stored connection state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class fcBluetoothLE
{
	private static fcBluetoothLE _instance;

	private bool _connected = false;

	private string _device_address = string.Empty;
	private string _service_uuid = string.Empty;

	private string _characteristic_read = string.Empty;
	/// <summary>
	/// The write characteristic is fixed here, while the read characteristic is only known once
	/// ConnectBT reports one.
	/// </summary>
	private string _characteristic_write = "49535343-8841-43f4-a8d4-ecbe34729bb3";
	
	private string _data_string = string.Empty;
	private string _final_string = string.Empty;

	private List<byte> _lst_bytes = new List<byte>();
					 
	private static Action _static_action;
	private static Action<string> _static_string_action;
					 
	public static fcBluetoothLE p_instance
	{
		get { return _instance; }
	}
	
	public bool p_connected
	{
		get { return _connected; }
	}
	
	public string p_final_string
	{
		get { return _final_string; }
	}

	public static void InitBluetoothLE()
	{
		if (_instance == null)
		{
			_instance = new fcBluetoothLE();

			// On success the plugin posts a message to the figure popup UI; the error callback
			// does nothing.
			BluetoothLEHardwareInterface.Initialize(true, false, () =>
			{
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_FigurePopup, (int)fcUI_FigurePopup.fcE_Sub_Type.InitBuluetooth);
			},
			(error) =>
			{
			});
		}
	}
																	

	public void ConnectBT(Action callback_connect, Action callback_disconnect, Action<string> callback_data, Action<string> callback_scan = null)
	{
		// Stopping any running scan first keeps two scans from reporting devices at the same time.
		BluetoothLEHardwareInterface.StopScan();
		
		BluetoothLEHardwareInterface.ScanForPeripheralsWithServices(null, (device_address, name) =>
		{
			if (callback_scan != null)
				callback_scan(string.Format("{0}({1})", name, device_address));
			
			// Every scanned device is reported to callback_scan, but only names containing one of
			// three fixed substrings stop the scan and trigger a connect.
			if (name.Contains("valrelio") || name.Contains("BT05-A") || name.Contains("Hello Hero"))
			{
				BluetoothLEHardwareInterface.StopScan();
				
				BluetoothLEHardwareInterface.ConnectToPeripheral(device_address, null, null, (address, serviceUUID, characteristicUUID) =>
				{
					_device_address = device_address;
					_service_uuid = BluetoothLEHardwareInterface.FullUUID(serviceUUID);
					_characteristic_read = BluetoothLEHardwareInterface.FullUUID(characteristicUUID);
					
					// If this callback runs more than once, the fields keep the last reported
					// values, and _connected makes callback_connect run only the first time.
					if (!_connected && callback_connect != null)
					{
						_connected = true;
						
						callback_connect();
					}
					
					BluetoothLEHardwareInterface.SubscribeCharacteristicWithDeviceAddress(_device_address, _service_uuid, _characteristic_read, (deviceAddress, notification) =>
					{
					},
					(data_address, data_characteristicUUID, bytes) =>
					{
						byte[] array = AddBytes(bytes);
						
						string data = System.Text.Encoding.UTF8.GetString(array);
						// Splitting on whitespace and low control characters isolates the token
						// that carries the "io/" marker.
						string[] data_array = data.Split(' ', '\0', '\n', '\r', (char)0x1, (char)0x2, (char)0x3, (char)0x4);
						
						string processing = "io/";
						
						foreach (string data_temp in data_array)
						{
							if (data_temp.Contains(processing))
							{
								data = data_temp.Substring(data_temp.IndexOf(processing));

								// For example, the token "xxio/ABCDEFGH" becomes "io/ABCDEFGH" (11
								// characters), which passes this check and yields "ABCDEFGH".
								// Shorter tokens stay in the buffer so the next chunk can complete
								// them.
								if (data.Length > 10)
								{
									_data_string = data.Replace(processing, string.Empty);
									// Clearing the buffer after a delivered message makes the next
									// notification start parsing from fresh bytes.
									_lst_bytes.Clear();

									if (callback_data != null)
										callback_data(_data_string);
										
									break;
								}
							}
						}
					});
				},
				(address) =>
				{
					_connected = false;
					
					if (callback_disconnect != null)
						callback_disconnect();
				});
			}
		}, null, false);
	}
	
	public void SendData(string data)
	{
		// Calls are silently dropped when not connected, or once DisconnectBT has cleared the
		// service UUID.
		if (_connected && !string.IsNullOrEmpty(_service_uuid))
		{
			byte[] byte_data = System.Text.Encoding.UTF8.GetBytes(data);
			
			BluetoothLEHardwareInterface.WriteCharacteristic(_device_address,
				_service_uuid,
				_characteristic_write,
				byte_data,
				byte_data.Length,
				false,
				(name) =>
				{
				});
		}
	}

	public void StopScan()
	{
		BluetoothLEHardwareInterface.StopScan();
	}

	public void DisconnectBT(bool isPopup = false)
	{
		if (_connected)
		{
			// The service UUID is cleared before the disconnect completes, so SendData stops at
			// once.
			_service_uuid = string.Empty;

			BluetoothLEHardwareInterface.DisconnectPeripheral(_device_address, (address) =>
			{
				if (isPopup)
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBox("연결이 끊겼습니다. 다시 연결 해주세요.", fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
				}	
				
				_device_address = string.Empty;
				_service_uuid = string.Empty;
							
				_connected = false;
			});
		}
	}

	private byte[] AddBytes(byte[] new_bytes)
	{
		// The limit is checked before appending. With 48 bytes buffered plus a 20-byte chunk, 68
		// bytes are returned, and the next chunk clears the buffer first.
		if (_lst_bytes.Count > 50)
			_lst_bytes.Clear();
		
		_lst_bytes.AddRange(new_bytes);
				
		return _lst_bytes.ToArray();
    }
}
