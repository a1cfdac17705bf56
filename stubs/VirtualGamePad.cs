// Stand-in for the Xbox 360 pad, which these machines lack. It attaches one virtual game controller inside
// the process through the SDL library that MonoGame loaded (libSDL2-2.0.so.0), so MonoGame reads it as the
// pad on PlayerIndex.One, and on each update sets it from the keyboard: the arrow keys are the D-pad and the
// left stick together, the A, B, X and Y keys the buttons of those names, Enter is Start and Escape is Back.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Learn_to_Eat
{
	public class VirtualGamePad : GameComponent
	{
		const string Sdl = "libSDL2-2.0.so.0";

		[DllImport(Sdl)]
		static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
		[DllImport(Sdl)]
		static extern int SDL_JoystickDetachVirtual(int device_index);
		[DllImport(Sdl)]
		static extern IntPtr SDL_JoystickOpen(int device_index);
		[DllImport(Sdl)]
		static extern void SDL_JoystickClose(IntPtr joystick);
		[DllImport(Sdl)]
		static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
		[DllImport(Sdl)]
		static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

		// SDL's game controller buttons in SDL's order, and the keys that press them.
		static readonly Buttons[] Button_Order = new Buttons[] { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start,
			Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };
		static readonly Keys[] Key_Order = new Keys[] { Keys.A, Keys.B, Keys.X, Keys.Y, Keys.Escape, Keys.None, Keys.Enter,
			Keys.None, Keys.None, Keys.None, Keys.None, Keys.Up, Keys.Down, Keys.Left, Keys.Right };

		// One controller for the whole process, so a second game finds the same one on PlayerIndex.One.
		static IntPtr Joystick;
		static int Device_Index;

		/// <summary>
		/// Buttons held down besides the keyboard's; the tests press buttons here. The D-pad also moves the
		/// left stick, as the arrow keys do.
		/// </summary>
		public Buttons Held;

		/// <summary>
		/// Whether the controller is plugged in.
		/// </summary>
		public bool Connected = true;

		public VirtualGamePad(Game game)
			: base(game)
		{
			Update(null);
		}

		public override void Update(GameTime gameTime)
		{
			if (!Connected)
			{
				if (Joystick != IntPtr.Zero)
				{
					SDL_JoystickClose(Joystick);
					SDL_JoystickDetachVirtual(Device_Index);
					Joystick = IntPtr.Zero;
				}
				return;
			}

			if (Joystick == IntPtr.Zero)
			{
				Device_Index = SDL_JoystickAttachVirtual(1, 6, Button_Order.Length, 0);
				Joystick = SDL_JoystickOpen(Device_Index);
			}

			KeyboardState keys = Keyboard.GetState();
			Buttons pressed = Held;
			for (int i = 0; i < Button_Order.Length; i++)
			{
				if (keys.IsKeyDown(Key_Order[i]))
					pressed |= Button_Order[i];
				SDL_JoystickSetVirtualButton(Joystick, i, (byte)((pressed & Button_Order[i]) != 0 ? 1 : 0));
			}

			SDL_JoystickSetVirtualAxis(Joystick, 0, Axis(pressed, Buttons.DPadLeft, Buttons.DPadRight));
			SDL_JoystickSetVirtualAxis(Joystick, 1, Axis(pressed, Buttons.DPadUp, Buttons.DPadDown));
		}

		static short Axis(Buttons pressed, Buttons negative, Buttons positive)
		{
			if ((pressed & negative) != 0)
				return short.MinValue;
			if ((pressed & positive) != 0)
				return short.MaxValue;
			return 0;
		}
	}
}
