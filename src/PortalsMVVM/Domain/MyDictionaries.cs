/*
 * Holds shared static lookup tables that turn display labels into icon pixel sizes, font indexes,
 * font point sizes and WPF easing functions. The tables are public mutable fields, set up once
 * when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;

namespace PortalsMVVM.Domain
{
    internal class MyDictionaries
    {
        /// <summary>
        /// Labels rise in steps of 10, from 20 for "Extra Small" to 80 for "Extra Large".
        /// </summary>
        public static Dictionary<string, int> IconSizes = new Dictionary<string, int>
        {
            { "Extra Small", 20 }, {"Very Small", 30 }, {"Small", 40 }, {"Medium", 50 }, {"Large", 60 }, {"Very Large", 70 }, {"Extra Large", 80 }
        };

        /// <summary>
        /// Lookups use the default case-sensitive string comparer, so a label must match exactly:
        /// "arial" is not found.
        /// </summary>
        public static Dictionary<string, int> Fonts = new Dictionary<string, int>
        {
            { "Arial", 0 }, { "Arial Black", 1 }, {"Comic Sans MS", 2 }, { "Courier New", 3 }, {"Franklin Gothic", 4 }, { "Georgia", 5 }, { "Impact", 6 }, {"Lucida Console", 7 }, {"Lucida Sans", 9 }, {"Lucida Sans Unicode", 10 }, {"Microsoft Sans Serif", 11 }, {"MS Gothic", 12 }, {"Symbol", 13 }, {"Tahoma", 14 }, {"Times New Roman", 15 }, {"Trebuchet MS", 16 }, {"Verdana", 17 }, {"Webdings", 18 }, {"Wingdings", 19 }
        };

        public static List<double> FontSizes = new List<double> { 8, 9, 10, 11, 12, 14, 16, 18, 21, 24, 30, 36 };

        /// <summary>
        /// Each label maps to one easing instance, created once and shared by every caller that
        /// looks it up.
        /// </summary>
        public static Dictionary<string, IEasingFunction> AnimationEases = new Dictionary<string, IEasingFunction>
        {
            {"Bounce", new BounceEase() }, {"Circle", new CircleEase()}, {"Cubic", new CubicEase()}, {"Exponential", new ExponentialEase()}, {"Power", new PowerEase()}, {"Quadratic", new QuadraticEase()}, {"Quartic", new QuarticEase()}, {"Quintic", new QuinticEase()}, {"Sine", new SineEase()}
        };
    }
}
