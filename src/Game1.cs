/*
 * Runs a single-player feeding game on XNA for Xbox 360. A State value picks which screen's update
 * and draw pair runs each frame: splash, title menu, cover browser, scrolling quote list,
 * high-score table or the round itself. Update handles screen input only when no message box,
 * Guide, pending save or fade is active, and then checks the signed-in profile and trial status.
 * Draw renders the current screen and lays the saving, loading and fade layers over it. Screen
 * changes are made through FadeTo, which lets the fade reach black before it switches State and
 * calls that screen's init method. High scores are copied between the live highscore table and a
 * serializable SaveGameData, which is read from and written to a storage device the player picks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;

namespace Learn_to_Eat
{
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		#region Fields

		GraphicsDeviceManager graphics;
		SpriteBatch spriteBatch;
		/// <summary>
		/// Control holds the pad state read by whichever nav method ran this frame, and Old_Control
		/// holds the previous frame's copy, set at the end of Update; comparing the two turns a
		/// held button into a single press.
		/// </summary>
		GamePadState Control;
		GamePadState Old_Control;
		/// <summary>
		/// State starts at Load so the first frames show the upsell image while Load counts down;
		/// TargetState is the screen FadeTo switches to once the fade reaches black.
		/// </summary>
		state State = state.Load;
		state TargetState;
		/// <summary>
		/// Error carries one pending message box request at a time; while its Show flag is set,
		/// Update runs no screen logic.
		/// </summary>
		error Error = new error();
		SpriteFont Font;
		SpriteFont Font2;
		/// <summary>
		/// Holds the cover browser's selected index, slide counters and zoom timer, which the
		/// MIROVIA methods read and write.
		/// </summary>
		CameraZoom MIROVIA = new CameraZoom();
		/// <summary>
		/// Highscore is the live table drawn on screen; SaveGameData below is only the serializable
		/// copy used when the save file is read or written.
		/// </summary>
		highscore Highscore = new highscore(false);
		int Score;
		bool DataLoaded;
		/// <summary>
		/// Countdown of frames before a save. It is set to 30 and drops by one each Update, and
		/// SaveData runs when it reaches 1. Until it is back to 0, Draw shows the SAVING banner and
		/// fades and menus wait.
		/// </summary>
		int SaveGameRequested;
		/// <summary>
		/// Only the public Scores array is serialized. It has ten slots, and every copy loop
		/// indexes it up to Highscore.Score.Length, so the live table must not be longer than ten.
		/// </summary>
		public class SaveGameData
		{
			public score[] Scores = new score[10];
		}
		SaveGameData savegamedata = new SaveGameData();
		/// <summary>
		/// Used as the storage container name and, with .sav appended, as the file name inside it.
		/// </summary>
		const string File_Name = "Learn_to_Eat_Save";
		StorageDevice Storage_Device;
		StorageContainer Storage_Container;
		/// <summary>
		/// Selector_Result is the device selector that LoadData polls over several frames;
		/// Container_Result is the container open request, which LoadData waits on synchronously.
		/// </summary>
		IAsyncResult Selector_Result;
		IAsyncResult Container_Result;
		/// <summary>
		/// Set once the selector has been shown, so later LoadData calls poll it instead of opening
		/// another.
		/// </summary>
		bool StorageDeviceSelected;
		/// <summary>
		/// Cover browser captions, one per entry of image_covers and in the same order, indexed by
		/// MIROVIA.Image; the two arrays must stay the same length.
		/// </summary>
		string[] Titles = new string[] { "A Killer's Dream", "Crisis Nuclear Holocaust", "Mirror", "Advanced Rock Paper Scissors", "Arrow Run", "Bed Time Nursery Rhymes", "Blow",
		"Cassie's Corner", "Cassie's Animal Sounds", "Cassie's Christmas Magic", "Head Shot", "Head Shot 2", "Head Shot Z", "Head Shot God", "The Drinking Game",
		"The Headsman", "Wacky Water Fun", "War: The Card Game Advanced", "Who Did I Date Last Night?", "Reef Rave", "Hotel Danger", "Boom Chick Chick", "Mind Warp",
		"Murder On Snake Road", "Asylum", "Hockey Fights", "Toad Man's Bizarre Quest", "Catch Me If You Can", "Johnny's Minefield", "Johnny's Skydiving Lessons", "Ranger",
		"Try Not To Fart", "RAID", "So Many Girls So Little Time", "Game 35", "Outbreak On Uranus", "Shooting Models", "Fortune Cookies In Bed", "Office Affairs", "LOAD",
		"Lazy Gamer", "Why Did I Buy This?", "Drop Zone", "Shoot or Date", "Virtual Money Plant", "Hide and Scare", "Fatal Seduction", "The Jump Hero", "No Luca No",
		"The Secret To The Perfect Pickup Line", "Who's the Daddy?", "Who's the Daddy? 2", "Bloody Mary", "Homeless", "Don't Be Nervous Talking To Girls",
		"Sins of the Flesh", "One Finger Death Punch", "Learn To Eat" };
		/// <summary>
		/// Lines of the Awards screen, drawn one per 28-pixel row. The empty strings are spacer
		/// rows between quotes, and the array's length decides whether scrolling is enabled.
		/// </summary>
		string[] Comments = new string[] { "Bloody Mary sucked.", "",
		"That's why they're Bramblecrest, they weren't good enough for gold.", "",
		"Can't you read your own list here?  No one likes you.", "",
		"You guys get your kicks making pathetic 'games' while hurting the reputation of XBLIG, driving away",
		"potential customers, and making indie developers leave the service.  You've gotten away with it for far",
		"too long.  Biggest trolls on the internet.  Your memberships should be banned.", "",
		"Toadman is the most depressing game ever on multiple levels.", "",
		"Damn you Bramblecrest Studio. I hate you so much.", "",
		"Unfortunately, Bramblecrest Studio often choose to make garbage games in an effort to (I assume this is",
		"their master plan) fund more dedicated efforts.", "",
		"Why do you have an awards and accolades section when you haven't won anything?", "",
		"I would like to think we're all adults here, but that's probably giving Bramblecrest Studio too much credit.",
		"They make titles with attention-grabbing names and “mature” themes and it lures people in, at least for",
		"a demo. Once they see the shoddy graphics and horrible gameplay, or that the “adult games” have",
		"dialog that sounds like a recess time conversation among third graders, they not only quit the game, but",
		"they leave the entire channel.", "",
		"Homeless was like a crappy student film.", "",
		"I would say your awards and accolades section is your worst idea, but your game Why Did I Guy This was",
		"your worst idea ever.", "",
		"Why do you torture us with your games that aren't funny?  You're not funny.", "",
		"Screw you and your garbage games!", "",
		"Cassie's Animal Sounds is the worst game I've ever played.", "",
		"Why instead of making so many games take your time develop a good decent idea and make one good",
		"full game with all your talent.  Make it something you enjoy and love.  Make it with awesome",
		"graphics fun gameplay.  Make a detective game a third person or something.  Think of something cool.", "",
		"I'm going to do whatever I can to stop you because evil like you must be destroyed.", "",
		"Why does this company even exist...? *face palm*", "",
		"They want you to be curious and download, then pay for it. They're an entire company of TROLLS!", "",
		"I look forward to 'No, Luca, quit farting on girls!' In which you play as an attractive but secretly gay man",
		"who has to ward off girls by squeezing farts out of his cat.", "",
		"Anything by Bramblecrest Studio should be lumped into the 'avoid' category. This is important, because",
		"they have a lot of 'games' up in there.", "",
		"I have so many bones to pick with this game.  Giggity", "",
		"I blame Bramblecrest Studio for the overall state of XBLIG and the poor sales of every hard-working",
		"developer who put all their effort into making a good game.", "",
		"When will you learn that you'll never be funny?", "",
		"Bramblecrest Studio is ruining indie games with shovel-ware and Apps, that their 'games' have no use",
		"outside of novelty.", "",
		"I wish indie games had a dictator who could just fail all of Bramblecrest Studio for not meeting my own",
		"personal standards.", "",
		"When will I see a sequel to Murder on Snake Road?  It's the worst game ever made.", "",
		"This list is exactly why Bramblecrest Studio won't win any REAL awards or accolades.", "",
		"We all must STOP talking about these spammers.  Any attention, even bad, help them to survive.  So",
		"let's talk only of the good games, or at least the ones who can really be called as 'games'.", "",
		"I'm like a hero of indie games and I will spend all my time making your life difficult because I personally",
		"don't like you guys at Bramblecrest Studio.", "",
		"Don't like you guys at Bramblecrest Studio.", "",
		"Sad part is that Bramblecrest Studio pride themselves on bad indie games. And because people buy their",
		"games because they are bad, they continue to make more bad games.", "",
		"Bramblecrest Studio is taking a break from trying to figure out who fornicated with whom and wants you",
		"to start smashing faces with One Finger Death Punch.", "",
		"For a dollar you would expect a less than perfect video game, but 'No Luca No' isn't even worth",
		"anything! All you do is use your right thumb-stick to push a cat away from cereal, and that's all. The",
		"game is very repetitive, very boring and very very awful.  Don't waste any money on this garbage.", "",
		"They put out crappy games as often as they can, with a few spurts of half decent games. One of their",
		"games is literally called 'Virtual money plant'.", "",
		"Wow, Bramblecrest Studio is just a joke.", "",
		"My god, the game I made in grade 10 computers using Turing was better than this!", "",
		"I made the same mistake of painting the Xbox Live Indie Game scene with the broad brush",
		"from developers like Bramblecrest Studio.", "",
		"These guys at Bramblecrest say they have no experience in making games after releasing 30. Very funny",
		"but one day, they'll need to find another excuse.", "",
		"This game was horrible.", "",
		"The world will end if Bramblecrest ever wins a real award.", "",
		"A drinking game?  I don't even think booze would save this one.", "",
		"I wasted a dollar on this.  I must be crazy.", "",
		"I review games, but I'll never review a Bramblecrest Studio game because it's a waste of time.", "",
		"What the hell is wrong with you? Are you guys that self-centered that you don't care who",
		"you hurt as long as you have your laughs?", "",
		"Do you think this awards and accolades section will make me like you more?  No, I hate you more.", "",
		"I think your games are complete rubbish, don't tell anyone I said that though.", "",
		"I feel bad for anyone who wasted their time downloading this demo.", "",
		"I spend my time failing Bramblecrest's games in peer review because I'm making the world a better place.",
		"Like a super hero.", "",
		"I've played a few of your games, and found them all to be unmitigated pieces of garbage.", "",
		"You will never win an award, that's the real funny part about all this.", "",
		"Bramblecrest Studio are scam artists.", "",
		"This section just shows us how childish you real are.  It's amazing that a 10 year old can even make a",
		"game.  Bravo!", "",
		"You guys act like kids, spam the marketplace with stuff you know to be worthless or intentionally",
		"unentertaining, and worst of all, drown out other people's hard work just for laughs.  Shame on you.", "" };

		/// <summary>
		/// Filled in Load from files numbered cover (0) to cover (57); its length drives the
		/// browser's wrap-around, starting index and thumbnail spacing.
		/// </summary>
		Texture2D[] image_covers = new Texture2D[58];

		/// <summary>
		/// True while the title screen waits for a pad to press Start. It is cleared once a pad is
		/// chosen and set again whenever the menu, a profile check or a load failure sends the
		/// player back.
		/// </summary>
		bool Press_Start = true;
		/// <summary>
		/// Latched when Back leaves the menu, so the same held press cannot also exit the game from
		/// the press start screen; it clears once Back is up on all four pads.
		/// </summary>
		bool Back_Pressed;
		bool I_Bought_The_Game;
		bool Pause;
		bool Guide_Paused;

		/// <summary>
		/// Index of the pad that pressed Start; all later input, sign-in checks, storage calls and
		/// message boxes use this pad.
		/// </summary>
		int Primary_Pad;
		int Secondary_Pad;

		/// <summary>
		/// Number of Update calls Load waits before loading content, so Draw can present the upsell
		/// image first.
		/// </summary>
		int Load_Wait = 3;

		/// <summary>
		/// Fade counts up to Fade_Target during a fade-out and back down to 0 afterwards. The
		/// overlay alpha is Fade / Fade_Speed, so with Fade_Speed 15 the screen is fully black at
		/// 15, and a full transition takes 30 drawn frames.
		/// </summary>
		int Fade;
		int Fade_Speed = 15;
		int Fade_Target;

		/// <summary>
		/// Frames spent on the splash: the sound cue fires at 1 and the fade to the title starts at
		/// 120.
		/// </summary>
		int Splash_Counter;

		/// <summary>
		/// Cursor index into Menu_Items for the long menu; the last item can only be reached in
		/// trial mode.
		/// </summary>
		int Menu_Selection;
		string[] Menu_Items = new string[] { "Play", "Highscores", "Music", "See All Our Games!", "Awards and Accolades", "Unlock Full Game" };
		Color Text_Color = Color.White;
		/// <summary>
		/// Phase in radians for the pulsing PRESS START text and the swaying menu pointer, advanced
		/// by 0.1 per title frame.
		/// </summary>
		float Pulse;

		/// <summary>
		/// Cycles from 0 to 30 during play. Blinking text is drawn only while it is below 15.
		/// </summary>
		int Pause_Counter;

		/// <summary>
		/// Plays the video shown on the pause screen; A toggles its Volume between 0 and 1 while
		/// paused.
		/// </summary>
		Microsoft.Xna.Framework.Media.VideoPlayer player = new Microsoft.Xna.Framework.Media.VideoPlayer();
		Video video;
		Texture2D videoTexture;
		bool Music_Is_On = true;
		/// <summary>
		/// Chooses between the face-button menu of Draw_Main_Menu_Short and the cursor menu of
		/// Draw_Main_Menu_Long; Title_Nav reads input to match.
		/// </summary>
		bool Menu_Short = false;

		/// <summary>
		/// When false, the game skips profile checks, storage selection and saving, and treats data
		/// as already loaded.
		/// </summary>
		bool Uses_Data = true;

		AudioEngine MyAudioEngine;
		WaveBank MyWaveBank;
		SoundBank MySoundBank;
		/// <summary>
		/// Audio category whose volume Title_Nav sets to 0 or 1 for the music toggle.
		/// </summary>
		AudioCategory Volume;
		/// <summary>
		/// The current music cue; Init_Title and Init_Level stop it and fetch a fresh cue by name
		/// before playing.
		/// </summary>
		Cue Music;

		Texture2D image_title;
		Texture2D image_box;
		Texture2D image_mirovia_bar;
		Texture2D image_mirovia_back;
		Texture2D image_mirovia_arrow;
		Texture2D image_mirovia_controls;
		Texture2D image_mirovia_logo;
		Texture2D image_mirovia_coin;
		Texture2D image_control_a;
		Texture2D image_control_b;
		Texture2D image_control_x;
		Texture2D image_control_y;
		Texture2D image_control_back;
		Texture2D image_menu_pointer;
		Texture2D image_volume0;
		Texture2D image_volume1;
		Texture2D image_video_title;
		Texture2D image_upsell;
		Texture2D image_control_left_stick;

		/// <summary>
		/// Rotation of the splash and browser coin in degrees, 0 to 359, advanced once per Update
		/// on those two screens.
		/// </summary>
		float Coin;

		/// <summary>
		/// Vertical scroll offset of the Awards list: 0 at the top, negative as the list moves up.
		/// </summary>
		float Award_Y;

		/// <summary>
		/// Per-round character state; Init_Level replaces it with a new instance and lays out its
		/// collision shapes.
		/// </summary>
		ChildCharacter Kid = new ChildCharacter();

		/// <summary>
		/// Four 1280x720 targets used by Play_Draw. renderTarget accumulates food splats,
		/// renderTarget2 keeps a copy for the next frame, renderTarget3 receives the layer drawn
		/// through the effect, and renderTarget4 holds the mask.
		/// </summary>
		Microsoft.Xna.Framework.Graphics.RenderTarget2D renderTarget;
		Microsoft.Xna.Framework.Graphics.RenderTarget2D renderTarget2;
		Microsoft.Xna.Framework.Graphics.RenderTarget2D renderTarget3;
		Microsoft.Xna.Framework.Graphics.RenderTarget2D renderTarget4;
		Microsoft.Xna.Framework.Graphics.Texture2D image_hand;
		Microsoft.Xna.Framework.Graphics.Texture2D image_spoon;
		Microsoft.Xna.Framework.Graphics.Texture2D image_body;
		Microsoft.Xna.Framework.Graphics.Texture2D image_eye;
		Microsoft.Xna.Framework.Graphics.Texture2D image_eye_closed;
		Microsoft.Xna.Framework.Graphics.Texture2D image_mouth_closed;
		Microsoft.Xna.Framework.Graphics.Texture2D image_mouth_open;
		Microsoft.Xna.Framework.Graphics.Texture2D image_pupil;
		Microsoft.Xna.Framework.Graphics.Texture2D image_table;
		Microsoft.Xna.Framework.Graphics.Texture2D image_bowl;
		Microsoft.Xna.Framework.Graphics.Texture2D image_food;
		/// <summary>
		/// The image_renderTarget fields are what the next pass reads. Init_Level points the first
		/// three at blank textures at round start, and Play_Draw repoints each at its render target
		/// after that target's pass.
		/// </summary>
		Microsoft.Xna.Framework.Graphics.Texture2D image_renderTarget;
		Microsoft.Xna.Framework.Graphics.Texture2D image_renderTarget2;
		Microsoft.Xna.Framework.Graphics.Texture2D image_renderTarget3;
		Microsoft.Xna.Framework.Graphics.Texture2D image_renderTarget4;
		Microsoft.Xna.Framework.Graphics.Texture2D image_splat;
		Microsoft.Xna.Framework.Graphics.Texture2D image_mask;
		Microsoft.Xna.Framework.Graphics.Texture2D image_outline;
		Microsoft.Xna.Framework.Graphics.Texture2D image_frame;
		Microsoft.Xna.Framework.Graphics.Texture2D image_background;
		Microsoft.Xna.Framework.Graphics.Texture2D image_time_up;
		Microsoft.Xna.Framework.Graphics.Texture2D image_big_a;
		Microsoft.Xna.Framework.Graphics.Texture2D image_help;

		/// <summary>
		/// Shader applied in Play_Draw's third pass, with image_renderTarget4 bound to texture slot
		/// 1.
		/// </summary>
		Microsoft.Xna.Framework.Graphics.Effect effect;

		/// <summary>
		/// True until the first Play_Draw has drawn the mask into renderTarget4; nothing sets it
		/// back, so the mask is drawn once per run.
		/// </summary>
		bool Build_Mask = true;

		/// <summary>
		/// Lose ends the round and Lose_Button latches the A press that starts name entry. Time_Up
		/// runs to Time_Up_Max while the time-up banner shrinks into place, then Lose_Wait counts
		/// to 60 while the screen dims.
		/// </summary>
		bool Lose;
		bool Lose_Button;
		float Time_Up = 0;
		float Time_Up_Max = 10;
		int Lose_Wait = 0;
		#endregion

		#region Initialization
		/// <summary>
		/// Fixes the back buffer at 1280x720, which every hard-coded coordinate assumes; most
		/// screens keep their contents inside 128 to 1152 by 72 to 648, the inner 80 percent. The
		/// gamer services component is what makes Guide, sign-in and SignedInGamers usable.
		/// </summary>
		public Game1()
		{
			graphics = new GraphicsDeviceManager(this);
			graphics.PreferredBackBufferWidth = 1280;
			graphics.PreferredBackBufferHeight = 720;
			Content.RootDirectory = "Content";
			Components.Add(new GamerServicesComponent(this));
		}

		/// <summary>
		/// Loads the XACT engine, wave bank and sound bank from the content folder, and fetches the
		/// title cue so Init_Title has a cue to stop on its first call.
		/// </summary>
		protected override void Initialize()
		{
			// Create Audio Stuff
			MyAudioEngine = new AudioEngine("Content\\audio.xgs");
			MyWaveBank = new WaveBank(MyAudioEngine, "Content\\Wave Bank.xwb");
			MySoundBank = new SoundBank(MyAudioEngine, "Content\\Sound Bank.xsb");
			Volume = MyAudioEngine.GetCategory("Music");
			Music = MySoundBank.GetCue("music_title");

			base.Initialize();
		}

		/// <summary>
		/// Loads only the fonts and the upsell image, so the first frames have something to draw
		/// while Load, driven from Update, loads the rest.
		/// </summary>
		protected override void LoadContent()
		{
			spriteBatch = new SpriteBatch(GraphicsDevice);

			Font = Content.Load<SpriteFont>("Font");
			Font2 = Content.Load<SpriteFont>("Font2");

			image_upsell = Content.Load<Texture2D>("upsell");
		}

		protected override void UnloadContent()
		{

		}
		#endregion

		#region Flow
		/// <summary>
		/// One frame of game logic. A pending message box is advanced first, and screen logic runs
		/// only while no message box or Guide is open.
		/// </summary>
		protected override void Update(GameTime gameTime)
		{
			// CHECK FOR ERRORS
			if (Error.Show)
				Error_Show();

			// FLOW CONTROL
			if (!Error.Show && !Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
			{
				// SAVE GAME PROVIDED NOT IN AN ERROR
				if (SaveGameRequested > 0)
				{
					// The save runs on the last tick of the countdown, after the SAVING banner has
					// been up for the earlier ticks; while the count is above 0, no screen handles
					// input.
					if (SaveGameRequested == 1)
						SaveData();
					SaveGameRequested--;
				}
				else
				{
					// NO FADING
					if (Fade == 0 && Fade_Target == 0)
					{
						// Reached only when no fade is running, so a screen cannot act between
						// FadeTo and the end of the fade back in; Play_Nav handles every state not
						// listed.
						if (State == state.Load)
							Load(); // WAIT FOR FIRST FRAME TO DISPLAY SLIDE

						else if (State == state.Splash)
							Splash_Nav();

						else if (State == state.Title)
							Title_Nav();

						else if (State == state.MIROVIA)
							MIROVIA_Nav();

						else if (State == state.Awards)
							Awards_Nav();

						else if (State == state.Highscores)
							Highscores_Nav();

						else
							Play_Nav();

						// The profile and trial checks come after the screen logic, so a lost
						// profile or a purchase found this frame takes effect from the next one.
						Check_Profile();
						Check_Trial_Mode();
					}
				}
			}

			// The coin turns only on the two screens that draw it, and 360 wraps back to 0.
			if (State == state.Splash || State == state.MIROVIA)
			{
				Coin++;
				if (Coin == 360)
					Coin = 0;
			}

			// CHECK FOR GUIDE
			if (Guide.IsVisible && State == state.Play && !Pause)
			{
				// Opening the Guide mid-round pauses the game and marks the pause as Guide-made.
				// It is then lifted automatically when the Guide closes, and the video pause
				// screen is not drawn meanwhile.
				Guide_Paused = true;
				Pause_Game();
			}

			// Only a pause the Guide caused is undone here; a pause from Start lasts until the
			// player leaves it.
			if (!Guide.IsVisible && State == state.Play && Pause && Guide_Paused)
				UnPause_Game();

			#region SetBeforeUpdateCheck
			// Must stay after all nav code, because every edge check compares this frame's Control
			// with the value kept here from the frame before.
			Old_Control = Control;
			#endregion
			#region UpdateSound
			// The audio engine is updated every frame to keep its cues running.
			MyAudioEngine.Update();
			#endregion

			base.Update(gameTime);
		}

		/// <summary>
		/// Draws the current screen, then the saving or loading banner, then the fade overlay, all
		/// in one sprite batch.
		/// </summary>
		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.Black);

			spriteBatch.Begin();

			// The Load state shows only the upsell image from LoadContent, since the other
			// textures are not loaded yet.
			if (State == state.Load)
				spriteBatch.Draw(image_upsell, Vector2.Zero, Color.White);

			else if (State == state.Title)
				Title_Draw();

			else if (State == state.Splash)
				Splash_Draw();

			else if (State == state.MIROVIA)
				MIROVIA_Draw();

			else if (State == state.Awards)
				Awards_Draw();

			else if (State == state.Highscores)
				Highscores_Draw();

			else
				Play_Draw();

			// Both banners share the bar texture and are centred on screen. LOADING stays up from
			// the Start press until LoadData sets DataLoaded, unless Error.No_Load is set.
			if (Uses_Data)
			{
				// SAVING
				if (SaveGameRequested > 0)
				{
					spriteBatch.Draw(image_mirovia_bar, new Vector2(640, 360), null, Color.White, 0,
					new Vector2(image_mirovia_bar.Width / 2, image_mirovia_bar.Height / 2), 1, SpriteEffects.None, 0);
					spriteBatch.DrawString(Font, "SAVING", new Vector2(640, 360), Color.White, 0,
					new Vector2(Font.MeasureString("SAVING").X / 2f, Font.MeasureString("0").Y / 2f), 1, SpriteEffects.None, 0);
				}

				// LOADING
				if (!Press_Start && !DataLoaded && !Error.No_Load)
				{
					spriteBatch.Draw(image_mirovia_bar, new Vector2(640, 360), null, Color.White, 0,
					new Vector2(image_mirovia_bar.Width / 2, image_mirovia_bar.Height / 2), 1, SpriteEffects.None, 0);
					spriteBatch.DrawString(Font, "LOADING", new Vector2(640, 360), Color.White, 0,
					new Vector2(Font.MeasureString("LOADING").X / 2f, Font.MeasureString("0").Y / 2f), 1, SpriteEffects.None, 0);
				}
			}

			// FADE
			FadeScreen();
			// FadeScreen is stepped once per drawn frame, and the black overlay is drawn last so
			// it covers everything; for example, Fade 5 of 15 gives one-third opacity.
			if (Fade > 0)
				spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), Color.Black * MathHelper.Lerp(0f, 1f, (float)Fade / (float)Fade_Speed));

			spriteBatch.End();

			base.Draw(gameTime);
		}

		/// <summary>
		/// Waits Load_Wait Update calls so the upsell image has been shown, then loads every
		/// remaining asset in a single frame and starts the fade to the splash.
		/// </summary>
		void Load()
		{
			if (Load_Wait > 0)
				Load_Wait--;
			else
			{
				effect = Content.Load<Effect>("effect");
				video = Content.Load<Video>("video");

				image_volume0 = Content.Load<Texture2D>("volume0");
				image_volume1 = Content.Load<Texture2D>("volume1");
				image_video_title = Content.Load<Texture2D>("video_title");

				image_title = Content.Load<Texture2D>("title");
				image_box = Content.Load<Texture2D>("box");
				image_control_a = Content.Load<Texture2D>("control_a");
				image_control_b = Content.Load<Texture2D>("control_b");
				image_control_x = Content.Load<Texture2D>("control_x");
				image_control_y = Content.Load<Texture2D>("control_y");
				image_control_back = Content.Load<Texture2D>("back");
				image_control_left_stick = Content.Load<Texture2D>("left_stick");
				image_menu_pointer = Content.Load<Texture2D>("menu_pointer");
				image_mirovia_bar = Content.Load<Texture2D>("MIROVIA/mirovia_bar");
				image_mirovia_back = Content.Load<Texture2D>("MIROVIA/mirovia_back");
				image_mirovia_arrow = Content.Load<Texture2D>("MIROVIA/mirovia_arrow");
				image_mirovia_controls = Content.Load<Texture2D>("MIROVIA/mirovia_controls");
				image_mirovia_coin = Content.Load<Texture2D>("MIROVIA/mirovia_coin");
				image_mirovia_logo = Content.Load<Texture2D>("MIROVIA/mirovia_logo");

				// Cover files are numbered from 0 in the same order as Titles.
				for (int i = 0; i < image_covers.Length; i++)
					image_covers[i] = Content.Load<Texture2D>("MIROVIA/cover (" + i.ToString() + ")");

				image_hand = Content.Load<Texture2D>("kid/hand");
				image_spoon = Content.Load<Texture2D>("kid/spoon");
				image_body = Content.Load<Texture2D>("kid/body");
				image_eye = Content.Load<Texture2D>("kid/eye");
				image_eye_closed = Content.Load<Texture2D>("kid/eye_closed");
				image_mouth_closed = Content.Load<Texture2D>("kid/mouth_closed");
				image_mouth_open = Content.Load<Texture2D>("kid/mouth_open");
				image_pupil = Content.Load<Texture2D>("kid/pupil");
				image_table = Content.Load<Texture2D>("table");
				image_bowl = Content.Load<Texture2D>("bowl");
				image_food = Content.Load<Texture2D>("food");
				image_splat = Content.Load<Texture2D>("splat");
				image_mask = Content.Load<Texture2D>("kid/mask");
				image_outline = Content.Load<Texture2D>("kid/outline");
				image_frame = Content.Load<Texture2D>("frame");
				image_background = Content.Load<Texture2D>("background");
				image_time_up = Content.Load<Texture2D>("time_up");
				image_big_a = Content.Load<Texture2D>("big_a");
				image_help = Content.Load<Texture2D>("help");

				// The render targets match the back buffer size, so the full-screen passes in
				// Play_Draw line up pixel for pixel.
				renderTarget = new Microsoft.Xna.Framework.Graphics.RenderTarget2D(GraphicsDevice, 1280, 720);
				renderTarget2 = new Microsoft.Xna.Framework.Graphics.RenderTarget2D(GraphicsDevice, 1280, 720);
				renderTarget3 = new Microsoft.Xna.Framework.Graphics.RenderTarget2D(GraphicsDevice, 1280, 720);
				renderTarget4 = new Microsoft.Xna.Framework.Graphics.RenderTarget2D(GraphicsDevice, 1280, 720);

				// Placeholder until the first Play_Draw points this field at renderTarget4.
				image_renderTarget4 = new Texture2D(GraphicsDevice, 1280, 720);

				// Characters missing from Font2, such as those in a typed high-score name, are
				// drawn as an asterisk instead of making DrawString throw.
				Font2.DefaultCharacter = '*';
				Init_Game();
				FadeTo(state.Splash);
			}
		}

		/// <summary>
		/// Runs once after loading. It fills both score arrays with new entries so later copies
		/// between them never meet a null slot, and it moves Guide notifications to the bottom
		/// centre.
		/// </summary>
		void Init_Game()
		{
			// CHECK FOR TRIAL MODE
			if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
				I_Bought_The_Game = false;

			// INITIALISE HIGHSCORES
			for (int i = 0; i < Highscore.Score.Length; i++)
			{
				Highscore.Score[i] = new score();
				savegamedata.Scores[i] = new score();
			}

			Microsoft.Xna.Framework.GamerServices.Guide.NotificationPosition = NotificationPosition.BottomCenter;
		}

		/// <summary>
		/// Called by FadeScreen when the title is reached; it restarts the title music and resets
		/// the menu and pause flags.
		/// </summary>
		void Init_Title()
		{
			Music.Stop(AudioStopOptions.Immediate);
			Music = MySoundBank.GetCue("music_title");
			Music.Play();

			// Returning to the press start screen forgets the storage device, so the next Start
			// press selects one again.
			if (Press_Start)
			{
				StorageDeviceSelected = false;
				Storage_Device = null;
				Storage_Container = null;
				Container_Result = null;
			}

			Menu_Selection = 0;
			State = state.Title;
			Pause = false;
			Guide_Paused = false;
		}

		/// <summary>
		/// Called by FadeScreen when Play is reached. It resets the round and lays out the
		/// character's collision shapes around the anchor (XPosition, 648) that Kid_Draw uses.
		/// </summary>
		void Init_Level()
		{
			Lose = false;
			Pause = false;
			Guide_Paused = false;
			Lose_Button = false;

			Kid = new ChildCharacter();
			// The bowl shape is a thin box, 2 pixels wide and 15 tall, at the bowl sprite drawn
			// with its bottom at y 575; food is picked up when the spoon's food box touches it.
			Kid.Boundry_Bowl.Min = new Vector3(Kid.XPosition - 1, 560, 0);
			Kid.Boundry_Bowl.Max = new Vector3(Kid.XPosition + 1, 575, 0);
			// Eye spheres sit where Kid_Draw places the eyes, 63 pixels either side of centre and
			// 406 above the anchor, with a radius of half the eye texture width.
			Kid.Boundry_Eye_Left.Center = new Vector3(Kid.XPosition, 648, 0) + new Vector3(-63, -406, 0);
			Kid.Boundry_Eye_Right.Center = new Vector3(Kid.XPosition, 648, 0) + new Vector3(63, -406, 0);
			Kid.Boundry_Eye_Left.Radius = image_eye.Width / 2;
			Kid.Boundry_Eye_Right.Radius = image_eye.Width / 2;
			// The mouth box is as wide as the open-mouth texture and covers its lower half:
			// Kid_Draw centres the mouth at 648 - 332 = 316, and the box runs down from 316 by
			// half the texture height.
			Kid.Boundry_Mouth.Min = new Vector3(Kid.XPosition - image_mouth_open.Width / 2, 316, 0);
			Kid.Boundry_Mouth.Max = new Vector3(Kid.XPosition + image_mouth_open.Width / 2, 316 + image_mouth_open.Height / 2, 0);
			Score = 0;
			Time_Up = 0;
			Lose_Wait = 0;

			// Last round's blank textures are freed, but not the render targets they may now point at.
			if (image_renderTarget != null && image_renderTarget != renderTarget)
				image_renderTarget.Dispose();
			if (image_renderTarget2 != null && image_renderTarget2 != renderTarget2)
				image_renderTarget2.Dispose();
			if (image_renderTarget3 != null && image_renderTarget3 != renderTarget3)
				image_renderTarget3.Dispose();
			// New blank textures start each round with no splats, because Play_Draw's passes read
			// from these fields first.
			image_renderTarget = new Texture2D(GraphicsDevice, 1280, 720);
			image_renderTarget2 = new Texture2D(GraphicsDevice, 1280, 720);
			image_renderTarget3 = new Texture2D(GraphicsDevice, 1280, 720);

			Music.Stop(AudioStopOptions.Immediate);
			Music = MySoundBank.GetCue("music_game");
			Music.Play();
		}
		#endregion

		#region Splash
		void Splash_Nav()
		{
			Splash_Counter++;

			if (Splash_Counter == 1)
				MySoundBank.PlayCue("dalsaza");

			if (Splash_Counter == 120)
				FadeTo(state.Title);
		}

		/// <summary>
		/// The coin spins behind the static logo, both centred on the screen.
		/// </summary>
		void Splash_Draw()
		{
			spriteBatch.Draw(image_mirovia_coin, new Vector2(640, 360), null, Color.White, MathHelper.ToRadians(Coin), new Vector2(image_mirovia_coin.Width / 2, image_mirovia_coin.Height / 2), 1, SpriteEffects.None, 0);
			spriteBatch.Draw(image_mirovia_logo, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_mirovia_logo.Width / 2, image_mirovia_logo.Height / 2), 1, SpriteEffects.None, 0);
		}
		#endregion

		#region Title
		/// <summary>
		/// Handles the title in two phases: while Press_Start is set it waits for Start on any pad,
		/// and afterwards it drives the menu for the chosen pad once data has loaded.
		/// </summary>
		void Title_Nav()
		{
			#region PressStart
			if (Press_Start)
			{
				// CHECK LEFTOVER BACK, THEN WAIT FOR START BUTTON RELEASE
				if (Microsoft.Xna.Framework.Input.GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Released
				 && Microsoft.Xna.Framework.Input.GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Released
				 && Microsoft.Xna.Framework.Input.GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Released
				 && Microsoft.Xna.Framework.Input.GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Released)
					Back_Pressed = false;

				// IF NOT TIED FROM LEFTOVER
				if (!Back_Pressed)
				{
					// Pads are scanned in order, so if two press Start on the same frame the lower
					// index wins, and Control is left holding that pad's state.
					for (int i = 0; i < 4; i++)
					{
						// Back on any pad here quits the game; Back_Pressed keeps a press carried
						// over from the menu from doing so.
						Control = Microsoft.Xna.Framework.Input.GamePad.GetState((PlayerIndex)i);

						// WAIT FOR START BUTTON
						if (Control.Buttons.Start == ButtonState.Pressed)
						{
							// Default scores are set now. LoadData, run from Check_Profile on
							// later frames, then either replaces them from the save file or keeps
							// them and saves them.
							if (Uses_Data)
							{
								Create_Set();
								DataLoaded = false;
								StorageDeviceSelected = false;
							}
							else
								DataLoaded = true;

							Menu_Selection = 0;
							Press_Start = false;
							Primary_Pad = i;
							MySoundBank.PlayCue("click");
							break;
						}

						// CANCEL CONTROLLER
						if (Control.Buttons.Back == ButtonState.Pressed && !Back_Pressed)
							this.Exit();
					}
				}
			}
			#endregion
			#region Load
			// PASSED START BUTTON SCREEN
			else if (!Uses_Data || (DataLoaded && Storage_Device != null && Storage_Device.IsConnected && SaveGameRequested == 0))
			{
				// The menu is live only once save data has loaded, the device is still connected
				// and no save is pending; until then input is ignored and Draw shows LOADING.
				Control = Microsoft.Xna.Framework.Input.GamePad.GetState((PlayerIndex)Primary_Pad);

				// SHORT LIST
				if (Menu_Short)
				{
					// PLAY
					if (Control.Buttons.A == ButtonState.Pressed)
					{
						// Each action fires on the frame the button goes down, not while it is
						// held.
						if (Old_Control.Buttons.A == ButtonState.Released)
						{
							FadeTo(state.Play);
							MySoundBank.PlayCue("click");
						}
					}
					// MUSIC
					else if (Control.Buttons.B == ButtonState.Pressed)
					{
						if (Old_Control.Buttons.B == ButtonState.Released)
						{
							if (Music_Is_On)
							{
								Music_Is_On = false;
								Volume.SetVolume(0);
							}
							else
							{
								Music_Is_On = true;
								Volume.SetVolume(1);
							}

							MySoundBank.PlayCue("click");
						}
					}
					// OUR GAMES
					else if (Control.Buttons.Y == ButtonState.Pressed)
					{
						if (Old_Control.Buttons.Y == ButtonState.Released)
						{
							FadeTo(state.MIROVIA);
							MySoundBank.PlayCue("click");
						}
					}
					// UNLOCK
					else if (Control.Buttons.X == ButtonState.Pressed)
					{
						if (Old_Control.Buttons.X == ButtonState.Released)
						{
							// Unlock responds only in trial mode. Buying needs a signed-in profile
							// on LIVE with purchase rights; otherwise a message box explains what
							// is missing.
							if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
							{
								if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null
								&& Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsSignedInToLive
								&& Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Privileges.AllowPurchaseContent)
								{
									MySoundBank.PlayCue("click");
									Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace((PlayerIndex)Primary_Pad);
								}
								else
								{
									List<string> Buttons = new List<string>();
									Buttons.Add("Ok");
									Error_Call((PlayerIndex)Primary_Pad, "MESSAGE FOR PLAYER " + (Primary_Pad + 1).ToString(), "A signed in gamer profile is required to unlock the full game.  A LIVE profile is also required.  There are no profiles currently signed in, or the profile is not signed in to LIVE.", Buttons, MessageBoxIcon.Alert);
								}
							}
						}
					}
				}
				else
				{
					// DOWN
					if (Control.DPad.Down == ButtonState.Pressed || Control.ThumbSticks.Left.Y < 0)
					{
						// A move needs the D-pad released and the stick exactly centred on the
						// previous frame, so holding either steps the cursor only once.
						if (Old_Control.DPad.Down == ButtonState.Released && Old_Control.ThumbSticks.Left.Y == 0)
						{
							Menu_Selection += 1;
							// Wrap-around: in trial mode the six items run from 0 to 5. In the
							// full game Unlock is hidden and index 5 wraps to 0, so Down from 4
							// goes to 0.
							if ((Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode && Menu_Selection == Menu_Items.Length)
							|| (!Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode && Menu_Selection == Menu_Items.Length - 1))
								Menu_Selection = 0;

							MySoundBank.PlayCue("nav");
						}
					}
					// UP
					else if (Control.DPad.Up == ButtonState.Pressed || Control.ThumbSticks.Left.Y > 0)
					{
						if (Old_Control.DPad.Up == ButtonState.Released && Old_Control.ThumbSticks.Left.Y == 0)
						{
							Menu_Selection -= 1;
							// Up from 0 wraps to the last visible item: 5 in trial mode, 4
							// otherwise.
							if (Menu_Selection == -1)
							{
								if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
									Menu_Selection = Menu_Items.Length - 1;
								else
									Menu_Selection = Menu_Items.Length - 2;
							}
							MySoundBank.PlayCue("nav");
						}
					}
					// SELECT
					else if (Control.Buttons.A == ButtonState.Pressed)
					{
						if (Old_Control.Buttons.A == ButtonState.Released)
						{
							// Indexes follow Menu_Items: Play, Highscores, Music, the browser,
							// Awards, Unlock.
							if (Menu_Selection == 0)
							{
								FadeTo(state.Play);
							}
							if (Menu_Selection == 1)
							{
								FadeTo(state.Highscores);
							}
							else if (Menu_Selection == 2)
							{
								// The toggle mutes the whole Music category instead of stopping
								// the cue, so the track keeps playing silently.
								if (Music_Is_On)
								{
									Music_Is_On = false;
									Volume.SetVolume(0);
								}
								else
								{
									Music_Is_On = true;
									Volume.SetVolume(1);
								}
							}
							else if (Menu_Selection == 3)
							{
								FadeTo(state.MIROVIA);
							}
							else if (Menu_Selection == 4)
							{
								FadeTo(state.Awards);
							}
							else if (Menu_Selection == 5)
							{
								if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null
								&& Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsSignedInToLive
								&& Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Privileges.AllowPurchaseContent)
								{
									Menu_Selection = 0;
									MySoundBank.PlayCue("click");
									Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace((PlayerIndex)Primary_Pad);
								}
								else
								{
									List<string> Buttons = new List<string>();
									Buttons.Add("Ok");
									Error_Call((PlayerIndex)Primary_Pad, "MESSAGE FOR PLAYER " + (Primary_Pad + 1).ToString(), "A signed in gamer profile is required to unlock the full game.  A LIVE profile is also required.  There are no profiles currently signed in, or the profile is not signed in to LIVE.", Buttons, MessageBoxIcon.Alert);
								}
							}

							MySoundBank.PlayCue("click");
						}
					}
				}

				// BACK|B
				if (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released
				|| Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
				{
					// Back or B returns to the press start screen so another pad or profile can
					// take over. The device is forgotten, and Back_Pressed keeps the held Back
					// from exiting the game there.
					Press_Start = true;
					StorageDeviceSelected = false;

					Storage_Device = null;
					Storage_Container = null;
					Container_Result = null;

					MySoundBank.PlayCue("click");
					Back_Pressed = true;
				}
			}
			#endregion

			// CALCULATE PULSE OFFSET
			Pulse += 0.1f;
			if (Pulse >= 360)
				Pulse -= 360;
		}

		/// <summary>
		/// PRESS START pulses between 0.70 and 0.80 scale. The menu is drawn only once data is
		/// loaded and no save is pending, which matches when Title_Nav accepts input.
		/// </summary>
		void Title_Draw()
		{
			spriteBatch.Draw(image_title, Vector2.Zero, Color.White);

			if (Press_Start)
				spriteBatch.DrawString(Font, "PRESS START", new Vector2(482, 294), Color.Black, 0, new Vector2(Font.MeasureString("PRESS START").X / 2f, Font.MeasureString("0").Y / 2f), 0.75f + (float)Math.Sin(Pulse) / 20, SpriteEffects.None, 0);
			else if (DataLoaded && SaveGameRequested == 0)
			{
				if (Menu_Short)
					Draw_Main_Menu_Short();
				else
					Draw_Main_Menu_Long();
			}

			// The Back prompt's label follows what Back does in each phase: exit the game, or
			// return to press start to choose another profile.
			spriteBatch.Draw(image_control_back, new Vector2(128, 648 - image_control_back.Height / 2), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1, SpriteEffects.None, 0);

			if (Press_Start)
				spriteBatch.DrawString(Font, "EXIT", new Vector2(128 + image_control_back.Width + 5, 648 - image_control_back.Height / 2 + 2), Color.Black, 0, new Vector2(0, Font.MeasureString("0").Y / 2f), 0.75f, SpriteEffects.None, 0);
			else
				spriteBatch.DrawString(Font, "NEW PROFILE", new Vector2(128 + image_control_back.Width + 5, 648 - image_control_back.Height / 2 + 2), Color.Black, 0, new Vector2(0, Font.MeasureString("0").Y / 2f), 0.75f, SpriteEffects.None, 0);
		}
		#endregion

		#region MIROVIA
		/// <summary>
		/// Starts on the middle cover, 58 / 2 = 29, and fits the thumbnail strip into 1152 pixels:
		/// the integer step is 1152 / 58 = 19 pixels, and each thumbnail is scaled by 19 / 1280,
		/// about 0.0148.
		/// </summary>
		void MIROVIA_Init()
		{
			MIROVIA.Image = image_covers.Length / 2;
			MIROVIA.Width = 1152 / image_covers.Length;
			MIROVIA.Scale = MIROVIA.Width / 1280f;
		}

		/// <summary>
		/// A slide runs while Move_Duration counts down by the size of Move_Speed each frame.
		/// Move_Amount adds the signed speed, so a full slide shifts the strip by Duration_Max
		/// pixels, exactly one cover slot in MIROVIA_Draw.
		/// </summary>
		void MIROVIA_Nav()
		{
			////////////////////
			#region MoveCover

			// CHECK FOR CURRENT MOVES
			if (MIROVIA.Move_Duration > 0)
			{
				MIROVIA.Move_Duration -= Math.Abs(MIROVIA.Move_Speed);

				MIROVIA.Move_Amount += MIROVIA.Move_Speed;

				// The index steps only when the duration lands exactly on 0, so Duration_Max must
				// be a multiple of both Speed_Dpad and Speed_LS. A negative speed selects the next
				// cover and a positive one the previous, wrapping at both ends, and Move_Amount
				// returns to 0 as the new index absorbs the offset.
				if (MIROVIA.Move_Duration == 0)
				{
					if (MIROVIA.Move_Speed < 0)
					{
						MIROVIA.Image++;
						if (MIROVIA.Image > image_covers.Length - 1)
							MIROVIA.Image = 0;
					}
					else
					{
						MIROVIA.Image--;
						if (MIROVIA.Image < 0)
							MIROVIA.Image = image_covers.Length - 1;
					}

					MIROVIA.Move_Amount = 0;
				}
			}
			else
				MIROVIA.Move_Amount = 0;

			Control = Microsoft.Xna.Framework.Input.GamePad.GetState((PlayerIndex)Primary_Pad);

			// LEFT
			if (Control.DPad.Left == ButtonState.Pressed)
			{
				// A new slide starts only when none is running and the zoom has fully closed; a
				// held direction starts the next slide as soon as the last one ends.
				if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
				{
					MIROVIA.Move_Duration = MIROVIA.Duration_Max;
					MIROVIA.Move_Speed = MIROVIA.Speed_Dpad;
					MIROVIA.Move_Amount = 0;

					MySoundBank.PlayCue("nav");
				}
			}
			// RIGHT
			else if (Control.DPad.Right == ButtonState.Pressed)
			{
				if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
				{
					MIROVIA.Move_Duration = MIROVIA.Duration_Max;
					MIROVIA.Move_Speed = -MIROVIA.Speed_Dpad;
					MIROVIA.Move_Amount = 0;

					MySoundBank.PlayCue("nav");
				}
			}
			// LEFT STICK
			else if (Control.ThumbSticks.Left.X != 0)
			{
				if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
				{
					// The stick's sign picks the direction, as the D-pad does, but the slide uses
					// Speed_LS.
					if (Control.ThumbSticks.Left.X < 0)
					{
						MIROVIA.Move_Duration = MIROVIA.Duration_Max;
						MIROVIA.Move_Speed = MIROVIA.Speed_LS;
						MIROVIA.Move_Amount = 0;

						MySoundBank.PlayCue("nav");
					}
					if (Control.ThumbSticks.Left.X > 0)
					{
						MIROVIA.Move_Duration = MIROVIA.Duration_Max;
						MIROVIA.Move_Speed = -MIROVIA.Speed_LS;
						MIROVIA.Move_Amount = 0;

						MySoundBank.PlayCue("nav");
					}
				}
			}
			#endregion
			////////////////////
			#region BackA
			// BACK
			else if (Control.Buttons.Back == ButtonState.Pressed)
			{
				if (Old_Control.Buttons.Back == ButtonState.Released)
				{
					// Back first closes an open zoom, once any slide has finished; it leaves the
					// browser only when the zoom has fully shrunk.
					if (MIROVIA.Move_Duration == 0 && MIROVIA.Is_Zoomed)
						MIROVIA.Is_Zoomed = false;
					else if (MIROVIA.Zoom_Timer == 0)
						FadeTo(state.Title);

					MySoundBank.PlayCue("click");
				}
			}
			// A|START
			else if (Control.Buttons.A == ButtonState.Pressed)
			{
				// A toggles the zoom only while the carousel is still; opening the zoom restarts
				// its timer from 0.
				if (MIROVIA.Move_Duration == 0 && Old_Control.Buttons.A == ButtonState.Released)
				{
					if (!MIROVIA.Is_Zoomed)
					{
						MIROVIA.Is_Zoomed = true;
						MIROVIA.Zoom_Timer = 0;
					}
					else
						MIROVIA.Is_Zoomed = false;

					MySoundBank.PlayCue("click");
				}
			}
			#endregion
			////////////////////
			#region BackB
			// BACK|B
			else if (Control.Buttons.B == ButtonState.Pressed)
			{
				if (Old_Control.Buttons.B == ButtonState.Released)
				{
					if (MIROVIA.Move_Duration == 0 && MIROVIA.Is_Zoomed)
						MIROVIA.Is_Zoomed = false;
					else if (MIROVIA.Zoom_Timer == 0)
						FadeTo(state.Title);

					MySoundBank.PlayCue("click");
				}
			}
			#endregion
			////////////////////
			#region Zoom
			if (MIROVIA.Is_Zoomed)
			{
				// The zoom timer rises to Zoom_Timer_Max while zoomed and falls back to 0
				// afterwards, and MIROVIA_Draw scales the cover by it.
				if (MIROVIA.Zoom_Timer < MIROVIA.Zoom_Timer_Max)
					MIROVIA.Zoom_Timer++;
			}
			else
			{
				if (MIROVIA.Zoom_Timer > 0)
					MIROVIA.Zoom_Timer--;
			}
			#endregion
		}

		/// <summary>
		/// Each large cover sits at x = 640 + (i - Image) * Duration_Max + Move_Amount, so the
		/// selected one is centred. Its scale drops from 0.25 by 0.0001 per pixel from the centre;
		/// for example, a cover 1000 pixels away draws at 0.15.
		/// </summary>
		void MIROVIA_Draw()
		{
			int cover_y = 300;

			spriteBatch.Draw(image_mirovia_back, Vector2.Zero, Color.White);

			spriteBatch.Draw(image_mirovia_coin, new Vector2(640, 467), null, Color.White, MathHelper.ToRadians(Coin), new Vector2(image_mirovia_coin.Width / 2, image_mirovia_coin.Height / 2), 1, SpriteEffects.None, 0);
			spriteBatch.Draw(image_mirovia_logo, new Vector2(640, 467), null, Color.White, 0, new Vector2(image_mirovia_logo.Width / 2, image_mirovia_logo.Height / 2), 1, SpriteEffects.None, 0);

			// TITLE BAR
			spriteBatch.Draw(image_mirovia_bar, new Vector2(640 - image_mirovia_bar.Width / 2, 72), Color.White);
			spriteBatch.DrawString(Font, Titles[MIROVIA.Image], new Vector2(640, 72 + image_mirovia_bar.Height / 2), Color.White, 0,
				new Vector2(Font.MeasureString(Titles[MIROVIA.Image]).X / 2f, Font.MeasureString("0").Y / 2f), 1, SpriteEffects.None, 0);

			// During a slide, the outgoing cover shrinks from 0.3 to its distance-based scale and
			// the incoming neighbour grows the other way, both driven by Move_Duration /
			// Duration_Max falling from 1 to 0. The index i is reused after this loop.
			int i = 0;

			// LARGE
			for (i = 0; i < image_covers.Length; i++)
			{
				// CHECK FOR DRAWING DURING MOVE
				if (MIROVIA.Move_Duration > 0)
				{
					// DRAW SELECTED COVER
					if (i == MIROVIA.Image)
						spriteBatch.Draw(image_covers[i],
							new Vector2(640 + i * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, cover_y),
							null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2),
							MathHelper.Lerp(0.25f - 0.0001f * Math.Abs(640 + i * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), 0.3f, (float)MIROVIA.Move_Duration / (float)MIROVIA.Duration_Max), SpriteEffects.None, 0);

					// DRAW NEXT COVER TO BE SELECTED
					else if (MIROVIA.Move_Amount < 0 && i == MIROVIA.Image + 1)
						spriteBatch.Draw(image_covers[i],
							new Vector2(640 + i * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, cover_y),
							null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2),
							MathHelper.Lerp(0.3f, 0.25f - 0.0001f * Math.Abs(640 + i * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), (float)MIROVIA.Move_Duration / (float)MIROVIA.Duration_Max), SpriteEffects.None, 0);
					else if (MIROVIA.Move_Amount > 0 && i == MIROVIA.Image - 1)
						spriteBatch.Draw(image_covers[i],
							new Vector2(640 + i * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, cover_y),
							null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2),
							MathHelper.Lerp(0.3f, 0.25f - 0.0001f * Math.Abs(640 + i * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), (float)MIROVIA.Move_Duration / (float)MIROVIA.Duration_Max), SpriteEffects.None, 0);

					// DRAW ALL OTHER COVERS
					else
						spriteBatch.Draw(image_covers[i],
							new Vector2(640 + i * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, cover_y),
							null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2),
							0.25f - 0.0001f * Math.Abs(640 + i * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), SpriteEffects.None, 0);
				}
				// NO MOVE DRAW EVEN BIG IMAGE
				else
					spriteBatch.Draw(image_covers[i],
						new Vector2(640 + i * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, cover_y),
						null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2),
						0.25f - 0.0001f * Math.Abs(640 + i * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), SpriteEffects.None, 0);
			}

			// The selected cover, or during a slide the incoming one, is drawn again after the
			// loop so it sits on top of its neighbours.
			if (MIROVIA.Move_Duration == 0)
				spriteBatch.Draw(image_covers[MIROVIA.Image], new Vector2(640, cover_y), null, Color.White, 0,
					new Vector2(image_covers[MIROVIA.Image].Width / 2, image_covers[MIROVIA.Image].Height / 2), 0.3f, SpriteEffects.None, 0);
			else
			{
				if (MIROVIA.Move_Speed < 0)
					i = MIROVIA.Image + 1;
				else
					i = MIROVIA.Image - 1;

				// The incoming index wraps the same way MIROVIA_Nav steps, so it stays inside the
				// array at either end.
				if (i < 0) i = image_covers.Length - 1;
				if (i > image_covers.Length - 1) i = 0;

				spriteBatch.Draw(image_covers[i],
					new Vector2(640 + i * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, cover_y), null,
					Color.White, 0,
					new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2),
					MathHelper.Lerp(0.3f, 0.25f - 0.0001f * Math.Abs(640 + i * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), (float)MIROVIA.Move_Duration / (float)MIROVIA.Duration_Max),
					SpriteEffects.None, 0);
			}

			// SMALL
			int y = 154;
			// Thumbnails run left-aligned from x 64 at the step set in MIROVIA_Init; the arrow
			// uses the same step and scale to sit under the selected one.
			for (i = 0; i < image_covers.Length; i++)
			{
				spriteBatch.Draw(image_covers[i],
					new Vector2(64f + i * MIROVIA.Width, y), null,
					Color.White, 0,
					new Vector2(0, image_covers[i].Height / 2),
					MIROVIA.Scale, SpriteEffects.None, 0);
			}

			// SELECT ARROW
			spriteBatch.Draw(image_mirovia_arrow,
				new Vector2(64f + image_covers[0].Width / 2 * MIROVIA.Scale + MIROVIA.Image * MIROVIA.Width, y + image_covers[0].Height / 2 * MIROVIA.Scale), null,
				Color.LightGreen, 0,
				new Vector2(image_mirovia_arrow.Width / 2, 0),
				1f, SpriteEffects.None, 0);

			// CONTROLS
			spriteBatch.Draw(image_mirovia_controls, new Vector2(640, 648 - image_mirovia_controls.Height), null, Color.White, 0, new Vector2(image_mirovia_controls.Width / 2, 0), 1f, SpriteEffects.None, 0);

			// BACK
			spriteBatch.Draw(image_control_back, new Vector2(1152 - image_control_back.Width, 648 - image_control_back.Height / 2), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1, SpriteEffects.None, 0);
			// The label's right edge sits 5 pixels left of the button icon, with the 0.75 text
			// scale included in the width.
			spriteBatch.DrawString(Font, "BACK", new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("BACK").X * 0.75f, 648 - image_control_back.Height / 2 + 2), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2f), 0.75f, SpriteEffects.None, 0);

			// ZOOM
			if (MIROVIA.Zoom_Timer > 0)
			{
				// The zoom carries the selected cover from the carousel row to the screen centre,
				// and from 0.3 to full scale, as Zoom_Timer reaches its maximum.
				spriteBatch.Draw(image_covers[MIROVIA.Image], Vector2.Lerp(new Vector2(640, cover_y), new Vector2(640, 360), MIROVIA.Zoom_Timer / MIROVIA.Zoom_Timer_Max),
					null, Color.White, 0, new Vector2(image_covers[MIROVIA.Image].Width / 2, image_covers[MIROVIA.Image].Height / 2),
					MathHelper.Lerp(0.3f, 1, MIROVIA.Zoom_Timer / MIROVIA.Zoom_Timer_Max), SpriteEffects.None, 0);
			}
		}
		#endregion

		#region Awards
		/// <summary>
		/// Scrolls with the left stick only when the list is taller than the 576-pixel window at 28
		/// pixels per line; full stick moves it 10 pixels a frame, and pushing up reveals earlier
		/// lines.
		/// </summary>
		void Awards_Nav()
		{
			Control = Microsoft.Xna.Framework.Input.GamePad.GetState((PlayerIndex)Primary_Pad);

			if (Comments.Length * 28 > 576)
			{
				Award_Y += Control.ThumbSticks.Left.Y * 10;
				// The lower bound scrolls far enough for the last line to reach the bottom of the
				// window; with 134 lines, -28 * 134 + 576 = -3176.
				Award_Y = MathHelper.Clamp(Award_Y, -28 * Comments.Length + 576, 0);
			}

			// BACK|B
			if (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released
			|| Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
			{
				FadeTo(state.Title);
				MySoundBank.PlayCue("click");
			}
		}

		/// <summary>
		/// Line i is drawn at y = 72 + 28 * i + Award_Y, indented past the stick icon, and lines
		/// above the top edge are skipped.
		/// </summary>
		void Awards_Draw()
		{
			for (int i = 0; i < Comments.Length; i++)
			{
				if (72 + i * 28 + Award_Y > 0 && 72 + i * 28 + Award_Y < 1280)
					spriteBatch.DrawString(Font, Comments[i], new Vector2(128 + image_control_left_stick.Width / 2 + 15, 72 + i * 28 + Award_Y), Color.White, 0, Vector2.Zero, 0.65f, SpriteEffects.None, 0);
			}

			// An up arrow shows at the top while earlier lines are scrolled off, and a down arrow
			// at the bottom while later lines lie below the window.
			if (Award_Y < 0)
				spriteBatch.Draw(image_menu_pointer, new Vector2(128, 72), null, Color.White, MathHelper.ToRadians(-90), new Vector2(image_menu_pointer.Width / 2, image_menu_pointer.Height / 2),
				1, SpriteEffects.None, 0);

			if (Comments.Length * 28 + Award_Y > 576)
				spriteBatch.Draw(image_menu_pointer, new Vector2(128, 648), null, Color.White, MathHelper.ToRadians(90), new Vector2(image_menu_pointer.Width / 2, image_menu_pointer.Height / 2),
				1, SpriteEffects.None, 0);

			// The stick icon shifts with the stick, up to 10 pixels at full tilt.
			if (Comments.Length * 28 > 576)
				spriteBatch.Draw(image_control_left_stick, new Vector2(128, 360 + Control.ThumbSticks.Left.Y * -10), null, Color.White, 0, new Vector2(image_control_left_stick.Width / 2, image_control_left_stick.Height / 2), 1, SpriteEffects.None, 0);
		}
		#endregion

		#region Play
		/// <summary>
		/// Runs one frame of a round: pause handling, then either the lose sequence or the feeding
		/// logic, then the quit prompt. All input comes from the primary pad.
		/// </summary>
		void Play_Nav()
		{
			#region GP Disconnected
			Control = Microsoft.Xna.Framework.Input.GamePad.GetState((PlayerIndex)Primary_Pad);
			// A disconnected pad raises a message box, and Update skips all screen logic until it
			// is dismissed.
			if (!Control.IsConnected)
			{
				List<string> Buttons = new List<string>();
				Buttons.Add("Ok");
				Error_Call((PlayerIndex)Primary_Pad, "GAMEPAD " + (Primary_Pad + 1).ToString() + " DISCONNECTED", "Your Xbox 360 Gamepad has become disconnected!",
				Buttons, MessageBoxIcon.Alert);
			}
			#endregion

			// CHECK FOR PAUSE GAME
			if (!Pause)
			{
				// CHECK FOR PAUSE BUTTON
				if (Control.Buttons.Start == ButtonState.Pressed && Old_Control.Buttons.Start == ButtonState.Released)
				{
					Pause_Game();
					MySoundBank.PlayCue("click");
					// Pausing with Start plays the video shown on the pause screen.
					player.Play(video);
				}
			}
			else
			{
				// CHECK FOR UNPAUSE GAME + SAVE NEW PAUSE
				if (Control.Buttons.Start == ButtonState.Pressed && Old_Control.Buttons.Start == ButtonState.Released
				|| Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
				{
					// Copying the current state here means the rest of this frame sees no fresh
					// press, so the Start or B that unpaused cannot also act further down.
					Old_Control = Control;
					UnPause_Game();
					MySoundBank.PlayCue("click");
				}
				else if (Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released)
				{
					if (player.Volume == 1)
						player.Volume = 0;
					else
						player.Volume = 1;

					MySoundBank.PlayCue("click");
				}
			}

			// CHECK FOR PAUSE
			if (!Pause)
			{
				// GAME OVER
				if (Lose)
				{
					// The lose sequence takes 10 frames for the banner to shrink from 8x to 1x,
					// then 60 frames of dimming. After that a fresh A press starts name entry,
					// which then runs every frame.
					if (Time_Up < Time_Up_Max)
						Time_Up++;
					else if (Lose_Wait < 60)
						Lose_Wait++;
					else
					{
						if (!Lose_Button && Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released)
							Lose_Button = true;
						else if (Lose_Button)
							Highscores_Name_Entry();
					}
				}
				else
				{

					// REGULAR PLAY
					if (Kid.Is_Eating)
					{
						// Chewing lasts 60 frames from a bite, and at 45, 30 and 15 the mouth
						// takes a new random tilt. Feeding is blocked until the count reaches 0.
						Kid.Chew_Counter--;
						if (Kid.Chew_Counter == 15 || Kid.Chew_Counter == 30 || Kid.Chew_Counter == 45)
							Kid.Mouth_Rotation = MyMath.GetRandomInteger(-10, 10);
						if (Kid.Chew_Counter <= 0)
							Kid.Is_Eating = false;
					}
					else
					{
						// Feeding works while A is held with food on the spoon; in trial mode it
						// also needs round time at 1800 frames or less.
						if ((!Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode || Kid.Time <= 1800) && Control.Buttons.A == ButtonState.Pressed && Kid.Has_Food)
						{
							if (Kid.Mouth_Open)
							{
								// A bite counts only when Mouth_Open is set, which the check at
								// the end of this method made on the previous frame. It scores 25
								// and empties the spoon.
								Kid.Is_Eating = true;
								Kid.Chew_Counter = 60;
								Kid.Mouth_Rotation = MyMath.GetRandomInteger(-10, 10);
								Kid.Has_Food = false;
								Score += 25;
								MySoundBank.PlayCue("eat");
							}
							else
							{
								// Otherwise the food splats at the spoon tip (hand plus 142, 5).
								// Each eye the food box touches closes for 60 frames, and the
								// score drops by 1 but never below 0.
								if (Kid.Boundry_Food.Intersects(Kid.Boundry_Eye_Left))
									Kid.Blink_Left = 60;
								if (Kid.Boundry_Food.Intersects(Kid.Boundry_Eye_Right))
									Kid.Blink_Right = 60;

								// The food stays on the spoon, so holding A adds a splat every
								// frame, while the splat sound plays only on the initial press.
								Kid.Splat.Add(new Vector2(Kid.Hand.X + 92 + 50, Kid.Hand.Y + 5));
								if (Score > 0)
									Score -= 1;

								if (Old_Control.Buttons.A == ButtonState.Released)
									MySoundBank.PlayCue("splat");
							}
						}
					}

					if (!Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode || Kid.Time <= 1800)
					{
						// The stick moves the hand up to 10 pixels a frame, with Y negated because
						// screen y grows downward.
						Kid.Hand += new Vector2(Control.ThumbSticks.Left.X, -Control.ThumbSticks.Left.Y) * 10;

						// An active pull shoves the hand along its random angle. The clamp
						// afterwards keeps the hand from 306 pixels left to 26 pixels right of the
						// character's centre, and between y 160 and 555.
						if (Kid.Is_Pulling)
							Kid.Hand += MyMath.GetVector(MathHelper.ToRadians(Kid.Pull_Angle)) * Kid.Pull_Force;

						// CLAMP HAND
						Kid.Hand = new Vector2(MathHelper.Clamp(Kid.Hand.X, Kid.XPosition - 306,
						Kid.XPosition + 26), MathHelper.Clamp(Kid.Hand.Y, 160, 555));

						// UPDATE FOOD BOUNDRY
						Kid.Boundry_Food.Min = new Vector3(Kid.Hand.X + 92 + 50 - image_food.Width / 2,
						Kid.Hand.Y + 5 - image_food.Height, 0);

						// The food box is as wide and tall as the food texture, centred on the
						// spoon tip with its bottom edge there, which matches where Play_Draw
						// draws the food.
						Kid.Boundry_Food.Max = new Vector3(Kid.Hand.X + 92 + 50 + image_food.Width / 2,
						Kid.Hand.Y + 5, 0);
					}

					// Touching the bowl box with an empty spoon refills it. If Colour_Change has
					// reached 900, the refill also resets it and picks a new food colour.
					if (!Kid.Has_Food && Kid.Boundry_Food.Intersects(Kid.Boundry_Bowl))
					{
						Kid.Has_Food = true;
						if (Kid.Colour_Change >= 900)
						{
							Kid.Colour_Change = 0;
							Kid.Colour = MyMath.Color_All();
						}

						MySoundBank.PlayCue("get_food");
					}

					Kid.Pull_Timer--;
					if (Kid.Pull_Timer <= 0)
					{
						// When the pull timer runs out, pulling switches on or off and a new
						// random duration, angle and force are drawn. Across round time 0 to 3600,
						// the duration cap falls from 60 to 20 frames and the least force rises
						// from 1 to 8; with Time / 3600 at 0.5 the cap is 40 and the least force
						// 4.5.
						Kid.Pull_Timer_Max = MathHelper.Lerp(60, 20, Kid.Time / 3600);
						Kid.Pull_Force_Min = MathHelper.Lerp(1, 8, Kid.Time / 3600);

						Kid.Is_Pulling = !Kid.Is_Pulling;
						Kid.Pull_Timer = MyMath.GetRandomInteger(0, (int)Kid.Pull_Timer_Max);
						Kid.Pull_Angle = MyMath.Lerp(0, 360);
						Kid.Pull_Force = MyMath.Lerp(Kid.Pull_Force_Min, 15);
					}

					// Round time counts to 3600, and reaching it in the full game ends the round.
					// In trial mode it stops once past 1800: input freezes, X opens the
					// marketplace and B returns to the title.
					if (Kid.Time < 3600)
					{
						if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
						{
							if (Kid.Time > 1800)
							{
								if (Control.Buttons.X == ButtonState.Pressed && Old_Control.Buttons.X == ButtonState.Released)
								{
									// Buying needs the primary pad's profile signed in to LIVE
									// with purchase rights, as on the title menu.
									if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null
									&& Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsSignedInToLive
									&& Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Privileges.AllowPurchaseContent)
									{
										Menu_Selection = 0;
										MySoundBank.PlayCue("click");
										Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace((PlayerIndex)Primary_Pad);
									}
									else
									{
										List<string> Buttons = new List<string>();
										Buttons.Add("Ok");
										Error_Call((PlayerIndex)Primary_Pad, "MESSAGE FOR PLAYER " + (Primary_Pad + 1).ToString(), "A signed in gamer profile is required to unlock the full game.  A LIVE profile is also required.  There are no profiles currently signed in, or the profile is not signed in to LIVE.", Buttons, MessageBoxIcon.Alert);
									}
								}

								if (Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
									FadeTo(state.Title);
							}
							else
								Kid.Time++;
						}
						else
						{
							Kid.Time++;

							if (Kid.Time >= 3600)
							{
								Lose = true;
								MySoundBank.PlayCue("burp");
							}
						}
					}

					// UPDATE LOOK
					Kid.Look_Switch--;
					// The gaze switches between following the spoon and resting every 60 to 300
					// frames.
					if (Kid.Look_Switch <= 0)
					{
						Kid.Look_At_Food = !Kid.Look_At_Food;
						Kid.Look_Switch = MyMath.GetRandomInteger(60, 300);
					}

					// Each pupil is offset from its eye centre by the PointTo result from that eye
					// to the spoon tip, scaled by Look_Amount.
					Kid.Pupil_Left = new Vector2(-63, -406) + MyMath.PointTo(new Vector2(Kid.XPosition, 648) + new Vector2(-63, -406), new Vector2(Kid.Hand.X + 92 + 50, Kid.Hand.Y + 5)) * Kid.Look_Amount;
					Kid.Pupil_Right = new Vector2(63, -406) + MyMath.PointTo(new Vector2(Kid.XPosition, 648) + new Vector2(63, -406), new Vector2(Kid.Hand.X + 92 + 50, Kid.Hand.Y + 5)) * Kid.Look_Amount;

					if (Kid.Look_At_Food)
					{
						if (Kid.Look_Counter < 10)
							Kid.Look_Counter++;
					}
					else
					{
						if (Kid.Look_Counter > 0)
							Kid.Look_Counter--;
					}

					// Look_Counter eases over 10 frames, which moves Look_Amount between 0 and 18.
					Kid.Look_Amount = MathHelper.Lerp(0, 18, Kid.Look_Counter / 10);

					// BLINK COUNTERS
					Kid.Colour_Change++;
					// Blink counters fall to 0, while Colour_Change keeps climbing until a refill
					// resets it.
					if (Kid.Blink_Left > 0)
						Kid.Blink_Left--;
					if (Kid.Blink_Right > 0)
						Kid.Blink_Right--;

					// CHECK FOR OPEN MOUTH
					if (Kid.Has_Food && Kid.Boundry_Food.Intersects(Kid.Boundry_Mouth))
						Kid.Mouth_Open = true;
					else
						Kid.Mouth_Open = false;
				}
			}

			// PAUSE COUNTER
			Pause_Counter++;
			// Wraps after 31 values, 0 to 30, so blinking text is visible for 15 frames out of
			// every 31.
			if (Pause_Counter > 30)
				Pause_Counter = 0;

			// HARD QUIT
			if (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released)
			{
				// Back opens a two-button warning; Error_Show treats a choice of index 1, Return
				// To Title Screen, as quitting the round.
				List<string> Buttons = new List<string>();
				Buttons.Add("Keep Playing");
				Buttons.Add("Return To Title Screen");
				Error_Call((PlayerIndex)Primary_Pad, "WARNING", "QUIT GAME?", Buttons, MessageBoxIcon.Warning);
				MySoundBank.PlayCue("click");
			}
		}

		/// <summary>
		/// Builds the splat layer through a chain of render target passes, then draws the scene
		/// over the background; while paused, it draws the video pause screen instead unless the
		/// Guide caused the pause. Each pass ends the shared sprite batch before switching targets
		/// and begins it again afterwards, so Draw's own Begin and End stay paired.
		/// </summary>
		void Play_Draw()
		{
			// CHECK IF PAUSED
			if (!Pause)
			{
				// YAY!  RENDER TARGET ASSISTANCE FROM A MASK!  #3!
				if (Build_Mask)
				{
					// The mask is drawn once, anchored like the character's other layers at
					// (XPosition, 648), and any splats queued before then are dropped.
					spriteBatch.End();
					GraphicsDevice.SetRenderTarget(renderTarget4);
					spriteBatch.Begin();

					GraphicsDevice.Clear(Color.Transparent);
					spriteBatch.Draw(image_mask, new Vector2(Kid.XPosition, 648), null, Color.White, 0, new Vector2(image_mask.Width / 2, image_mask.Height), 1, SpriteEffects.None, 0);

					spriteBatch.End();
					GraphicsDevice.SetRenderTarget(null);
					// INTO IMAGE
					image_renderTarget4 = renderTarget4;

					spriteBatch.Begin();

					// FORCE TO NOT RUN AGAIN
					Kid.Splat = new List<Vector2>();
					Build_Mask = false;
				}

				// YAY!  RENDER TARGET ASSISTANCE FROM A TEXTURE2D!  #1!
				if (Kid.Splat.Count > 0)
				{
					// New splats are added onto the layer so far: the target is cleared, last
					// frame's copy in image_renderTarget2 is drawn, then each splat goes on top in
					// the food colour at a random rotation. The list is then emptied so each splat
					// enters the layer only once.
					spriteBatch.End();
					GraphicsDevice.SetRenderTarget(renderTarget);
					spriteBatch.Begin();

					GraphicsDevice.Clear(Color.Transparent);
					spriteBatch.Draw(image_renderTarget2, Vector2.Zero, Color.White);
					for (int i = 0; i < Kid.Splat.Count; i++)
						spriteBatch.Draw(image_splat, Kid.Splat[i], null, Kid.Colour, MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359)), new Vector2(image_splat.Width / 2, image_splat.Height / 2), 1, SpriteEffects.None, 0);

					spriteBatch.End();
					GraphicsDevice.SetRenderTarget(null);
					// INTO IMAGE
					image_renderTarget = renderTarget;

					spriteBatch.Begin();

					// FORCE TO NOT RUN AGAIN
					Kid.Splat = new List<Vector2>();
				}

				// YAY!  RENDER TARGET ASSISTANCE FROM A TEXTURE 2D! #2!
				spriteBatch.End();
				// Copies the splat layer into renderTarget2 every frame, so the next splat pass
				// reads the copy while it writes to renderTarget; a target cannot be sampled while
				// it is being drawn into.
				GraphicsDevice.SetRenderTarget(renderTarget2);
				spriteBatch.Begin();

				GraphicsDevice.Clear(Color.Transparent);
				spriteBatch.Draw(image_renderTarget, Vector2.Zero, Color.White);

				spriteBatch.End();
				GraphicsDevice.SetRenderTarget(null);
				// INTO IMAGE
				image_renderTarget2 = renderTarget2;

				// YAY!  RENDER TARGET ASSISTANCE FROM THE KIDS MOUTH!  #3!
				spriteBatch.Begin();
				spriteBatch.End();
				GraphicsDevice.SetRenderTarget(renderTarget3);
				// The splat layer is drawn through the effect's first pass, with the mask in
				// texture slot 1. Immediate sort mode makes the Apply call and the texture binding
				// take effect for this draw.
				spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Opaque);
				effect.CurrentTechnique.Passes[0].Apply();
				GraphicsDevice.Textures[1] = image_renderTarget4;
				spriteBatch.Draw(image_renderTarget, Vector2.Zero, Color.White);

				spriteBatch.End();
				GraphicsDevice.SetRenderTarget(null);
				// INTO IMAGE
				image_renderTarget3 = renderTarget3;

				spriteBatch.Begin();

				// Draw order sets the layering: background, help text, character, table, resting
				// hand, food, spoon hand and bowl, then the time bar and text.
				spriteBatch.Draw(image_background, Vector2.Zero, Color.White);

				// HELP TEXT
				spriteBatch.Draw(image_help, new Vector2(1152 - image_help.Width, 334), null, Color.White, 0, new Vector2(0, image_help.Height / 2), 1, SpriteEffects.None, 0);

				// DRAW KID
				Kid_Draw();

				// DRAW TABLE
				spriteBatch.Draw(image_table, new Vector2(640, 720), null, Color.White, 0, new Vector2(image_table.Width / 2, image_table.Height), 1, SpriteEffects.None, 0);

				// DRAW HAND FAKING ARM
				spriteBatch.Draw(image_hand, new Vector2(Kid.XPosition + 195, 525), null, Color.White, 0, new Vector2(image_hand.Width / 2, image_hand.Height / 2), 1, SpriteEffects.None, 0);
				if (Kid.Has_Food)
					spriteBatch.Draw(image_food, new Vector2(Kid.Hand.X + 92 + 50, Kid.Hand.Y + 5), null, Kid.Colour, 0, new Vector2(image_food.Width / 2, image_food.Height), 1, SpriteEffects.None, 0);

				// DRAW HAND TO SPOON
				spriteBatch.Draw(image_spoon, Kid.Hand, null, Color.White, 0, new Vector2(image_spoon.Width / 2 - 50, image_spoon.Height / 2), 1, SpriteEffects.None, 0);
				spriteBatch.Draw(image_hand, Kid.Hand, null, Color.White, 0, new Vector2(image_hand.Width / 2, image_hand.Height / 2), 1, SpriteEffects.None, 0);

				// DRAW BOWL
				spriteBatch.Draw(image_bowl, new Vector2(Kid.XPosition, 575), null, Color.White, 0, new Vector2(image_bowl.Width / 2, image_bowl.Height), 1, SpriteEffects.None, 0);

				// DRAW BAR
				spriteBatch.Draw(image_box, new Rectangle(128, 72, 50, 400), Color.Black);
				// The green bar empties from the top; with Time / 3600 at 0.5, its top is at y 272
				// and it is 200 pixels tall.
				spriteBatch.Draw(image_box, new Rectangle(128, (int)MathHelper.Lerp(72, 72 + 400, Kid.Time / 3600), 50, (int)MathHelper.Lerp(400, 0, Kid.Time / 3600)), Color.Green);

				spriteBatch.Draw(image_frame, new Vector2(128 + 25, 72 + 400 / 2), null, Color.LightGreen, 0, new Vector2(image_frame.Width / 2, image_frame.Height / 2), 1, SpriteEffects.None, 0);

				// TIME
				spriteBatch.DrawString(Font2, "time", new Vector2(188, 72), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
				// Dims the scene by up to half as Lose_Wait runs to 60.
				spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), Color.Black * MathHelper.Lerp(0f, 0.5f, Lose_Wait / 60f));

				// SCORE
				spriteBatch.DrawString(Font2, "score " + Score, new Vector2(800, 72), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

				// IF LOSE
				if (Lose)
				{
					// The time-up banner starts 8 times larger and shrinks to full size as Time_Up
					// reaches Time_Up_Max; the big A prompt appears once the dimming is done.
					spriteBatch.Draw(image_time_up, new Vector2(Kid.XPosition, 355), null, Color.White, 0, new Vector2(image_time_up.Width / 2, image_time_up.Height), MathHelper.Lerp(8, 1, Time_Up / Time_Up_Max), SpriteEffects.None, 0);
					if (Lose_Wait >= 60)
						spriteBatch.Draw(image_big_a, new Vector2(Kid.XPosition, 355 + 10), null, Color.White, 0, new Vector2(image_big_a.Width / 2, 0), 1, SpriteEffects.None, 0);
				}

				// IF TRIAL IS OVER
				if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode && Kid.Time > 1800)
				{
					// The trial cut-off overlay, shown once trial time has passed 1800, matches
					// Play_Nav's trial branch: X to buy, B to leave.
					spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), Color.Black * 0.75f);
					spriteBatch.Draw(image_mirovia_bar, new Vector2(640 - image_mirovia_bar.Width / 2, 360 - image_mirovia_bar.Height / 2), Color.White);

					if (Pause_Counter < 15)
						spriteBatch.DrawString(Font, "BUY GAME", new Vector2(640 - Font.MeasureString("PAUSE").X / 2, 360 - Font.MeasureString("0").Y / 2 + 2), Color.Yellow, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

					spriteBatch.Draw(image_control_b, new Vector2(1152 - image_control_b.Width, 360 - image_control_b.Height / 2), Color.White);
					spriteBatch.DrawString(Font, "NO", new Vector2(1152 - image_control_b.Width - 5 - Font.MeasureString("NO").X, 360 - Font.MeasureString("0").Y / 2 + 2), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

					spriteBatch.Draw(image_control_x, new Vector2(128, 360 - image_control_x.Height / 2), Color.White);
					spriteBatch.DrawString(Font, "YES", new Vector2(128 + image_control_x.Width + 5, 360 - Font.MeasureString("0").Y / 2 + 2), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
				}
			}
			// PAUSE SCREEN WITH VIDEO
			else if (!Guide_Paused)
			{
				// The last video frame is kept in videoTexture, so a frame is still drawn after
				// the player has stopped.
				if (player.State != MediaState.Stopped)
					videoTexture = player.GetTexture();

				if (videoTexture != null)
					spriteBatch.Draw(videoTexture, new Vector2(640, 360), null, Color.White, 0, new Vector2(videoTexture.Width / 2, videoTexture.Height / 2), 1, SpriteEffects.None, 0);

				// PAUSE BAR UNDER VIDEO
				int bar_y = 360 + video.Height / 2;
				spriteBatch.Draw(image_mirovia_bar, new Vector2(640 - image_mirovia_bar.Width / 2, bar_y - image_mirovia_bar.Height / 2), Color.White);

				if (Pause_Counter < 15)
					spriteBatch.DrawString(Font, "PAUSE", new Vector2(640 - Font.MeasureString("PAUSE").X / 2, bar_y - Font.MeasureString("0").Y / 2 + 2), Color.Yellow, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

				// RETURN TO GAME
				spriteBatch.Draw(image_control_b, new Vector2(1152 - image_control_b.Width, bar_y - image_control_b.Height / 2), Color.White);
				spriteBatch.DrawString(Font, "RETURN TO GAME", new Vector2(1152 - image_control_b.Width - 5 - Font.MeasureString("RETURN TO GAME").X, bar_y - Font.MeasureString("0").Y / 2 + 2), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

				// QUIT GAME
				spriteBatch.Draw(image_control_back, new Vector2(128, bar_y - image_control_back.Height / 2), Color.White);
				spriteBatch.DrawString(Font, "QUIT GAME", new Vector2(128 + image_control_back.Width + 5, bar_y - Font.MeasureString("0").Y / 2 + 2), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

				// VIDEO TITLE
				spriteBatch.Draw(image_video_title, new Vector2(640, 72), null, Color.White, 0, new Vector2(image_video_title.Width / 2, 0), 1, SpriteEffects.None, 0);

				// VIDEO VOLUME
				spriteBatch.Draw(image_control_a, new Vector2(128 + image_control_a.Width / 2, 72 + image_control_a.Height / 2), null, Color.White, 0, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1, SpriteEffects.None, 0);
				// The icon reflects player.Volume, which A toggles in Play_Nav.
				if (player.Volume == 0)
					spriteBatch.Draw(image_volume0, new Vector2(128 + image_control_a.Width + 5, 72 + image_control_a.Height / 2), null, Color.White, 0, new Vector2(0, image_volume0.Height / 2), 1, SpriteEffects.None, 0);
				else
					spriteBatch.Draw(image_volume1, new Vector2(128 + image_control_a.Width + 5, 72 + image_control_a.Height / 2), null, Color.White, 0, new Vector2(0, image_volume1.Height / 2), 1, SpriteEffects.None, 0);
			}
		}

		/// <summary>
		/// Draws the character in layers from the anchor (XPosition, 648): body, the full-screen
		/// splat layer from renderTarget3, outline, eyes and mouth, so splats appear between body
		/// and outline.
		/// </summary>
		void Kid_Draw()
		{
			// BACK EARS
			spriteBatch.Draw(image_body, new Vector2(Kid.XPosition, 648), null, Color.White, 0, new Vector2(image_body.Width / 2, image_body.Height), 1, SpriteEffects.None, 0);

			// FRONT EARS
			spriteBatch.Draw(image_renderTarget3, Vector2.Zero, Color.White);

			// HEAD
			spriteBatch.Draw(image_outline, new Vector2(Kid.XPosition, 648), null, Color.White, 0, new Vector2(image_outline.Width / 2, image_outline.Height), 1, SpriteEffects.None, 0);

			// EYE LEFT
			if (Kid.Blink_Left > 0)
				spriteBatch.Draw(image_eye_closed, new Vector2(Kid.XPosition, 648) + new Vector2(-63, -406 + MyMath.GetRandomInteger(-3, 3)), null, Color.White, 0, new Vector2(image_eye_closed.Width / 2, image_eye_closed.Height / 2), 1, SpriteEffects.None, 0);
			else
			{
				// An open eye draws the white at its fixed spot and the pupil at the offset
				// Play_Nav computed. A blinking eye uses the closed texture, jittered a few pixels
				// up and down each frame and mirrored for the right eye.
				spriteBatch.Draw(image_eye, new Vector2(Kid.XPosition, 648) + new Vector2(-63, -406), null, Color.White, 0, new Vector2(image_eye.Width / 2, image_eye.Height / 2), 1, SpriteEffects.None, 0);
				spriteBatch.Draw(image_pupil, new Vector2(Kid.XPosition, 648) + Kid.Pupil_Left, null, Color.White, 0, new Vector2(image_pupil.Width / 2, image_pupil.Height / 2), 1, SpriteEffects.None, 0);
			}

			// EYE RIGHT
			if (Kid.Blink_Right > 0)
				spriteBatch.Draw(image_eye_closed, new Vector2(Kid.XPosition, 648) + new Vector2(+63, -406 + MyMath.GetRandomInteger(-3, 3)), null, Color.White, 0, new Vector2(image_eye_closed.Width / 2, image_eye_closed.Height / 2), 1, SpriteEffects.FlipHorizontally, 0);
			else
			{
				spriteBatch.Draw(image_eye, new Vector2(Kid.XPosition, 648) + new Vector2(63, -406), null, Color.White, 0, new Vector2(image_eye.Width / 2, image_eye.Height / 2), 1, SpriteEffects.None, 0);
				spriteBatch.Draw(image_pupil, new Vector2(Kid.XPosition, 648) + Kid.Pupil_Right, null, Color.White, 0, new Vector2(image_pupil.Width / 2, image_pupil.Height / 2), 1, SpriteEffects.None, 0);
			}

			// MOUTH
			if (Kid.Is_Eating)
				spriteBatch.Draw(image_mouth_closed, new Vector2(Kid.XPosition, 648) + new Vector2(0, -332), null, Color.White, MathHelper.ToRadians(Kid.Mouth_Rotation), new Vector2(image_mouth_closed.Width / 2, image_mouth_closed.Height / 2), 1, SpriteEffects.None, 0);
			else
			{
				// While chewing, the closed mouth is drawn at its random tilt; otherwise the open
				// mouth shows whenever food is over the mouth box.
				if (Kid.Mouth_Open)
					spriteBatch.Draw(image_mouth_open, new Vector2(Kid.XPosition, 648) + new Vector2(0, -332), null, Color.White, 0, new Vector2(image_mouth_open.Width / 2, image_mouth_open.Height / 2), 1, SpriteEffects.None, 0);
				else
					spriteBatch.Draw(image_mouth_closed, new Vector2(Kid.XPosition, 648) + new Vector2(0, -332), null, Color.White, 0, new Vector2(image_mouth_closed.Width / 2, image_mouth_closed.Height / 2), 1, SpriteEffects.None, 0);
			}
		}
		#endregion

		#region Highscores
		/// <summary>
		/// Converts each score to text and picks each name's scale; runs when the table screen
		/// opens and after loading.
		/// </summary>
		void Highscores_Init()
		{
			for (int i = 0; i < Highscore.Score.Length; i++)
			{
				Highscore.Display[i] = Highscore.Score[i].Score.ToString();
				// Names are drawn right-aligned at x 540 and may reach back to the left margin at x
				// 128; a name too wide for those 412 pixels at the scores' 0.75 is drawn smaller.
				Highscore.Scale[i] = Math.Min(0.75f, 412f / Font2.MeasureString(Highscore.Score[i].Name).X);
			}
		}

		void Highscores_Nav()
		{
			Control = Microsoft.Xna.Framework.Input.GamePad.GetState((PlayerIndex)Primary_Pad);

			// WAIT UNTIL SAVING IS COMPLETE
			if (SaveGameRequested == 0)
			{
				// BACK|B
				if (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released ||
				Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
				{
					FadeTo(state.Title);
					MySoundBank.PlayCue("click");
				}
			}
		}

		void Highscores_Draw()
		{
			spriteBatch.Draw(image_background, Vector2.Zero, Color.White);

			// Names are right-aligned at x 540, since their origin is their full width, and scores
			// are left-aligned at 740, one row per 42 pixels from y 255.
			spriteBatch.DrawString(Font2, "NAME", new Vector2(540, 213), new Color(224, 174, 143), 0, new Vector2(Font2.MeasureString("NAME").X, Font2.MeasureString("0").Y / 2f), 1, SpriteEffects.None, 0);
			spriteBatch.DrawString(Font2, "SCORE", new Vector2(740, 213), new Color(224, 174, 143), 0, new Vector2(0, Font2.MeasureString("0").Y / 2f), 1, SpriteEffects.None, 0);

			for (int i = 0; i < Highscore.Score.Length; i++)
			{
				spriteBatch.DrawString(Font2, Highscore.Score[i].Name, new Vector2(540, i * 42 + 255), Color.White, 0,
				new Vector2(Font2.MeasureString(Highscore.Score[i].Name).X, Font2.MeasureString("0").Y / 2f),
				Highscore.Scale[i], SpriteEffects.None, 0);
				spriteBatch.DrawString(Font2, Highscore.Display[i], new Vector2(740, i * 42 + 255), Color.White, 0, new Vector2(0, Font2.MeasureString("0").Y / 2f), 0.75f, SpriteEffects.None, 0);
			}

			// WAIT UNTIL SAVING IS COMPLETE
			if (SaveGameRequested == 0)
			{
				// BACK
				spriteBatch.Draw(image_control_back, new Vector2(1152 - image_control_back.Width, 648 - image_control_back.Height / 2), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1, SpriteEffects.None, 0);
				spriteBatch.DrawString(Font, "BACK", new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("BACK").X * 0.75f, 648 - image_control_back.Height / 2 + 2), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2f), 0.75f, SpriteEffects.None, 0);
			}
		}

		/// <summary>
		/// Called every frame after the A press that ends a round, it steps through states held in
		/// Entered, New and Keyboard_Result. If the score beats the last entry, it opens the
		/// keyboard, inserts the name, requests a save and fades to the table; otherwise it fades
		/// straight to the title.
		/// </summary>
		void Highscores_Name_Entry()
		{
			// DURING KEYBOARD, CHECK AND UPDATE HIGHSCORE LIST OR NO
			if (Highscore.Keyboard_Result == null)
			{
				Highscore.New = false;
				// The last slot holds the lowest score because the table is kept sorted high to
				// low, so beating it qualifies. Entered keeps the same result from qualifying
				// again on later frames.
				if (!Highscore.Entered && Score > Highscore.Score[Highscore.Score.Length - 1].Score)
				{
					Highscore.Entered = true;
					Highscore.New = true;
				}
			}

			// AFTER ENTERING HIGHSCORE, RESET HIGHSCORES
			if (!Highscore.New && Highscore.Entered)
			{
				// On the frame after a name is inserted, New has been reset above while Entered is
				// still set, so the save is requested exactly once here.
				Highscore.Entered = false;
				SaveGameRequested = 30;
			}

			if (Highscore.New)
			{
				// SHOW KEYBOARD
				if (Highscore.Keyboard_Result == null)
				{
					// Opening the keyboard can throw, for example while the Guide is already
					// showing; clearing Entered then abandons the entry, and the next frame fades
					// to the title.
					try
					{
						if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null)
							Highscore.Keyboard_Result = Microsoft.Xna.Framework.GamerServices.Guide.BeginShowKeyboardInput((PlayerIndex)Primary_Pad, "NEW HIGHSCORE!", "Enter Name", "Player " + Primary_Pad.ToString(), null, null);
						else
							Highscore.Keyboard_Result = Microsoft.Xna.Framework.GamerServices.Guide.BeginShowKeyboardInput((PlayerIndex)Primary_Pad, "NEW HIGHSCORE!", "Enter Name", Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag, null, null);
					}
					catch
					{
						Highscore.Entered = false;
					}
				}
				// WAIT FOR KEYBOARD TO FINISH
				else
				{
					if (Highscore.Keyboard_Result.IsCompleted)
					{
						string Name = Microsoft.Xna.Framework.GamerServices.Guide.EndShowKeyboardInput(Highscore.Keyboard_Result);
						// A null result falls back to the same default name.
						if (Name == null)
						{
							if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null)
								Name = "Player " + Primary_Pad.ToString();
							else
								Name = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag;
						}

						// Names are cut to 15 characters.
						if (Name.Length > 15) Name = Name.Remove(15, Name.Length - 15);

						// UPDATE HIGHSCORE
						if (Score > Highscore.Score[Highscore.Score.Length - 1].Score)
						{
							// The new score replaces the lowest entry and the table is re-sorted
							// descending. For example, with scores from 300 down to 120, a score
							// of 150 replaces 120 and sorts in between 160 and 140, leaving 140
							// last.
							Highscore.Score[Highscore.Score.Length - 1].Name = Name;
							Highscore.Score[Highscore.Score.Length - 1].Score = Score;

							List<score> tempScore = new List<score>();
							for (int i = 0; i < Highscore.Score.Length; i++)
								tempScore.Add(Highscore.Score[i]);

							tempScore.Sort(delegate(score s1, score s2) { return s2.Score.CompareTo(s1.Score); });

							for (int j = 0; j < Highscore.Score.Length; j++)
								Highscore.Score[j] = tempScore[j];
						}

						Highscore.Keyboard_Result = null;
					}
				}
			}

			// Once no entry is in progress, the method leaves: to the table if a save was
			// requested this frame, otherwise to the title. Update and FadeScreen both hold until
			// the 30-frame save countdown ends.
			if (!Highscore.New || SaveGameRequested == 30)
			{
				if (SaveGameRequested == 30)
					FadeTo(state.Highscores);
				else
					FadeTo(state.Title);
			}
		}
		#endregion

		#region DrawMainMenu
		/// <summary>
		/// Lays out face-button prompts 40 pixels apart from y 400, with icons at x 500 and labels
		/// 30 pixels to the right. The Unlock row appears only in trial mode, matching the X
		/// handling in Title_Nav.
		/// </summary>
		void Draw_Main_Menu_Short()
		{
			// CONFIG
			int control_x = 500;
			int text_x = control_x + 30;
			int control_gap = 40;
			// FIRST ITEM
			int border_y = 400;

			// PLAY
			spriteBatch.Draw(image_control_a, new Vector2(control_x, border_y), null, Color.White, 0, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1, SpriteEffects.None, 0);
			spriteBatch.DrawString(Font, "Play", new Vector2(text_x, border_y), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2f), 1, SpriteEffects.None, 0);

			// OUR GAMES
			spriteBatch.Draw(image_control_y, new Vector2(control_x, border_y + control_gap), null, Color.White, 0, new Vector2(image_control_x.Width / 2, image_control_x.Height / 2), 1, SpriteEffects.None, 0);
			spriteBatch.DrawString(Font, "Bramblecrest Studio", new Vector2(text_x, border_y + control_gap), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2f), 1, SpriteEffects.None, 0);

			// IF TRIAL MODE OR FULL GAME
			if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
			{
				// MUSIC
				spriteBatch.Draw(image_control_b, new Vector2(control_x, border_y + control_gap * 2), null, Color.White, 0, new Vector2(image_control_b.Width / 2, image_control_b.Height / 2), 1, SpriteEffects.None, 0);
				if (Music_Is_On)
					spriteBatch.DrawString(Font, "Music (on)", new Vector2(text_x, border_y + control_gap * 2), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2f), 1, SpriteEffects.None, 0);
				else
					spriteBatch.DrawString(Font, "Music (off)", new Vector2(text_x, border_y + control_gap * 2), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2f), 1, SpriteEffects.None, 0);

				// UNLOCK
				spriteBatch.Draw(image_control_x, new Vector2(control_x, border_y + control_gap * 3), null, Color.White, 0, new Vector2(image_control_x.Width / 2, image_control_x.Height / 2), 1, SpriteEffects.None, 0);
				spriteBatch.DrawString(Font, "Unlock Full Game", new Vector2(text_x, border_y + control_gap * 3), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2f), 1, SpriteEffects.None, 0);
			}
			else
			{
				// MUSIC
				spriteBatch.Draw(image_control_b, new Vector2(control_x, border_y + control_gap * 2), null, Color.White, 0, new Vector2(image_control_b.Width / 2, image_control_b.Height / 2), 1, SpriteEffects.None, 0);
				if (Music_Is_On)
					spriteBatch.DrawString(Font, "Music (on)", new Vector2(text_x, border_y + control_gap * 2), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2f), 1, SpriteEffects.None, 0);
				else
					spriteBatch.DrawString(Font, "Music (off)", new Vector2(text_x, border_y + control_gap * 2), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2f), 1, SpriteEffects.None, 0);
			}
		}

		/// <summary>
		/// Rows are 40 pixels apart from y 360; fin hides the last item outside trial mode, the
		/// same bound at which Title_Nav wraps.
		/// </summary>
		void Draw_Main_Menu_Long()
		{
			int start_x = 160;
			int gap_y = 40;
			int start_y = 360;

			int fin = 0;
			if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
				fin = Menu_Items.Length;
			else
				fin = Menu_Items.Length - 1;

			for (int i = 0; i < fin; i++)
			{
				if (Menu_Items[i] == "Music")
				{
					if (Music_Is_On)
						spriteBatch.DrawString(Font2, Menu_Items[i] + " (on)", new Vector2(start_x, i * gap_y + start_y), new Color(139, 217, 200), 0, new Vector2(0, Font2.MeasureString("0").Y / 2f), 0.7f, SpriteEffects.None, 0);
					else
						spriteBatch.DrawString(Font2, Menu_Items[i] + " (off)", new Vector2(start_x, i * gap_y + start_y), new Color(139, 217, 200), 0, new Vector2(0, Font2.MeasureString("0").Y / 2f), 0.7f, SpriteEffects.None, 0);
				}
				else
					spriteBatch.DrawString(Font2, Menu_Items[i], new Vector2(start_x, i * gap_y + start_y), new Color(139, 217, 200), 0, new Vector2(0, Font2.MeasureString("0").Y / 2f), 0.7f, SpriteEffects.None, 0);

				// The pointer sits left of the selected row and sways by up to a pixel with
				// sin(Pulse).
				if (i == Menu_Selection)
					spriteBatch.Draw(image_menu_pointer, new Vector2(start_x - image_menu_pointer.Width - 5 + (float)Math.Sin(Pulse), i * gap_y + start_y - image_menu_pointer.Height / 2), Color.White);
			}
		}
		#endregion

		#region Fading
		/// <summary>
		/// Only records the target; FadeScreen, called from Draw, does the fading, and Update stops
		/// handling screen input while Fade_Target is nonzero.
		/// </summary>
		void FadeTo(state next_state)
		{
			TargetState = next_state;
			Fade_Target = Fade_Speed;
		}

		/// <summary>
		/// Steps the fade by one per drawn frame and does nothing while a save is pending. On
		/// reaching Fade_Target while fading out, it switches State, runs the new screen's init and
		/// sets the target to 0; later frames then count Fade back down to 0.
		/// </summary>
		void FadeScreen()
		{
			if (SaveGameRequested == 0)
			{
				if (Fade < Fade_Target)
				{
					Fade += 1;
					if (Fade >= Fade_Target)
					{
						Fade = Fade_Target;
						// Init methods run at full black, so their resets and music changes happen
						// while the screen is hidden; screens with no init here, such as Awards,
						// keep their old values.
						State = TargetState;

						if (State == state.MIROVIA)
							MIROVIA_Init();
						if (State == state.Title)
							Init_Title();
						if (State == state.Play)
							Init_Level();
						if (State == state.Highscores)
							Highscores_Init();

						Fade_Target = 0;
					}
				}
				else if (Fade >= Fade_Target)
				{
					Fade -= 1;
					if (Fade <= Fade_Target)
						Fade = Fade_Target;
				}
			}
		}
		#endregion

		#region Pausing
		/// <summary>
		/// The music is paused rather than stopped, so it can resume from the same point.
		/// </summary>
		void Pause_Game()
		{
			if (Music.IsPlaying)
				Music.Pause();
			Pause = true;
		}

		/// <summary>
		/// Clears both pause flags, resumes the music and stops the pause video.
		/// </summary>
		void UnPause_Game()
		{
			if (Music.IsPaused)
				Music.Resume();
			Pause = false;
			Guide_Paused = false;

			player.Stop();
		}
		#endregion

		#region Error
		/// <summary>
		/// Queues a message box by storing its text and buttons and setting Show and Requested;
		/// Error_Show opens it on a later Update. A second call made before then replaces the
		/// first.
		/// </summary>
		void Error_Call(PlayerIndex player, string title, string text, List<string> buttons, MessageBoxIcon alert)
		{
			Error.Player = player;
			Error.Show = true;
			Error.Requested = true;
			Error.Title = title;
			Error.Text = text;
			Error.Buttons = buttons;
			Error.Alert = alert;
		}

		/// <summary>
		/// Opens the queued box once the Guide is free. If opening throws, Requested stays set and
		/// the box is tried again next frame. Once the box completes, its result is handled
		/// according to the box's title.
		/// </summary>
		void Error_Show()
		{
			if (Error.Show)
			{
				if (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible && Error.Requested)
				{
					try
					{
						Error.Result = Guide.BeginShowMessageBox(Error.Player, Error.Title, Error.Text, Error.Buttons, 0, MessageBoxIcon.Alert, null, null);
						Error.Requested = false;
					}
					catch { }
				}

				if (!Error.Requested && Error.Result.IsCompleted)
				{
					int? chosen = null;

					// On the quit warning, the second button, index 1, stops the video and returns
					// to the title.
					if (Error.Title == "WARNING")
					{
						chosen = Guide.EndShowMessageBox(Error.Result);
						if (chosen != null && chosen == 1)
						{
							player.Stop();
							FadeTo(state.Title);
						}
					}
					else if (Error.Title == "Select Storage Device" || Error.Title == "Memory Unit Removed")
					{
						// Storage messages clear the loaded flag and the device selection so
						// Check_Profile runs the selector again; Memory Unit Removed also sets
						// No_Load, which hides the LOADING banner.
						if (Error.Title == "Memory Unit Removed")
							Error.No_Load = true; // USER CANCELLED, DON'T LOAD, SAVE, OR PROMPT AGAIN

						DataLoaded = false;
						StorageDeviceSelected = false;
					}
					else
						chosen = Guide.EndShowMessageBox(Error.Result);

					// Clearing Show lets Update run screen logic again.
					Error.Show = false;
				}
			}
		}
		#endregion

		#region Save and Load
		/// <summary>
		/// Writes the table synchronously: it opens the container, replaces any old save file with
		/// a new one and serializes the scores Save_Set copies in. Storage_Device must already have
		/// been chosen by LoadData. Any failure closes whatever was opened and queues a Save Failed
		/// message.
		/// </summary>
		void SaveData()
		{
			StorageContainer container = null;
			Stream stream = null;
			try
			{
				// Waiting on the handle blocks this Update until the container opens, which is why
				// the save runs under the SAVING banner.
				IAsyncResult result = Storage_Device.BeginOpenContainer(File_Name, null, null);
				result.AsyncWaitHandle.WaitOne();

				container = Storage_Device.EndOpenContainer(result);
				result.AsyncWaitHandle.Close();

				string filename = File_Name + ".sav";
				if (container.FileExists(filename))
					container.DeleteFile(filename);

				stream = container.CreateFile(filename);

				XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
				Save_Set();
				serializer.Serialize(stream, savegamedata);
				stream.Close();

				container.Dispose();
			}
			catch
			{
				if (stream != null)
					stream.Close();
				if (container != null)
					container.Dispose();

				List<string> Buttons = new List<string>();
				Buttons.Add("Ok");
				Error_Call((PlayerIndex)Primary_Pad, "Save Failed", "Your SAVE file could not be written to the Storage Device.  " +
				"Check that the Storage Device is connected and has free space.", Buttons, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Called every Update by Check_Profile until DataLoaded is set, so it works across frames.
		/// The first call shows the device selector, later calls wait for it, and then one call
		/// opens the container synchronously and reads the save. Any failure queues a Load
		/// Cancelled message and returns to the press start screen.
		/// </summary>
		void LoadData()
		{
			Stream stream = null;
			try
			{
				// CALL THE DEVICE SELECTOR
				if (!StorageDeviceSelected)
				{
					Selector_Result = StorageDevice.BeginShowSelector((PlayerIndex)Primary_Pad, null, null);
					StorageDeviceSelected = true;
				}
				// WAIT FOR THE DEVICE SELECTOR
				else if (Selector_Result.IsCompleted)
				{
					// A device chosen earlier is kept rather than read from the selector again.
					if (Storage_Device == null)
						Storage_Device = StorageDevice.EndShowSelector(Selector_Result);

					Container_Result = Storage_Device.BeginOpenContainer(File_Name, null, null);
					Container_Result.AsyncWaitHandle.WaitOne();

					Storage_Container = Storage_Device.EndOpenContainer(Container_Result);
					Container_Result.AsyncWaitHandle.Close();

					string filename = File_Name + ".sav";

					// IF FILE DOES NOT EXIST, LOAD ALTERNATIVE DATA
					if (!Storage_Container.FileExists(filename))
					{
						// With no save file, an empty one is created, the defaults from Create_Set
						// are kept, and a save 30 frames later fills the file with them.
						stream = Storage_Container.CreateFile(filename);
						Create_Set();
						SaveGameRequested = 30;

						stream.Close();
						Storage_Container.Dispose();

						DataLoaded = true;
						return;
					}

					// OPEN IT OTHERWISE
					stream = Storage_Container.OpenFile(filename, FileMode.Open);

					// The file must hold at least as many scores as the live table, because
					// Load_Set copies slot by slot.
					XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
					savegamedata = (SaveGameData)serializer.Deserialize(stream);

					Load_Set();

					stream.Close();
					Storage_Container.Dispose();

					DataLoaded = true;
				}
			}
			catch
			{
				if (stream != null)
					stream.Close();
				if (Storage_Container != null)
					Storage_Container.Dispose();

				List<string> Buttons = new List<string>();
				Buttons.Add("Ok");
				Error_Call((PlayerIndex)Primary_Pad, "Load Cancelled", "A Storage Device is required to play this game.  " +
				"If the Storage Device was not removed, your SAVE file may have become corrupted.  " +
				"Return to the Dashboard and delete " + File_Name + " from your Storage Device", Buttons, MessageBoxIcon.Warning);
				// Press_Start puts the title back into its first phase, so the player must press
				// Start again, which selects storage anew.
				Press_Start = true;
				FadeTo(state.Title);
			}
		}

		void Create_Set()
		{
			for (int i = 0; i < Highscore.Score.Length; i++)
			{
				Highscore.Score[i].Name = "MIROVIA";
				// Default table: 300, 280, ... down to 120 over 10 slots, all named "MIROVIA".
				Highscore.Score[i].Score = 300 - (20 * i);
			}
		}

		/// <summary>
		/// Copies names and scores into the existing live entries instead of replacing them, then
		/// rebuilds the display strings.
		/// </summary>
		void Load_Set()
		{
			for (int i = 0; i < Highscore.Score.Length; i++)
			{
				Highscore.Score[i].Name = savegamedata.Scores[i].Name;
				Highscore.Score[i].Score = savegamedata.Scores[i].Score;
			}

			Highscores_Init();
		}

		/// <summary>
		/// Copies the live table into savegamedata's entries, which Init_Game or a load has filled,
		/// just before serializing.
		/// </summary>
		void Save_Set()
		{
			for (int i = 0; i < Highscore.Score.Length; i++)
			{
				savegamedata.Scores[i].Name = Highscore.Score[i].Name;
				savegamedata.Scores[i].Score = Highscore.Score[i].Score;
			}
		}
		#endregion

		#region Downtime Checks
		/// <summary>
		/// Runs after each frame's screen logic once a pad has pressed Start. With no signed-in
		/// profile on that pad, it returns to press start and opens sign-in; a guest profile gets a
		/// message instead. With a full profile, it keeps LoadData running until data is loaded,
		/// then watches for the device being disconnected.
		/// </summary>
		void Check_Profile()
		{
			if (Uses_Data && !Press_Start && State != state.Load)
			{
				// CHECK GUEST
				if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null
				|| Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsGuest)
				{
					Press_Start = true;
					FadeTo(state.Title);
					if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null
					&& Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsGuest)
					{
						List<string> Buttons = new List<string>();
						Buttons.Add("Ok");
						Error_Call((PlayerIndex)Primary_Pad, "Guest Profile", "This game cannot be played using a GUEST profile.",
						Buttons, MessageBoxIcon.Warning);
					}
					else
						Microsoft.Xna.Framework.GamerServices.Guide.ShowSignIn(1, false);
				}
				// UPDATE DATA
				else if (!DataLoaded)
					LoadData();
				// CHECK STORAGE
				else if (!Storage_Device.IsConnected)
				{
					Press_Start = true;
					FadeTo(state.Title);
				}
			}
		}

		/// <summary>
		/// Detects the switch from trial to full game once, and moves the menu cursor to the top
		/// because the Unlock item it may point at is no longer drawn.
		/// </summary>
		void Check_Trial_Mode()
		{
			// AFTER PURCHASE
			if (!Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
				// SELECT PLAY
				if (!I_Bought_The_Game)
				{
					Menu_Selection = 0;
					I_Bought_The_Game = true;
				}
		}
		#endregion
	}
}
