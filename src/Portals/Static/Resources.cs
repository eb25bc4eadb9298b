/*
 * Static lookup tables that pair the labels shown in settings choices with the values the app
 * uses: update feeds per release channel, icon pixel sizes, header docking sides, font point
 * sizes, animation eases, reminder delays, image stretch modes and tile modes. Each table is
 * created once when the class is first used and shared by every reader.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using static System.Windows.Media.Stretch;
using static System.Windows.Media.TileMode;
using System.Windows.Media;
using System;
using static System.String;

namespace Portals.Static
{
    static class Resources
    {
        /// <summary>
        /// Maps a release channel key to the XML feed that is checked for the current version.
        /// </summary>
        public static readonly Dictionary<string, string> ReleaseChannels = new Dictionary<string, string>()
        {
            {"prod", "https://updates.portals.example/main/current-version.xml"},
            {"beta", "https://updates.portals.example/main/beta/current-version-beta.xml" }
        };

        /// <summary>
        /// Icon edge length in device-independent pixels for each size label, from 16 up to 256.
        /// </summary>
        public static readonly Dictionary<string, int> IconSizes = new Dictionary<string, int>()
        {
            {"Very Small", 16},
            {"Small", 32},
            {"Medium", 48},
            {"Large", 96},
            {"Extra Large", 256}
        };

        public static readonly Dictionary<string, Dock> HeaderPositions = new Dictionary<string, Dock>()
        {
            {"Top", Dock.Top},
            {"Left", Dock.Left},
            {"Bottom", Dock.Bottom},
            {"Right", Dock.Right},
        };

        /// <summary>
        /// Point sizes offered for fonts, in ascending order.
        /// </summary>
        public static readonly List<double> FontSizes = new List<double>()
        {
            8.0,
            9.0,
            10.0,
            11.0,
            12.0,
            14.0,
            16.0,
            18.0,
            21.0,
            24.0,
            30.0,
            36.0
        };

        /// <summary>
        /// Each label holds one shared ease instance with default parameters, so every lookup
        /// returns the same object.
        /// </summary>
        public static readonly Dictionary<string, IEasingFunction> AnimationEases = new Dictionary<string, IEasingFunction>()
        {
            {"Bounce", new BounceEase() },
            {"Circle", new CircleEase() },
            {"Cubic", new CubicEase() },
            {"Exponential", new ExponentialEase() },
            {"Power", new PowerEase() },
            {"Quadratic", new QuadraticEase() },
            {"Quartic", new QuarticEase() },
            {"Quintic", new QuinticEase() },
            {"Sine", new SineEase() },
        };

        /// <summary>
        /// Delays are stored as ticks of 100 nanoseconds so they can be added directly to
        /// DateTime.Now.Ticks. For example, "30mins" is 30 × 60 × 10,000,000 = 18,000,000,000
        /// ticks. The update window uses the first entry as its default selection.
        /// </summary>
        public static readonly Dictionary<string, long> RemindMeLaterTimes = new Dictionary<string, long>()
        {
            {"30mins", new TimeSpan(0, 0, 30, 0).Ticks},
            {"1hr", new TimeSpan(0, 1, 0, 0).Ticks},
            {"6hrs", new TimeSpan(0, 6, 0, 0).Ticks},
            {"12hrs", new TimeSpan(0, 12, 0, 0).Ticks},
            {"1day", new TimeSpan(1, 0, 0, 0).Ticks},
            {"10days", new TimeSpan(10, 0, 0, 0).Ticks},
        };

        /// <summary>
        /// Stretch.None is written in full because the static imports of both Stretch and TileMode
        /// bring in a member named None, which would otherwise be ambiguous.
        /// </summary>
        public static readonly Dictionary<string, Stretch> ImageStretch = new Dictionary<string, Stretch>()
        {
            {"None", Stretch.None},
            {"Fill", Fill},
            {"Uniform", Uniform},
            {"UniformToFill", UniformToFill},
        };

        /// <summary>
        /// TileMode.None is written in full for the same reason, since Stretch also has a None
        /// member.
        /// </summary>
        public static readonly Dictionary<string, TileMode> TileModes = new Dictionary<string, TileMode>()
        {
            {"None", TileMode.None },
            {"Tile", Tile },
            {"FlipX", FlipX },
            {"FlipY", FlipY },
            {"FlipXY", FlipXY },
        };

    }
}
