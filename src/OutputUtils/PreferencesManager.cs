using System;
using System.IO;
using System.Xml.Serialization;

namespace OutputUtils
{
    /// <summary>
    /// Keeps preferences of type T in an XML file: read when the manager is made (a new T when the file
    /// is missing or can't be read), saved by Write.
    /// </summary>
    public class PreferencesManager<T> : IPreferencesManager<T>
        where T : class, new()
    {
        private readonly string _path;
        private readonly XmlSerializer _serializer = new XmlSerializer(typeof(T));

        public PreferencesManager(string path)
        {
            _path = path;
            Preferences = new T();
            if (File.Exists(path))
            {
                try
                {
                    using (var stream = File.OpenRead(path))
                    {
                        Preferences = (T)_serializer.Deserialize(stream);
                    }
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        public T Preferences { get; private set; }

        public bool Write()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                using (var stream = File.Create(_path))
                {
                    _serializer.Serialize(stream, Preferences);
                }
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        public void ResetPreferences()
        {
            Preferences = new T();
        }
    }
}
