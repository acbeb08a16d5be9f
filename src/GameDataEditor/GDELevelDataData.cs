/*
 * Holds a level's time and star count, which only the definition sets, plus an unlock flag that
 * saved data can change. LoadFromDict takes every field from the definition dictionary and then
 * reads the saved flag over it; a null dictionary goes straight to the saved flag.
 */
using System.Collections.Generic;
namespace GameDataEditor
{
    /// <summary>
    /// One level, keyed "level" plus its number. Only isunlcok changes, saved under
    /// "&lt;_key&gt;_isunlcok".
    /// </summary>
    [System.Serializable]
    public class GDELevelDataData : IGDEData
    {
        public GDELevelDataData ()
        {
            _key = string.Empty;
        }
        public GDELevelDataData ( string key )
        {
            _key = key;
        }
        // Reserved for internal use
        private static string  isunlcokKey = "isunlcok";
        private static string  TimeKey = "Time";
        private static string  starNumberKey = "starNumber";

        // Properties
        [UnityEngine.SerializeField]
        private bool        _isunlcok;
        public bool         isunlcok
        {
            get
            {
                return _isunlcok;
            }
            set
            {
                // Saves under the level key plus "_isunlcok" only when the value really changes.
                if ( _isunlcok != value )
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool( _key + "_" + isunlcokKey, _isunlcok );
                }
            }
        }
        [UnityEngine.SerializeField]
        private float       _Time;
        public float        Time
        {
            get
            {
                return _Time;
            }
        }
        /// <summary>
        /// starNumber has no setter and is never saved, so its value always comes from the
        /// definition dictionary.
        /// </summary>
        [UnityEngine.SerializeField]
        private int         _starNumber;
        /// <summary>
        /// The stars won on this level.
        /// </summary>
        public int          starNumber
        {
            get
            {
                return _starNumber;
            }
        }

        // Methods
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            _key = dataKey;
            // With no dictionary, Time and starNumber keep what they hold and only isunlcok is
            // read.
            if ( dict == null )
            {
                LoadFromSavedData( dataKey );
            }
            else
            {
                dict.TryGetBool( isunlcokKey, out _isunlcok );
                dict.TryGetFloat( TimeKey, out _Time );
                dict.TryGetInt( starNumberKey, out _starNumber );
                // Runs after the dictionary so the saved unlock flag is read over the definition's
                // value.
                LoadFromSavedData( dataKey );
            }
        }
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool( _key + "_" + isunlcokKey, _isunlcok );
        }
    }
}
