using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Learn_to_Eat.Tests
{
	/// <summary>
	/// Runs the real game as Program wires it, and a script beside it in lock-step: the game loop halts in
	/// this component while the script looks at the game and sets the pad's buttons, then runs one frame.
	/// Each run makes its own Game1 and never disposes it: a second Game in one process crashes once the
	/// first was disposed.
	/// </summary>
	public class Run : GameComponent
	{
		public readonly Game1 Game1;
		public readonly VirtualGamePad Pad;
		public readonly StringWriter Output = new StringWriter();
		public readonly string Saves;
		public int Frames;

		// Every game stays reachable: a collected game's window finalizer would destroy it under the next game.
		static List<Game1> Games = new List<Game1>();

		SemaphoreSlim To_Script = new SemaphoreSlim(0), To_Game = new SemaphoreSlim(0);
		bool Finished, Stopped;

		Run(Game1 game, VirtualGamePad pad, string saves)
			: base(game)
		{
			Game1 = game;
			Pad = pad;
			Saves = saves;
		}

		/// <summary>
		/// Starts the game with a fresh save folder and the given lines on standard input, and runs the script.
		/// </summary>
		public static void Play(Action<Run> script, string input = "", Action<string> prepare = null)
		{
			string data = Path.Combine(Path.GetTempPath(), "learn-to-eat-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
			string saves = Path.Combine(data, "SavedGames", "Learn_to_Eat_Save");
			if (prepare != null)
			{
				Directory.CreateDirectory(saves);
				prepare(Path.Combine(saves, "Learn_to_Eat_Save.sav"));
			}

			Game1 game = new Game1();
			Games.Add(game);
			VirtualGamePad pad = new VirtualGamePad(game);
			game.Components.Add(pad);
			game.IsFixedTimeStep = false;
			Run run = new Run(game, pad, saves);
			game.Components.Add(run);

			TextWriter console = Console.Out;
			Console.SetOut(TextWriter.Synchronized(run.Output));
			Console.SetIn(new StringReader(input));
			Task task = Task.Run(() =>
			{
				try
				{
					run.Next();
					script(run);
				}
				finally
				{
					run.Finished = true;
					run.To_Game.Release();
				}
			});
			try
			{
				game.Run();
			}
			finally
			{
				run.Stopped = true;
				run.To_Script.Release();
				Console.SetOut(console);
			}
			task.GetAwaiter().GetResult();
			if (Directory.Exists(data))
				Directory.Delete(data, true);
		}

		public override void Update(GameTime gameTime)
		{
			Frames++;
			if (!Finished)
			{
				To_Script.Release();
				To_Game.Wait();
			}
			if (Finished)
				Game.Exit();
		}

		/// <summary>
		/// Lets one frame run; false once the game has stopped.
		/// </summary>
		public bool Next()
		{
			if (!Stopped)
			{
				To_Game.Release();
				To_Script.Wait();
			}
			return !Stopped;
		}

		public void Until(Func<bool> done, int frames = 1500)
		{
			for (int i = 0; !done(); i++)
			{
				if (i == frames || !Next())
					throw new TimeoutException("Not reached by frame " + Frames);
			}
		}

		public void Wait(int frames)
		{
			for (int i = 0; i < frames; i++)
				Next();
		}

		/// <summary>
		/// Presses the buttons for a few frames and lets them go.
		/// </summary>
		public void Press(Buttons buttons)
		{
			Pad.Held = buttons;
			Wait(4);
			Pad.Held = 0;
			Wait(4);
		}

		/// <summary>
		/// A private field of the game, or of what it holds: "Kid.Hand".
		/// </summary>
		public T Get<T>(string path)
		{
			object value = Game1;
			BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			foreach (string name in path.Split('.'))
			{
				FieldInfo field = value.GetType().GetField(name, flags);
				value = field != null ? field.GetValue(value) : value.GetType().GetProperty(name, flags).GetValue(value);
			}
			return (T)value;
		}

		public string State { get { return Get<object>("State").ToString(); } }

		public bool Fading { get { return Get<int>("Fade") != 0 || Get<int>("Fade_Target") != 0; } }

		/// <summary>
		/// Waits until the game rests on a screen, with no fade, save or box under way.
		/// </summary>
		public void Rest(string state)
		{
			Until(() => State == state && !Fading && Get<int>("SaveGameRequested") == 0 && !Get<bool>("Error.Show"));
		}

		/// <summary>
		/// From the start to the menu, through Start on the pad.
		/// </summary>
		public void To_Menu()
		{
			Rest("Title");
			Press(Buttons.Start);
			Until(() => Get<bool>("DataLoaded") && Get<int>("SaveGameRequested") == 0);
		}

		/// <summary>
		/// From the menu, moves down to the item and opens it, and waits on the screen it opens.
		/// </summary>
		public void Choose(int item, string screen)
		{
			for (int i = 0; i < item; i++)
				Press(Buttons.DPadDown);
			Press(Buttons.A);
			Rest(screen);
		}

		/// <summary>
		/// Holds the D-pad, which also moves the stick, towards where the spoon's tip should go, with the
		/// buttons given, until the game says it is done, or else until the tip is there.
		/// </summary>
		public void Steer(Vector2 target, Func<bool> done = null, Func<Buttons> also = null)
		{
			Until(() =>
			{
				Vector2 tip = Tip;
				Buttons held = 0;
				if (tip.X < target.X - 8) held |= Buttons.DPadRight;
				if (tip.X > target.X + 8) held |= Buttons.DPadLeft;
				if (tip.Y < target.Y - 8) held |= Buttons.DPadDown;
				if (tip.Y > target.Y + 8) held |= Buttons.DPadUp;
				Pad.Held = held | (also == null ? 0 : also());
				return done == null ? held == 0 : done();
			}, 3000);
			Pad.Held = 0;
		}

		/// <summary>
		/// The spoon's tip, where the food sits.
		/// </summary>
		public Vector2 Tip { get { return Get<Vector2>("Kid.Hand") + new Vector2(142, 5); } }

		public static readonly Vector2 Bowl = new Vector2(575, 570), Mouth = new Vector2(575, 350), Left_Eye = new Vector2(512, 252);

		/// <summary>
		/// Takes food at the bowl, then feeds it at the open mouth.
		/// </summary>
		public void Feed()
		{
			Steer(Bowl, () => Get<bool>("Kid.Has_Food"));
			Steer(Mouth, () => !Get<bool>("Kid.Has_Food"), () => Get<bool>("Kid.Mouth_Open") && Vector2.Distance(Tip, Mouth) < 16 ? Buttons.A : 0);
		}
	}
}
