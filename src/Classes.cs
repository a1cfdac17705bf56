using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Learn_to_Eat
{
    #region Class: State

    /// <summary>
    /// The screens the game moves between; it starts on Load.
    /// </summary>
    enum state
    {
        Load,
        Splash,
        Title,
        MIROVIA,
        Awards,
        Highscores,
        Play
    }

    #endregion Class: State

    #region Class: MyMath

    /// <summary>
    /// Chance and direction, from one shared Random.
    /// </summary>
    static class MyMath
    {
        static Random Random = new Random();

        /// <summary>
        /// A random opaque colour.
        /// </summary>
        public static Color Color_All()
        {
            return new Color(Random.Next(256), Random.Next(256), Random.Next(256));
        }

        /// <summary>
        /// A whole number from min to max, both included.
        /// </summary>
        public static int GetRandomInteger(int min, int max)
        {
            return Random.Next(min, max + 1);
        }

        /// <summary>
        /// A random value between a and b.
        /// </summary>
        public static float Lerp(float a, float b)
        {
            return MathHelper.Lerp(a, b, (float)Random.NextDouble());
        }

        /// <summary>
        /// The unit vector of an angle in radians.
        /// </summary>
        public static Vector2 GetVector(float radians)
        {
            return new Vector2((float)Math.Cos(radians), (float)Math.Sin(radians));
        }

        /// <summary>
        /// The unit vector from one point towards another; zero when they are the same point.
        /// </summary>
        public static Vector2 PointTo(Vector2 from, Vector2 to)
        {
            Vector2 direction = to - from;
            if (direction != Vector2.Zero)
                direction.Normalize();
            return direction;
        }
    }

    #endregion Class: MyMath

    #region Class: Error

    /// <summary>
    /// The popup box that displays if the trial is over or an other error.
    /// </summary>
    class error
    {
        public PlayerIndex Player;

        public bool
            Requested,
            Show,
            No_Load;

        /// <summary>
        /// Result holds the pending asynchronous message box, so Requested can stop a second box
        /// opening while this one is still showing.
        /// </summary>
        public IAsyncResult
            Result;

        public string
            Title,
            Text;

        public List<string>
            Buttons;

        public MessageBoxIcon
            Alert;
    }

    #endregion Class: Error

    #region Class: ChildCharacter

    /// <summary>
    /// The main character of this game.
    /// </summary>
    class ChildCharacter
    {
        public bool
            Mouth_Open,
            Has_Food,
            Is_Eating,
            Is_Pulling,
            Look_At_Food;

        public BoundingBox
            Boundry_Bowl,
            Boundry_Food,
            Boundry_Mouth;

        public BoundingSphere
            Boundry_Eye_Left,
            Boundry_Eye_Right;

        public int
            Chew_Counter,
            Pull_Timer,
            Look_Switch,
            XPosition,
            Blink_Left,
            Blink_Right;

        public float
            Time,
            Mouth_Rotation,
            Colour_Change,
            Look_Counter,
            Look_Amount,
            Pull_Force,
            Pull_Angle,
            Pull_Force_Min,
            Pull_Timer_Max;

        public Vector2
            Pupil_Left,
            Pupil_Right,
            Hand;

        public List<Vector2> 
            Splat;

        public Color
            Colour;

        public ChildCharacter()
        {
            // The pupils are offsets mirrored around the centre, -63 and 63 on X with the same Y;
            // keep them symmetric so both eyes line up.
            Pupil_Left = new Vector2(-63, -406);
            Pupil_Right = new Vector2(63, -406);

            Pull_Force_Min = 1;
            Pull_Timer = 120;
            // Written as 2 * 60, so at 60 updates per second this is two seconds; it matches the
            // 120 that Pull_Timer starts at.
            Pull_Timer_Max = 2 * 60;

            Hand = new Vector2(400, 360);
            Splat = new List<Vector2>();

            Look_Switch = 60;
            XPosition = 575;
            Time = 0;

            // MyMath.Color_All supplies the starting colour, so the child is tinted before any
            // Colour_Change is applied.
            Colour = MyMath.Color_All();
        }
    }

    #endregion Class: ChildCharacter

    #region Class: CameraZoom

    /// <summary>
    /// Variables for the current scene.
    /// </summary>
    class CameraZoom
    {
        public bool Is_Zoomed;

        /// <summary>
        /// Duration_Max, Speed_Dpad and Speed_LS start set; the other fields start at zero until
        /// the scene assigns them.
        /// </summary>
        public int
            Duration_Max = 50,
            Image,
            Move_Amount,
            Move_Duration,
            Move_Speed,
            Speed_Dpad = 5,
            Speed_LS = 10;

        public float
            Scale,
            Width,
            Zoom_Timer,
            Zoom_Timer_Max = 20 ;
    }

    #endregion Class: CameraZoom

    #region Class: Highscore

    /// <summary>
    /// First, this class holds the info about the Highscore Screen.
    /// Secoend, it becomes an array to store the highscores.
    /// </summary>
    class highscore
    {
        public bool
            Active,
            New,
            Entered;

        /// <summary>
        /// Display, Scale and Score each hold ten entries, one per table row, and must stay the
        /// same length.
        /// </summary>
        public string[]
            Display = new string[10];

        public float[]
            Scale = new float[10];

        /// <summary>
        /// Only the array of ten slots is created here; every element starts as null until a score
        /// object is stored, so readers must check for null.
        /// </summary>
        public score[]
            Score = new score[10];

        public IAsyncResult
            Keyboard_Result;

        public highscore(bool active)
        {
            Active = active;
        }
    }

    /// <summary>
    /// Just there to support Highscore.
    /// </summary>
    public class score
    {
        public string Name;
        public int Score;
    }

    #endregion Class: Highscore
}
