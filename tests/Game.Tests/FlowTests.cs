using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

public class FlowTests
{
	static readonly string Bin = AppContext.BaseDirectory;

	// Runs the server stand-in and the player (as the README's start command does) with a script of typed
	// lines, and returns what both printed.
	static string Play(string script, int seconds, int maintenance_status = 0)
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-flow-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(folder, "server"));
		File.WriteAllText(Path.Combine(folder, "server", "state.json"),
			File.ReadAllText(Path.Combine(Bin, "state.json")).Replace("\"MaintenanceStatus\": 0", "\"MaintenanceStatus\": " + maintenance_status));
		File.WriteAllText(Path.Combine(folder, "script.txt"), script.Replace("; ", "\n"));

		Process server = Start("Server.dll", "--data " + Path.Combine(folder, "server"), folder);
		try
		{
			ManualResetEventSlim ready = new ManualResetEventSlim();
			server.OutputDataReceived += (sender, e) => { if (e.Data != null && e.Data.Contains("http 127.0.0.1")) ready.Set(); };
			server.BeginOutputReadLine();
			Assert.True(ready.Wait(30000), "the server stand-in did not start");
			Process player = Start("Player.dll", "--script " + Path.Combine(folder, "script.txt") + " --seconds " + seconds, folder);
			string output = player.StandardOutput.ReadToEnd();
			player.WaitForExit();
			return output;
		}
		finally
		{
			server.Kill();
			server.WaitForExit();
			Directory.Delete(folder, true);
		}
	}

	static Process Start(string dll, string arguments, string folder)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(Bin, dll) + "\" " + arguments);
		info.RedirectStandardOutput = true;
		info.RedirectStandardInput = true;
		info.UseShellExecute = false;
		info.Environment["GAME_PERSISTENT_PATH"] = Path.Combine(folder, "persistent");
		return Process.Start(info);
	}

	[Fact]
	public void StartLoadsDataAndGuestLoginReachesTheLobby()
	{
		string output = Play("wait 4; click UI_Canvas_Base/UIL_Login_Platform/Main/Btn_Guest; wait 1; click UI_Canvas_SystemMessage/UI_Messagebox/Btn_Yes; wait 5", 12);

		Assert.Contains("scene 1 LoginScene", output);
		Assert.Contains("screen opened UI_Canvas_Base/UIL_Login_Platform", output);
		Assert.Contains("recv Packet_GetLoginPlayerInfoAck", output);
		Assert.Contains("scene 2 MainScene", output);
		Assert.Matches("screen opened MainUISlide_Canvas/UX_MainSlidePanel .*Tester", output);
	}

	[Fact]
	public void EmptyIdLoginShowsTheGamesOwnMessage()
	{
		string output = Play("wait 4; click UI_Canvas_Base/UIL_Login_Platform/Main/Btn_TestLogin; wait 1; click UI_Canvas_Base/UIL_Login_Platform/Main/IdLogin/Btn_Login; wait 2", 8, 2);

		Assert.Contains("screen opened UI_Canvas_SystemMessage/UI_Messagebox \"Enter an ID. | OK\"", output);
		Assert.DoesNotContain("send Packet_LoginReq", output);
	}
}
