using System.Collections.Generic;
namespace GameDataEditor
{
	public abstract class IGDEData
	{
		/// <summary>
		/// Protected so subclass loaders can assign it; Key's setter is private.
		/// </summary>
		protected string 		_key;
		public string			Key 
		{ 
			get 
			{ 
				return _key; 
			} 
			private set
			{
				_key = value;
			}
		}
		
		// just marking the methods. child classes have the implementations
		public abstract void LoadFromDict( string key, Dictionary<string,object> dict );
		public abstract void LoadFromSavedData( string key );
	}
}
