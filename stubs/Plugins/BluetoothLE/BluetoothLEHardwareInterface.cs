// Stand-in for the Bluetooth LE hardware plugin: there is no Bluetooth radio here, so initialization answers with an error and scans find nothing.
using System;
using PluginStandIns;

public static class BluetoothLEHardwareInterface
{
	public static void Initialize(bool asCentral, bool asPeripheral, Action action, Action<string> errorAction)
	{
		// The plugin calls action once Bluetooth LE is ready; this stub never calls it and only
		// reports an error.
		if (errorAction != null) PluginCallbacks.Post(() => errorAction("Bluetooth LE is not available"));
	}

	public static void ScanForPeripheralsWithServices(string[] serviceUUIDs, Action<string, string> action, Action<string, string, int, byte[]> actionAdvertisingInfo = null, bool rssiOnly = false, bool clearPeripheralList = true, int recordType = 0xFF) { }

	public static void StopScan() { }

	public static void ConnectToPeripheral(string name, Action<string> connectAction, Action<string, string> serviceAction, Action<string, string, string> characteristicAction, Action<string> disconnectAction = null)
	{
		// Reports only a disconnect; the plugin calls connectAction when it connects.
		if (disconnectAction != null) PluginCallbacks.Post(() => disconnectAction(name));
	}

	public static void DisconnectPeripheral(string name, Action<string> action)
	{
		if (action != null) PluginCallbacks.Post(() => action(name));
	}

	public static void SubscribeCharacteristicWithDeviceAddress(string name, string service, string characteristic, Action<string, string> notificationAction, Action<string, string, byte[]> action) { }

	public static void WriteCharacteristic(string name, string service, string characteristic, byte[] data, int length, bool withResponse, Action<string> action) { }

	public static string FullUUID(string uuid)
	{
		if (uuid != null && uuid.Length == 4) return "0000" + uuid + "-0000-1000-8000-00805F9B34FB";
		return uuid;
	}
}
