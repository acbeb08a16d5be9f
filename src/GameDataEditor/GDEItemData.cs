/*
 * Holds a paint or wheel's price, colour, icon and resource name, which only the definition sets,
 * plus its unlock flag. LoadFromDict replaces every field from the definition dictionary, then
 * reads the saved unlock flag over it; with no dictionary only that flag is read.
 */
using System.Collections.Generic;
namespace GameDataEditor
{
    /// <summary>
    /// One paint or wheel of a car. Only isunlcok changes, saved under "&lt;_key&gt;_isunlcok".
    /// </summary>
    [System.Serializable]
    public class GDEItemData : IGDEData
    {
        public GDEItemData ()
        {
            _key = string.Empty;
        }
        public GDEItemData ( string key )
        {
            _key = key;
        }
        // Reserved for internal use
        private static string  isunlcokKey = "isunlcok";
        /// <summary>
        /// These keys are read only from the definition dictionary; none of them is used to save
        /// anything.
        /// </summary>
        private static string  moneyKey = "money";
        private static string  paintcolorKey = "paintcolor";
        private static string  iconKey = "icon";
        private static string  resouceKey = "resouce";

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
                // Setting the same value twice writes saved data only once.
                if ( _isunlcok != value )
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool( _key + "_" + isunlcokKey, _isunlcok );
                }
            }
        }
        [UnityEngine.SerializeField]
        private int         _money;
        public int          money
        {
            get
            {
                return _money;
            }
        }
        [UnityEngine.SerializeField]
        private UnityEngine.Color _paintcolor;
        public UnityEngine.Color paintcolor
        {
            get
            {
                return _paintcolor;
            }
        }
        [UnityEngine.SerializeField]
        private string      _icon;
        public string       icon
        {
            get
            {
                return _icon;
            }
        }
        [UnityEngine.SerializeField]
        private string      _resouce;
        public string       resouce
        {
            get
            {
                return _resouce;
            }
        }

        // Methods
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            _key = dataKey;
            // A null dictionary leaves money, paintcolor, icon and resouce as they are and only
            // refreshes isunlcok.
            if ( dict == null )
            {
                LoadFromSavedData( dataKey );
            }
            else
            {
                // Each call must assign its out argument, so these fields are replaced even when
                // their key is missing.
                dict.TryGetBool( isunlcokKey, out _isunlcok );
                dict.TryGetInt( moneyKey, out _money );
                dict.TryGetColor( paintcolorKey, out _paintcolor );
                dict.TryGetString( iconKey, out _icon );
                dict.TryGetString( resouceKey, out _resouce );
                // Called last so that a saved unlock flag is read over the definition's value.
                LoadFromSavedData( dataKey );
            }
        }
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;
            // Only the unlock flag is kept per player; every other field comes from the
            // definition.
            _isunlcok = GDEDataManager.GetBool( _key + "_" + isunlcokKey, _isunlcok );
        }
    }
}
