/*
 * Plays each job through the pad, then reads the game's fields and its console output to check
 * what happened. To_Menu, Choose and Press move the game between states, while Until, Wait and
 * Rest let frames pass. Saved reads the save file back through the game's own SaveGameData type,
 * so the tests check the stored table as well as the live one.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Learn_to_Eat.Tests
{
	/// <summary>
	/// One test a job, each from the start through the real Game1, the pad stand-in and the console.
	/// </summary>
	public class GameTests
	{
		const string Live_Box = "A signed in gamer profile is required to unlock the full game.";

		/// <summary>
		/// Deserializes the whole save and returns only its score table. The file must already
		/// exist, so call this only after the game has saved.
		/// </summary>
		static score[] Saved(Run r)
		{
			using (FileStream file = File.OpenRead(Path.Combine(r.Saves, "Learn_to_Eat_Save.sav")))
				return ((Game1.SaveGameData)new XmlSerializer(typeof(Game1.SaveGameData)).Deserialize(file)).Scores;
		}

		static void To_Play(Run r)
		{
			r.To_Menu();
			r.Choose(0, "Play");
		}

		[Fact]
		public void Start_Shows_Splash_Then_Press_Start_And_Back_Exits()
		{
			Run.Play(r =>
			{
				Assert.Equal("Load", r.State);
				r.Until(() => r.State == "Splash");
				r.Rest("Title");
				Assert.True(r.Get<bool>("Press_Start"));
				r.Pad.Held = Buttons.Back;
				// The chain stops at the first Next that returns false, so the game must stop
				// within six frames while Back is held at PRESS START.
				Assert.False(r.Next() && r.Next() && r.Next() && r.Next() && r.Next() && r.Next());
			});
		}

		[Fact]
		public void Start_Chooses_The_Device_And_Saves_The_Default_Table()
		{
			Run.Play(r =>
			{
				r.To_Menu();
				Assert.False(r.Get<bool>("Press_Start"));
				Assert.True(r.Get<bool>("StorageDeviceSelected"));
				score[] saved = Saved(r);
				for (int i = 0; i < 10; i++)
				{
					Assert.Equal("MIROVIA", saved[i].Name);
					// The default table runs 300, 280 and so on down to 120 at i = 9, all under
					// one name.
					Assert.Equal(300 - 20 * i, saved[i].Score);
				}
			});
		}

		[Fact]
		public void Menu_Wraps_Over_Six_Items_In_Trial_And_Music_Switches()
		{
			Run.Play(r =>
			{
				r.To_Menu();
				r.Press(Buttons.DPadUp);
				// Up from item 0 wraps to 5, so the trial menu has six items. Down from 5 wraps
				// back to 0.
				Assert.Equal(5, r.Get<int>("Menu_Selection"));
				r.Press(Buttons.DPadDown);
				Assert.Equal(0, r.Get<int>("Menu_Selection"));
				r.Press(Buttons.DPadDown);
				r.Press(Buttons.DPadDown);
				Assert.Equal(2, r.Get<int>("Menu_Selection"));

				// Item 2 toggles music, and the first entry of the volume array follows it between
				// 0 and 1.
				r.Press(Buttons.A);
				Assert.False(r.Get<bool>("Music_Is_On"));
				Assert.Equal(0f, r.Get<float[]>("Volume._volume")[0]);
				r.Press(Buttons.A);
				Assert.True(r.Get<bool>("Music_Is_On"));
				Assert.Equal(1f, r.Get<float[]>("Volume._volume")[0]);
			});
		}

		[Fact]
		public void Trial_Round_Feeds_Splats_And_Stops_At_Half_Time()
		{
			Run.Play(r =>
			{
				To_Play(r);
				r.Feed();
				Assert.Equal(25, r.Get<int>("Score"));

				// Each pupil looks from its own eye towards the spoon's tip.
				r.Until(() => r.Get<float>("Kid.Look_Amount") == 18);
				r.Next();
				Vector2 tip = r.Tip;
				foreach (int side in new int[] { -63, 63 })
				{
					Vector2 eye = new Vector2(side, -406);
					// The eyes sit at (±63, -406) from (575, 648). Each pupil lies 18 units along
					// the unit vector from its eye towards the tip. For example, a tip straight
					// above the left eye puts that pupil 18 units above it.
					Vector2 look = Vector2.Normalize(tip - new Vector2(575, 648) - eye) * 18;
					Vector2 pupil = r.Get<Vector2>(side < 0 ? "Kid.Pupil_Left" : "Kid.Pupil_Right") - eye;
					Assert.True(Vector2.Distance(look, pupil) < 0.01f, side + ": " + pupil + " is not " + look);
				}

				r.Steer(Run.Bowl, () => r.Get<bool>("Kid.Has_Food"));
				r.Steer(Run.Left_Eye);
				// Pressing A over the left eye blinks only that eye and takes the score from 25
				// down into the range 0 to 24. Later presses must never push it below 0.
				r.Steer(Run.Left_Eye, () => r.Get<int>("Kid.Blink_Left") > 0, () => Buttons.A);
				Assert.InRange(r.Get<int>("Score"), 0, 24);
				Assert.Equal(0, r.Get<int>("Kid.Blink_Right"));
				r.Steer(Run.Left_Eye, () => r.Get<int>("Score") == 0, () => Buttons.A);
				r.Steer(Run.Left_Eye, () => r.Frames % 20 == 0, () => Buttons.A);
				Assert.Equal(0, r.Get<int>("Score"));

				// The food takes a new colour at the bowl once 900 frames have passed.
				r.Until(() => r.Get<float>("Kid.Colour_Change") >= 900);
				Color colour = r.Get<Color>("Kid.Colour");
				r.Feed();
				r.Steer(Run.Bowl, () => r.Get<bool>("Kid.Has_Food"));
				Assert.True(r.Get<float>("Kid.Colour_Change") < 900);
				Assert.NotEqual(colour, r.Get<Color>("Kid.Colour"));
				Assert.Equal(255, r.Get<Color>("Kid.Colour").A);

				r.Until(() => r.Get<float>("Kid.Time") > 1800, 4000);
				r.Wait(20);
				// In trial the round clock stops at 1801, just past half of a full round's 3600,
				// and it still reads 1801 twenty frames later.
				Assert.Equal(1801, r.Get<float>("Kid.Time"));
				r.Press(Buttons.X);
				r.Until(() => r.Output.ToString().Contains(Live_Box));
				r.Rest("Play");
				r.Press(Buttons.B);
				r.Rest("Title");
			}, "1\n");
		}

		[Fact]
		public void Full_Round_Ends_With_Time_Up_And_A_Highscore_Or_The_Title()
		{
			// With trial mode off the round runs the full 3600 frames. The finally block turns
			// trial mode back on for the other tests.
			Guide.SimulateTrialMode = false;
			try
			{
				Run.Play(r =>
				{
					To_Play(r);
					// Two feeds at 25 each give the 50 that enters the table.
					r.Feed();
					r.Feed();
					r.Until(() => r.Get<bool>("Lose"), 4000);
					Assert.Equal(3600, r.Get<float>("Kid.Time"));
					r.Until(() => r.Get<int>("Lose_Wait") == 60);
					r.Press(Buttons.A);
					r.Rest("Highscores");

					// The name is cut to 15 characters and drawn smaller to fit between x 128 and 540.
					string name = new string('W', 15);
					score[] saved = Saved(r);
					Assert.Equal(name, saved[5].Name);
					for (int i = 0; i < 10; i++)
						Assert.Equal(i < 5 ? 95 - 10 * i : i == 5 ? 50 : 105 - 10 * i, saved[i].Score);
					Assert.Equal("50", r.Get<string[]>("Highscore.Display")[5]);
					Assert.Equal(name, r.Get<score[]>("Highscore.Score")[5].Name);
					float[] scale = r.Get<float[]>("Highscore.Scale");
					Assert.Equal(0.75f, scale[4]);
					// 412 is the width from x 128 to x 540. Index 4 keeps the ordinary scale of
					// 0.75, while the 15-letter name is scaled to fill that width.
					Assert.Equal(412, r.Get<SpriteFont>("Font2").MeasureString(name).X * scale[5], 1);

					r.Press(Buttons.B);
					r.Rest("Title");
					r.Choose(0, "Play");
					r.Until(() => r.Get<int>("Lose_Wait") == 60, 4000);
					r.Press(Buttons.A);
					r.Rest("Title");
					// Without feeding, the second round's score misses the table, so A leads to
					// the title and the lowest entry stays at 15.
					Assert.Equal(15, Saved(r)[9].Score);
				}, new string('W', 20) + "\n", save =>
				{
					Game1.SaveGameData data = new Game1.SaveGameData();
					for (int i = 0; i < 10; i++)
						data.Scores[i] = new score { Name = "MIROVIA", Score = 95 - 10 * i };
					using (FileStream file = File.Create(save))
						new XmlSerializer(typeof(Game1.SaveGameData)).Serialize(file, data);
				});
			}
			finally
			{
				Guide.SimulateTrialMode = true;
			}
		}

		[Fact]
		public void Pause_Shows_The_Video_Switches_Its_Volume_And_Resumes()
		{
			Run.Play(r =>
			{
				To_Play(r);
				r.Pad.Held = Buttons.Start;
				r.Until(() => r.Get<bool>("Pause"));
				r.Pad.Held = 0;
				float time = r.Get<float>("Kid.Time");
				r.Wait(10);
				// Pausing plays a 640 by 360 video, and A mutes it while the round clock stays
				// frozen. B then stops the video and the clock runs again.
				Assert.Equal("Playing", r.Get<object>("player.State").ToString());
				Assert.Equal(new Point(640, 360), r.Get<Texture2D>("videoTexture").Bounds.Size);
				r.Press(Buttons.A);
				Assert.Equal(0f, r.Get<float>("player.Volume"));
				Assert.Equal(time, r.Get<float>("Kid.Time"));

				r.Press(Buttons.B);
				Assert.False(r.Get<bool>("Pause"));
				Assert.Equal("Stopped", r.Get<object>("player.State").ToString());
				Assert.True(r.Get<float>("Kid.Time") > time);
			});
		}

		[Fact]
		public void Back_In_A_Round_Asks_To_Quit()
		{
			Run.Play(r =>
			{
				To_Play(r);
				// The first Back opens a quit box that leaves the round running and unpaused. The
				// second Back, together with the next console line, ends at the title.
				r.Press(Buttons.Back);
				r.Until(() => r.Output.ToString().Contains("QUIT GAME?"));
				r.Rest("Play");
				Assert.False(r.Get<bool>("Pause"));
				float time = r.Get<float>("Kid.Time");
				r.Wait(10);
				Assert.True(r.Get<float>("Kid.Time") > time);

				r.Press(Buttons.Back);
				r.Rest("Title");
			}, "1\n2\n");
		}

		[Fact]
		public void Highscores_Open_From_The_Menu_And_B_Or_Back_Return()
		{
			Run.Play(r =>
			{
				r.To_Menu();
				foreach (Buttons back in new Buttons[] { Buttons.B, Buttons.Back })
				{
					r.Choose(1, "Highscores");
					// The default table shows 300 first and 120 last, and both B and Back close
					// it.
					Assert.Equal("300", r.Get<string[]>("Highscore.Display")[0]);
					Assert.Equal("120", r.Get<string[]>("Highscore.Display")[9]);
					r.Press(back);
					r.Rest("Title");
				}
			});
		}

		[Fact]
		public void Catalogue_Wraps_Over_58_Covers_And_Zooms()
		{
			Run.Play(r =>
			{
				r.To_Menu();
				r.Choose(3, "MIROVIA");
				// The catalogue opens at cover 29 of 0 to 57. Holding right walks to 57 and wraps
				// to 0 within 12 frames, and left from 0 wraps back to 57.
				Assert.Equal(29, r.Get<int>("MIROVIA.Image"));
				r.Pad.Held = Buttons.DPadRight;
				r.Until(() => r.Get<int>("MIROVIA.Image") == 57);
				r.Until(() => r.Get<int>("MIROVIA.Image") == 0, 12);
				r.Pad.Held = 0;
				r.Wait(15);
				r.Press(Buttons.DPadLeft);
				r.Until(() => r.Get<int>("MIROVIA.Image") == 0, 12);
				r.Press(Buttons.DPadLeft);
				r.Until(() => r.Get<int>("MIROVIA.Image") == 57, 12);
				r.Until(() => r.Get<int>("MIROVIA.Move_Duration") == 0);

				r.Press(Buttons.A);
				// A zooms in until the timer reaches 20. The first B zooms out to 0 while staying
				// in the catalogue, and a second B leaves it.
				r.Until(() => r.Get<float>("MIROVIA.Zoom_Timer") == 20);
				r.Press(Buttons.B);
				r.Until(() => r.Get<float>("MIROVIA.Zoom_Timer") == 0);
				Assert.Equal("MIROVIA", r.State);
				r.Press(Buttons.B);
				r.Rest("Title");
			});
		}

		[Fact]
		public void Awards_Scroll_Within_Their_Bounds()
		{
			Run.Play(r =>
			{
				r.To_Menu();
				r.Choose(4, "Awards");
				// The lowest scroll offset allows 28 units per comment, less the 576 on screen.
				// For example, 30 comments give -264. Holding past either end must not move the
				// offset.
				float bottom = -28 * r.Get<string[]>("Comments").Length + 576;
				r.Pad.Held = Buttons.DPadDown;
				r.Until(() => r.Get<float>("Award_Y") == bottom);
				r.Wait(10);
				Assert.Equal(bottom, r.Get<float>("Award_Y"));
				r.Pad.Held = Buttons.DPadUp;
				r.Until(() => r.Get<float>("Award_Y") == 0);
				r.Wait(10);
				Assert.Equal(0, r.Get<float>("Award_Y"));
				r.Pad.Held = 0;
				r.Press(Buttons.B);
				r.Rest("Title");
			});
		}

		[Fact]
		public void Unlock_Full_Game_In_Trial_Needs_A_Live_Profile()
		{
			Run.Play(r =>
			{
				r.To_Menu();
				r.Press(Buttons.DPadUp);
				// Up from item 0 wraps to the last item, which in trial asks for a profile. After
				// the box closes, the game is still in trial.
				r.Press(Buttons.A);
				r.Until(() => r.Output.ToString().Contains(Live_Box));
				r.Rest("Title");
				Assert.True(Guide.IsTrialMode);
			}, "1\n");
		}

		[Fact]
		public void New_Profile_Returns_To_Press_Start_And_Forgets_The_Device()
		{
			Run.Play(r =>
			{
				r.To_Menu();
				r.Press(Buttons.B);
				Assert.True(r.Get<bool>("Press_Start"));
				// B at the menu returns to PRESS START and clears both the device and its selected
				// flag.
				Assert.Null(r.Get<object>("Storage_Device"));
				Assert.False(r.Get<bool>("StorageDeviceSelected"));
			});
		}
	}
}
