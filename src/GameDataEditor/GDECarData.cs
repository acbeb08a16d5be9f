/*
 * Holds one car's fixed stats, prices and item lists together with the values the player can
 * change. LoadFromDict replaces every field from a definition dictionary and then calls
 * LoadFromSavedData, which reads the six changeable fields from GDEDataManager over them. Each of
 * those fields has a setter that writes to GDEDataManager only when the value differs. After
 * loading, each chosen paint and wheel is swapped for the entry of its list with the same Key, so
 * a change made through the chosen item is a change to the list entry.
 */
using System.Collections.Generic;
namespace GameDataEditor
{
    /// <summary>
    /// One car. The choices and the level change and are saved under "&lt;_key&gt;_&lt;fieldKey&gt;";
    /// a paint or wheel is saved as its item's key. Each item of paint_list and wheel_list keeps
    /// its own saved data.
    /// </summary>
    [System.Serializable]
    public class GDECarData : IGDEData
    {
        public GDECarData ()
        {
            // _key stays empty until a load sets it, and every setter builds its saved key from
            // _key, so a setter used before loading saves under a key such as "_isunlcok".
            _key = string.Empty;
        }
        public GDECarData ( string key )
        {
            _key = key;
        }
        // Reserved for internal use
        private static string  isunlcokKey = "isunlcok";
        /// <summary>
        /// Each key names a field in the definition dictionary and, after the car key and an
        /// underscore, in saved data; a car keyed "car7" saves its paint under "car7_nowpaint".
        /// </summary>
        private static string  nowpaintKey = "nowpaint";
        private static string  nowwheelKey = "nowwheel";
        private static string  temppaintKey = "temppaint";
        private static string  tempwheelKey = "tempwheel";
        private static string  currentLevelKey = "currentLevel";
        private static string  paint_listKey = "paint_list";
        private static string  wheel_listKey = "wheel_list";
        private static string  toshowKey = "toshow";
        private static string  realmoneyKey = "realmoney";
        private static string  moneyKey = "money";
        private static string  upgradeMoneyKey = "upgradeMoney";
        private static string  fullyUpgradePriceKey = "fullyUpgradePrice";
        private static string  payKeyKey = "payKey";
        private static string  fullyUpgradePurchaseIDKey = "fullyUpgradePurchaseID";
        private static string  maxSpeedKey = "maxSpeed";
        private static string  speedAddKey = "speedAdd";
        private static string  maxHandingKey = "maxHanding";
        private static string  handingAddKey = "handingAdd";
        private static string  maxLevelKey = "maxLevel";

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
                // Assigning the value already held writes nothing to saved data.
                if ( _isunlcok != value )
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool( _key + "_" + isunlcokKey, _isunlcok );
                }
            }
        }
        [UnityEngine.SerializeField]
        private GDEItemData _nowpaint;
        public GDEItemData  nowpaint
        {
            get
            {
                return _nowpaint;
            }
            set
            {
                // The != check means assigning the object already held saves nothing; because
                // LoadFromSavedData makes this the list's own object, picking that same list entry
                // again is such a no-op.
                if ( _nowpaint != value )
                {
                    _nowpaint = value;
                    GDEDataManager.SetCustom( _key + "_" + nowpaintKey, _nowpaint );
                }
            }
        }
        [UnityEngine.SerializeField]
        private GDEItemData _nowwheel;
        public GDEItemData  nowwheel
        {
            get
            {
                return _nowwheel;
            }
            set
            {
                if ( _nowwheel != value )
                {
                    _nowwheel = value;
                    GDEDataManager.SetCustom( _key + "_" + nowwheelKey, _nowwheel );
                }
            }
        }
        /// <summary>
        /// temppaint and tempwheel are saved apart from nowpaint and nowwheel, so each pair can
        /// hold different items and both come back after a restart.
        /// </summary>
        [UnityEngine.SerializeField]
        private GDEItemData _temppaint;
        public GDEItemData  temppaint
        {
            get
            {
                return _temppaint;
            }
            set
            {
                if ( _temppaint != value )
                {
                    _temppaint = value;
                    GDEDataManager.SetCustom( _key + "_" + temppaintKey, _temppaint );
                }
            }
        }
        [UnityEngine.SerializeField]
        private GDEItemData _tempwheel;
        public GDEItemData  tempwheel
        {
            get
            {
                return _tempwheel;
            }
            set
            {
                if ( _tempwheel != value )
                {
                    _tempwheel = value;
                    GDEDataManager.SetCustom( _key + "_" + tempwheelKey, _tempwheel );
                }
            }
        }
        [UnityEngine.SerializeField]
        private int         _currentLevel;
        public int          currentLevel
        {
            get
            {
                return _currentLevel;
            }
            set
            {
                // Any int is saved as given; the setter does not check it against maxLevel.
                if ( _currentLevel != value )
                {
                    _currentLevel = value;
                    GDEDataManager.SetInt( _key + "_" + currentLevelKey, _currentLevel );
                }
            }
        }
        /// <summary>
        /// Only the list reference is read-only: the list comes from the definition dictionary, but
        /// each item in it can still change and save its own isunlcok.
        /// </summary>
        [UnityEngine.SerializeField]
        private List<GDEItemData> _paint_list;
        public List<GDEItemData> paint_list
        {
            get
            {
                return _paint_list;
            }
        }
        [UnityEngine.SerializeField]
        private List<GDEItemData> _wheel_list;
        public List<GDEItemData> wheel_list
        {
            get
            {
                return _wheel_list;
            }
        }
        /// <summary>
        /// This field and every one after it have only a getter and are never saved, so their
        /// values come only from the definition dictionary at each load.
        /// </summary>
        [UnityEngine.SerializeField]
        private string      _toshow;
        public string       toshow
        {
            get
            {
                return _toshow;
            }
        }
        [UnityEngine.SerializeField]
        private string      _realmoney;
        public string       realmoney
        {
            get
            {
                return _realmoney;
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
        private int         _upgradeMoney;
        public int          upgradeMoney
        {
            get
            {
                return _upgradeMoney;
            }
        }
        [UnityEngine.SerializeField]
        private string      _fullyUpgradePrice;
        public string       fullyUpgradePrice
        {
            get
            {
                return _fullyUpgradePrice;
            }
        }
        [UnityEngine.SerializeField]
        private string      _payKey;
        public string       payKey
        {
            get
            {
                return _payKey;
            }
        }
        [UnityEngine.SerializeField]
        private string      _fullyUpgradePurchaseID;
        public string       fullyUpgradePurchaseID
        {
            get
            {
                return _fullyUpgradePurchaseID;
            }
        }
        [UnityEngine.SerializeField]
        private float       _maxSpeed;
        public float        maxSpeed
        {
            get
            {
                return _maxSpeed;
            }
        }
        [UnityEngine.SerializeField]
        private float       _speedAdd;
        public float        speedAdd
        {
            get
            {
                return _speedAdd;
            }
        }
        [UnityEngine.SerializeField]
        private float       _maxHanding;
        public float        maxHanding
        {
            get
            {
                return _maxHanding;
            }
        }
        [UnityEngine.SerializeField]
        private float       _handingAdd;
        public float        handingAdd
        {
            get
            {
                return _handingAdd;
            }
        }
        [UnityEngine.SerializeField]
        private int         _maxLevel;
        public int          maxLevel
        {
            get
            {
                return _maxLevel;
            }
        }

        // Methods
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            _key = dataKey;
            // With no dictionary nothing is replaced: the fixed fields keep what they hold and
            // only the six changeable fields are read from saved data.
            if ( dict == null )
            {
                LoadFromSavedData( dataKey );
            }
            else
            {
                // Each call must assign its out argument, so every field here is overwritten, even
                // when its key is missing from the dictionary.
                dict.TryGetBool( isunlcokKey, out _isunlcok );
                dict.TryGetCustom( nowpaintKey, out _nowpaint );
                dict.TryGetCustom( nowwheelKey, out _nowwheel );
                dict.TryGetCustom( temppaintKey, out _temppaint );
                dict.TryGetCustom( tempwheelKey, out _tempwheel );
                dict.TryGetInt( currentLevelKey, out _currentLevel );
                dict.TryGetCustomList( paint_listKey, out _paint_list );
                dict.TryGetCustomList( wheel_listKey, out _wheel_list );
                dict.TryGetString( toshowKey, out _toshow );
                dict.TryGetString( realmoneyKey, out _realmoney );
                dict.TryGetInt( moneyKey, out _money );
                dict.TryGetInt( upgradeMoneyKey, out _upgradeMoney );
                dict.TryGetString( fullyUpgradePriceKey, out _fullyUpgradePrice );
                dict.TryGetString( payKeyKey, out _payKey );
                dict.TryGetString( fullyUpgradePurchaseIDKey, out _fullyUpgradePurchaseID );
                dict.TryGetFloat( maxSpeedKey, out _maxSpeed );
                dict.TryGetFloat( speedAddKey, out _speedAdd );
                dict.TryGetFloat( maxHandingKey, out _maxHanding );
                dict.TryGetFloat( handingAddKey, out _handingAdd );
                dict.TryGetInt( maxLevelKey, out _maxLevel );
                // Runs after the dictionary so that saved values are read over the definition's,
                // and so that both lists are filled before InList matches against them.
                LoadFromSavedData( dataKey );
            }
        }
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;
            // The field's current value goes in with its saved key, so a definition with isunlcok
            // false and saved data holding true ends with true.
            _isunlcok = GDEDataManager.GetBool( _key + "_" + isunlcokKey, _isunlcok );
            _nowpaint = GDEDataManager.GetCustom( _key + "_" + nowpaintKey, _nowpaint );
            _nowwheel = GDEDataManager.GetCustom( _key + "_" + nowwheelKey, _nowwheel );
            _temppaint = GDEDataManager.GetCustom( _key + "_" + temppaintKey, _temppaint );
            _tempwheel = GDEDataManager.GetCustom( _key + "_" + tempwheelKey, _tempwheel );
            _currentLevel = GDEDataManager.GetInt( _key + "_" + currentLevelKey, _currentLevel );
            // A chosen item is its list's own item, so the two compare equal and share changes.
            _nowpaint = InList( _paint_list, _nowpaint );
            _temppaint = InList( _paint_list, _temppaint );
            _nowwheel = InList( _wheel_list, _nowwheel );
            _tempwheel = InList( _wheel_list, _tempwheel );
        }
        /// <summary>
        /// Returns the first list entry whose Key equals the item's, or the item itself when the
        /// list or item is null or no entry matches; a saved nowpaint keyed "p2" becomes the list's
        /// own "p2" object.
        /// </summary>
        private static GDEItemData InList( List<GDEItemData> list, GDEItemData item )
        {
            if ( list == null || item == null )
            {
                return item;
            }
            return list.Find( i => i.Key == item.Key ) ?? item;
        }
    }
}
