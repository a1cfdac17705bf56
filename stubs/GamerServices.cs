// Stand-in for Xbox LIVE gamer services (Microsoft.Xna.Framework.GamerServices), which can't be had here.
// The Guide's boxes, keyboard and sign-in print on standard output and read their answer from standard
// input, in the background so the game loop goes on: a message box takes a button's number (anything else
// cancels), the keyboard takes a line of text. A local profile named after the machine's user is signed in
// on the first pad; it is not signed in to LIVE and may buy nothing. The game stays in trial: IsTrialMode
// answers SimulateTrialMode, which is true unless a test sets it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.GamerServices
{
	public enum MessageBoxIcon
	{
		Alert,
		Warning
	}

	public enum NotificationPosition
	{
		BottomCenter
	}

	public class GamerServicesComponent : GameComponent
	{
		public GamerServicesComponent(Game game)
			: base(game)
		{
		}
	}

	public class GamerPrivileges
	{
		public bool AllowPurchaseContent { get { return false; } }
	}

	public class Gamer
	{
		public string Gamertag;

		public static SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
	}

	public class SignedInGamer : Gamer
	{
		public bool IsGuest;

		public bool IsSignedInToLive { get { return false; } }

		public GamerPrivileges Privileges = new GamerPrivileges();
	}

	public class SignedInGamerCollection
	{
		SignedInGamer[] gamers = new SignedInGamer[] { new SignedInGamer { Gamertag = Environment.UserName }, null, null, null };

		public SignedInGamer this[PlayerIndex index]
		{
			get { return gamers[(int)index]; }
			set { gamers[(int)index] = value; }
		}
	}

	public static class Guide
	{
		static Task Pending;

		public static bool SimulateTrialMode = true;

		public static bool IsTrialMode { get { return SimulateTrialMode; } }

		public static bool IsVisible { get { return Pending != null && !Pending.IsCompleted; } }

		public static NotificationPosition NotificationPosition { get; set; }

		static Task<T> Ask<T>(string prompt, Func<string, T> answer)
		{
			Console.WriteLine(prompt);
			Task<T> task = Task.Run(() => answer(Console.In.ReadLine()));
			Pending = task;
			return task;
		}

		public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
		{
			List<string> names = new List<string>(buttons);
			string prompt = "[" + title + "] " + text;
			for (int i = 0; i < names.Count; i++)
				prompt += Environment.NewLine + "  " + (i + 1) + ": " + names[i];

			return Ask<int?>(prompt + Environment.NewLine + "Button number (empty line cancels)?", line =>
			{
				int number;
				if (int.TryParse(line, out number) && number >= 1 && number <= names.Count)
					return number - 1;
				return null;
			});
		}

		public static int? EndShowMessageBox(IAsyncResult result)
		{
			return ((Task<int?>)result).Result;
		}

		public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
		{
			return Ask<string>("[" + title + "] " + description + " (empty line keeps \"" + defaultText + "\")?", line => line == "" ? defaultText : line);
		}

		public static string EndShowKeyboardInput(IAsyncResult result)
		{
			return ((Task<string>)result).Result;
		}

		public static void ShowSignIn(int paneCount, bool onlineOnly)
		{
			Ask<string>("[Sign In] Profile name (empty line signs nobody in)?", line =>
			{
				for (PlayerIndex i = PlayerIndex.One; !string.IsNullOrEmpty(line) && i <= PlayerIndex.Four; i++)
				{
					if (Gamer.SignedInGamers[i] == null)
					{
						Gamer.SignedInGamers[i] = new SignedInGamer { Gamertag = line };
						break;
					}
				}
				return line;
			});
		}

		public static void ShowMarketplace(PlayerIndex player)
		{
			Console.WriteLine("[Marketplace] Nothing can be bought here; the game stays in trial.");
		}
	}
}
