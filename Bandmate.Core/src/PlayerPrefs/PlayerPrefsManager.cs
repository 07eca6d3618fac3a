/*
 * Wraps Unity PlayerPrefs with per-type in-memory caches for float, string and int values. A get
 * reads the stored value on first access and caches it. From then on it answers from the cache. A
 * set writes through to PlayerPrefs, updates the cache and raises IsDirty. Bools are stored as
 * ints. Save flushes PlayerPrefs to disk and clears IsDirty, so callers can check IsDirty to
 * decide whether a save is needed.
 */
using System.Collections.Generic;
using System.Text;

namespace Bandmate.Core.PlayerPrefs
{
    static class PlayerPrefsManager
    {
        /// <summary>
        /// Each type has its own dictionary, so the same key read as a float and as a string is
        /// cached twice, independently.
        /// </summary>
        static Dictionary<string, float> cachedFloatProps = new Dictionary<string, float>();
        static Dictionary<string, string> cachedStringProps = new Dictionary<string, string>();
        static Dictionary<string, int> cachedIntProps = new Dictionary<string, int>();

        public static float GetFloat(string prefName)
        {
            return PlayerPrefsManager.GetFloat(prefName, 0.0f);
        }

        /// <summary>
        /// Only the first call's default matters. Once a key is cached, later calls return the
        /// cached value even if they pass a different default. The write-back on first read does
        /// not raise IsDirty.
        /// </summary>
        public static float GetFloat(string prefName, float defaultValue)
        {
            if (!cachedFloatProps.ContainsKey(prefName))
            {
                cachedFloatProps.Add(
                    prefName,
                    UnityEngine.PlayerPrefs.GetFloat(prefName, defaultValue)
                );

                // Set value that was consumed to avoid default values conflicting with the rest of unit implementation
                UnityEngine.PlayerPrefs.SetFloat(prefName, UnityEngine.PlayerPrefs.GetFloat(prefName, defaultValue));
            }

            return cachedFloatProps[prefName];
        }

        /// <summary>
        /// Writes to PlayerPrefs before updating the cache, so the next GetFloat returns newValue
        /// without reading PlayerPrefs again.
        /// </summary>
        public static void SetFloat(string prefName, float newValue)
        {
            UnityEngine.PlayerPrefs.SetFloat(prefName, newValue);

            PlayerPrefsManager.IsDirty = true;

            if (!cachedFloatProps.ContainsKey(prefName))
            {
                cachedFloatProps.Add(prefName, newValue);
            }
            else
            {
                cachedFloatProps[prefName] = newValue;
            }
        }
    
        public static string GetString(string prefName)
        {
            return PlayerPrefsManager.GetString(prefName, string.Empty);
        }

        /// <summary>
        /// Same first-read caching and write-back as GetFloat. The parameterless overload uses an
        /// empty string as the default.
        /// </summary>
        public static string GetString(string prefName, string defaultValue)
        {
            if (!cachedStringProps.ContainsKey(prefName))
            {
                cachedStringProps.Add(
                    prefName,
                    UnityEngine.PlayerPrefs.GetString(prefName, defaultValue)
                );

                // Set value that was consumed to avoid default values conflicting with the rest of unit implementation
                UnityEngine.PlayerPrefs.SetString(prefName, UnityEngine.PlayerPrefs.GetString(prefName, defaultValue));
            }

            return cachedStringProps[prefName];
        }

        /// <summary>
        /// Raises IsDirty on every call, even when newValue equals the stored value.
        /// </summary>
        public static void SetString(string prefName, string newValue)
        {
            UnityEngine.PlayerPrefs.SetString(prefName, newValue);

            PlayerPrefsManager.IsDirty = true;

            if (!cachedStringProps.ContainsKey(prefName))
            {
                cachedStringProps.Add(prefName, newValue);
            }
            else
            {
                cachedStringProps[prefName] = newValue;
            }
        }

        public static int GetInt(string prefName)
        {
            return PlayerPrefsManager.GetInt(prefName, 0);
        }

        /// <summary>
        /// Same first-read caching as GetFloat. GetBool and SetBool also pass through here, so bool
        /// keys live in the int cache.
        /// </summary>
        public static int GetInt(string prefName, int defaultValue)
        {
            if (!cachedIntProps.ContainsKey(prefName))
            {
                cachedIntProps.Add(
                    prefName,
                    UnityEngine.PlayerPrefs.GetInt(prefName, defaultValue)
                );

                // Set value that was consumed to avoid default values conflicting with the rest of unit implementation
                UnityEngine.PlayerPrefs.SetInt(prefName, UnityEngine.PlayerPrefs.GetInt(prefName, defaultValue));
            }

            return cachedIntProps[prefName];
        }

        public static void SetInt(string prefName, int newValue)
        {
            UnityEngine.PlayerPrefs.SetInt(prefName, newValue);

            PlayerPrefsManager.IsDirty = true;

            if (!cachedIntProps.ContainsKey(prefName))
            {
                cachedIntProps.Add(prefName, newValue);
            }
            else
            {
                cachedIntProps[prefName] = newValue;
            }
        }

        public static bool GetBool(string prefName)
        {
            return PlayerPrefsManager.GetBool(prefName, false);
        }

        /// <summary>
        /// Any nonzero stored int reads as true. For example, a stored 5 gives true, and only 0
        /// gives false.
        /// </summary>
        public static bool GetBool(string prefName, bool defaultValue)
        {
            return PlayerPrefsManager.GetInt(prefName, defaultValue ? 1 : 0) != 0;
        }

        public static void SetBool(string prefName, bool newValue)
        {
            // Goes through SetInt, so it also raises IsDirty and updates the int cache.
            PlayerPrefsManager.SetInt(prefName, newValue ? 1 : 0);
        }

        /// <summary>
        /// Set only by the Set methods and cleared by Save. Cache fills on first read do not change
        /// it.
        /// </summary>
        public static bool IsDirty
        {
            get;
            private set;
        }

        /// <summary>
        /// Clears the flag only after PlayerPrefs.Save returns.
        /// </summary>
        public static void Save()
        {
            UnityEngine.PlayerPrefs.Save();
            PlayerPrefsManager.IsDirty = false;
        }
    }
}
