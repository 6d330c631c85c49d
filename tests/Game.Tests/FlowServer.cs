using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

/// <summary>
/// The server stand-in kept running across several player runs, so that what one run changed shows
/// in the next login; players may run side by side (each its own device and save folder). Each server
/// takes its own ports, so flow test classes run side by side; they stay below the system's ephemeral ports
/// (32768 up), which a client's connection may hold.
/// </summary>
public sealed class FlowServer : IDisposable
{
	static readonly string Bin = AppContext.BaseDirectory;
	static int s_ports = 20000 + Environment.ProcessId % 250 * 40;
	readonly string _folder = Path.Combine(Path.GetTempPath(), "game-flow-" + Guid.NewGuid().ToString("N"));
	readonly int _port = Interlocked.Add(ref s_ports, 4);
	readonly Process _server;

	public FlowServer(int maintenance_status = 0, Func<string, string> seed = null)
	{
		Directory.CreateDirectory(Path.Combine(_folder, "server"));
		string state = File.ReadAllText(Path.Combine(Bin, "state.json")).Replace("\"MaintenanceStatus\": 0", "\"MaintenanceStatus\": " + maintenance_status);
		File.WriteAllText(Path.Combine(_folder, "server", "state.json"), seed != null ? seed(state) : state);
		_server = Start("Server.dll", "--data " + Path.Combine(_folder, "server") + " --http " + _port + " --lb " + (_port + 1) + " --game " + (_port + 2) + " --community " + (_port + 3), "server");
		ManualResetEventSlim ready = new ManualResetEventSlim();
		_server.OutputDataReceived += (sender, e) => { if (e.Data != null && e.Data.Contains("http 127.0.0.1")) ready.Set(); };
		_server.BeginOutputReadLine();
		Assert.True(ready.Wait(30000), "the server stand-in did not start");
	}

	public Process StartPlayer(string script, int seconds, string device = "test-device")
	{
		string path = Path.Combine(_folder, device + "-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllText(path, script.Replace("; ", "\n"));
		return Start("Player.dll", "--script " + path + " --seconds " + seconds, device);
	}

	public string Play(string script, int seconds, string device = "test-device")
	{
		Process player = StartPlayer(script, seconds, device);
		string output = player.StandardOutput.ReadToEnd();
		player.WaitForExit();
		return output;
	}

	Process Start(string dll, string arguments, string device)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(Bin, dll) + "\" " + arguments);
		info.RedirectStandardOutput = true;
		info.RedirectStandardInput = true;
		info.UseShellExecute = false;
		info.Environment["GAME_PERSISTENT_PATH"] = Path.Combine(_folder, "persistent-" + device);
		info.Environment["GAME_DEVICE_ID"] = device;
		info.Environment["GAME_CDN_URL"] = "http://127.0.0.1:" + _port + "/";
		return Process.Start(info);
	}

	/// <summary>
	/// The server's kept state file as it is now.
	/// </summary>
	public string State()
	{
		return File.ReadAllText(Path.Combine(_folder, "server", "state.json"));
	}

	public void Dispose()
	{
		_server.Kill();
		_server.WaitForExit();
		Directory.Delete(_folder, true);
	}
}
