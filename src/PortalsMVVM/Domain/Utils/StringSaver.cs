/*
 * Stores single strings and booleans as one-line text files named by plain concatenation of
 * Serializer.SAVE_DIR and the given filename, and reads them back. Every method swallows
 * exceptions: a failed save does nothing, and a failed read returns null for strings or false for
 * booleans. The same fallbacks apply when the file does not exist.
 */
using System;
using System.IO;

namespace PortalsMVVM.Domain.Utils
{
    class StringSaver
    {
        public static void SaveStringToFile(string content, string filename)
        {
            try
            {
                // WriteAllLines adds a line break after the value, and the readers trim it off
                // again.
                File.WriteAllLines(Serializer.SAVE_DIR + filename, new string[] { content });
            }
            catch (Exception) { }
        }

        public static string RetrieveStringFromFile(string filename)
        {
            try
            {
                if (File.Exists(Serializer.SAVE_DIR + filename))
                {
                    // Trim also strips whitespace that was part of the saved value, so " x " comes
                    // back as "x".
                    return File.ReadAllText(Serializer.SAVE_DIR + filename).Trim();
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void SaveBoolToFile(bool content, string filename)
        {
            try
            {
                File.WriteAllLines(Serializer.SAVE_DIR + filename, new string[] { content.ToString() });
            }
            catch (Exception) { }
        }

        public static bool RetrieveBoolFromFile(string filename)
        {
            try
            {
                // TryParse accepts "True" and "False" in any letter case, as written by
                // bool.ToString. Any other text, including an empty file, gives false.
                if (File.Exists(Serializer.SAVE_DIR + filename) && bool.TryParse(File.ReadAllText(Serializer.SAVE_DIR + filename).Trim(), out bool output))
                {
                    return output;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
