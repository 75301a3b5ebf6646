namespace OutputUtils
{
    /// <summary>
    /// Manager for reading/writing an <see cref="IPreferences"/> file
    /// </summary>
    public interface IPreferencesManager<out T>
        where T : class, new()
    {
        /// <summary>
        /// The preferences for a given piece of functionality
        /// </summary>
        T Preferences { get; }

        /// <summary>
        /// Persists the current preferences and reports whether the write succeeded.
        /// </summary>
        bool Write();

        /// <summary>
        /// Restores the preferences to their default values.
        /// </summary>
        void ResetPreferences();
    }
}
