using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace GenericHid
{
    /// <summary>
    /// The program's data folder and the files it keeps there.
    /// </summary>
    internal static class FileToData
    {
        /// <summary>
        /// Makes the program's folder under the user's application data if it is missing, and
        /// makes it the current directory, so relative file names land there.
        /// </summary>
        public static void InitFileDir()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GenericHid");
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
        }

        public static void SaveFile(object data, string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, data);
            }
        }

        public static object LoadFile(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
