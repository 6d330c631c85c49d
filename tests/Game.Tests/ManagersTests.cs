/*
 * Three tests drive shared game singletons and static classes inside the test process: a key-value
 * config saved under the folder named by GAME_PERSISTENT_PATH, the guild manager's match info, and
 * a string-keyed messenger. Each test puts back the shared state it changed, either in a finally
 * block or by removing its listener, so later tests in the same collection start clean.
 */
using System;
using System.IO;
using Xunit;

[Collection("InProcess")]
public class ManagersTests
{
	[Fact]
	public void GameConfigPersistsEachTypeAndRefusesMissingKeys()
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-config-test-" + Guid.NewGuid().ToString("N"));
		// Save writes into this fresh temp folder. The test then reads the values back only after
		// the variable points here again.
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", folder);
		try
		{
			fcGameConfig.Set("s", "KR");
			fcGameConfig.Set("b", true);
			fcGameConfig.Set("i", -7);
			fcGameConfig.Set("u", 7u);
			fcGameConfig.Set("l", -70000000000L);
			fcGameConfig.Set("ul", 70000000000UL);
			fcGameConfig.Set("f", 0.25f);
			fcGameConfig.Set("gone", 1);
			fcGameConfig.Delete("gone");
			fcGameConfig.Save();

			// With the variable pointing at another folder, Get fails and leaves s unchanged. So
			// lookups follow the folder the variable currently names.
			Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", folder + "-other");
			string s = "none";
			Assert.False(fcGameConfig.Get("s", ref s));
			Assert.Equal("none", s);
			Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", folder);

			bool b = false; int i = 0; uint u = 0; long l = 0; ulong ul = 0; float f = 0; byte by = 0;
			Assert.True(fcGameConfig.Get("s", ref s));
			Assert.True(fcGameConfig.Get("b", ref b));
			Assert.True(fcGameConfig.Get("i", ref i));
			Assert.True(fcGameConfig.Get("u", ref u));
			Assert.True(fcGameConfig.Get("l", ref l));
			Assert.True(fcGameConfig.Get("ul", ref ul));
			Assert.True(fcGameConfig.Get("f", ref f));
			// The values 70000000000 do not fit in 32 bits, which checks that long and ulong keep
			// their full width. 0.25f is exact in binary, so an exact Equal is fine.
			Assert.Equal(("KR", true, -7, 7u, -70000000000L, 70000000000UL, 0.25f), (s, b, i, u, l, ul, f));

			int kept = 5;
			Assert.False(fcGameConfig.Get("gone", ref kept));
			// "i" was stored as an int, so reading it into a byte is refused. The failed Get on
			// "gone" just above also leaves kept at 5.
			Assert.False(fcGameConfig.Get("i", ref by));
			Assert.Equal(5, kept);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", null);
		}
	}

	[Fact]
	public void GuildMatchSentFromTheEnemySideNamesTheEnemyGuildAsTarget()
	{
		fcGuildManager guilds = fcSingleton<fcGuildManager>.Instance;
		GuildInfo mine = new GuildInfo { _guild_no = 1 };
		fcNetManager.ConvertString(ref mine._guild_name, "Knights", 24);
		guilds.GuildInfoUpdate(mine, null);
		try
		{
			fcPacket_GetGuildBattleEnemyListAck ack = new fcPacket_GetGuildBattleEnemyListAck { _guild_no = 2 };
			fcNetManager.ConvertString(ref ack._guild_name, "Wolves", 24);
			fcNetManager.ConvertString(ref ack._target_guild_name, "Knights", 24);
			// The ack's own guild is 2 (Wolves) and its target is Knights, which is my guild 1.
			// The test expects my side to be named Knights and the target Wolves, so the two sides
			// are swapped.
			guilds.SetGuildMatchInfo(ack);
			Assert.Equal(("Knights", "Wolves"), (guilds.p_MyguildMatchInfo.p_Guild_name, guilds.p_TargetguildMatchInfo.p_Guild_name));
		}
		finally
		{
			// The guild manager is reset and the player's guild number and point are zeroed, so
			// later tests start without a guild.
			guilds.GuildInfoReset();
			fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_no = 0;
			fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_point = 0;
		}
	}

	[Fact]
	public void MessengerDeliversToListenersAndEnforcesSignatures()
	{
		// Listeners left by earlier tests are cleared first, so "tick" starts with none.
		Messenger.RemoveListenerAll();
		int calls = 0;
		Callback handler = () => calls++;
		Messenger.AddListener("tick", handler);
		Messenger.Broadcast("tick");
		Assert.Equal(1, calls);

		// Once "tick" has a parameterless listener, adding or broadcasting an int-typed one under
		// that name throws.
		Assert.Throws<MessengerInternal.ListenerException>(() => Messenger<int>.AddListener("tick", x => { }));
		Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger<int>.Broadcast("tick", 1));

		Messenger.RemoveListener("tick", handler);
		// A plain broadcast with no listener is silent, so calls stays 1. REQUIRE_LISTENER turns
		// the same broadcast into an exception, and removing an absent handler throws too.
		Messenger.Broadcast("tick");
		Assert.Equal(1, calls);
		Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger.Broadcast("tick", MessengerMode.REQUIRE_LISTENER));
		Assert.Throws<MessengerInternal.ListenerException>(() => Messenger.RemoveListener("tick", handler));
	}
}
