/*
 * Drives the running game into each failure it must recover from and checks where it lands: a
 * spoiled save, a removed storage folder, a guest or missing profile, and a pad pulled out
 * mid-round. Each test runs inside Run.Play, whose later arguments supply console input and a
 * callback handed the save path.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Learn_to_Eat.Tests
{
	/// <summary>
	/// The error paths that the jobs rest on: the save, the storage device, the profile and the pad.
	/// </summary>
	public class ErrorTests
	{
		/// <summary>
		/// Start on PRESS START brings the box that the console shows, and PRESS START again.
		/// </summary>
		static void Sent_Back(Run r, string box)
		{
			r.Rest("Title");
			r.Press(Buttons.Start);
			r.Until(() => r.Output.ToString().Contains(box));
			r.Rest("Title");
			Assert.True(r.Get<bool>("Press_Start"));
		}

		[Fact]
		public void Spoiled_Save_Or_Removed_Device_Return_To_Press_Start()
		{
			Run.Play(r =>
			{
				Sent_Back(r, "[Load Cancelled]");

				// Deleting the save lets To_Menu reach the menu again. Removing the folder above
				// the save then takes the device away while the menu is showing.
				File.Delete(Path.Combine(r.Saves, "Learn_to_Eat_Save.sav"));
				r.To_Menu();
				Directory.Delete(Path.GetDirectoryName(r.Saves), true);
				r.Until(() => r.Get<bool>("Press_Start"));
				r.Rest("Title");
			}, "", save => File.WriteAllText(save, "<SaveGameData><Scores>spoiled"));
		}

		[Fact]
		public void Guest_Or_No_Profile_Is_Sent_Back_To_Press_Start()
		{
			try
			{
				Gamer.SignedInGamers[PlayerIndex.One] = new SignedInGamer { Gamertag = "Guest", IsGuest = true };
				Run.Play(r =>
				{
					Sent_Back(r, "This game cannot be played using a GUEST profile.");

					Gamer.SignedInGamers[PlayerIndex.One] = null;
					Sent_Back(r, "[Sign In]");
					Assert.Equal("Tester", Gamer.SignedInGamers[PlayerIndex.One].Gamertag);
				}, "1\nTester\n");
			}
			finally
			{
				// Restores a signed-in, non-guest profile so that later tests start with a usable
				// gamer.
				Gamer.SignedInGamers[PlayerIndex.One] = new SignedInGamer { Gamertag = Environment.UserName };
			}
		}

		[Fact]
		public void Pad_Disconnected_In_A_Round_Shows_Its_Box()
		{
			Run.Play(r =>
			{
				r.To_Menu();
				r.Choose(0, "Play");
				r.Pad.Connected = false;
				r.Until(() => r.Output.ToString().Contains("GAMEPAD 1 DISCONNECTED"));
				r.Pad.Connected = true;
				r.Rest("Play");
				r.Wait(5);
				Assert.True(GamePad.GetState(PlayerIndex.One).IsConnected);
				Assert.False(r.Get<bool>("Error.Show"));
			});
		}
	}
}
