using System.IO;
using System.Xml.Serialization;

namespace SimplyCode.SFML.Games.CoreExtensions.Configuration
{
    /// <summary>
    /// Settings of type T, read from the XML file named after the type in the working folder
    /// (e.g. PuzzleGlobalSettings.xml), or the default when there is no such file.
    /// </summary>
    public class ApplicationSettings<T>
        where T : class
    {
        private T mDefault;

        private string FileName => typeof(T).Name + ".xml";

        public void SetDefault(T settings)
        {
            mDefault = settings;
        }

        public T Get()
        {
            if (!File.Exists(FileName))
            {
                return mDefault;
            }

            using var stream = File.OpenRead(FileName);
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
    }
}
