/*
 * These tests check the client's TCP framing and its HTTP web API against listeners on the
 * loopback address. A frame is laid out as a 2-byte total length (header included), a 2-byte
 * packet type, a 1-byte key, and then the body with each byte XORed by that key. Frame builds such
 * frames for the fake server, and the login test decodes one that the client sent.
 * ConnectGameServer and Dispatched cover the socket side. Serve and Request run a single HTTP
 * exchange and tick engine frames until the request's callback fires.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[Collection("InProcess")]
public class NetworkTests
{
	static TcpClient ConnectGameServer(TcpListener listener)
	{
		// The listener is started on port 0, so the system picks a free port. That port can only
		// be read from LocalEndpoint once Start has run, which is why Start comes before Connect.
		listener.Start();
		fcNetManager.Instance.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, false);
		TcpClient server = listener.AcceptTcpClient();
		server.ReceiveTimeout = 5000;
		// The test waits up to 5 s for the client's login step to reach Login after connecting. If
		// it never does, the assertion fails.
		Assert.True(SpinWait.SpinUntil(() => fcGameManager.loginStep == fcGameManager.LoginStep.Login, 5000));
		return server;
	}

	static byte[] Frame(fcPacketType type, byte key, byte[] body)
	{
		byte[] frame = new byte[5 + body.Length];
		// Both fields are written in the machine's byte order (little-endian on common platforms).
		// For example, body {1,2,3} with key 0x33 becomes length 8, then the type, then 0x33, then
		// 0x32 0x31 0x30. A key of 0 leaves the body as it is.
		BitConverter.GetBytes((ushort)frame.Length).CopyTo(frame, 0);
		BitConverter.GetBytes((ushort)type).CopyTo(frame, 2);
		frame[4] = key;
		for (int i = 0; i < body.Length; i++) frame[5 + i] = (byte)(body[i] ^ key);
		return frame;
	}

	static bool Dispatched()
	{
		// Dispatch is called repeatedly for up to 5 s until it returns true. The result also
		// requires the client to still be connected, so a dispatch that closed the connection
		// counts as failure.
		return SpinWait.SpinUntil(() => fcNetManager.Instance._net_client.Dispatch(), 5000) && fcNetManager.Instance.IsConnected();
	}

	[Fact]
	public void LoginRequestReachesTheServerAsAXoredFrame()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		try
		{
			using (TcpClient server = ConnectGameServer(listener))
			{
				fcPlayerInfo.Instance.p_account_no = 4242;
				fcPlayerInfo.Instance.p_access_key = "tok";
				fcNetManager.Instance.m_packetHandler_Auth.Packet_LoginReq();

				byte[] header = new byte[5];
				server.GetStream().ReadExactly(header);
				byte[] body = new byte[BitConverter.ToUInt16(header, 0) - 5];
				server.GetStream().ReadExactly(body);
				// The expected 2063 bytes are laid out as 8 + 2050 + 4 + 1. The checks below read
				// the Int64 at 0, UTF-16 text at 8, a UInt32 at 2058 and the last byte.
				Assert.Equal(8 + 1025 * 2 + 4 + 1, body.Length);
				Assert.Equal((ushort)fcPacketType.Packet_LoginReq, BitConverter.ToUInt16(header, 2));
				// A nonzero key means the XOR really changed the body, so the decode loop below
				// has real work to check.
				Assert.NotEqual(0, header[4]);
				for (int i = 0; i < body.Length; i++) body[i] ^= header[4];
				Assert.Equal(4242L, BitConverter.ToInt64(body, 0));
				// The token comes first, followed by zero padding. These 8 bytes are "tok" plus
				// one null character.
				Assert.Equal("tok\0", Encoding.Unicode.GetString(body, 8, 8));
				Assert.Equal(0u, BitConverter.ToUInt32(body, 8 + 2050));
				Assert.Equal(1, body[body.Length - 1]);
			}
		}
		finally
		{
			fcNetManager.Instance.NetClose();
			listener.Stop();
		}
	}

	[Fact]
	public void AckBytesReachTheirHandlerAndUnknownTypesAreDropped()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		try
		{
			using (TcpClient server = ConnectGameServer(listener))
			{
				// The list is emptied so that Assert.Single counts only the entry from this ack.
				fcPlayerInfo.Instance.p_game_server_info._lstLoginPlayerInfo.Clear();
				// Type 65000 has no handler. The test still expects Dispatch to report true, with
				// no change to the login step and no close reason, so the frame is dropped without
				// disconnecting.
				server.GetStream().Write(Frame((fcPacketType)65000, 0x33, new byte[] { 1, 2, 3 }));
				Assert.True(Dispatched());
				Assert.Equal(fcGameManager.LoginStep.Login, fcGameManager.loginStep);
				Assert.Equal(fcE_NetCloseReason.None, fcNetManager.Instance.p_netCloseReason);

				MemoryStream body = new MemoryStream();
				BinaryWriter w = new BinaryWriter(body);
				w.Write((byte)LOGIN_ACK_TYPE.SECCESS);
				w.Write(4242UL);
				w.Write(9u);
				w.Write(77UL);
				w.Write((byte)12);
				// The name is padded to 21 UTF-16 characters, which is 42 bytes.
				w.Write(Encoding.Unicode.GetBytes("Hero".PadRight(21, '\0')));
				// 8 + 1 + 42 is the size of the entry just written (number, level, name). Four
				// more all-zero entries of that size follow, and the test expects only the Hero
				// entry to reach the list.
				w.Write(new byte[4 * (8 + 1 + 42)]);
				server.GetStream().Write(Frame(fcPacketType.Packet_LoginAck, 0x5A, body.ToArray()));
				Assert.True(Dispatched());

				Assert.Equal(fcGameManager.LoginStep.CheckPlayer, fcGameManager.loginStep);
				LoginPlayerInfo player = Assert.Single(fcPlayerInfo.Instance.p_game_server_info._lstLoginPlayerInfo);
				Assert.Equal((77UL, (byte)12, "Hero"), (player._player_no, player._level, fcNetManager.ConvertString(player._nick_name)));
			}
		}
		finally
		{
			fcNetManager.Instance.NetClose();
			listener.Stop();
		}
	}

	[Fact]
	public void FailedAddMileageAckKeepsTheStoredMileage()
	{
		MemoryStream body = new MemoryStream();
		BinaryWriter w = new BinaryWriter(body);
		w.Write(7u);
		w.Write((int)ContentsRewardType.Present);
		w.Write((ushort)0);
		w.Write((byte)1);
		w.Write(25u);
		w.Write(65u);
		// A known starting value is set, so any change made by the ack would show.
		fcPlayerInfo.Instance.playerBasicInfo.mileage = 40;
		alnoDex_Packet_AddMileageAck ack = new alnoDex_Packet_AddMileageAck();
		// The ack is fed straight to its handler without a socket. SetData gets the whole frame,
		// header included, and key 0 leaves the body readable.
		ack.SetData(Frame(fcPacketType.Packet_AddMileageAck, 0, body.ToArray()));
		ack.Update();
		Assert.Equal(40u, fcPlayerInfo.Instance.playerBasicInfo.mileage);
	}

	static Task<string> Serve(int status, string reply, out string url)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		// The probe only finds a free port. It is stopped at once so that the HttpListener can
		// take that port.
		probe.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		HttpListener http = new HttpListener();
		http.Prefixes.Add(url);
		http.Start();
		// The task serves exactly one request and then stops the listener. It returns "method path
		// content-type body" so the test can check what the client sent.
		return Task.Run(() =>
		{
			HttpListenerContext ctx = http.GetContext();
			string received = ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " " + ctx.Request.ContentType + " " + new StreamReader(ctx.Request.InputStream).ReadToEnd();
			ctx.Response.StatusCode = status;
			ctx.Response.OutputStream.Write(Encoding.UTF8.GetBytes(reply));
			ctx.Response.Close();
			http.Stop();
			return received;
		});
	}

	static void Request(WebApiPacket packet, Func<bool> done)
	{
		fcSingleton<WebApi>.Instance.Initialize();
		fcSingleton<WebApi>.Instance.Request(packet, true);
		// The loop runs at most 500 passes about 10 ms apart, roughly 5 s. Each pass runs one
		// engine frame, so the request's callbacks have a chance to fire before done is checked
		// again.
		for (int i = 0; i < 500 && !done(); i++)
		{
			EngineHost.Frame();
			Thread.Sleep(10);
		}
	}

	[Fact]
	public async Task AuthLoginPostsJsonAndParsesTheReply()
	{
		string url;
		// AccountNo 123456789012 exceeds 32 bits, so the parse must keep it as a long.
		Task<string> served = Serve(200, "{\"Result\":0,\"Reason\":0,\"AccountNo\":123456789012,\"Token\":\"tok\",\"LastLoginWorldNo\":3}", out url);
		fcVersionInfo.s_web_auth_url = url;
		WebApiPacket_WebAuthLogin req = new WebApiPacket_WebAuthLogin("tester", "s3cret");
		bool? success = null;
		req.Responded += ok => success = ok;
		Request(req, () => success != null);

		string received = await served;
		Assert.StartsWith("POST /Account/Valrelio/login application/json {", received);
		SimpleJSON.JSONNode sent = SimpleJSON.JSON.Parse(received.Substring(received.IndexOf('{')));
		// The test expects the PasswordHash field to carry the given password text exactly as
		// passed in.
		Assert.Equal(("tester", "s3cret"), (sent["Username"].Value, sent["PasswordHash"].Value));
		Assert.True(success);
		Assert.Equal((0, 123456789012L, "tok", 3), (req.result, req.accountNo, req.accessKey, req.lastLoginWorldNo));
	}

	[Fact]
	public async Task HttpErrorReportsAnExceptionAndParsesNothing()
	{
		string url;
		// The 503 reply carries a body that would parse as a world list. The test expects the
		// exception callback, no Responded, and an empty list, so the body is ignored when the
		// status is an error.
		Task<string> served = Serve(503, "[{\"No\":1,\"Address\":\"127.0.0.1\",\"Port\":9000}]", out url);
		fcVersionInfo.s_web_api_url = url;
		WebApiPacket_WorldList req = new WebApiPacket_WorldList("key");
		bool responded = false;
		string error = null;
		req.Responded += ok => responded = true;
		req.ExceptionOccurred += msg => error = msg;
		// The wait stops on either callback, so a failure shows up without using all 500 frames.
		Request(req, () => error != null || responded);

		Assert.StartsWith("GET /world/current?SecretCode=key", await served);
		Assert.NotNull(error);
		Assert.False(responded);
		Assert.Empty(req._world_list);
	}

	[Fact]
	public void CharBufferConvertsIntoTheGivenString()
	{
		string text = string.Empty;
		// The trailing null characters are dropped from the result.
		string_Expension.ConvertString(ref text, "Hero\0\0".ToCharArray());
		Assert.Equal("Hero", text);
	}

	[Fact]
	public void TextThatFillsItsWholeBufferIsReadBackWhole()
	{
		char[] line = new char[16];
		// Sixteen characters fill the buffer exactly with no terminating null. The test expects
		// the read-back to still return all of them.
		fcNetManager.ConvertString(ref line, "Sixteen chars!!!", 16);
		Assert.Equal("Sixteen chars!!!", fcNetManager.ConvertString(line));
	}
}
