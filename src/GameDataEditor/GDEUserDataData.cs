/*
 * Holds one record of values as private serialized fields: flags, integers, floats and one string.
 * Each field sits behind a property that writes every change through to GDEDataManager. Each
 * stored entry is named by the record key, an underscore and a per-field key string, so a record
 * keyed "player" stores money under "player_money". LoadFromDict fills the fields from a
 * dictionary and then lets LoadFromSavedData override them with values stored under those
 * composite names. LoadFromSavedData alone uses the current field values as fallbacks. Each Reset_
 * method and ResetAll restore defaults through GDEDataManager and then read the fields back, and
 * all of them need the key set first.
 */
using System.Collections.Generic;
namespace GameDataEditor
{
    /// <summary>
    /// Serializable, together with the SerializeField attributes on the private backing fields,
    /// lets Unity serialize those fields; the class supplies IGDEData's two abstract load methods.
    /// </summary>
    [System.Serializable]
    public class GDEUserDataData : IGDEData
    {
        /// <summary>
        /// Leaves the key empty, so setters and resets build their names from an empty key until a
        /// load call replaces it.
        /// </summary>
        public GDEUserDataData ()
        {
            _key = string.Empty;
        }
        /// <summary>
        /// Stores the key only; no data is read, so every field keeps its type default (false, 0,
        /// 0f or null) until LoadFromDict or LoadFromSavedData runs.
        /// </summary>
        public GDEUserDataData ( string key )
        {
            _key = key;
        }
        // Reserved for internal use
        private static string  isDayTimeKey = "isDayTime";
        /// <summary>
        /// Each field key string has two uses: as the entry name looked up in the dictionary given
        /// to LoadFromDict, and as the suffix after the record key and an underscore in names
        /// passed to GDEDataManager. Changing one string changes both, so values stored under the
        /// earlier name would no longer be read.
        /// </summary>
        private static string  requirdHeadLightInNightTimeKey = "requirdHeadLightInNightTime";
        private static string  moneyKey = "money";
        private static string  nowlevelKey = "nowlevel";
        private static string  unlockStarsNumberKey = "unlockStarsNumber";
        private static string  freeModeCheckPointRewardKey = "freeModeCheckPointReward";
        private static string  normalCheckPointRewardKey = "normalCheckPointReward";
        private static string  getpeoplenumberKey = "getpeoplenumber";
        private static string  nightTimeBrakeAlphaKey = "nightTimeBrakeAlpha";
        private static string  dayTimeHightBeamIntensityKey = "dayTimeHightBeamIntensity";
        private static string  dayTimeLowBeamIntensityKey = "dayTimeLowBeamIntensity";
        private static string  nightTimeHightBeamIntensityKey = "nightTimeHightBeamIntensity";
        private static string  nightTimeLowBeamIntensityKey = "nightTimeLowBeamIntensity";
        private static string  gameOilKey = "gameOil";
        private static string  MaxOilKey = "MaxOil";
        private static string  fullDurationTimeKey = "fullDurationTime";
        private static string  oilAddTimeKey = "oilAddTime";
        private static string  nowcarKey = "nowcar";

        // Properties
        [UnityEngine.SerializeField]
        private bool        _isDayTime;
        /// <summary>
        /// Every property in the class has this shape: the getter returns the backing field, and
        /// the setter updates and persists it only when the new value differs.
        /// </summary>
        public bool         isDayTime
        {
            get
            {
                return _isDayTime;
            }
            set
            {
                // Equal values skip the SetBool call; assignments made straight to backing fields,
                // as in the load and reset methods, never persist anything.
                if ( _isDayTime != value )
                {
                    _isDayTime = value;
                    // The stored name is the record key, an underscore and the field key, so with
                    // key "player" this writes "player_isDayTime".
                    GDEDataManager.SetBool( _key + "_" + isDayTimeKey, _isDayTime );
                }
            }
        }
        /// <summary>
        /// SerializeField lets Unity serialize this private field; the same attribute precedes
        /// every backing field in the class.
        /// </summary>
        [UnityEngine.SerializeField]
        private bool        _requirdHeadLightInNightTime;
        public bool         requirdHeadLightInNightTime
        {
            get
            {
                return _requirdHeadLightInNightTime;
            }
            set
            {
                if ( _requirdHeadLightInNightTime != value )
                {
                    _requirdHeadLightInNightTime = value;
                    GDEDataManager.SetBool( _key + "_" + requirdHeadLightInNightTimeKey, _requirdHeadLightInNightTime );
                }
            }
        }
        [UnityEngine.SerializeField]
        private int         _money;
        /// <summary>
        /// Integer properties persist through SetInt under the same composite name: setting money
        /// from 100 to 150 writes 150 to "player_money", and setting it to 150 again writes
        /// nothing.
        /// </summary>
        public int          money
        {
            get
            {
                return _money;
            }
            set
            {
                if ( _money != value )
                {
                    _money = value;
                    GDEDataManager.SetInt( _key + "_" + moneyKey, _money );
                }
            }
        }
        [UnityEngine.SerializeField]
        private int         _nowlevel;
        public int          nowlevel
        {
            get
            {
                return _nowlevel;
            }
            set
            {
                if ( _nowlevel != value )
                {
                    _nowlevel = value;
                    GDEDataManager.SetInt( _key + "_" + nowlevelKey, _nowlevel );
                }
            }
        }
        [UnityEngine.SerializeField]
        private int         _unlockStarsNumber;
        public int          unlockStarsNumber
        {
            get
            {
                return _unlockStarsNumber;
            }
            set
            {
                if ( _unlockStarsNumber != value )
                {
                    _unlockStarsNumber = value;
                    GDEDataManager.SetInt( _key + "_" + unlockStarsNumberKey, _unlockStarsNumber );
                }
            }
        }
        [UnityEngine.SerializeField]
        private int         _freeModeCheckPointReward;
        public int          freeModeCheckPointReward
        {
            get
            {
                return _freeModeCheckPointReward;
            }
            set
            {
                if ( _freeModeCheckPointReward != value )
                {
                    _freeModeCheckPointReward = value;
                    GDEDataManager.SetInt( _key + "_" + freeModeCheckPointRewardKey, _freeModeCheckPointReward );
                }
            }
        }
        [UnityEngine.SerializeField]
        private int         _normalCheckPointReward;
        public int          normalCheckPointReward
        {
            get
            {
                return _normalCheckPointReward;
            }
            set
            {
                if ( _normalCheckPointReward != value )
                {
                    _normalCheckPointReward = value;
                    GDEDataManager.SetInt( _key + "_" + normalCheckPointRewardKey, _normalCheckPointReward );
                }
            }
        }
        [UnityEngine.SerializeField]
        private int         _getpeoplenumber;
        public int          getpeoplenumber
        {
            get
            {
                return _getpeoplenumber;
            }
            set
            {
                if ( _getpeoplenumber != value )
                {
                    _getpeoplenumber = value;
                    GDEDataManager.SetInt( _key + "_" + getpeoplenumberKey, _getpeoplenumber );
                }
            }
        }
        [UnityEngine.SerializeField]
        private float       _nightTimeBrakeAlpha;
        public float        nightTimeBrakeAlpha
        {
            get
            {
                return _nightTimeBrakeAlpha;
            }
            set
            {
                // Float comparison is exact, so even the smallest change triggers SetFloat; NaN
                // never equals itself, so assigning NaN writes on every assignment.
                if ( _nightTimeBrakeAlpha != value )
                {
                    _nightTimeBrakeAlpha = value;
                    GDEDataManager.SetFloat( _key + "_" + nightTimeBrakeAlphaKey, _nightTimeBrakeAlpha );
                }
            }
        }
        [UnityEngine.SerializeField]
        private float       _dayTimeHightBeamIntensity;
        public float        dayTimeHightBeamIntensity
        {
            get
            {
                return _dayTimeHightBeamIntensity;
            }
            set
            {
                if ( _dayTimeHightBeamIntensity != value )
                {
                    _dayTimeHightBeamIntensity = value;
                    GDEDataManager.SetFloat( _key + "_" + dayTimeHightBeamIntensityKey, _dayTimeHightBeamIntensity );
                }
            }
        }
        [UnityEngine.SerializeField]
        private float       _dayTimeLowBeamIntensity;
        public float        dayTimeLowBeamIntensity
        {
            get
            {
                return _dayTimeLowBeamIntensity;
            }
            set
            {
                if ( _dayTimeLowBeamIntensity != value )
                {
                    _dayTimeLowBeamIntensity = value;
                    GDEDataManager.SetFloat( _key + "_" + dayTimeLowBeamIntensityKey, _dayTimeLowBeamIntensity );
                }
            }
        }
        [UnityEngine.SerializeField]
        private float       _nightTimeHightBeamIntensity;
        public float        nightTimeHightBeamIntensity
        {
            get
            {
                return _nightTimeHightBeamIntensity;
            }
            set
            {
                if ( _nightTimeHightBeamIntensity != value )
                {
                    _nightTimeHightBeamIntensity = value;
                    GDEDataManager.SetFloat( _key + "_" + nightTimeHightBeamIntensityKey, _nightTimeHightBeamIntensity );
                }
            }
        }
        [UnityEngine.SerializeField]
        private float       _nightTimeLowBeamIntensity;
        public float        nightTimeLowBeamIntensity
        {
            get
            {
                return _nightTimeLowBeamIntensity;
            }
            set
            {
                if ( _nightTimeLowBeamIntensity != value )
                {
                    _nightTimeLowBeamIntensity = value;
                    GDEDataManager.SetFloat( _key + "_" + nightTimeLowBeamIntensityKey, _nightTimeLowBeamIntensity );
                }
            }
        }
        [UnityEngine.SerializeField]
        private float       _gameOil;
        public float        gameOil
        {
            get
            {
                return _gameOil;
            }
            set
            {
                if ( _gameOil != value )
                {
                    _gameOil = value;
                    GDEDataManager.SetFloat( _key + "_" + gameOilKey, _gameOil );
                }
            }
        }
        [UnityEngine.SerializeField]
        private float       _MaxOil;
        /// <summary>
        /// Any float is accepted here; this class enforces no relation between MaxOil and gameOil.
        /// </summary>
        public float        MaxOil
        {
            get
            {
                return _MaxOil;
            }
            set
            {
                if ( _MaxOil != value )
                {
                    _MaxOil = value;
                    GDEDataManager.SetFloat( _key + "_" + MaxOilKey, _MaxOil );
                }
            }
        }
        /// <summary>
        /// fullDurationTime and oilAddTime are stored as plain floats; nothing in this class links
        /// them to the oil values.
        /// </summary>
        [UnityEngine.SerializeField]
        private float       _fullDurationTime;
        public float        fullDurationTime
        {
            get
            {
                return _fullDurationTime;
            }
            set
            {
                if ( _fullDurationTime != value )
                {
                    _fullDurationTime = value;
                    GDEDataManager.SetFloat( _key + "_" + fullDurationTimeKey, _fullDurationTime );
                }
            }
        }
        [UnityEngine.SerializeField]
        private float       _oilAddTime;
        public float        oilAddTime
        {
            get
            {
                return _oilAddTime;
            }
            set
            {
                if ( _oilAddTime != value )
                {
                    _oilAddTime = value;
                    GDEDataManager.SetFloat( _key + "_" + oilAddTimeKey, _oilAddTime );
                }
            }
        }
        [UnityEngine.SerializeField]
        private string      _nowcar;
        public string       nowcar
        {
            get
            {
                return _nowcar;
            }
            set
            {
                // For strings != compares contents, so assigning an equal string built elsewhere
                // does not persist; null and an empty string count as different, so switching
                // between them does write.
                if ( _nowcar != value )
                {
                    _nowcar = value;
                    GDEDataManager.SetString( _key + "_" + nowcarKey, _nowcar );
                }
            }
        }

        // Methods
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            // The key is set first so both branches, and any later setter or reset, build names
            // from the new record key.
            _key = dataKey;
            // With no dictionary the fields come only from saved data, each using its current
            // value as the fallback argument.
            if ( dict == null )
            {
                LoadFromSavedData( dataKey );
            }
            else
            {
                // The out arguments write straight into the backing fields and bypass the setters,
                // so nothing read here is persisted by this step.
                dict.TryGetBool( isDayTimeKey, out _isDayTime );
                dict.TryGetBool( requirdHeadLightInNightTimeKey, out _requirdHeadLightInNightTime );
                dict.TryGetInt( moneyKey, out _money );
                dict.TryGetInt( nowlevelKey, out _nowlevel );
                dict.TryGetInt( unlockStarsNumberKey, out _unlockStarsNumber );
                dict.TryGetInt( freeModeCheckPointRewardKey, out _freeModeCheckPointReward );
                dict.TryGetInt( normalCheckPointRewardKey, out _normalCheckPointReward );
                dict.TryGetInt( getpeoplenumberKey, out _getpeoplenumber );
                dict.TryGetFloat( nightTimeBrakeAlphaKey, out _nightTimeBrakeAlpha );
                dict.TryGetFloat( dayTimeHightBeamIntensityKey, out _dayTimeHightBeamIntensity );
                dict.TryGetFloat( dayTimeLowBeamIntensityKey, out _dayTimeLowBeamIntensity );
                dict.TryGetFloat( nightTimeHightBeamIntensityKey, out _nightTimeHightBeamIntensity );
                dict.TryGetFloat( nightTimeLowBeamIntensityKey, out _nightTimeLowBeamIntensity );
                dict.TryGetFloat( gameOilKey, out _gameOil );
                dict.TryGetFloat( MaxOilKey, out _MaxOil );
                dict.TryGetFloat( fullDurationTimeKey, out _fullDurationTime );
                dict.TryGetFloat( oilAddTimeKey, out _oilAddTime );
                // One typed TryGet call per field; each call's type must match its field, because
                // an out argument needs an exact type match.
                dict.TryGetString( nowcarKey, out _nowcar );
                // Runs after the dictionary reads so that a value stored under a composite name
                // replaces the dictionary value. For example, a dictionary money of 0 and a stored
                // "player_money" of 150 leave money at 150.
                LoadFromSavedData( dataKey );
            }
        }
        /// <summary>
        /// Reads every field from GDEDataManager under its composite name and is also called
        /// directly, not only from LoadFromDict.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        {
            // The key is set again here because callers can reach this method without going
            // through LoadFromDict.
            _key = dataKey;
            // Each getter gets the field's current value as its fallback, so call order decides
            // the result. After the dictionary reads the fallback is the dictionary value; after
            // the keyed constructor it is the type default.
            _isDayTime = GDEDataManager.GetBool( _key + "_" + isDayTimeKey, _isDayTime );
            _requirdHeadLightInNightTime = GDEDataManager.GetBool( _key + "_" + requirdHeadLightInNightTimeKey, _requirdHeadLightInNightTime );
            _money = GDEDataManager.GetInt( _key + "_" + moneyKey, _money );
            _nowlevel = GDEDataManager.GetInt( _key + "_" + nowlevelKey, _nowlevel );
            _unlockStarsNumber = GDEDataManager.GetInt( _key + "_" + unlockStarsNumberKey, _unlockStarsNumber );
            _freeModeCheckPointReward = GDEDataManager.GetInt( _key + "_" + freeModeCheckPointRewardKey, _freeModeCheckPointReward );
            _normalCheckPointReward = GDEDataManager.GetInt( _key + "_" + normalCheckPointRewardKey, _normalCheckPointReward );
            _getpeoplenumber = GDEDataManager.GetInt( _key + "_" + getpeoplenumberKey, _getpeoplenumber );
            _nightTimeBrakeAlpha = GDEDataManager.GetFloat( _key + "_" + nightTimeBrakeAlphaKey, _nightTimeBrakeAlpha );
            _dayTimeHightBeamIntensity = GDEDataManager.GetFloat( _key + "_" + dayTimeHightBeamIntensityKey, _dayTimeHightBeamIntensity );
            _dayTimeLowBeamIntensity = GDEDataManager.GetFloat( _key + "_" + dayTimeLowBeamIntensityKey, _dayTimeLowBeamIntensity );
            _nightTimeHightBeamIntensity = GDEDataManager.GetFloat( _key + "_" + nightTimeHightBeamIntensityKey, _nightTimeHightBeamIntensity );
            _nightTimeLowBeamIntensity = GDEDataManager.GetFloat( _key + "_" + nightTimeLowBeamIntensityKey, _nightTimeLowBeamIntensity );
            _gameOil = GDEDataManager.GetFloat( _key + "_" + gameOilKey, _gameOil );
            _MaxOil = GDEDataManager.GetFloat( _key + "_" + MaxOilKey, _MaxOil );
            _fullDurationTime = GDEDataManager.GetFloat( _key + "_" + fullDurationTimeKey, _fullDurationTime );
            _oilAddTime = GDEDataManager.GetFloat( _key + "_" + oilAddTimeKey, _oilAddTime );
            // The string fallback can be null when no dictionary value or earlier load has set it.
            _nowcar = GDEDataManager.GetString( _key + "_" + nowcarKey, _nowcar );
        }
        /// <summary>
        /// Resets one field in three steps: GDEDataManager restores the default for the key pair,
        /// the whole record dictionary is fetched, and only this field is read back from it.
        /// </summary>
        public void Reset_isDayTime ()
        {
            // Record key and field key are passed separately here, unlike the setters and loaders,
            // which pass the joined name.
            GDEDataManager.ResetToDefault( _key, isDayTimeKey);
            Dictionary<string,object> returnValue;
            // The fetch comes after the reset so the field picks up the restored default rather
            // than an earlier value.
            GDEDataManager.Get( _key, out returnValue );
            // Writes to the backing field, not the property, so the restored value is not sent
            // back through SetBool.
            returnValue.TryGetBool( isDayTimeKey, out _isDayTime );
        }
        public void Reset_requirdHeadLightInNightTime ()
        {
            GDEDataManager.ResetToDefault( _key, requirdHeadLightInNightTimeKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetBool( requirdHeadLightInNightTimeKey, out _requirdHeadLightInNightTime );
        }
        public void Reset_money ()
        {
            GDEDataManager.ResetToDefault( _key, moneyKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetInt( moneyKey, out _money );
        }
        public void Reset_nowlevel ()
        {
            GDEDataManager.ResetToDefault( _key, nowlevelKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetInt( nowlevelKey, out _nowlevel );
        }
        public void Reset_unlockStarsNumber ()
        {
            GDEDataManager.ResetToDefault( _key, unlockStarsNumberKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetInt( unlockStarsNumberKey, out _unlockStarsNumber );
        }
        public void Reset_freeModeCheckPointReward ()
        {
            GDEDataManager.ResetToDefault( _key, freeModeCheckPointRewardKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetInt( freeModeCheckPointRewardKey, out _freeModeCheckPointReward );
        }
        public void Reset_normalCheckPointReward ()
        {
            GDEDataManager.ResetToDefault( _key, normalCheckPointRewardKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetInt( normalCheckPointRewardKey, out _normalCheckPointReward );
        }
        public void Reset_getpeoplenumber ()
        {
            GDEDataManager.ResetToDefault( _key, getpeoplenumberKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetInt( getpeoplenumberKey, out _getpeoplenumber );
        }
        public void Reset_nightTimeBrakeAlpha ()
        {
            GDEDataManager.ResetToDefault( _key, nightTimeBrakeAlphaKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetFloat( nightTimeBrakeAlphaKey, out _nightTimeBrakeAlpha );
        }
        public void Reset_dayTimeHightBeamIntensity ()
        {
            GDEDataManager.ResetToDefault( _key, dayTimeHightBeamIntensityKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetFloat( dayTimeHightBeamIntensityKey, out _dayTimeHightBeamIntensity );
        }
        public void Reset_dayTimeLowBeamIntensity ()
        {
            GDEDataManager.ResetToDefault( _key, dayTimeLowBeamIntensityKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetFloat( dayTimeLowBeamIntensityKey, out _dayTimeLowBeamIntensity );
        }
        public void Reset_nightTimeHightBeamIntensity ()
        {
            GDEDataManager.ResetToDefault( _key, nightTimeHightBeamIntensityKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetFloat( nightTimeHightBeamIntensityKey, out _nightTimeHightBeamIntensity );
        }
        public void Reset_nightTimeLowBeamIntensity ()
        {
            GDEDataManager.ResetToDefault( _key, nightTimeLowBeamIntensityKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetFloat( nightTimeLowBeamIntensityKey, out _nightTimeLowBeamIntensity );
        }
        public void Reset_gameOil ()
        {
            GDEDataManager.ResetToDefault( _key, gameOilKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetFloat( gameOilKey, out _gameOil );
        }
        public void Reset_MaxOil ()
        {
            GDEDataManager.ResetToDefault( _key, MaxOilKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetFloat( MaxOilKey, out _MaxOil );
        }
        public void Reset_fullDurationTime ()
        {
            GDEDataManager.ResetToDefault( _key, fullDurationTimeKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetFloat( fullDurationTimeKey, out _fullDurationTime );
        }
        public void Reset_oilAddTime ()
        {
            GDEDataManager.ResetToDefault( _key, oilAddTimeKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            returnValue.TryGetFloat( oilAddTimeKey, out _oilAddTime );
        }
        public void Reset_nowcar ()
        {
            GDEDataManager.ResetToDefault( _key, nowcarKey);
            Dictionary<string,object> returnValue;
            GDEDataManager.Get( _key, out returnValue );
            // Same three steps as every Reset_ method; resetting one field leaves all other fields
            // in memory unchanged.
            returnValue.TryGetString( nowcarKey, out _nowcar );
        }

        /// <summary>
        /// Restores defaults for all eighteen field keys, then reloads the whole record from the
        /// result.
        /// </summary>
        public void ResetAll ()
        {
            // Each of the eighteen field keys appears once in this list, in a different order from
            // the declarations. A new field needs a line here as well as entries in both load
            // methods, a property and its own Reset_ method.
            GDEDataManager.ResetToDefault( _key, moneyKey);
            GDEDataManager.ResetToDefault( _key, nowlevelKey);
            GDEDataManager.ResetToDefault( _key, nowcarKey);
            GDEDataManager.ResetToDefault( _key, isDayTimeKey);
            GDEDataManager.ResetToDefault( _key, nightTimeBrakeAlphaKey);
            GDEDataManager.ResetToDefault( _key, requirdHeadLightInNightTimeKey);
            GDEDataManager.ResetToDefault( _key, dayTimeHightBeamIntensityKey);
            GDEDataManager.ResetToDefault( _key, dayTimeLowBeamIntensityKey);
            GDEDataManager.ResetToDefault( _key, nightTimeHightBeamIntensityKey);
            GDEDataManager.ResetToDefault( _key, nightTimeLowBeamIntensityKey);
            GDEDataManager.ResetToDefault( _key, unlockStarsNumberKey);
            GDEDataManager.ResetToDefault( _key, gameOilKey);
            GDEDataManager.ResetToDefault( _key, MaxOilKey);
            GDEDataManager.ResetToDefault( _key, fullDurationTimeKey);
            GDEDataManager.ResetToDefault( _key, oilAddTimeKey);
            GDEDataManager.ResetToDefault( _key, freeModeCheckPointRewardKey);
            GDEDataManager.ResetToDefault( _key, normalCheckPointRewardKey);
            GDEDataManager.ResetToDefault( _key, getpeoplenumberKey);
            // Fetched after all the resets so the dictionary holds the restored defaults.
            Dictionary<string,object> dict;
            GDEDataManager.Get( _key, out dict );
            // LoadFromDict reads the defaults from the dictionary and then runs LoadFromSavedData,
            // so a value still stored under a composite name replaces the default. If the fetched
            // dictionary is null, only the saved-data path runs.
            LoadFromDict( _key, dict );
        }
    }
}
